using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Base;
using torneTec.Common.BusData.Model.Interfaces;
using System.Collections.Generic;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet
{
    /// <summary>
    /// Class representing an ethernet method argument.
    /// </summary>
    /// <seealso cref="ConfigurableObject" />
    internal class EthernetMethodArgument : ConfigurableObject
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EthernetMethodArgument"/> class.
        /// </summary>
        /// <param name="parent">The parent transformation object.</param>
        /// <param name="refArgument">The reference argument.</param>
        internal EthernetMethodArgument(ITransformationObject parent, IArgument refArgument)
                                    : base(parent, refArgument.ID)
        {
            // The Id is the argument's ID, so the argument and this object share one key.
            this.RefObject = refArgument;
            // This list starts empty. Data type elements are added after construction.
            this.EthernetDataTypeElements = new List<EthernetDataTypeElementBase>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the data type elements that belong to this method argument.
        /// </summary>
        internal List<EthernetDataTypeElementBase> EthernetDataTypeElements { get; }

        /// <summary>
        /// Gets the reference argument.
        /// </summary>
        internal IArgument RefObject { get; }
        #endregion
    }
}
