/*
 * Translates bus-configuration model values into the converter's own types: bit counts into whole
 * bytes, FlexRay byte orders and variable data types into endianness and numeric type codes, and
 * PDU properties into optional secured or container descriptors. The methods share no state. The
 * two Create methods return null when the PDU sets none of the relevant flags, so callers must
 * handle null. The SOME/IP helper picks a serialization type from the first transformer's
 * protocol.
 */
using System.Linq;
using torneTec.BusNavigator.BusConfigurationDocument.BusManager.Common;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI;
using torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService.Enums;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces.BusManager;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter;

internal static class ConverterHelper
{
    /// <summary>
    /// Rounds up to whole bytes: 9 bits gives (9+7)/8 = 2, 8 bits gives 1 and 0 bits gives 0.
    /// </summary>
    internal static long ConvertBitCountToByteCount(long numberOfBits)
    {
        return (numberOfBits + 7) / 8;
    }

    /// <summary>
    /// Unspecified and unrecognised orders both fall back to INTEL, so only vdbocMotorola yields
    /// Motorola.
    /// </summary>
    internal static MessageEndianess ToMMByteLayout(this FxByteOrderConstants orderConstants)
    {
        switch (orderConstants)
        {
            case FxByteOrderConstants.vdbocUnspecified:
                return MessageEndianess.INTEL;
            case FxByteOrderConstants.vdbocIntel:
                return MessageEndianess.INTEL;
            case FxByteOrderConstants.vdbocMotorola:
                return MessageEndianess.Motorola;
            default:
                // Unknown byte order format:
                return MessageEndianess.INTEL;
        }
    }

    /// <summary>
    /// Yields 0 for unsigned integers, 1 for signed integers and any unrecognised type, 2 for the
    /// 32-bit float and 3 for both 64-bit float kinds.
    /// </summary>
    internal static int ToMmDataType(this FxVariableDataType dataType)
    {
        switch (dataType)
        {
            case FxVariableDataType.dstcFlt: // double precision float
                return 3;
            case FxVariableDataType.dstcFltIeee32: // IEEE 32 bit float
                return 2;
            case FxVariableDataType.dstcFltIeee64: // IEEE 64 bit float
                return 3;
            case FxVariableDataType.dstcInt8: // Signed char[8]
            case FxVariableDataType.dstcInt16: // Signed shot integer
            case FxVariableDataType.dstcInt32: // Signed long integer
            case FxVariableDataType.dstcInt64: // Signed 64 bit integer
                return 1;
            case FxVariableDataType.dstcUInt8: // Unsigned char[8]
            case FxVariableDataType.dstcUInt16: // Unsigned short integer
            case FxVariableDataType.dstcUInt32: // Unsigned 32 bit integer
            case FxVariableDataType.dstcUInt64: // Unsigned 64 bit integer
                return 0;
            default:
                // Unknown data type format:
                return 1;
        }
    }

    /// <summary>
    /// Returns null unless the PDU is an ISecuredIPDU with at least one of the two flags set. Each
    /// property is copied only when its own flag is set, so an unset one keeps the SecuredIPduInfo
    /// default.
    /// </summary>
    internal static ISecuredIPduInfo CreateSecuredIPduInfoIfNeeded(IIPDU pdu)
    {
        var securedIpdu = pdu as ISecuredIPDU;

        if (securedIpdu != null)
        {
            if (securedIpdu.UseAsCryptographicIPdu_isSet || securedIpdu.UseSecuredPduHeader_isSet)
            {
                var resultSecuredIPduInfo = new SecuredIPduInfo();
                if (securedIpdu.UseAsCryptographicIPdu_isSet)
                {
                    resultSecuredIPduInfo.UseAsCryptographicIPdu = securedIpdu.UseAsCryptographicIPdu;
                }

                if (securedIpdu.UseSecuredPduHeader_isSet)
                {
                    resultSecuredIPduInfo.UseSecuredPduHeader = securedIpdu.UseSecuredPduHeader.AsSecuredPduHeader();
                }

                return resultSecuredIPduInfo;
            }
        }

        return null;
    }

    /// <summary>
    /// Checks run in order: a Long or Short container header type, then an offset, then header IDs.
    /// A container PDU without a usable header type still falls through to the later checks.
    /// </summary>
    internal static ContainerPduInfo CreateContainerPduInfoIfNeeded(IIPDU pdu)
    {
        var containerIpdu = pdu as IContainerIPDU;
        if (containerIpdu != null && TryGetContainerHeaderType(containerIpdu, out var headerType))
        {
            return new ContainerPduInfo(headerType);
        }

        if (pdu.Offset_isSet)
        {
            return new ContainerPduInfo(pdu.Offset);
        }

        if (pdu.HeaderIdShortHeader_isSet || pdu.HeaderIdLongHeader_isSet)
        {
            // Each header ID becomes null when its own flag is unset, so the descriptor can tell
            // an absent ID apart from zero.
            var longHeader = pdu.HeaderIdLongHeader_isSet ? pdu.HeaderIdLongHeader : (uint?)null;
            var shortHeader = pdu.HeaderIdShortHeader_isSet ? pdu.HeaderIdShortHeader : (uint?)null;

            return new ContainerPduInfo(longHeader, shortHeader);
        }

        return null;
    }

    public static EthernetSerializationType GetEventSerializationType(ISomeipEvent someIpEvent)
    {
        var protocol = someIpEvent.ServiceProperties?.DataTransformation?.TransformerChain?.FirstOrDefault()
            ?.Protocol;

        // Only the exact string "SOMEIP" gives someip. A missing or empty transformer chain, a
        // null protocol or any other text yields someipTp.
        return protocol == "SOMEIP" ? EthernetSerializationType.someip : EthernetSerializationType.someipTp;
    }

    private static bool TryGetContainerHeaderType(IContainerIPDU containerIpdu,
        out ContainerIpduHeaderType headerType)
    {
        if (containerIpdu.HeaderType_isSet)
        {
            var value = containerIpdu.HeaderType.AsContainerIpduHeaderType();
            // A header type that converts to null or to any value other than Long or Short counts
            // as not found, and the out value is then UNKNOWN.
            if (value != null && (value == ContainerIpduHeaderType.Long ||
                                  value == ContainerIpduHeaderType.Short))
            {
                headerType = value.Value;
                return true;
            }
        }

        headerType = ContainerIpduHeaderType.UNKNOWN;
        return false;
    }
}
