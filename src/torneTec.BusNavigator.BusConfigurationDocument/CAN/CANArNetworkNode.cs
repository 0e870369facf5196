/*
 * This is a CAN network node whose Channels collection is assigned by a caller, not created here.
 */
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationDocument.CAN
{
    public class CANArNetworkNode(string name, object parent) : BnNamedObject(parent, name), INetworkNode
    {
        public IChannels Channels { get; set; }
    }
}
