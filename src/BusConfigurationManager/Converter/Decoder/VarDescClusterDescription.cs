/*
 * Answers FlexRay cluster queries from an in-memory FlexRayCommunicationMatrix handed to the
 * constructor, so code written against IFlexRayClusterDescription can read a matrix without a
 * separate description file. Cluster-wide values come straight from the matrix's
 * ClusterParameters. Channel, frame, PDU and signal queries walk NetworkNodes, then Channels,
 * Frames, PDUs and PhysicalSignals with LINQ, matching on ID for channels, frame triggerings and
 * frames and on Name for PDUs and signals, and they take the first hit. The only state is the
 * matrix reference and each call rebuilds its query, so calls can come in any order and reflect
 * the matrix as it is at call time. Reference strings returned by one query are the keys another
 * takes: PDU and signal references are plain names, and the "type ref" methods return their
 * argument unchanged. Many members throw NotSupportedException, and a lookup with no match fails
 * inside Enumerable.First with InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using torneTec.BusCodingLib.FlexRay;
using torneTec.BusCodingLib.BusCoding;
using torneTec.BusNavigator.BusConfigurationDocument.FLEXRAY;
using torneTec.BusCodingLib;
using torneTec.BusCodingLib.BusCodingInterval;
using System.Linq;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.Decoder
{
    /// <summary>
    /// Nothing is cached, so repeated queries for the same ID repeat the full tree walk, whose cost
    /// grows with the number of nodes, channels, frames, PDUs and signals in the matrix.
    /// </summary>
    public class VarDescClusterDescription : IFlexRayClusterDescription
    {
        /// <summary>
        /// The single source of every answer; it has a public setter, so replacing it between calls
        /// redirects all later queries to the new matrix, and no member checks it for null.
        /// </summary>
        public FlexRayCommunicationMatrix CommunicationMatrix { get; set; }

        /// <summary>
        /// Stores the matrix as given; a null argument is accepted here and only fails later, with
        /// NullReferenceException, when a member dereferences CommunicationMatrix.
        /// </summary>
        public VarDescClusterDescription(FlexRayCommunicationMatrix communicationMatrix)
        {
            CommunicationMatrix = communicationMatrix;
        }

        #region IFlexRayClusterDescription-Member

        public string FibexXMLFileName
        {
            // Reports the matrix's SourceDBCFile, that is, whatever file the matrix was built
            // from; nothing is opened or parsed here.
            get { return CommunicationMatrix.SourceDBCFile; }
        }

        public string ProjectID
        {
            // Throws on every read, as do ClusterID and GetNumClusters below, so callers of this
            // implementation must not rely on these three properties.
            get { throw new NotSupportedException(); }
        }

        public string ClusterID
        {
            get { throw new NotSupportedException(); }
        }

        public byte GetNumClusters
        {
            get { throw new NotSupportedException(); }
        }

        public BitCountingType GetBitCountingForPDUInFRAME_AUX()
        {
            // Both inputs are cluster-wide, so every PDU in every frame gets the same bit
            // counting; no per-PDU flag is consulted here, unlike in
            // GetBitCountingForDataInPDU_AUX.
            var bitCountingForPdu = CommunicationMatrix.ClusterParameters.BitCountingPolicy;


            bool isHighLowBitOrder = CommunicationMatrix.ClusterParameters.IsHighLowBitOrder;
            // The policy picks the Intel or Motorola family and IsHighLowBitOrder picks the MSB or
            // LSB variant, e.g. Intel with IsHighLowBitOrder true gives IntelMSB, while Motorola
            // with false gives MotorolaLSB.
            switch (bitCountingForPdu)
            {
                case BitCountingPolicy.Motorola:
                    if (!isHighLowBitOrder)
                        return BitCountingType.MotorolaLSB;
                    return BitCountingType.MotorolaMSB;
                case BitCountingPolicy.Intel:
                    if (!isHighLowBitOrder)
                        return BitCountingType.IntelLSB;
                    return BitCountingType.IntelMSB;
                // Any policy value other than Motorola and Intel is treated exactly like Motorola,
                // so an unlisted policy still yields a Motorola variant instead of an exception.
                default:
                    if (!isHighLowBitOrder)
                        return BitCountingType.MotorolaLSB;
                    return BitCountingType.MotorolaMSB;
            }
        }

        /// <summary>
        /// Same policy-to-family mapping as GetBitCountingForPDUInFRAME_AUX, but the MSB/LSB choice
        /// comes from the caller's flag, such as the value GetFRAMEType_PDU_IS_HIGHLOWBYTEORDER
        /// returns, rather than from the cluster's bit-order flag.
        /// </summary>
        public BitCountingType GetBitCountingForDataInPDU_AUX(bool isHighLowByteOrder)
        {
            var bitCountingForData = CommunicationMatrix.ClusterParameters.BitCountingPolicy;
            // Example: policy Intel with isHighLowByteOrder false gives IntelLSB, and Motorola
            // with true gives MotorolaMSB; with one policy, a passed flag that differs from the
            // cluster's IsHighLowBitOrder makes the two bit-counting methods return different
            // variants.
            switch (bitCountingForData)
            {
                case BitCountingPolicy.Intel:
                    if (!isHighLowByteOrder)
                        return BitCountingType.IntelLSB;
                    return BitCountingType.IntelMSB;
                case BitCountingPolicy.Motorola:
                    if (!isHighLowByteOrder)
                        return BitCountingType.MotorolaLSB;
                    return BitCountingType.MotorolaMSB;
                // As in the PDU-in-frame method, an unlisted policy falls back to the Motorola
                // variants.
                default:
                    if (!isHighLowByteOrder)
                        return BitCountingType.MotorolaLSB;
                    return BitCountingType.MotorolaMSB;
            }
        }

        /// <summary>
        /// The unqualified call binds to the public double overload of GetCLUSTERType_MACROTICK,
        /// not to the explicit interface member further down that throws, because explicit
        /// implementations are not reachable by simple name.
        /// </summary>
        public ushort GetCLUSTERType_Slot_µs_AUX()
        {
            var macroTick = GetCLUSTERType_MACROTICK();
            var staticSlots = GetCLUSTERType_STATICSLOT();
            // The double product is truncated toward zero by the ushort cast, e.g. MacroTick 1.375
            // and StaticSlot 24 give 33.0, hence 33, while StaticSlot 23 gives 31.625, hence 31; a
            // product of 65536 or more does not fit, and in an unchecked context C# leaves that
            // conversion's result unspecified.
            return (ushort)(macroTick * staticSlots);
        }

        public bool GetCLUSTERType_IS_HIGHLOWBITORDER()
        {
            // Cluster-wide flag that also drives the MSB/LSB choice in
            // GetBitCountingForPDUInFRAME_AUX.
            return CommunicationMatrix.ClusterParameters.IsHighLowBitOrder;
        }

        /// <summary>
        /// Returns the macrotick as a double; this overload is reachable only through the class
        /// type, since the interface's GetCLUSTERType_MACROTICK returns ushort and is bound to the
        /// explicit implementation near the end of the class.
        /// </summary>
        public double GetCLUSTERType_MACROTICK()
        {
            return CommunicationMatrix.ClusterParameters.MacroTick;
        }

        public ushort GetCLUSTERType_STATICSLOT()
        {
            // Read together with the macrotick by GetCLUSTERType_Slot_µs_AUX; this and the
            // neighbouring cluster getters pass stored values through with no conversion.
            return CommunicationMatrix.ClusterParameters.StaticSlot;
        }

        public ushort GetCLUSTERType_NUMBEROFSTATICSLOTS()
        {
            // Returned as stored; nothing here checks it against the slot IDs that
            // GetFRAMETRIGGERINGType_ABSSCHEDULINGTIMING_SLOTID reports.
            return CommunicationMatrix.ClusterParameters.NumberOfStaticSlots;
        }

        public ushort GetCLUSTERType_CYCLE()
        {
            return CommunicationMatrix.ClusterParameters.Cycle;
        }

        public byte GetCLUSTERType_PAYLOADLENGTHSTATIC()
        {
            return CommunicationMatrix.ClusterParameters.PayloadLengthStatic;
        }

        public string GetCLUSTERType_SHORTNAME()
        {
            // The cluster short name is the matrix's Name.
            return CommunicationMatrix.Name;
        }

        public List<string> GetCHANNELType_REFS()
        {
            // Flattens every node's channels in node order, then channel order; a channel listed
            // under several nodes contributes its ID once per node, since no Distinct is applied,
            // and an empty node list yields an empty list rather than an exception.
            var channelIDs = CommunicationMatrix.NetworkNodes.Enumerate().SelectMany(
                a => a.Channels.Enumerate(), (a, b) => b.ID);

            return channelIDs.ToList();
        }

        public FlxChannelType GetCHANNELType(string channelID)
        {
            // The anonymous pair carries the node only through the SelectMany result selector and
            // is dropped again by Select; the ID comparison is string.Equals, which is ordinal and
            // case-sensitive, so IDs must match exactly.
            var channels =
               CommunicationMatrix.NetworkNodes.Enumerate().
               SelectMany(a => a.Channels.Enumerate(), (a, b) => new { a, b }).
                   Where(a => a.b.ID.Equals(channelID)).
               Select(a => a.b);

            // First throws InvalidOperationException when no channel has the ID; otherwise only
            // the first match is read, and a match that is not a FlexRayChannel makes the as-cast
            // yield null and the property access throw NullReferenceException.
            if ((channels.First() as FlexRayChannel).IsChannelA)
                return FlxChannelType.A;
            // Any channel whose IsChannelA is false is reported as B; no third channel type is
            // produced.
            return FlxChannelType.B;
        }

        /// <summary>
        /// not supported .
        /// </summary>
        /// <returns></returns>
        public List<string> GetECUType_REFs()
        {
            // Because all ECU and controller queries throw, an interface caller gets no ECU,
            // controller or per-ECU PDU and signal references from this class;
            // GetFRAMETRIGGERING_TxECU_REF and GetFRAMETRIGGERING_RxECU_REF below throw as well.
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <returns></returns>
        public string GetECUType_SHORTNAME(string idRef)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <returns></returns>
        public List<string> GetECUType_CONTROLLER_REFs(string idRef)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="ecuID"></param>
        /// <param name="channelID"></param>
        /// <param name="frameTrigID"></param>
        /// <param name="rx"></param>
        /// <returns></returns>
        public List<string> GetECUTypeIncludedPduTypeREFS(string ecuID, string channelID, string frameTrigID, bool rx)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="ecuID"></param>
        /// <param name="channelID"></param>
        /// <param name="frameTrigID"></param>
        /// <param name="pduTypeID"></param>
        /// <param name="rx"></param>
        /// <returns></returns>
        public List<string> GetPDUTypeIncludedSignalREFS(string ecuID, string channelID, string frameTrigID, string pduTypeID, bool rx)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <returns></returns>
        public string GetControllerType_SHORTNAME(string idRef)
        {
            throw new NotSupportedException();
        }

        public List<string> GetCHANNEL_FRAMETRIGGERINGType_REFS(string channelID)
        {
            // Here Cast<FlexRayChannel> runs on each node's channel sequence, so an element of
            // another type throws InvalidCastException when the deferred query reaches it; First
            // stops at the first match, so elements after it are never cast.
            var channels =
                   CommunicationMatrix.NetworkNodes.Enumerate().
                   SelectMany(a => a.Channels.Enumerate().Cast<FlexRayChannel>(), (a, b) => new { a, b }).
                       Where(a => a.b.ID.Equals(channelID)).
                   Select(a => a.b);

            // Only the first channel with the ID is used; its frame triggerings are listed by ID
            // in stored order, and these IDs are the idRef values the FRAMETRIGGERING methods
            // below expect together with the same channelID.
            var frameTriggerings = channels.First().FrameTriggerings.Enumerate().Select(a => a.ID);

            return frameTriggerings.ToList();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="channelID"></param>
        /// <returns></returns>
        public ushort GetCHANNEL_FRAMETRIGGERINGType_MaxUsedSlot(string channelID)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <returns></returns>
        public string GetFRAMETRIGGERING_TxECU_REF(string idRef)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <returns></returns>
        public string GetFRAMETRIGGERING_RxECU_REF(string idRef)
        {
            throw new NotSupportedException();
        }

        public string GetFRAMETRIGGERINGType_FRAMEREF(string idRef, string channelID)
        {
            var channels =
               CommunicationMatrix.NetworkNodes.Enumerate().
               SelectMany(a => a.Channels.Enumerate().Cast<FlexRayChannel>(), (a, b) => new { a, b }).
                   Where(a => a.b.ID.Equals(channelID)).
               Select(a => a.b);

            // Triggerings are searched only inside the first matching channel, so a triggering ID
            // is resolved per channel; channels.First() here already throws
            // InvalidOperationException if the channel ID matched nothing.
            var frameTriggerings = channels.First().FrameTriggerings.Enumerate().Where(a => a.ID.Equals(idRef));


            // Throws InvalidOperationException if that channel holds no triggering with idRef.
            var frameTiggering = frameTriggerings.First();

            // The returned FrameRef is the key for the GetFRAMEType_* methods, which search frames
            // by ID across all channels rather than within this one.
            return frameTiggering.FrameRef;
        }

        public int GetFRAMETRIGGERINGType_NUM_ABSSCHEDULINGTIMINGS(string idRef, string channelID)
        {
            var channels =
              CommunicationMatrix.NetworkNodes.Enumerate().
              SelectMany(a => a.Channels.Enumerate().Cast<FlexRayChannel>(), (a, b) => new { a, b }).
                  Where(a => a.b.ID.Equals(channelID)).
              Select(a => a.b);

            // Repeats the channel-then-triggering search of GetFRAMETRIGGERINGType_FRAMEREF, with
            // the same exceptions for unknown IDs.
            var frameTriggerings = channels.First().FrameTriggerings.Enumerate().Where(a => a.ID.Equals(idRef));

            // Counts the triggering's FrameTimings, the collection that
            // GetFRAMETRIGGERINGType_ABSSCHEDULINGTIMING_SLOTID indexes with timingIndex.
            return frameTriggerings.First().FrameTimings.Count;
        }

        public ushort GetFRAMETRIGGERINGType_ABSSCHEDULINGTIMING_SLOTID(string idRef, string channelID, int timingIndex)
        {
            var channels =
              CommunicationMatrix.NetworkNodes.Enumerate().
              SelectMany(a => a.Channels.Enumerate().Cast<FlexRayChannel>(), (a, b) => new { a, b }).
                  Where(a => a.b.ID.Equals(channelID)).
              Select(a => a.b);

            // Same channel-then-triggering search as the two methods above.
            var frameTriggerings = channels.First().FrameTriggerings.Enumerate().Where(a => a.ID.Equals(idRef));

            // Reads SlotId of the timing at timingIndex and converts it with Convert.ToUInt16,
            // which throws OverflowException for a numeric value outside 0 to 65535 instead of
            // wrapping; what an out-of-range timingIndex does is up to FrameTimings.Item.
            return Convert.ToUInt16(frameTriggerings.First().FrameTimings.Item(timingIndex).SlotId);
        }

        public bool GetFRAMETRIGGERINGType_ABSSCHEDULINGTIMING_USES_CYCLECOUNTER(string idRef, string channelID, int timingIndex)
        {            
            // Returns false for any arguments without a lookup, so unknown IDs or indexes do not
            // throw here and no timing is reported as using a cycle counter.
            return false;
        }

        public short GetFRAMETRIGGERINGType_ABSSCHEDULINGTIMING_CYCLECOUNTER(string idRef, string channelID, int timingIndex)
        {
            // Returns 0 for any arguments, also without a lookup, matching the false reported just
            // above.
            return 0;
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="channelID"></param>
        /// <param name="timingIndex"></param>
        /// <returns></returns>
        public short GetFRAMETRIGGERINGType_ABSSCHEDULINGTIMING_BASECYCLE(string idRef, string channelID, int timingIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="channelID"></param>
        /// <param name="timingIndex"></param>
        /// <returns></returns>
        public short GetFRAMETRIGGERINGType_ABSSCHEDULINGTIMING_CYCLEREPETITION(string idRef, string channelID, int timingIndex)
        {
            throw new NotSupportedException();
        }

        public uint GetFRAMEType_BYTELENGTH(string idRef)
        {
            // Frames are gathered from every channel of every node and matched by ID, so a frame
            // reachable from several channels is found at its first occurrence in node, channel,
            // frame order; no channel ID takes part in frame lookups.
            var frames =
              CommunicationMatrix.NetworkNodes.Enumerate().
              SelectMany(a => a.Channels.Enumerate().Cast<FlexRayChannel>(), (a, b) => new { a, b }).
              SelectMany(a => a.b.Frames.Enumerate().Cast<FlexRayFrame>(), (a, b) => new { a, b }).
                  Where(a => a.b.ID.Equals(idRef)).
              Select(a => a.b);

            // ByteLength of that first match; an unknown frame ID makes First throw
            // InvalidOperationException.
            return frames.First().ByteLength;
        }

        public List<string> GetFRAMEType_PDU_REFS(string idRef)
        {
            var frames =
             CommunicationMatrix.NetworkNodes.Enumerate().
             SelectMany(a => a.Channels.Enumerate().Cast<FlexRayChannel>(), (a, b) => new { a, b }).
             SelectMany(a => a.b.Frames.Enumerate().Cast<FlexRayFrame>(), (a, b) => new { a, b }).
             Where(a => a.b.ID.Equals(idRef)).
             Select(a => a.b);

            // PDUs are referenced by Name, not ID, so these names are the idRef values
            // GetFRAMEType_PDU_* and GetPDUType_* expect; ToList enumerates every PDU, so one that
            // is not a FlexRayMessage makes Cast throw InvalidCastException.
            var frameStructs = frames.First().PDUs.Enumerate().Cast<FlexRayMessage>().Select(g => g.Name);

            return frameStructs.ToList();
        }

        public List<string> GetFRAMEType_PDUType_REFS(string idRef)
        {
            var frames =
            CommunicationMatrix.NetworkNodes.Enumerate().
            SelectMany(a => a.Channels.Enumerate().Cast<FlexRayChannel>(), (a, b) => new { a, b }).
            SelectMany(a => a.b.Frames.Enumerate().Cast<FlexRayFrame>(), (a, b) => new { a, b }).
            Where(a => a.b.ID.Equals(idRef)).
            Select(a => a.b);

            // Same query and result as GetFRAMEType_PDU_REFS: a PDU's reference and its type
            // reference are one name, which fits GetFRAMEType_PDU_PDUTypeREF returning its idRef
            // unchanged.
            var frameStructs = frames.First().PDUs.Enumerate().Cast<FlexRayMessage>().Select(g => g.Name);

            return frameStructs.ToList();
        }

        public string GetFRAMEType_SHORTNAME(string idRef)
        {
            var frames =
                CommunicationMatrix.NetworkNodes.Enumerate().
                SelectMany(a => a.Channels.Enumerate().Cast<FlexRayChannel>(), (a, b) => new { a, b }).
                SelectMany(a => a.b.Frames.Enumerate().Cast<FlexRayFrame>(), (a, b) => new { a, b }).
                Where(a => a.b.ID.Equals(idRef)).
                Select(a => a.b);

            // Name of the first frame with the ID; the ID itself is not used as the short name.
            return frames.First().Name;
        }

        public string GetFRAMEType_PDU_PDUTypeREF(string frameTypeID, string idRef)
        {

            // Returns idRef unchanged and ignores frameTypeID, so no lookup happens and unknown
            // names do not throw; the result is the PDU name that the GetPDUType_* methods search
            // by.
            return idRef;

        }

        public ushort GetFRAMEType_PDU_BITPOSITION(string frameTypeID, string idRef)
        {
            var frames =
               CommunicationMatrix.NetworkNodes.Enumerate().
               SelectMany(a => a.Channels.Enumerate().Cast<FlexRayChannel>(), (a, b) => new { a, b }).
               SelectMany(a => a.b.Frames.Enumerate().Cast<FlexRayFrame>(), (a, b) => new { a, b }).
               Where(a => a.b.ID.Equals(frameTypeID)).
               Select(a => a.b);

            // Unlike GetFRAMEType_PDU_IS_HIGHLOWBYTEORDER, this flattens the PDUs of every frame
            // carrying the ID, not just the first, so a PDU present in any occurrence of that
            // frame ID is found; the first PDU with the name in that order wins.
            var frameStructs = frames.SelectMany(a => a.PDUs.Enumerate().Cast<FlexRayMessage>(), (a, b) => new { a, b }).Where(a => a.b.Name.Equals(idRef)).Select(a => a.b);

            // First throws InvalidOperationException when no matching frame holds a PDU with that
            // name; the bit position is returned as stored.
            return frameStructs.First().BitPosition;   
        }

        public uint GetFRAMEType_PDU_PDUUPDATEBITPOSITION(string frameTypeID, string idRef)
        {
             var frames =
                 CommunicationMatrix.NetworkNodes.Enumerate().
                 SelectMany(a => a.Channels.Enumerate().Cast<FlexRayChannel>(), (a, b) => new { a, b }).
                 SelectMany(a => a.b.Frames.Enumerate().Cast<FlexRayFrame>(), (a, b) => new { a, b }).
                 Where(a => a.b.ID.Equals(frameTypeID)).
                 Select(a => a.b);

             // Same all-occurrences search as GetFRAMEType_PDU_BITPOSITION.
             var frameStructs = frames.SelectMany(a => a.PDUs.Enumerate().Cast<FlexRayMessage>(), (a, b) => new { a, b }).Where(a => a.b.Name.Equals(idRef)).Select(a => a.b);

             // UpdateBitPosition is returned whether or not it is marked as specified;
             // GetFRAMEType_PDU_PDUUPDATEBITPOSITIONSpecified reads that flag through the same
             // lookup.
             return frameStructs.First().UpdateBitPosition;  
        }

        public bool GetFRAMEType_PDU_IS_HIGHLOWBYTEORDER(string frameTypeID, string idRef)
        {
            var frames =
                CommunicationMatrix.NetworkNodes.Enumerate().
                SelectMany(a => a.Channels.Enumerate().Cast<FlexRayChannel>(), (a, b) => new { a, b }).
                SelectMany(a => a.b.Frames.Enumerate().Cast<FlexRayFrame>(), (a, b) => new { a, b }).
                Where(a => a.b.ID.Equals(frameTypeID)).
                Select(a => a.b);

            // Only frames.First() is searched here, so if a frame ID occurs under several channels
            // and the first occurrence lacks the PDU, the next First throws
            // InvalidOperationException even when a later occurrence holds it.
            var frameStructs = frames.First().PDUs.Enumerate().Cast<FlexRayMessage>().Where(g => g.Name.Equals(idRef));

            // This flag can be passed to GetBitCountingForDataInPDU_AUX as isHighLowByteOrder to
            // choose the MSB or LSB variant for data in this PDU.
            return frameStructs.First().IsHighLowByteOrder;
        }

        public bool GetFRAMEType_PDU_PDUUPDATEBITPOSITIONSpecified(string frameTypeID, string idRef)
        {
            var frames =
                CommunicationMatrix.NetworkNodes.Enumerate().
                SelectMany(a => a.Channels.Enumerate().Cast<FlexRayChannel>(), (a, b) => new { a, b }).
                SelectMany(a => a.b.Frames.Enumerate().Cast<FlexRayFrame>(), (a, b) => new { a, b }).
                Where(a => a.b.ID.Equals(frameTypeID)).
                Select(a => a.b);

            // Uses the all-occurrences search of GetFRAMEType_PDU_BITPOSITION, so for the same
            // arguments it reaches the same PDU as GetFRAMEType_PDU_PDUUPDATEBITPOSITION.
            var frameStructs = frames.SelectMany(a => a.PDUs.Enumerate().Cast<FlexRayMessage>(), (a, b) => new { a, b }).Where(a => a.b.Name.Equals(idRef)).Select(a => a.b);

            return frameStructs.First().UpdateBitPositionSpecified;
        }

        /// <summary>
        /// These three PDU-type members throw NotSupportedException for any idRef, even though
        /// names from GetFRAMEType_PDUType_REFS are valid keys for the implemented GetPDUType_*
        /// queries below.
        /// </summary>
        public string GetPDUType_SHORTNAME(string idRef)
        {
            throw new NotSupportedException();
        }

        public uint GetPDUType_BYTELENGTH(string idRef)
        {
            throw new NotSupportedException();
        }

        public bool GetPDUType_HAS_SIGNALINSTANCES(string idRef)
        {
            throw new NotSupportedException();
        }

        public bool GetPDUType_IS_MULTIPLEXERTYPE(string idRef)
        {
            // PDU lookups span every node, channel and frame and match on Name alone; the owning
            // frame is not part of the key, so a PDU name used in several frames resolves to its
            // first occurrence.
            var pdus =
             CommunicationMatrix.NetworkNodes.Enumerate().
             SelectMany(a => a.Channels.Enumerate().Cast<FlexRayChannel>(), (a, b) => new { a, b }).
             SelectMany(a => a.b.Frames.Enumerate().Cast<FlexRayFrame>(), (a, c) => new { a, c }).
             SelectMany(a => a.c.PDUs.Enumerate().Cast<FlexRayMessage>(), (a, d) => new { a, d }).
             Where(a => a.d.Name.Equals(idRef)).
             Select(a => a.d);

            // An unknown name throws InvalidOperationException from First; a true result has no
            // mux details behind it here, since every GetMUXPDUType_* member throws
            // NotSupportedException.
            return pdus.First().IsMultiplexor;
        }

        public List<string> GetPDUType_SIGNALS(string idRef)
        {
            var pdus =
           CommunicationMatrix.NetworkNodes.Enumerate().
           SelectMany(a => a.Channels.Enumerate().Cast<FlexRayChannel>(), (a, b) => new { a, b }).
           SelectMany(a => a.b.Frames.Enumerate().Cast<FlexRayFrame>(), (a, c) => new { a, c }).
           SelectMany(a => a.c.PDUs.Enumerate().Cast<FlexRayMessage>(), (a, d) => new { a, d }).
           Where(a => a.d.Name.Equals(idRef)).
           Select(a => a.d);

            // Signals of the first PDU with the name, listed by Name in stored order; these names
            // are the keys for GetSIGNALType_CODINGREF and GetPDUType_SIGNAL_SIGNALTYPEREF.
            var pduStructs = pdus.First().PhysicalSignals.Enumerate().Cast<FlexRayPhysicalSignal>().Select(a => a.Name);

            return pduStructs.ToList();
        }

        public string GetPDUType_SIGNAL_SIGNALTYPEREF(string pduTypeID, string idRef)
        {
            // Returns idRef unchanged and ignores pduTypeID, so a signal's name doubles as its
            // signal type reference and no lookup or exception happens here.
            return idRef;
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="pduTypeID"></param>
        /// <param name="idRef"></param>
        /// <returns></returns>
        public ushort GetPDUType_SIGNAL_BITPOSITION(string pduTypeID, string idRef)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="pduTypeID"></param>
        /// <param name="idRef"></param>
        /// <returns></returns>
        public uint GetPDUType_SIGNAL_SIGNALUPDATEBITPOSITION(string pduTypeID, string idRef)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="pduTypeID"></param>
        /// <param name="idRef"></param>
        /// <returns></returns>
        public bool GetPDUType_SIGNAL_IS_HIGHLOWBYTEORDER(string pduTypeID, string idRef)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="pduTypeID"></param>
        /// <param name="idRef"></param>
        /// <returns></returns>
        public bool GetPDUType_SIGNAL_SIGNALUPDATEBITPOSITIONSpecified(string pduTypeID, string idRef)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <returns></returns>
        public bool GetMUXPDUType_SWITCH_ISHIGHLOWBYTEORDER(string idRef)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <returns></returns>
        public uint GetMUXPDUType_SWITCH_BITLENGTH(string idRef)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <returns></returns>
        public ushort GetMUXPDUType_SWITCH_BITPOSITION(string idRef)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <returns></returns>
        public string GetMUXPDUType_SWITCH_SHORTNAME(string idRef)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="idSwitchedRef"></param>
        /// <returns></returns>
        public ulong GetMUXPDUType_SWITCHEDPDU_SWITCHCODE(string idRef, string idSwitchedRef)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="idSwitchedRef"></param>
        /// <returns></returns>
        public string GetMUXPDUType_SWITCHEDPDU_PDUTypeREF(string idRef, string idSwitchedRef)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <returns></returns>
        public List<string> GetMUXPDUType_SWITCHEDPDU_REFS(string idRef)
        {
            throw new NotSupportedException();
        }
       
        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <returns></returns>
        public int GetMUXPDUType_DYNAMICPART_NUM_SEGMENTS(string idRef)
        {
            throw new NotSupportedException();
        }
        
        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="segmentIndex"></param>
        /// <returns></returns>
        public bool GetMUXPDUType_DYNAMICPART_SEGMENT_ISHIGHLOWBYTEORDER(string idRef, int segmentIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="segmentIndex"></param>
        /// <returns></returns>
        public uint GetMUXPDUType_DYNAMICPART_SEGMENT_BITLENGTH(string idRef, int segmentIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="segmentIndex"></param>
        /// <returns></returns>
        public ushort GetMUXPDUType_DYNAMICPART_SEGMENT_BITPOSITION(string idRef, int segmentIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="segmentIndex"></param>
        /// <returns></returns>
        public ushort GetMUXPDUType_DYNAMICPART_SEGMENT_SEQUENCENUMBER(string idRef, int segmentIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <returns></returns>
        public bool GetMUXPDUType_HAS_STATICPART(string idRef)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <returns></returns>
        public string GetMUXPDUType_STATICPART_PDUREF(string idRef)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <returns></returns>
        public string GetMUXPDUType_STATICPART_PDUTypeREF(string idRef)
        {
            throw new NotSupportedException();
        }

        public string GetSIGNALType_CODINGREF(string idRef)
        {
            // Signals are searched across the whole matrix by Name alone, so when two PDUs carry a
            // signal with the same name, the first in node, channel, frame, PDU order supplies the
            // coding.
            var pdus =
          CommunicationMatrix.NetworkNodes.Enumerate().
          SelectMany(a => a.Channels.Enumerate().Cast<FlexRayChannel>(), (a, b) => new { a, b }).
          SelectMany(a => a.b.Frames.Enumerate().Cast<FlexRayFrame>(), (a, c) => new { a, c }).
          SelectMany(a => a.c.PDUs.Enumerate().Cast<FlexRayMessage>(), (a, d) => new { a, d }).
          SelectMany(a => a.d.PhysicalSignals.Enumerate().Cast<FlexRayPhysicalSignal>(), (a, e) => new { a, e }).
          Where(a => a.e.Name.Equals(idRef)).
          Select(a => a.e);

            // Returns the ID of that signal's Coding; no GetCODINGType_* query on this class takes
            // it further, because each of them throws NotSupportedException.
            return pdus.First().Coding.ID;
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <returns></returns>
        public string GetSIGNALType_SHORTNAME(string idRef)
        {
            throw new NotSupportedException();
        }
        
        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <returns></returns>
        public uint GetCODINGType_BITLENGTH(string idRef)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <returns></returns>
        public int GetCODINGType_NUM_COMPUMETHODS(string idRef)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="compuMethodIndex"></param>
        /// <returns></returns>
        public BusCodingCompuMethod GetCODINGType_COMPUMETHOD_CATEGORY(string idRef, int compuMethodIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="compuMethodIndex"></param>
        /// <returns></returns>
        public bool GetCODINGType_COMPUMETHOD_HAS_UNITREF(string idRef, int compuMethodIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="compuMethodIndex"></param>
        /// <returns></returns>
        public string GetCODINGType_COMPUMETHOD_UNITREF(string idRef, int compuMethodIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="compuMethodIndex"></param>
        /// <returns></returns>
        public int GetCODINGType_COMPUMETHOD_NUM_PHYSCONSTRS(string idRef, int compuMethodIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="compuMethodIndex"></param>
        /// <param name="constraintIndex"></param>
        /// <returns></returns>
        public BusCodingValidity GetCODINGType_COMPUMETHOD_PHYSCONSTR_VALIDITY(string idRef, int compuMethodIndex, int constraintIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="compuMethodIndex"></param>
        /// <param name="constraintIndex"></param>
        /// <returns></returns>
        public BusCodingIntervalType GetCODINGType_COMPUMETHOD_PHYSCONSTR_LOWERLIMIT_INTERVALTYPE(string idRef, int compuMethodIndex, int constraintIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="compuMethodIndex"></param>
        /// <param name="constraintIndex"></param>
        /// <returns></returns>
        public BusCodingIntervalType GetCODINGType_COMPUMETHOD_PHYSCONSTR_UPPERLIMIT_INTERVALTYPE(string idRef, int compuMethodIndex, int constraintIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="compuMethodIndex"></param>
        /// <param name="constraintIndex"></param>
        /// <returns></returns>
        public object GetCODINGType_COMPUMETHOD_PHYSCONSTR_LOWERLIMIT_VALUE(string idRef, int compuMethodIndex, int constraintIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="compuMethodIndex"></param>
        /// <param name="constraintIndex"></param>
        /// <returns></returns>
        public object GetCODINGType_COMPUMETHOD_PHYSCONSTR_UPPERLIMIT_VALUE(string idRef, int compuMethodIndex, int constraintIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="compuMethodIndex"></param>
        /// <returns></returns>
        public int GetCODINGType_COMPUMETHOD_NUM_INTERNALCONSTRS(string idRef, int compuMethodIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="compuMethodIndex"></param>
        /// <param name="constraintIndex"></param>
        /// <returns></returns>
        public BusCodingValidity GetCODINGType_COMPUMETHOD_INTERNALCONSTRS_VALIDITY(string idRef, int compuMethodIndex, int constraintIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="compuMethodIndex"></param>
        /// <param name="constraintIndex"></param>
        /// <returns></returns>
        public BusCodingIntervalType GetCODINGType_COMPUMETHOD_INTERNALCONSTRS_LOWERLIMIT_INTERVALTYPE(string idRef, int compuMethodIndex, int constraintIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="compuMethodIndex"></param>
        /// <param name="constraintIndex"></param>
        /// <returns></returns>
        public BusCodingIntervalType GetCODINGType_COMPUMETHOD_INTERNALCONSTRS_UPPERLIMIT_INTERVALTYPE(string idRef, int compuMethodIndex, int constraintIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="compuMethodIndex"></param>
        /// <param name="constraintIndex"></param>
        /// <returns></returns>
        public object GetCODINGType_COMPUMETHOD_INTERNALCONSTRS_LOWERLIMIT_VALUE(string idRef, int compuMethodIndex, int constraintIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="compuMethodIndex"></param>
        /// <param name="constraintIndex"></param>
        /// <returns></returns>
        public object GetCODINGType_COMPUMETHOD_INTERNALCONSTRS_UPPERLIMIT_VALUE(string idRef, int compuMethodIndex, int constraintIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="compuMethodIndex"></param>
        /// <returns></returns>
        public int GetCODINGType_COMPUMETHOD_NUM_COMPUSCALES(string idRef, int compuMethodIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="compuMethodIndex"></param>
        /// <param name="compuScaleIndex"></param>
        /// <returns></returns>
        public BusCodingIntervalType GetCODINGType_COMPUMETHOD_COMPUSCALE_LOWERLIMIT_INTERVALTYPE(string idRef, int compuMethodIndex, int compuScaleIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="compuMethodIndex"></param>
        /// <param name="compuScaleIndex"></param>
        /// <returns></returns>
        public BusCodingIntervalType GetCODINGType_COMPUMETHOD_COMPUSCALE_UPPERLIMIT_INTERVALTYPE(string idRef, int compuMethodIndex, int compuScaleIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="compuMethodIndex"></param>
        /// <param name="compuScaleIndex"></param>
        /// <returns></returns>
        public object GetCODINGType_COMPUMETHOD_COMPUSCALE_LOWERLIMIT_VALUE(string idRef, int compuMethodIndex, int compuScaleIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="compuMethodIndex"></param>
        /// <param name="compuScaleIndex"></param>
        /// <returns></returns>
        public object GetCODINGType_COMPUMETHOD_COMPUSCALE_UPPERLIMIT_VALUE(string idRef, int compuMethodIndex, int compuScaleIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="compuMethodIndex"></param>
        /// <param name="compuScaleIndex"></param>
        /// <returns></returns>
        public object GetCODINGType_COMPUMETHOD_COMPUSCALE_COMPUCONST(string idRef, int compuMethodIndex, int compuScaleIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="compuMethodIndex"></param>
        /// <param name="compuScaleIndex"></param>
        /// <returns></returns>
        public int GetCODINGType_COMPUMETHOD_COMPUSCALE_NUM_NUMERATORCOEFFS(string idRef, int compuMethodIndex, int compuScaleIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="compuMethodIndex"></param>
        /// <param name="compuScaleIndex"></param>
        /// <returns></returns>
        public int GetCODINGType_COMPUMETHOD_COMPUSCALE_NUM_DENOMINATORCOEFFS(string idRef, int compuMethodIndex, int compuScaleIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="compuMethodIndex"></param>
        /// <param name="compuScaleIndex"></param>
        /// <param name="coeffIndex"></param>
        /// <returns></returns>
        public object GetCODINGType_COMPUMETHOD_COMPUSCALE_NUMERATORCOEFF(string idRef, int compuMethodIndex, int compuScaleIndex, int coeffIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="compuMethodIndex"></param>
        /// <param name="compuScaleIndex"></param>
        /// <param name="coeffIndex"></param>
        /// <returns></returns>
        public object GetCODINGType_COMPUMETHOD_COMPUSCALE_DENOMINATORCOEFF(string idRef, int compuMethodIndex, int compuScaleIndex, int coeffIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="compuMethodIndex"></param>
        /// <returns></returns>
        public string GetCODINGType_COMPUMETHOD_SHORTNAME(string idRef, int compuMethodIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <returns></returns>
        public BusCodingDataType GetCODINGType_CODEDTYPE(string idRef)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <returns></returns>
        public BusCodingDataType GetCODINGType_PHYSICALTYPE(string idRef)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <returns></returns>
        public string GetUNIT_DISPLAYNAME(string idRef)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Explicit implementation of the interface's ushort macrotick query: interface callers
        /// land here and get NotSupportedException, while code typed as VarDescClusterDescription,
        /// such as GetCLUSTERType_Slot_µs_AUX, reaches the public double overload.
        /// </summary>
        ushort IFlexRayClusterDescription.GetCLUSTERType_MACROTICK()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <returns></returns>
        public int GetMUXPDUType_STATICPART_NUM_SEGMENTS(string idRef)
        {
            // Like the other GetMUXPDUType_* members, the static-part segment queries throw for
            // any arguments, so no segment layout of a multiplexed PDU is available from this
            // class.
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="segmentIndex"></param>
        /// <returns></returns>
        public bool GetMUXPDUType_STATICPART_SEGMENT_ISHIGHLOWBYTEORDER(string idRef, int segmentIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="segmentIndex"></param>
        /// <returns></returns>
        public uint GetMUXPDUType_STATICPART_SEGMENT_BITLENGTH(string idRef, int segmentIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="segmentIndex"></param>
        /// <returns></returns>
        public ushort GetMUXPDUType_STATICPART_SEGMENT_BITPOSITION(string idRef, int segmentIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// not supported.
        /// </summary>
        /// <param name="idRef"></param>
        /// <param name="segmentIndex"></param>
        /// <returns></returns>
        public ushort GetMUXPDUType_STATICPART_SEGMENT_SEQUENCENUMBER(string idRef, int segmentIndex)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
