/*
 * Wraps one global time master in an EthernetTimeMaster under the given parent, registers it in
 * the cache's time-master collection and links it to the ECU connector by the connector's ID. The
 * constructor only stores its inputs. Each DoTransform call creates a new object and hands it to
 * the cache.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Cache;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer
{
    internal class EthernetTimeMasterTransformer
    {
        private readonly ITransformationObject parent;
        private readonly IECUConnector ecuConnector;
        private readonly ITransformerCache transformerCache;
        private readonly IGlobalTimeMaster timeMaster;

        internal EthernetTimeMasterTransformer
        (ITransformationObject parent,
            IECUConnector ecuConnector,
            ITransformerCache transformerCache,
            IGlobalTimeMaster timeMaster)
        {
            this.parent = parent;
            this.ecuConnector = ecuConnector;
            this.transformerCache = transformerCache;
            this.timeMaster = timeMaster;
        }

        internal Results.EthernetTimeMasterTransformerResult DoTransform()
        {
            var ethernetTimeMaster = new EthernetTimeMaster(parent, timeMaster);

            transformerCache.TimeMasters.AddOrUpdateConfigurableObjectToCache(ethernetTimeMaster);

            // Set after the cache call; a null ecuConnector makes this line throw a
            // NullReferenceException.
            ethernetTimeMaster.ECUConnectorRef = ecuConnector.ID;

            return new Results.EthernetTimeMasterTransformerResult(ethernetTimeMaster);
        }
    }
}
