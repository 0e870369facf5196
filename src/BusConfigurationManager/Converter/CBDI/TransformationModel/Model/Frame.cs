/*
 * Wraps a source frame as a tree node keyed by its ID. It holds the PDUs transformed from the
 * frame's contents and, once assigned, the triggering that places it on a port.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Base;
using torneTec.Common.BusData.Model.Interfaces;
using System.Collections.Generic;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model
{
    internal class Frame : ConfigurableObject, ISubPdus
    {
        internal Frame(ITransformationObject parent, IFrame refFrame) : base(parent, refFrame.ID)
        {
            this.RefObject = refFrame;
            this.SubPdus = new List<Pdu>();
            // Fixed at construction from the runtime type of the source frame; it is not
            // recomputed later.
            this.IsJ1939 = refFrame is BusEntities.J1939Frame;
        }

        internal IFrame RefObject { get; }
        public List<Pdu> SubPdus { get; }
        public FrameTriggering? FrameTriggering { get; set; }
        internal bool IsJ1939 { get; }
    }
}
