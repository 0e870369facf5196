using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Base;
using torneTec.Common.BusData.Model.Interfaces;
using System.Collections.Generic;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet
{
    /// <summary>
    /// Class representing an ethernet method.
    /// </summary>
    /// <seealso cref="ConfigurableObject" />
    internal class EthernetMethod : ConfigurableObject
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EthernetMethod"/> class.
        /// </summary>
        /// <param name="parent">The parent transformation object.</param>
        /// <param name="refMethod">The reference method.</param>
        internal EthernetMethod(ITransformationObject parent, ISomeipMethod refMethod)
                            : base(parent, refMethod.ID)
        {
            // The Id is the method's ID, so the method and this object share one key.
            this.RefObject = refMethod;
            // This list starts empty. Data type elements are added after construction.
            this.EthernetDataTypeElements = new List<EthernetDataTypeElementBase>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the data type elements that belong to this method.
        /// </summary>
        internal List<EthernetDataTypeElementBase> EthernetDataTypeElements { get; }

        /// <summary>
        /// Gets the reference method.
        /// </summary>
        internal ISomeipMethod RefObject { get; }
        #endregion
    }
}
