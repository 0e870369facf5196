/*
 * Wraps a source package that describes a frame gateway as a tree node keyed by the package ID,
 * with a list that collects its filters.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Base;
using torneTec.Common.BusData.Model.Interfaces;
using System.Collections.Generic;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model
{
    internal class FrameGateway : ConfigurableObject
    {
        internal FrameGateway(ITransformationObject parent, IPackage gatewayPackage) : base(parent, gatewayPackage.ID)
        {
            this.FrameGatewayFilters = new List<FrameGatewayFilter>();
            this.RefPackage = gatewayPackage;
        }

        internal List<FrameGatewayFilter> FrameGatewayFilters { get; }
        internal IPackage RefPackage { get; }
        /// <summary>
        /// Stays null until assigned; only FrameGatewayFilters is created by the constructor.
        /// </summary>
        internal List<string> Semantics { get; set; }
    }
}
