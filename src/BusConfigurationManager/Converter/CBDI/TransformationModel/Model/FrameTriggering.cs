/*
 * Links a source frame triggering to the frame already transformed for it, keyed by the
 * triggering's ID. The ECU port is assigned afterwards, so EcuPort stays null until then.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Base;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model
{
    internal class FrameTriggering : ConfigurableObject
    {
        internal FrameTriggering(ITransformationObject parent, Frame transformedFrame, IFrameTriggering refFrameTriggering) : base(parent, refFrameTriggering.ID)
        {
            this.TransformedFrame = transformedFrame;
            this.RefObject = refFrameTriggering;
        }

        internal IFrameTriggering RefObject { get; }
        public EcuPort? EcuPort { get; set; }
        /// <summary>
        /// Set only by the constructor.
        /// </summary>
        public Frame? TransformedFrame { get; }
    }
}
