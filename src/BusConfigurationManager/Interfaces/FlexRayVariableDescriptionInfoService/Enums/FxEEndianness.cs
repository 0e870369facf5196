using System.Linq;

namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums
{
    /// <summary>
    /// Identifies the endianness of the represented <see cref="IFxSignal"/> or <see cref="IFxSegment"/>.
    /// </summary>
    public enum FxEEndianness
    {
        /// <summary>
        /// The endianness for this object should be implicitly set using implicit rules or inherited from other objects.
        /// </summary>
        UNKNOWN,

        /// <summary>
        /// The bit significance is: order is connected with rising byte index; low bits have low byte index.
        /// This is the preferred order for multi-byte integer variables of processors with Intel addressing.
        /// </summary>
        LITTLE_ENDIAN,

        /// <summary>
        /// The bit significance is: order is connected with declining byte index; high bits have low bit index.
        /// This is the preferred order for multi-byte integer variables of processors with Motorola addressing.
        /// </summary>
        BIG_ENDIAN,

        /// <summary>
        /// Bit ordering interpretation of the raw data in the frame object has been intentionally withheld or omitted from the source data.
        /// Possibly only a literally translation of frame content (e.g. a hex dump) will be supported.
        /// </summary>
        OPAQUE
    }
}
