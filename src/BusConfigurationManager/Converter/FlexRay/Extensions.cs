/*
 * Helpers for turning a parsed FlexRay bus configuration document into the data model. The REF
 * overloads resolve an IDREF by finding the element with the same ID, either in a given variation
 * or in the bus system's first variation. They log an error through the shared class logger when
 * the match count is not exactly one, then return a match. Other helpers create missing trace
 * groups on a parent, expose frame collections as sequences, grow physical signal lists, detect
 * array-typed trace entries and test for null or empty collections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.BusConfigurationDocument.FLEXRAY;
using torneTec.BusNavigator.Data.Model.Features.Interfaces.FlexRay;
using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces.FlexRay;
using NLog;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.FlexRay;

public static class Extensions
{
    /// <summary>
    /// Sets a new group with an empty name on parent only when obj is null; an existing instance is
    /// left as it is.
    /// </summary>
    public static void EnsureCreated(this ISignalTrcAliveCounterGroupTx obj, ISignalTrcEntriesTx parent)
    {
        if (obj is null)
        {
            parent.AliveCounterGroup = new FlexRaySignalTrcAliveCounterGroupTx(parent, string.Empty);
        }
    }

    public static void EnsureCreated(this ISignalTrcTxInspectGroup obj, ISignalTrcEntriesTx parent)
    {
        if (obj is null)
        {
            parent.TxInspectGroup = new FlexRaySignalTrcTxInspectGroup(parent, string.Empty);
        }
    }
    
    public static CHANNELTYPE1 REF(this CHANNELREF obj, VARIATIONTYPE variationtype)
    {
        IEnumerable<CHANNELTYPE1> collection =
            variationtype.ELEMENTS.CHANNELS.Cast<CHANNELTYPE1>().Where(a => a.ID.Equals(obj.IDREF));
        // The query runs twice, once for Count and once for the result. With two matches this logs
        // and returns the first; with none it logs and returns null.
        if (collection.Count() != 1)
        {
            ClassLogger.Error(collection.Any() ? "Channel IDs in Elements collection are not unique." : $"Channel ID {obj.IDREF} is not in Elements collection.");
        }

        return collection.FirstOrDefault();
    }

    public static CHANNELTYPE1 REF(this CHANNELREF obj, BUSSYSTEMTYPE bussystemtype)
    {
        IEnumerable<CHANNELTYPE1> collection =
            bussystemtype.VARIATIONS.VARIATION[0].ELEMENTS.CHANNELS.Cast<CHANNELTYPE1>()
                .Where(a => a.ID.Equals(obj.IDREF));
        if (collection.Count() != 1)
        {
            ClassLogger.Error("Channel IDs in Elements collection are not unique.");
        }

        // Unlike the variation overload, First throws when nothing matches, after the error is
        // logged.
        return collection.First();
    }

    public static PDUTYPE REF(this PDUREF obj, VARIATIONTYPE variationtype)
    {
        IEnumerable<PDUTYPE> collection = variationtype.ELEMENTS.PDUS.Where(a => a.ID.Equals(obj.IDREF));
        if (collection.Count() != 1)
        {
            ClassLogger.Error("Pdus IDs in Elements collection are not unique.");
        }

        return collection.First();
    }

    public static PDUTYPE REF(this PDUREF obj, BUSSYSTEMTYPE bussystemtype)
    {
        IEnumerable<PDUTYPE> collection =
            bussystemtype.VARIATIONS.VARIATION[0].ELEMENTS.PDUS.Where(a => a.ID.Equals(obj.IDREF));
        if (collection.Count() != 1)
        {
            ClassLogger.Error("Pdus IDs in Elements collection are not unique.");
        }

        return collection.First();
    }

    public static SIGNALTYPE REF(this SIGNALINSTANCEREF obj, VARIATIONTYPE variationtype,
        INCLUDEDPDUTYPE2 includedpdutype)
    {
        // Resolution takes three steps: the included PDU reference is resolved, then the signal
        // instance is found inside that PDU, then its SIGNALREF is looked up in the variation's
        // signals.
        IEnumerable<SIGNALINSTANCETYPE> collection =
            REF(includedpdutype.PDUREF, variationtype).SIGNALINSTANCES.Where(a => a.ID.Equals(obj.IDREF));
        if (collection.Count() != 1)
        {
            ClassLogger.Error("Signal IDs in Elements collection are not unique.");
        }

        SIGNALINSTANCETYPE signal = collection.First();

        // No count check is made here; a duplicate signal ID silently yields the first one, and a
        // missing one makes First throw.
        IEnumerable<SIGNALTYPE> signals =
            variationtype.ELEMENTS.SIGNALS.Where(a => a.ID.Equals(signal.SIGNALREF.IDREF));

        return signals.First();
    }

    public static CODINGTYPE REF(this CODINGREF obj, BUSSYSTEMTYPEPROCESSINGINFORMATION processinginformation)
    {
        IEnumerable<CODINGTYPE> collection = processinginformation.CODINGS.Where(a => a.ID.Equals(obj.IDREF));
        if (collection.Count() != 1)
        {
            ClassLogger.Error("Codings IDs in Elements collection are not unique.");
        }

        return collection.First();
    }

    public static CODINGTYPE REF(this CODINGREF obj, BUSSYSTEMTYPE bussystemtype)
    {
        IEnumerable<CODINGTYPE> collection =
            bussystemtype.PROCESSINGINFORMATION.CODINGS.Where(a => a.ID.Equals(obj.IDREF));
        if (collection.Count() != 1)
        {
            ClassLogger.Error("Codings IDs in Elements collection are not unique.");
        }

        return collection.First();
    }

    public static IEnumerable<IFlexRayFrameTriggering> Enumerate(this IFlexRayFrameTriggerings objects)
    {
        // The cast throws InvalidCastException if the collection does not implement the generic
        // sequence interface.
        return new EnumeratorEnumerable<IFlexRayFrameTriggering>(((IEnumerable<IFlexRayFrameTriggering>)objects)
            .GetEnumerator());
    }

    public static IEnumerable<IFlexRayFrameTiming> Enumerate(this IFlexRayFrameTimings objects)
    {
        return new EnumeratorEnumerable<IFlexRayFrameTiming>(((IEnumerable<IFlexRayFrameTiming>)objects)
            .GetEnumerator());
    }

    public static FlexRayPhysicalSignal GetCreateItem(this IPhysicalSignals signals, int index)
    {
        // This cast fails for any IPhysicalSignals implementation other than PhysicalSignals.
        PhysicalSignals signalsImpl = (PhysicalSignals)signals;

        // At most one signal is appended, which fits callers that fill the list in order: with
        // Count 2 and index 2, a third signal is added and returned.
        if (index + 1 > signals.Count)
        {
            FlexRayPhysicalSignal newSignal = new FlexRayPhysicalSignal(signals.Parent, string.Empty);
            signalsImpl.Add(newSignal);
        }

        return (FlexRayPhysicalSignal)signalsImpl[index];
    }

    public static bool IsArrayType(this SIGNALTRCALIVECOUNTERGROUPTX obj)
    {
        // Array-typed if any member entry is; IsArrayType treats null entries as false, so absent
        // members are tolerated.
        return obj.OFFSET.IsArrayType() || obj.VALUE.IsArrayType() || obj.RUNTIMEBEHAVIOR.IsArrayType();
    }

    public static bool IsArrayType(this SIGNALTRCTXINSPECTGROUP obj)
    {
        return obj.TXVALUE.IsArrayType() || obj.TXPHYSICALVALUE.IsArrayType() || obj.AVAILABLESLVALUE.IsArrayType() ||
               obj.AVAILABLESLPHYSICALVALUE.IsArrayType();
    }

    public static bool IsArrayType(this TRCENTRYTYPE obj)
    {
        // The length counts only when its Specified flag is set, so an unset length or a length of
        // 0 means a scalar entry.
        return obj is not null && obj.ARRAYLENGTHSpecified && obj.ARRAYLENGTH != 0;
    }

    public static bool IsNullOrEmpty<T>(this ICollection<T>? input)
    {
        // Collections take this overload over the sequence one, checking Count without
        // enumerating.
        return input is null || input.Count == 0;
    }

    public static bool IsNullOrEmpty<T>(this IEnumerable<T>? source)
    {
        // Any reads at most one element, but a lazy source still runs its query up to that point.
        return source is null || !source.Any();
    }

    /// <summary>
    /// Shared by every REF overload to report lookups whose match count is not one.
    /// </summary>
    private static readonly ILogger ClassLogger = LogManager.GetCurrentClassLogger();
}
