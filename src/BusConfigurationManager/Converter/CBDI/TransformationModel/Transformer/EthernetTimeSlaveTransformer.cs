/*
 * Wraps one global time slave in an EthernetTimeSlave under the given parent, registers it in the
 * cache's time-slave collection and links it to the ECU connector by the connector's ID. The
 * constructor only stores its inputs. Each DoTransform call creates a new object and hands it to
 * the cache.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Cache;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer
{
    internal class EthernetTimeSlaveTransformer
    {
        private readonly ITransformationObject parent;
        private readonly IECUConnector ecuConnector;
        private readonly ITransformerCache transformerCache;
        private readonly IGlobalTimeSlave timeSlave;

        internal EthernetTimeSlaveTransformer
        (ITransformationObject parent,
            IECUConnector ecuConnector,
            ITransformerCache transformerCache,
            IGlobalTimeSlave timeSlave)
        {
            this.parent = parent;
            this.ecuConnector = ecuConnector;
            this.transformerCache = transformerCache;
            this.timeSlave = timeSlave;
        }

        internal Results.EthernetTimeSlaveTransformerResult DoTransform()
        {
            var ethernetTimeSlave = new EthernetTimeSlave(parent, timeSlave);

            transformerCache.TimeSlaves.AddOrUpdateConfigurableObjectToCache(ethernetTimeSlave);

            // Set after the cache call; a null ecuConnector makes this line throw a
            // NullReferenceException.
            ethernetTimeSlave.ECUConnectorRef = ecuConnector.ID;

            return new Results.EthernetTimeSlaveTransformerResult(ethernetTimeSlave);
        }
    }
}
