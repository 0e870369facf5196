/*
 * Turns one application endpoint into a list of Ethernet services by running an
 * EthernetServiceInstanceTransformer over each of its local service instances and collecting the
 * services they produce. The parent object and the shared transformer cache are passed unchanged
 * to every nested transformer.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Cache;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results;
using torneTec.Common.BusData.Model.Interfaces;
namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer;

#region NuGet Packages
#endregion NuGet Packages

internal class ApplicationEndpointTransformer
{
    #region Attributes

    private readonly ITransformationObject parent;
    private readonly IApplicationEndpoint applicationEndpoint;
    private readonly ITransformerCache transformerCache;

    #endregion Attributes

    #region Constructors

    /// <summary>
    /// Only stores the three references; nothing is transformed until DoTransform runs.
    /// </summary>
    internal ApplicationEndpointTransformer(ITransformationObject parent, IApplicationEndpoint applicationEndpoint, ITransformerCache transformerCache)
    {
        this.parent = parent;
        this.applicationEndpoint = applicationEndpoint;
        this.transformerCache = transformerCache;
    }

    #endregion Constructors

    #region Methods

    /// <summary>
    /// Transforms the <see cref="IApplicationEndpoint"/>
    /// </summary>
    internal ApplicationEndpointTransformerResult DoTransform()
    {
        ApplicationEndpointTransformerResult result = new ApplicationEndpointTransformerResult();

        // A null instance list yields an empty result rather than an exception.
        if (applicationEndpoint.LocalServiceInstances != null)
        {
            foreach (var local_service_instance in applicationEndpoint.LocalServiceInstances)
            {
                var ethernet_service_instance_transformer = new EthernetServiceInstanceTransformer(parent, local_service_instance, transformerCache);

                var ethernet_service_instance_transformer_result = ethernet_service_instance_transformer.DoTransform();
                // Instances whose transformer gives no service are dropped, so three instances
                // where one yields a null service give a result with two services.
                if (ethernet_service_instance_transformer_result.EthernetService != null)
                {
                    result.EthernetServices.Add(ethernet_service_instance_transformer_result.EthernetService);
                }
            }
        }
        return result;
    }

    #endregion Methods
}
