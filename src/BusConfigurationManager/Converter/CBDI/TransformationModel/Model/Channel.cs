/*
 * Wraps a source channel as a node of the transformation tree and gives it empty lists for the
 * frames, PDUs, Ethernet services, time masters and time slaves found on that channel. The node's
 * ID comes from the source channel through the base constructor. The source object stays reachable
 * through RefObject.
 */
using System.Collections.Generic;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Base;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model
{
    internal class Channel : ConfigurableObject
    {
        /// <summary>
        /// refChannel must not be null, because its ID is read in the base constructor call before
        /// this body runs.
        /// </summary>
        internal Channel(ITransformationObject parent, IChannel refChannel) : base(parent, refChannel.ID)
        {
            this.RefObject = refChannel;
            this.Frames = new List<Frame>();
            this.PDUs = new List<Pdu>();
            this.EthernetServices = new List<EthernetService>();
            this.EthernetTimeMasters = new List<EthernetTimeMaster>();
            this.EthernetTimeSlaves = new List<EthernetTimeSlave>();
        }

        internal List<Frame> Frames { get; }

        internal List<Pdu> PDUs { get; }

        internal List<EthernetService> EthernetServices { get; }

        internal List<EthernetTimeMaster> EthernetTimeMasters { get; }

        internal List<EthernetTimeSlave> EthernetTimeSlaves { get; }

        internal IChannel RefObject { get; }
    }
}
