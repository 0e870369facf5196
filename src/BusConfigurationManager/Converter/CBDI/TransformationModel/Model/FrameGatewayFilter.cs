/*
 * Wraps a source package for one gateway filter as a tree node keyed by the package ID. Its parent
 * must be a FrameGateway rather than any transformation object.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Base;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model
{
    internal class FrameGatewayFilter : ConfigurableObject
    {
        internal FrameGatewayFilter(FrameGateway parent, IPackage gatewayFilterPackage) : base(parent, gatewayFilterPackage.ID)
        {
            this.RefPackage = gatewayFilterPackage;
        }

        internal IPackage RefPackage { get; }
        internal string? ControllerName { get; set; }
    }
}
