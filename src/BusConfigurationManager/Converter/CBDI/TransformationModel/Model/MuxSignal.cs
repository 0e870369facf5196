/*
 * Wraps a PDU's source mux switch as a tree node whose ID is the switch's ID, and keeps the switch
 * reachable through RefObject.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Base;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model
{
    internal class MuxSignal : ConfigurableObject
    {
        internal MuxSignal(ITransformationObject parent, IMuxSwitch referencedPduMuxSwitch) : base(parent, referencedPduMuxSwitch.ID)
        {
            this.RefObject = referencedPduMuxSwitch;
        }

        internal IMuxSwitch RefObject { get; }
    }
}
