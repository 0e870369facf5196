/*
 * Converts one SOME/IP method into an EthernetMethod that holds one child element per argument.
 * Arguments come from Method.Arguments when that list exists. Only when it does not are the setter
 * arguments and then the getter arguments used, each when present. Each argument goes through
 * EthernetDataTypeTransformer.CreateEthernetArgument with the method as parent. The method is
 * registered under the cache's MethodInstanceReference before it is returned.
 */
using System.Collections.Generic;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Cache;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer;

internal class EthernetMethodTransformer
{
    private readonly ITransformationObject parent;
    private readonly ISomeipMethod someIpMethod;
    private readonly ITransformerCache transformerCache;


    internal EthernetMethodTransformer(ITransformationObject parent, ISomeipMethod someIpMethod, ITransformerCache transformerCache)
    {
        this.parent = parent;
        this.someIpMethod = someIpMethod;
        this.transformerCache = transformerCache;
    }

    internal EthernetMethodTransformerResult DoTransform()
    {
        var ethernetMethod = new EthernetMethod(parent, someIpMethod);

        // handle input arguments (someipservice == service bus)
        var arguments = someIpMethod?.Method?.Arguments;
        // A non-null but empty argument list still skips the setter and getter lists, so the
        // method ends up with no children.
        if (arguments is not null)
            HandleMethodArguments(ethernetMethod, arguments, ethernetMethod);
        else
        {
            // handle input parameters (someipclient == client bus or p2p)
            var setterArguments = someIpMethod?.Setter?.SetterArguments;
            // Setter arguments are appended before getter arguments, and both can contribute to
            // the same method.
            if (setterArguments is not null)
                HandleMethodArguments(ethernetMethod, setterArguments, ethernetMethod);
            
            var getterArguments = someIpMethod?.Getter?.GetterArguments;
            if (getterArguments is not null)
                HandleMethodArguments(ethernetMethod, getterArguments, ethernetMethod);
        }

        transformerCache.MethodInstanceReference.AddOrUpdateConfigurableObjectToCache(ethernetMethod);
        return new EthernetMethodTransformerResult(ethernetMethod);
    }
    
     /// <summary>
     /// Every call here passes the same EthernetMethod as localParent and ethernetMethod.
     /// localParent becomes each element's parent, and ethernetMethod receives the elements in
     /// argument order.
     /// </summary>
     private void HandleMethodArguments(ITransformationObject localParent, IList<IArgument> arguments, EthernetMethod ethernetMethod)
     {
         foreach (var argument in arguments)
         {
             var applicationDataTypeTransformer = new EthernetDataTypeTransformer(localParent,
                 argument.ApplicationDataType,
                 argument.ImplementationDataType,
                 transformerCache);

             // A fresh transformer is built for this argument's application and implementation
             // types and passed into its own CreateEthernetArgument, which runs it to build the
             // argument's children.
             var ethernetArgument = applicationDataTypeTransformer.CreateEthernetArgument(localParent, argument, applicationDataTypeTransformer);
            
             ethernetMethod.EthernetDataTypeElements.Add(ethernetArgument);
        
         }
     }
}
