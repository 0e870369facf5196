using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Base;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet
{
    /// <summary>
    /// Class representing an ethernet time slave.
    /// </summary>
    /// <seealso cref="ConfigurableObject" />
    internal class EthernetTimeSlave : ConfigurableObject
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EthernetTimeSlave"/> class.
        /// </summary>
        /// <param name="parent">The parent transformation object.</param>
        /// <param name="refTimeSlave">The reference time slave.</param>
        internal EthernetTimeSlave(ITransformationObject parent, IGlobalTimeSlave refTimeSlave)
                            : base(parent, refTimeSlave.ID)
        {
            // The Id is the time slave's ID. ECUConnectorRef is not set here and stays null until
            // assigned.
            this.RefObject = refTimeSlave;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the reference global time slave.
        /// </summary>
        internal IGlobalTimeSlave RefObject { get; }

        /// <summary>
        /// Gets or sets the ECUConnectorRef.This store Ref ecu id.
        /// </summary>
        /// <value>
        /// The ECU connector reference.
        /// </value>
        internal string ECUConnectorRef { get; set; }

        #endregion
    }
}
