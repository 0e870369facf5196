/*
 * Builds a tree of Ethernet data type elements from an application data type paired with an
 * optional implementation data type. DoTransform looks only at the application type: a record
 * yields one element per record element, an array yields elements for the record type of its
 * element, and any other type yields nothing. Each element is made by CreateEthernetParameter,
 * which creates a new transformer for the element's own type, with the element as parent, and runs
 * it, so nesting recurses until a type is neither record nor array. CreateEthernetRootParameter
 * and CreateEthernetArgument are the entry points for events and method arguments. Every element
 * created is registered in the shared transformerCache.
 */
using System.Linq;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Cache;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer;

internal class EthernetDataTypeTransformer
{
    private readonly ITransformationObject parent;
    /// <summary>
    /// When null, neither type test in DoTransform matches, and the result stays empty.
    /// </summary>
    private readonly IApplicationDataType? applicationDataType;
    /// <summary>
    /// When null, record elements are still produced, but without implementation elements paired to
    /// them.
    /// </summary>
    private readonly IImplementationDataType? implementationDataType;
    private readonly ITransformerCache transformerCache;

    private readonly EthernetNodeTransformationHelper ethernetNodeTransformationHelper;

    internal EthernetDataTypeTransformer(ITransformationObject parent, IApplicationDataType? applicationDataType, IImplementationDataType? implementationDataType, ITransformerCache transformerCache)
    {
        ethernetNodeTransformationHelper = new EthernetNodeTransformationHelper();
        this.parent = parent;
        this.applicationDataType = applicationDataType;
        this.implementationDataType = implementationDataType;
        this.transformerCache = transformerCache;
    }


    /// <summary>
    /// The result is empty unless the application type is a record or an array.
    /// </summary>
    public EthernetDataTypeTransformerResult DoTransform()

    {
        var applicationDataTypeTransformerResult = new EthernetDataTypeTransformerResult();

        // record
        if (applicationDataType is IApplicationRecordDataType recordDataType)
        {
            HandleApplicationRecordDataType(recordDataType, applicationDataTypeTransformerResult);
        }
        // array (ArrayOfRecords)
        else if (applicationDataType is IApplicationArrayDataType applicationArrayDataType)
        {
            HandleApplicationArrayDataType(applicationArrayDataType, applicationDataTypeTransformerResult);
        }
        
        return applicationDataTypeTransformerResult;
    }

    /// <summary>
    /// Elements are paired by position only when the implementation sub-elements exist and both
    /// counts match. For example, 3 record elements against 3 sub-elements give 3 pairs, element i
    /// with sub-element i. 3 against 2 fall back to 3 elements with no implementation element.
    /// </summary>
    private void HandleApplicationRecordDataType(IApplicationRecordDataType recordDataType, EthernetDataTypeTransformerResult applicationDataTypeTransformerResult)
    {
        // same amount of elements?
        if (implementationDataType?.SubElements is not null
            && recordDataType.Elements?.Count == implementationDataType?.SubElements?.Count)
        {
            // create parameters with application and implementation elements
            foreach (var (applicationRecordElement, implementationDataTypeElement) in recordDataType.Elements.Zip(implementationDataType?.SubElements, (a, i) => (a, i)))
            {
                var ethernetParameter = CreateEthernetParameter(applicationRecordElement, implementationDataTypeElement);
                applicationDataTypeTransformerResult.EthernetDataTypeElements.Add(ethernetParameter);
            }
        }
        else
        {
            // create parameters with only application elements
            foreach (var applicationRecordElement in recordDataType.Elements)
            {
                var ethernetParameter = CreateEthernetParameter(applicationRecordElement, null);
                applicationDataTypeTransformerResult.EthernetDataTypeElements.Add(ethernetParameter);
            }
        }
    }

    private void HandleApplicationArrayDataType(IApplicationArrayDataType applicationArrayDataType, EthernetDataTypeTransformerResult applicationDataTypeTransformerResult)
    {
        // An array whose category is set to "ARRAY" and whose element the helper reports as
        // primitive adds no child elements.
        if (applicationArrayDataType.Category_isSet &&
            applicationArrayDataType.Category == "ARRAY" &&
            ethernetNodeTransformationHelper.HasPrimitiveDataType(applicationArrayDataType.Element))
        {
            return;

        }
        
        // Otherwise the array element's type must resolve to a record type; if it does not,
        // nothing is added.
        var recordDataType = ethernetNodeTransformationHelper.GetApplicationRecordDataType(applicationArrayDataType.Element.Type);

        if (recordDataType is null)
            return;

        var arrayElementImplementationDataType = ethernetNodeTransformationHelper.DetermineArrayElementImplementationDataType(this.implementationDataType);
        
        // handling of redefined types
        if (arrayElementImplementationDataType is not null && !arrayElementImplementationDataType.BaseType_isSet && arrayElementImplementationDataType.ImplementationDataTypeRedefinition is not null)
            arrayElementImplementationDataType = arrayElementImplementationDataType.ImplementationDataTypeRedefinition;

        // same amount of elements?
        if (recordDataType.Elements?.Count == arrayElementImplementationDataType?.SubElements?.Count)
        {
            // create parameters with application and implementation elements
            foreach (var (applicationRecordElement, implementationDataTypeElement) in
                     recordDataType.Elements.Zip(arrayElementImplementationDataType?.SubElements,
                         (a, i) => (a, i)))
            {
                var ethernetParameter = CreateEthernetParameter(applicationRecordElement, implementationDataTypeElement);
                applicationDataTypeTransformerResult.EthernetDataTypeElements.Add(ethernetParameter);
            }
        }
    }


    /// <summary>
    /// Uses the helper and DoTransform of the transformer passed in, not those of this instance.
    /// This instance supplies only the cache, where the root is registered under
    /// VariableDataPrototypeInstanceReference. The event transformer passes the same instance as
    /// both receiver and argument.
    /// </summary>
    public EthernetDataTypeElementVirtual CreateEthernetRootParameter(
        ISomeipEvent ethernetEvent,
        EthernetEvent ethernetTransformedEvent,
        EthernetDataTypeTransformer applicationDataTypeTransformer,
        IApplicationDataType applicationDataType)
    {
        
        var ethernetParameter = new EthernetDataTypeElementVirtual(ethernetTransformedEvent, ethernetEvent.ServiceEvent);
        applicationDataTypeTransformer.ethernetNodeTransformationHelper.AddDataTypeCategoryPropertiesToParameter(ethernetParameter, applicationDataType);
       
        // transform application data type recursively
        var result = applicationDataTypeTransformer.DoTransform();
        if(result.EthernetDataTypeElements.Any()) {
            ethernetParameter.EthernetDataTypeElements.AddRange(result.EthernetDataTypeElements);
        }
            
        transformerCache.VariableDataPrototypeInstanceReference.AddOrUpdateConfigurableObjectToCache(
            ethernetParameter);
        return ethernetParameter;
    }
    

    /// <summary>
    /// The child transformer receives the implementation element's ElementDataType, which is null
    /// when there is no implementation element, so pairing is lost from that level down. The
    /// element is registered under ApplicationDataTypeReference after its children are attached.
    /// </summary>
    private EthernetDataTypeElementBase CreateEthernetParameter(IApplicationRecordElement applicationRecordElement, IImplementationDataTypeElement? implementationDataTypeElement)
    {
        var ethernetParameter = new EthernetDataTypeElementSomeIpSerialized(parent, applicationRecordElement, implementationDataTypeElement);
        ethernetNodeTransformationHelper.AddDataTypeCategoryPropertiesToParameter(ethernetParameter, applicationRecordElement.Type);

        // transform application data type recursively
        var applicationDataTypeTransformer = new EthernetDataTypeTransformer(ethernetParameter,
            applicationRecordElement.Type,
            implementationDataTypeElement?.ElementDataType,
            transformerCache);

        var applicationDataTypeTransformerResult = applicationDataTypeTransformer.DoTransform();
        if (applicationDataTypeTransformerResult.EthernetDataTypeElements.Any())
        {
            ethernetParameter.EthernetDataTypeElements.AddRange(applicationDataTypeTransformerResult.EthernetDataTypeElements);
        }

        transformerCache.ApplicationDataTypeReference.AddOrUpdateConfigurableObjectToCache(ethernetParameter);
        return ethernetParameter;
    }

    /// <summary>
    /// Differs from the record-element path in that it adds a direction property taken from the
    /// argument. Its children come from the transformer passed in. The element is registered under
    /// ArgumentDataPrototypeInstanceReference.
    /// </summary>
    public EthernetDataTypeElementBase CreateEthernetArgument(ITransformationObject transformationObject,
        IArgument argument, EthernetDataTypeTransformer transformer)
    {
        var ethernetParameter = new EthernetDataTypeElementSomeIpSerialized(transformationObject, argument);
        ethernetNodeTransformationHelper.AddDirectionPropertyToArgument(ethernetParameter, argument);
        ethernetNodeTransformationHelper.AddDataTypeCategoryPropertiesToParameter(ethernetParameter, argument.ApplicationDataType);

        // transform application data type recursively
        var result = transformer.DoTransform();
        if(result.EthernetDataTypeElements.Any()) {
            ethernetParameter.EthernetDataTypeElements.AddRange(result.EthernetDataTypeElements);
        }
        
        transformerCache.ArgumentDataPrototypeInstanceReference.AddOrUpdateConfigurableObjectToCache(
            ethernetParameter);
        return ethernetParameter;
    }
}
