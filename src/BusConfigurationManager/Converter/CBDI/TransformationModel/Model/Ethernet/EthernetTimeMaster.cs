using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Base;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet
{
    /// <summary>
    /// Class representing an ethernet time master.
    /// </summary>
    /// <seealso cref="ConfigurableObject" />
    internal class EthernetTimeMaster : ConfigurableObject
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EthernetTimeMaster"/> class.
        /// </summary>
        /// <param name="parent">The parent transformation object.</param>
        /// <param name="refTimeMaster"> The reference  global time master.</param>
        internal EthernetTimeMaster(ITransformationObject parent, IGlobalTimeMaster refTimeMaster)
                            : base(parent, refTimeMaster.ID)
        {
            // The Id is the time master's ID. ECUConnectorRef is not set here and stays null until
            // assigned.
            this.RefObject = refTimeMaster;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the reference global time master.
        /// </summary>
        internal IGlobalTimeMaster RefObject { get; }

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
