using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet
{
    /// <summary>
    /// Class representing a ethernet data type element for a virtual chunk.
    /// </summary>
    /// <seealso cref="EthernetDataTypeElementBase" />
    internal class EthernetDataTypeElementVirtual : EthernetDataTypeElementBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EthernetDataTypeElementVirtual"/> class.
        /// </summary>
        /// <param name="parent">The parent transformation object.</param>
        /// <param name="refServiceEvent">The reference service event.</param>
        /// <param name="parentEventId">The parent event identifier.</param>
        internal EthernetDataTypeElementVirtual(ITransformationObject parent,
                                                      IEvent refServiceEvent, string parentEventId = "")
                                                   : base(parent, refServiceEvent.ID)
        {
            // refServiceEvent must be non-null. Its ID already became this element's Id in the
            // base call.
            this.RefServiceEvent = refServiceEvent;
            // An empty parentEventId, the default, falls back to the parent's Id. A null argument
            // is stored as null.
            this.ParentEventId = parentEventId == string.Empty ? parent.Id : parentEventId;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the reference to the service event.
        /// </summary>
        internal IEvent RefServiceEvent { get; }

        /// <summary>
        /// Gets the parent event identifier.
        /// </summary>
        internal string ParentEventId { get; }

        /// <summary>
        /// The name comes from the referenced service event on every read.
        /// </summary>
        internal override string ShortName
        {
            get { return this.RefServiceEvent.ShortName; }
        }

        #endregion
    }
}
