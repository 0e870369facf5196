/*
 * Keeps the hardware and VarDescInfo objects given to the constructor; the private setters mean
 * only the constructor assigns them, and null arguments are stored as given.
 */
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.Fibex
{
    public class FibexCodingConverter
    {
        public IHardware Hardware { get; private set; }
        public VarDescInfo VarDescInfo { get; private set; }

        public FibexCodingConverter(IHardware hardware, VarDescInfo varDescInfo)
        {
            Hardware = hardware;
            VarDescInfo = varDescInfo;
        }
    }
}
