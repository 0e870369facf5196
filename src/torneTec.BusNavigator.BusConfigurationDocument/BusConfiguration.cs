using torneTec.BusNavigator.Accessor;
using torneTec.BusNavigator.BusConfigurationDocument.CAN.Generated;
using torneTec.BusNavigator.BusConfigurationDocument.LIN.Generated;
using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;
using torneTec.BusNavigator.Data.Model.Features.Interfaces.BusManager;

namespace torneTec.BusNavigator.BusConfigurationDocument
{
    /// <summary>
    /// The root of the object model: it owns the processors and raises the object model events.
    /// </summary>
    public partial class BusConfiguration : IBusConfiguration, IBusConfigurationBase, IBusConfigurationInternal
    {
        public BusConfiguration(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public object Parent { get; set; }

        public List<Processor> ProcessorList { get; } = [];

        public IEnumerable<IProcessor> Processors => ProcessorList;

        public bool Modified { get; set; }

        public ObjectModelEvents ObjectModelEvents { get; } = new();

        /// <summary>
        /// Adds a processor of that name to the configuration.
        /// </summary>
        public Processor AddProcessor(string name)
        {
            var processor = new Processor(this, name);
            ProcessorList.Add(processor);
            return processor;
        }
    }

    /// <summary>
    /// A real-time processor with its bus hardware.
    /// </summary>
    public class Processor(object parent, string name) : IProcessor, IBmFeatureSupport
    {
        public object Parent { get; set; } = parent;

        public string Name { get; set; } = name;

        public List<IHardware> HardwareList { get; } = [];

        public IList<IHardware> Hardwares => HardwareList;

        /// <summary>
        /// The CAN system of the loaded CAN configuration.
        /// </summary>
        public DsCANSystem CANSystem { get; set; }

        /// <summary>
        /// The LIN system of the loaded LIN configuration.
        /// </summary>
        public LINSystem LINSystem { get; set; }

        /// <summary>
        /// The features the Bus Manager configurations give the whole bus configuration.
        /// </summary>
        public IList<IBmFeature> Features { get; } = [];
    }
}
