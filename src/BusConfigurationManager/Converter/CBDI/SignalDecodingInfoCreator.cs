/*
 * Copies decoding details from a CBD signal description onto a bus-manager physical signal: bit
 * length, data type, unit, start bit, byte layout, mode index, monitoring and instrumentation
 * scaling, and value-name pairs. FillDecodingInfoOfPhysicalSignal first resets both scalings to
 * identity. It then guesses a data type from the bit length and lets a set coded type override it.
 * Next it walks the compu methods, and each one overwrites both scalings, so the last matching
 * method decides; value-name pairs accumulate instead. Layout and mode index are applied last.
 * FillDecodingInfoFromMuxSwitch fills the same info for a multiplexer switch and marks it as mode
 * manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.BusConfigurationDocument.BusManager.Common;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.DataStructures;
using torneTec.BusNavigator.BusConfigurationManager.Enums;
using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces.BusManager;
using torneTec.Common.BusData.Model.Interfaces;
using torneTec.Common.BusData.Importer.Helper;
using Range = torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.DataStructures.Range;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI
{
    /// <summary>
    /// This class transfers the information needed from the CBD object hierarchy to the bus signal object.
    /// </summary>
    internal static class SignalDecodingInfoCreator
    {
        #region Public API

        /// <summary>
        ///  Will always fill a complete decoding information which is: DataType, MonitoringScaling_Factor, ..._Offset, ByteOrder, SignalBitStart, ValueNamePairs
        /// </summary>
        /// <param name="physicalSignal"></param>
        /// <param name="signalRef"></param>
        /// <param name="switchCode"></param>
        /// <param name="layout"></param>
        /// <exception cref="System.ArgumentNullException"></exception>
        internal static void FillDecodingInfoOfPhysicalSignal(ref IBmPhysicalSignal physicalSignal, IISignal signalRef, long switchCode, LayoutStruct? layout)
        {
            // A missing target is rejected outright, while a missing signal reference is allowed
            // and produces defaults below.
            if (physicalSignal == null)
                throw new ArgumentNullException(nameof(physicalSignal));
            // Every later write, including those made by the ref helpers, goes through this
            // decoding-info reference.
            var decodingInfo = physicalSignal.DecodingInfo;
            // One identity instance (factor 1, offset 0) is assigned to both scalings, so a signal
            // without compu methods still ends up with a defined scaling.
            var baseScalingInfo = new LinearScalingInfo(1.0, 0.0);
            decodingInfo.MonitoringScalingInfo = baseScalingInfo;
            physicalSignal.InstrumentationScalingInfo = baseScalingInfo;
            // Without a signal reference the signal gets defaults: Motorola order, start bit 0,
            // unsigned, empty unit, length 0, no mode manager, ModeIndex -1. Value-name pairs are
            // left untouched.
            if (signalRef == null)
            {
                decodingInfo.ByteLayout = Data.Model.Bus.Enums.MessageEndianess.Motorola;
                decodingInfo.SignalStartBit = 0;
                decodingInfo.DataType = (int)E_MM_DataType.UnSigned;
                decodingInfo.Unit = string.Empty;
                decodingInfo.Length = 0;
                decodingInfo.IsModeManager = false;
                decodingInfo.ModeIndex = -1;
                return;
            }

            // An unset bit length becomes 0, which the size guess below treats as UINT8 and maps
            // to Unsigned.
            decodingInfo.Length = (int)(signalRef.BitLength_isSet ? signalRef.BitLength : 0);
            // The guess only fixes a width. For example, 12 bits gives UINT16, which maps to
            // Unsigned; only a coded type can yield Signed or a string type.
            var baseDataType = DetermineBaseDataTypeByBitLength(decodingInfo.Length);
            ////Base DataType is only relevant for scaling. all other c/partial-objects also think that ECodedBaseType is more important...
            decodingInfo.DataType = MapBaseDataTypeToMmDataType(baseDataType);
            if (signalRef.Coding != null)
            {
                var coding = signalRef.Coding;
                decodingInfo.Unit = coding.Unit?.DisplayName ?? string.Empty;
                // A set coded base type replaces the length-based guess, for example SINT16
                // becomes Signed.
                if (coding.CodedType_isSet && coding.CodedType.BaseDataType_isSet)
                    FillDataTypeFromCodedType(coding.CodedType, ref decodingInfo);
                // The property pattern requires Category_isSet and a non-null CompuScales; the
                // count test itself accepts any list, including an empty one.
                var convertedCompuScales = coding.CompuMethods.Where(c => c is { Category_isSet: true, CompuScales.Count: >= 0 });
                foreach (var scales in convertedCompuScales)
                {
                    var compuMethodCategory = BusDataImporterHelper.GetCompuMethodCategoryFromString(scales.Category);
                    // Monitoring scaling only sees Conversion scales, while the instrumentation
                    // check below receives all scales of the method.
                    var convertedCompuScaleEnumerable = GetCompuScalesThatAreConverted(scales);
                    // A failed extraction falls back to identity rather than keeping an earlier
                    // method's result.
                    if (TryGetMonitoringScalingInfo(physicalSignal, compuMethodCategory, convertedCompuScaleEnumerable, decodingInfo.ValueNamePairs, out var tempMonitoringScalingInfo))
                        physicalSignal.DecodingInfo.MonitoringScalingInfo = tempMonitoringScalingInfo;
                    else
                        physicalSignal.DecodingInfo.MonitoringScalingInfo = baseScalingInfo;
                    // Instrumentation scaling is set to null, not identity, whenever the
                    // text-table condition in TryGetBusManagerScalingInfo is not met.
                    if (TryGetBusManagerScalingInfo(compuMethodCategory, coding, scales.CompuScales, out var tempInstrumentationScalingInfo))
                        physicalSignal.InstrumentationScalingInfo = tempInstrumentationScalingInfo;
                    else
                        physicalSignal.InstrumentationScalingInfo = null;
                }
            }

            if (layout != null)
            {
                var layoutStruct = (LayoutStruct)layout;
                // A layout with no start bit set leaves SignalStartBit as it already was; the same
                // holds for an unset endianness.
                FillStartPositionFromLayoutStruct(layoutStruct, ref decodingInfo);
                FillByteEndiannessFromLayoutStruct(layoutStruct, ref decodingInfo);
            }
            else
            {
                decodingInfo.SignalStartBit = 0;
                decodingInfo.ByteLayout = Data.Model.Bus.Enums.MessageEndianess.Motorola;
            }

            // -1 means no mode; any other code is truncated to int, and in the -1 case ModeIndex
            // keeps its existing value.
            if (switchCode != -1)
                decodingInfo.ModeIndex = (int)switchCode;
        }

        /// <summary>
        /// Succeeds only for a TextTable category with more than one scale, at least one of which
        /// is a valid text entry. The factor and offset then come from the first usable numeric
        /// scale across all compu methods of the coding, not just this one.
        /// </summary>
        private static bool TryGetBusManagerScalingInfo(ECompuMethodCategory compuMethodCategory, ICoding coding, IEnumerable<ICompuScale> compuScalesEnumerable, out LinearScalingInfo busManagerScalingInfo)
        {
            busManagerScalingInfo = null;
            var compuScalesList = compuScalesEnumerable != null ? compuScalesEnumerable.ToList() : null;
            if (compuMethodCategory == ECompuMethodCategory.TextTable && compuScalesList is { Count: > 1 } && compuScalesList.Any(IsTextTable))
            {
                ////Retrieve the scale and offset for the first linear compuscale even if during first iteration of the loop
                ////also text table or bit decoding is retrieved
                var (factor, offset) = GetScaleAndOffsetForFirstLinearCompuScaleLikeBusManager(coding);
                busManagerScalingInfo = new LinearScalingInfo(factor, offset);
                return true;
            }
            return false;
        }
        private static IEnumerable<ICompuScale> GetCompuScalesThatAreConverted(ICompuMethod compuMethod)
        {
            return compuMethod.CompuScales.Where(c => c.CompuScaleType == ECompuScaleType.Conversion);
        }

        /// <summary>
        /// Picks a factor and offset per compu method category. Identical yields identity. Linear
        /// and TextTableMapping use the first scale that has numerators, with identity as fallback.
        /// BitMasking and Undefined succeed only when scales exist. TextTable and Rational also
        /// append value-name pairs. All other categories return false.
        /// </summary>
        private static bool TryGetMonitoringScalingInfo(IBnObject parent, ECompuMethodCategory compuMethodCategory, IEnumerable<ICompuScale> compuScalesEnumerable, IPhysicalSignalValueNamePairs physicalSignalValueNamePairs, out LinearScalingInfo monitoringScalingInfo)
        {
            monitoringScalingInfo = null;
            var compuScalesList = compuScalesEnumerable != null ? compuScalesEnumerable.ToList() : null;
            var noScalingOffsetScalingInfo = new LinearScalingInfo(1.0, 0.0);
            switch (compuMethodCategory)
            {
                // Identity here ignores any numerators the scales might carry.
                case ECompuMethodCategory.Identical:
                {
                    monitoringScalingInfo = noScalingOffsetScalingInfo;
                    break;
                }
                case ECompuMethodCategory.Linear:
                case ECompuMethodCategory.TextTableMapping:
                {
                    var (factor, offset) = GetFactorAndOffset(compuScalesList);
                    monitoringScalingInfo = new LinearScalingInfo(factor, offset);
                    break;
                }
                case ECompuMethodCategory.BitMasking:
                case ECompuMethodCategory.Undefined:
                {
                    // An empty or null list leaves the result null, so the caller falls back to
                    // identity.
                    if (compuScalesList is { Count: > 0 })
                    {
                        var (factor, offset) = GetFactorAndOffset(compuScalesList);
                        monitoringScalingInfo = new LinearScalingInfo(factor, offset);
                    }
                    break;
                }
                case ECompuMethodCategory.TextTable:
                {
                    // A null list yields false and adds no value-name pairs.
                    if (compuScalesList != null)
                    {
                        if (compuScalesList.Count > 0)
                        {
                            var (factor, offset) = GetFactorAndOffset(compuScalesList);
                            monitoringScalingInfo = new LinearScalingInfo(factor, offset);
                        }
                        else
                            ////Seen in ARXML for signals that are called mode switch
                            monitoringScalingInfo = noScalingOffsetScalingInfo;

                        // Pair limits are converted with the same factor and offset that this
                        // category produces.
                        FillValueNamePairsFromVerbalTableRangeScaling(parent, compuScalesList, ref physicalSignalValueNamePairs);
                    }
                    break;
                }
                case ECompuMethodCategory.Rational:
                {
                    FillValueNamePairsFromVerbalTableRangeScaling(parent, compuScalesList, ref physicalSignalValueNamePairs);
                    monitoringScalingInfo = noScalingOffsetScalingInfo;
                    break;
                }
                case ECompuMethodCategory.SclLinear:
                case ECompuMethodCategory.ScaleLinearAndText:
                case ECompuMethodCategory.Force:
                default:
                    break;
            }
            return monitoringScalingInfo != null;
        }

        /// <summary>
        ///  Fills the potentially active mode, code and DataType.
        /// </summary>
        /// <param name="physicalSignal"></param>
        /// <param name="muxSwitch"></param>
        internal static void FillDecodingInfoFromMuxSwitch(IMuxSwitch muxSwitch, ref IBmPhysicalSignal physicalSignal)
        {
            // Null input is ignored silently instead of throwing.
            if (muxSwitch == null || physicalSignal == null)
                return;
            var decodingInfo = physicalSignal.DecodingInfo;
            var length = muxSwitch.BitLength_isSet ? muxSwitch.BitLength : 0;
            // A switch is always the mode manager itself, so its ModeIndex is reset to -1 and its
            // scaling to identity.
            decodingInfo.Length = (int)length;
            decodingInfo.MonitoringScalingInfo = new LinearScalingInfo(1.0, 0.0);
            decodingInfo.Unit = string.Empty;
            decodingInfo.IsModeManager = true;
            decodingInfo.ModeIndex = -1;
            // Without a layout, start bit and byte layout keep their previous values.
            if (muxSwitch.Layout_isSet)
            {
                FillStartPositionFromLayoutStruct(muxSwitch.Layout, ref decodingInfo);
                FillByteEndiannessFromLayoutStruct(muxSwitch.Layout, ref decodingInfo);
            }
            // The data type comes only from the bit length, because a switch has no coded type
            // here.
            var baseDataType = DetermineBaseDataTypeByBitLength(length);
            decodingInfo.DataType = MapBaseDataTypeToMmDataType(baseDataType);
        }

        #endregion

        #region Private API

        /// <summary>
        /// The isSet test repeats the caller's check, so an unset base type leaves DataType
        /// unchanged.
        /// </summary>
        private static void FillDataTypeFromCodedType(CodedTypeStruct codedTypeStruct, ref ISignalDecodingInfo decodingInfo)
        {
            if (codedTypeStruct.BaseDataType_isSet)
            {
                var baseDataType = codedTypeStruct.BaseDataType;
                decodingInfo.DataType = MapBaseDataTypeToMmDataType(baseDataType);
            }
        }

        private static void FillStartPositionFromLayoutStruct(LayoutStruct layout, ref ISignalDecodingInfo decodingInfo)
        {
            if (layout.StartBitPosition_isSet)
                decodingInfo.SignalStartBit = layout.StartBitPosition;
        }

        private static void FillByteEndiannessFromLayoutStruct(LayoutStruct layout, ref ISignalDecodingInfo decodingInfo)
        {
            if (!layout.Endianness_isSet)
            {
                return;
            }

            // Explicit maps to INTEL when IsStartBitLsb is true and to IntelMsb when it is false
            // or null. MotorolaLsb maps directly. Implicit, Opaque and unknown values map to
            // Motorola.
            switch (layout.Endianness)
            {
                case EEndianness.Explicit:
                {
                    decodingInfo.ByteLayout = layout.IsStartBitLsb is true ? Data.Model.Bus.Enums.MessageEndianess.INTEL : Data.Model.Bus.Enums.MessageEndianess.IntelMsb;
                    break;
                }
                case EEndianness.MotorolaLsb:
                {
                    decodingInfo.ByteLayout = Data.Model.Bus.Enums.MessageEndianess.MotorolaLsb;
                    break;
                }
                case EEndianness.Implicit:
                case EEndianness.Opaque:
                default:
                {
                    decodingInfo.ByteLayout = Data.Model.Bus.Enums.MessageEndianess.Motorola;
                    break;
                }
            }
        }

        /// <summary>
        /// Scans every scale of every compu method in order, skipping unset or Text scales and
        /// scales with invalid numerators or denominators. The first remaining scale decides the
        /// result. A valid scale of a type other than the two handled below returns identity
        /// immediately.
        /// </summary>
        private static (double factor, double offset) GetScaleAndOffsetForFirstLinearCompuScaleLikeBusManager(ICoding coding)
        {
            (double factor, double offset) returnValue = (1.0, 0.0);
            if (coding == null)
                return returnValue;
            var arxmlCompuScales = coding.CompuMethods.SelectMany(c => c.CompuScales);
            foreach (var scale in arxmlCompuScales)
            {
                if (scale.CompuScaleType_isSet == false || scale.CompuScaleType == ECompuScaleType.Text)
                    continue;
                var type = scale.CompuScaleType;
                var numerators = scale.CompuNumerators_V;
                if (!IsValidNumerator(numerators))
                    continue;
                var numerator0 = numerators[0];
                var numerator1 = numerators[1];
                double factor = 1.0, offset = 0.0;
                var denominators = scale.CompuDenominators_V;
                if (!IsValidDenominator(denominators))
                    continue;

                // A null or empty denominator list counts as 1.
                var denominator = denominators is { Length: > 0 } ? denominators[0] : 1.0;
                switch (type)
                {
                    // For example, numerators [5, 2] with denominator [4] give factor 0.5 and
                    // offset 1.25.
                    case ECompuScaleType.Conversion:
                        factor = numerator1 / denominator;
                        offset = numerator0 / denominator;
                        break;
                    // The inverse is solved for the raw value. With numerators [5, 2] and
                    // denominator [4], this gives factor 2 and offset -2.5.
                    case ECompuScaleType.InverseConversion:
                        factor = denominator / numerator1;
                        offset = -numerator0 / numerator1;
                        break;
                }

                return (factor, offset);
            }
            return returnValue;
        }

        /// <summary>
        /// Requires a linear polynomial: at least two terms, a non-zero second term, and all higher
        /// terms zero. So [3, 0.1, 0] passes and [3, 0.1, 2] fails.
        /// </summary>
        private static bool IsValidNumerator(IList<double> numerators)
        {
            return numerators is { Count: >= 2 } && !numerators.ElementAt(1).Equals(0.0) && numerators.Skip(2).All(x => x.Equals(0.0));
        }

        private static bool IsValidDenominator(IList<double> denominators)
        {
            // True for a null or empty list. Otherwise the first term must be non-zero and every
            // later term zero.
            return denominators is not { Count: not 0 } || (!denominators.ElementAt(0).Equals(0.0) && denominators.Skip(1).All(el => el.Equals(0.0)));
        }

        private static bool IsTextTable(ICompuScale scale)
        {
            // A text entry needs both limits set, a non-null text constant, and a lower limit not
            // above the upper limit.
            return scale != null && scale.UpperLimit_isSet && scale.LowerLimit_isSet && scale.CompuConst_VT != null && scale.LowerLimit <= scale.UpperLimit;
        }

        /// <summary>
        /// Accepts entries widest range first and skips any closed range that overlaps one already
        /// accepted, so wider ranges win. For example, [0,10] "A" beats [5,5] "B". Raw limits are
        /// truncated to long, physical limits are raw * factor + offset, and the pairs are appended
        /// sorted by lower limit without clearing existing ones.
        /// </summary>
        private static void FillValueNamePairsFromVerbalTableRangeScaling(IBnObject parent, IEnumerable<ICompuScale> compuScales, ref IPhysicalSignalValueNamePairs pairs)
        {
            var compuScalesList = compuScales.ToList();
            var (factor, offset) = GetFactorAndOffset(compuScalesList);
            var valueNamePairList = new List<IPhysicalSignalValueNamePair>();
            var verbalTableCompuScales = compuScalesList
                .Where(IsTextTable).OrderByDescending(c => c.UpperLimit - c.LowerLimit).ToList();
            var rangeTree = new RangeTreeAvl();
            foreach (var scale in verbalTableCompuScales)
            {
                var currentRange = new Range(scale.LowerLimit, scale.UpperLimit, Range.RangeClassification.LeftClosedRightClosed);
                if (rangeTree.Intersects(currentRange))
                    continue;
                var lowerLimitValue = (scale.LowerLimit * factor) + offset;
                var upperLimitValue = (scale.UpperLimit * factor) + offset;
                valueNamePairList.Add(new PhysicalSignalValueNamePair(scale.CompuConst_VT, parent, (long)scale.LowerLimit, lowerLimitValue, (long)scale.UpperLimit, upperLimitValue));
                rangeTree.Insert(currentRange);
            }
            foreach (var pair in valueNamePairList.OrderBy((c) => c.LowerLimit))
                pairs.Add(pair);
        }

        /// <summary>
        /// Only the first scale with numerators is considered; if it cannot be read, identity is
        /// returned even when later scales could be.
        /// </summary>
        private static (double factor, double offset) GetFactorAndOffset(IEnumerable<ICompuScale> compuScales)
        {
            var scale = compuScales.FirstOrDefault(c => c.CompuNumerators_V != null);
            if (scale == null || !TryGetFactorAndOffsetFromCompuScale(scale, out var factor, out var offset))
            {
                factor = 1.0;
                offset = 0.0;
            }
            return (factor, offset);
        }

        /// <summary>
        /// Accepts two or three numerators, where a third must be zero and the factor non-zero. A
        /// null or empty denominator list keeps the raw values. A single denominator divides both
        /// values unless it is zero. For example, numerators [10, 4] with denominator [2] give
        /// factor 2 and offset 5.
        /// </summary>
        private static bool TryGetFactorAndOffsetFromCompuScale(ICompuScale compuScale, out double factor, out double offset)
        {
            var factorAndOffsetRetrieved = false;
            factor = 1.0;
            offset = 0.0;
            if (compuScale?.CompuNumerators_V == null)
                return factorAndOffsetRetrieved;
            var numerators = compuScale.CompuNumerators_V;
            if (numerators.Length is not (2 or 3))
                return factorAndOffsetRetrieved;
            if (!(numerators.Length == 2 || IsNullValue(numerators[2])))
                return factorAndOffsetRetrieved;
            factor = numerators[1];
            offset = numerators[0];
            if (IsNullValue(factor))
                return factorAndOffsetRetrieved;
            var denominators = compuScale.CompuDenominators_V;
            if (denominators == null)
                factorAndOffsetRetrieved = true;
            else if (denominators.Length == 1)
            {
                var denominator = denominators[0];
                ////Division by zero check should have happened already. Avoid floating-point precision rounding error check
                if (Math.Abs(1 - denominator) < double.Epsilon)
                {
                    factorAndOffsetRetrieved = true;
                }
                else if (!IsNullValue(denominator))
                {
                    factor /= denominator;
                    offset /= denominator;
                    factorAndOffsetRetrieved = true;
                }
            }
            else if (denominators.Length > 1)
            {
                var denominator = denominators[0];
                ////Only the first denominator is checked
                if (!IsNullValue(denominator))
                {
                    // The count includes the first entry, so [2, 0, 0] divides by 2 while [2, 3]
                    // fails.
                    long numberOfNonZeroDenominators = 0;
                    foreach (var d in denominators)
                    {
                        if (!IsNullValue(d))
                            numberOfNonZeroDenominators++;
                    }
                    if (numberOfNonZeroDenominators == 1)
                    {
                        if (Math.Abs(1 - denominator) < double.Epsilon)
                        {
                            factorAndOffsetRetrieved = true;
                        }
                        else
                        {
                            factor /= denominator;
                            offset /= denominator;
                            factorAndOffsetRetrieved = true;
                        }
                    }
                }
            }
            else
                factorAndOffsetRetrieved = true;
            return factorAndOffsetRetrieved;
        }
        /// <summary>
        /// Widths 0 to 8 give UINT8, up to 16 UINT16, up to 32 UINT32, and up to 64 UINT64.
        /// Anything wider stays UNKNOWN, which the mapper turns into Unsigned.
        /// </summary>
        private static EDataType DetermineBaseDataTypeByBitLength(long valueBitLength)
        {
            var baseDataType = EDataType.UNKNOWN;
            if (valueBitLength <= 8)
                baseDataType = EDataType.UINT8;
            else if (valueBitLength <= 16)
                baseDataType = EDataType.UINT16;
            else if (valueBitLength <= 32)
                baseDataType = EDataType.UINT32;
            else if (valueBitLength <= 64)
                baseDataType = EDataType.UINT64;
            return baseDataType;
        }

        /// <summary>
        /// The signed widths collapse to Signed and the two ASCII types map to string kinds.
        /// Everything else, including UNKNOWN, becomes Unsigned.
        /// </summary>
        private static int MapBaseDataTypeToMmDataType(EDataType codedTypeBaseDataType)
        {
            switch (codedTypeBaseDataType)
            {
                case EDataType.SINT8:
                case EDataType.SINT16:
                case EDataType.SINT32:
                case EDataType.SINT64:
                {
                    return (int)E_MM_DataType.Signed;
                }
                case EDataType.A_ASCIISTRING:
                {
                    return (int)E_MM_DataType.AutomationString;
                }
                case EDataType.A_ASCIISTRING_V:
                {
                    return (int)E_MM_DataType.AutomationArrayString;
                }
                case EDataType.UINT8:
                case EDataType.UINT16:
                case EDataType.UINT32:
                case EDataType.UINT64:
                default:
                {
                    return (int)E_MM_DataType.UnSigned;
                }
            }
        }

        private static bool IsNullValue(double doubleValue)
        {
            // With double.Epsilon as the bound, only exact zero (or negative zero) counts as null.
            return Math.Abs(doubleValue - 0) < double.Epsilon;
        }

        #endregion
    }
}
