using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet
{
    /// <summary>
    /// Class representing a ethernet data type element for a complex type.
    /// </summary>
    /// <seealso cref="EthernetDataTypeElementBase" />
    internal class EthernetDataTypeElementSomeIpSerialized : EthernetDataTypeElementBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EthernetDataTypeElementSomeIpSerialized"/> class.
        /// </summary>
        /// <param name="parent">The parent transformation object.</param>
        /// <param name="refApplicationRecordElement">The reference application record element.</param>
        /// <param name="refImplementationDataTypeElement">The reference implementation data type element.</param>
        internal EthernetDataTypeElementSomeIpSerialized(ITransformationObject parent, 
                                                         INamedElement refApplicationRecordElement, IImplementationDataTypeElement refImplementationDataTypeElement)
                                                      : base(parent, refApplicationRecordElement.ID)
        {
            // This overload sets no ParentElementId, so that property stays null. The other
            // overload always sets it.
            this.RefApplicationElement = refApplicationRecordElement;
            this.RefImplementationDataTypeElement = refImplementationDataTypeElement;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EthernetDataTypeElementSomeIpSerialized"/> class.
        /// </summary>
        /// <param name="parent">The parent transformation object.</param>
        /// <param name="refApplicationElement">The reference application element.</param>
        /// <param name="parentElementId">The parent element identifier.</param>
        internal EthernetDataTypeElementSomeIpSerialized(ITransformationObject parent,
                                                         INamedElement refApplicationElement, string parentElementId = "")
                                                      : base(parent, refApplicationElement.ID)
        {
            // This overload leaves RefImplementationDataTypeElement null. Readers must cope with
            // either overload having been used.
            this.RefApplicationElement = refApplicationElement;
            // An empty parentElementId, the default, falls back to the parent's Id, so parent must
            // be non-null. A null argument is kept as null.
            this.ParentElementId = parentElementId == string.Empty ? parent.Id : parentElementId;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the reference implementation data type element.
        /// </summary>
        internal IImplementationDataTypeElement RefImplementationDataTypeElement { get; }

        /// <summary>
        /// Gets the reference application element.
        /// </summary>
        internal INamedElement RefApplicationElement { get; }

        /// <summary>
        /// Gets the parent element identifier.
        /// </summary>
        internal string ParentElementId { get; }

        /// <summary>
        /// The name is read from the referenced application element on every call. It is not
        /// copied, since the same element may be referenced from different objects.
        /// </summary>
        internal override string ShortName
        {
            get { return this.RefApplicationElement.ShortName; }
        }

        #endregion
    }
}
