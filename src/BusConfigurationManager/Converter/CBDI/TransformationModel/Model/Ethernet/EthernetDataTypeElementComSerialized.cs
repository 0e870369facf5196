using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet
{
    /// <summary>
    /// Class representing a ethernet data type element for a simple signal instance (no application element reference).
    /// </summary>
    /// <seealso cref="EthernetDataTypeElementBase" />
    internal class EthernetDataTypeElementComSerialized : EthernetDataTypeElementBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EthernetDataTypeElementComSerialized"/> class.
        /// </summary>
        /// <param name="parent">The parent transformation object.</param>
        /// <param name="refSignalInstance">The reference signal instance.</param>
        /// <param name="parentEventId">The parent event identifier.</param>
        /// <param name="isSignalGroup">true, if this signal is part of a signal group.</param>
        internal EthernetDataTypeElementComSerialized(ITransformationObject parent,
                                                      ISignalInstance refSignalInstance, string parentEventId = "", bool isSignalGroup = false)
                                                   : base(parent, refSignalInstance.ID)
        {
            // The signal is read from the instance once, here. refSignalInstance must be non-null,
            // because the base call already reads its ID for this element's Id.
            this.RefSignal = refSignalInstance.Signal;
            this.RefSignalInstance = refSignalInstance;
            this.IsSignalGroup = isSignalGroup;
            // Only an empty string, which is the default, falls back to the parent's Id, and
            // parent must then be non-null. A null argument is stored as null.
            this.ParentEventId = parentEventId == string.Empty ? parent.Id : parentEventId;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the reference to the signal.
        /// </summary>
        internal IISignalBase RefSignal { get; }

        /// <summary>
        /// Gets the reference signal instance.
        /// </summary>
        internal ISignalInstance RefSignalInstance { get; }

        /// <summary>
        /// Gets a value indicating whether this signal is part of a signal group.
        /// </summary>
        internal bool IsSignalGroup { get; }

        /// <summary>
        /// Gets the parent event identifier.
        /// </summary>
        public string ParentEventId { get; }

        /// <summary>
        /// The name comes from the referenced signal on every read. Elements that share one signal
        /// report the same name.
        /// </summary>
        internal override string ShortName
        {
            get { return this.RefSignal.ShortName; }
        }

        #endregion
    }
}
