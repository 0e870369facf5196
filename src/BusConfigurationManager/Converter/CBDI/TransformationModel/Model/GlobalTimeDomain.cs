/*
 * Wraps a source global time domain as a tree node keyed by its ID and gathers the ECU ports that
 * belong to it in a list that starts empty.
 */
using System.Collections.Generic;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Base;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model
{
    internal class GlobalTimeDomain : ConfigurableObject
    {
        internal GlobalTimeDomain(ITransformationObject parent, IGlobalTimeDomain refGlobalTimeDomain) : base(parent, refGlobalTimeDomain.ID)
        {
            this.RefObject = refGlobalTimeDomain;
            this.Ports = new List<EcuPort>();
        }

        internal IGlobalTimeDomain RefObject { get; }
        /// <summary>
        /// Has a setter, so the whole list can be replaced, and references held to the old list
        /// stop seeing later additions.
        /// </summary>
        internal List<EcuPort> Ports { get; set; }
    }
}
