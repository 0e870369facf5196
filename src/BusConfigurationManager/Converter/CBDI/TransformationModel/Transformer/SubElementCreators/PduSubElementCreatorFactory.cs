/*
 * Picks the creator that fills a transformed PDU with its contents, based on the kind of IPDU a
 * triggering points to. CreateSubElementCreatorByPduTriggering switches on the IPDU's declared
 * entity type and hands off to one typed helper. Each helper checks that the IPDU really
 * implements the matching interface and otherwise returns null. So null means one of three cases:
 * there is no IPDU, the kind is not handled, or the declared entity type does not match the
 * object's interface.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.SubElementCreators
{
    internal class PduSubElementCreatorFactory : IPduSubElementCreatorFactory
    {
        internal IPduSubElementCreator? CreateContainerIPduSubElementCreator(IIPDUTriggering pduTriggering)
        {
            // The null-conditional turns a null triggering into a null result instead of an
            // exception.
            if (pduTriggering?.IPDU is IContainerIPDU containerIpdu)
            {
                return new ContainerPduSubElementCreator(containerIpdu);
            }
            return null;
        }

        /// <summary>
        /// Uses the same test and creator as CreateStandardIPduSubElementCreator: a general purpose
        /// IPDU gets a creator only when it implements IStandardIPDU, and otherwise null.
        /// </summary>
        internal IPduSubElementCreator? CreateGeneralPurposePduSubElementCreator(IIPDUTriggering pduTriggering)
        {
            if (pduTriggering?.IPDU is IStandardIPDU standardIPdu)
            {
                return new StandardPduSubElementCreator(standardIPdu);
            }
            return null;
        }

        internal IPduSubElementCreator? CreateMultiplexedPduSubElementCreator(IIPDUTriggering pduTriggering)
        {
            if (pduTriggering?.IPDU is IMultiplexedIPDU multiplexedIpdu)
            {
                return new MultiplexedPduSubElementCreator(multiplexedIpdu);
            }
            return null;
        }

        internal IPduSubElementCreator? CreateSecuredIPduSubElementCreator(IIPDUTriggering pduTriggering)
        {
            if (pduTriggering?.IPDU is ISecuredIPDU securedIpdu)
            {
                return new SecuredPduSubElementCreator(securedIpdu);
            }
            return null;
        }

        internal IPduSubElementCreator? CreateStandardIPduSubElementCreator(IIPDUTriggering pduTriggering)
        {
            if (pduTriggering?.IPDU is IStandardIPDU standardIpdu)
            {
                return new StandardPduSubElementCreator(standardIpdu);
            }
            return null;
        }

        public IPduSubElementCreator? CreateSubElementCreatorByPduTriggering(IIPDUTriggering pduTriggering)
        {
            // Unlike the helpers, this reads pduTriggering directly, so a null triggering throws
            // here rather than yielding null.
            var ipdu = pduTriggering.IPDU;
            if (ipdu != null)
            {
                switch (ipdu.PDUEntityType)
                {
                    case EPDUEntityType.IStandardIPDU:
                        return CreateStandardIPduSubElementCreator(pduTriggering);
                    case EPDUEntityType.IContainerIPDU:
                        return CreateContainerIPduSubElementCreator(pduTriggering);
                    case EPDUEntityType.IMultiplexedIPDU:
                        return CreateMultiplexedPduSubElementCreator(pduTriggering);
                    case EPDUEntityType.ISecuredIPDU:
                        return CreateSecuredIPduSubElementCreator(pduTriggering);
                    case EPDUEntityType.IGeneralPurposeIPDU:
                    case EPDUEntityType.IGeneralPurposeISignalIPDU:
                        return CreateGeneralPurposePduSubElementCreator(pduTriggering);
                    // Entity types not listed still get a standard creator when the object
                    // implements IStandardIPDU; anything else falls through to null.
                    default:
                        {
                            if (ipdu is IStandardIPDU)
                            {
                                return CreateStandardIPduSubElementCreator(pduTriggering);
                            }
                            break;
                        }
                }
            }

            return null;
        }
    }
}
