/*
 * Wraps a source communication controller as a tree node keyed by the source's ID and holds the
 * channels attached to it. The list starts empty and has no setter, so callers add to it in place.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Base;
using torneTec.Common.BusData.Model.Interfaces;
using System.Collections.Generic;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model
{
    internal class CommunicationController : ConfigurableObject
    {
        internal CommunicationController(ITransformationObject parent, ICommunicationController refCommunicationController) : base(parent, refCommunicationController.ID)
        {
            this.RefObject = refCommunicationController;
            this.Channels = new List<Channel>();
        }

        internal List<Channel> Channels { get; }

        internal ICommunicationController RefObject { get; }
    }
}
