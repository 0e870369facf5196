/*
 * Wraps a source ECU port as a tree node keyed by its ID and collects the frame triggerings
 * attached to that port in a list that starts empty.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Base;
using torneTec.Common.BusData.Model.Interfaces;
using System.Collections.Generic;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model
{
    internal class EcuPort : ConfigurableObject
    {
        /// <summary>
        /// refPort must not be null, since its ID is read in the base constructor call.
        /// </summary>
        internal EcuPort(ITransformationObject parent, IECUPort refPort) : base(parent, refPort.ID)
        {
            this.RefObject = refPort;
            this.FrameTriggerings = new List<FrameTriggering>();
        }

        internal List<FrameTriggering> FrameTriggerings { get; }

        public IECUPort RefObject { get; }
    }
}
