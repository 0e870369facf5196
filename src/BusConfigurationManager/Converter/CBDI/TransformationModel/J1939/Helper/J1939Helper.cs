using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.BusEntities;
using torneTec.Common.BusData.Model.Interfaces;
using System.Linq;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.J1939.Helper
{
    /// <summary>
    /// Helper class for working with J1939.
    /// </summary>
    internal class J1939Helper : IJ1939Helper
    {
        #region Methods

        /// <summary>
        /// Computes the identifier according the rules specified in "Spez_NetworkConfigStandards (5.)".
        /// </summary>
        /// <param name="j1939TpPg">The J1939 TP parameter group.</param>
        /// <returns>
        /// The computed identifier.
        /// </returns>
        public long ComputeCanIdForJ1939(IJ1939TpPg j1939TpPg)
        {
            // Unset priority defaults to 6 and unset PGN to 0, so the identifier can always be
            // computed.
            int priority = j1939TpPg.Priority_isSet ? j1939TpPg.Priority : 6;
            int pgn = j1939TpPg.Pgn_isSet ? j1939TpPg.Pgn : 0;
            IJ1939TpConnection j1939TpConnection = j1939TpPg.J1939TpConnection;
            // 255 stays in place when the connection is broadcast, is missing, or has no
            // receivers; the transmitter defaults to 0.
            int receiverTpAddress = 255;
            int transmitterTpAddress = 0;
            if (j1939TpConnection != null)
            {
                var receivers = j1939TpConnection.Receivers;
                var transmitter = j1939TpConnection.Transmitter;
                if (j1939TpConnection.Broadcast == false && receivers != null && receivers.Any())
                {
                    // Only the first receiver is used, even if the connection lists several.
                    receiverTpAddress = receivers.First().TpAddress_isSet ? receivers.First().TpAddress : 0xFF;
                }

                transmitterTpAddress = transmitter != null && transmitter.TpAddress_isSet ? transmitter.TpAddress : 0;
            }

            // Bits 8-15 of the PGN; below 240 the destination address goes into the identifier,
            // otherwise the PGN's own low byte stays.
            int pf = (pgn & 0xFF00) >> 8; // PDU Format

            // https://support.vector.com/kb?id=kb_article_view&sysparm_article=KB0011460&sysparm_rank=1&sysparm_tsqueryId=6f5ecbb5833e7210327b32f177eeec28
            int identifier = (priority & 0x07) << 26;
            // https://en.wikipedia.org/wiki/ISO_11783#Packet_structure
            identifier |= (pgn & 0x3FFFF) << 8; // DataPage + PDU Format + PS

            // Example: priority 6, PGN 0xEA00, receiver 0x21, transmitter 0x05 gives PF 0xEA (234,
            // PDU1): 0x18000000 | 0xEA0000 | 0x2100 | 0x05 = 0x18EA2105.
            if (pf < 240) // PDU1 (1byte), destination specific address
            {
                // The receiver is OR-ed into the same bits 8-15 that the PGN low byte already
                // filled.
                identifier |= (receiverTpAddress & 0xFF) << 8;
            }

            // The source address always occupies the lowest byte.
            identifier |= (transmitterTpAddress & 0xFF);

            // With priority masked to 3 bits and PGN to 18 bits the value uses at most 29 bits, so
            // the int is never negative.
            return identifier;
        }

        /// <summary>
        /// Tries to create a surrogate frame triggering and frame for J1939 paging within the cbdi footprint.
        /// </summary>
        /// <param name="pduTriggering">The reference pdu triggering.</param>
        /// <param name="j1939TpPg">The J1939 TP parameter group.</param>
        /// <param name="surrogateFrameTriggering">The surrogate frame triggering.</param>
        /// <returns>True if surrogate creation was successful, otherwise false.</returns>
        public bool TryCreateSurrogateJ1939FrameTriggeringAndFrame(IIPDUTriggering pduTriggering, IJ1939TpPg j1939TpPg , out ICANFrameTriggering surrogateFrameTriggering)
        {
            // Stays null whenever false is returned.
            surrogateFrameTriggering = null;
            long j1939Identifier = new J1939Helper().ComputeCanIdForJ1939(j1939TpPg);
            string shortName = pduTriggering.IPDU.ShortName;
            // A surrogate is only possible when the direct PDU already has a CAN frame triggering
            // to copy from.
            if (TryGetFrameTriggering(j1939TpPg, out var canFrameTriggering))
            {
                // Identifier, ID and Frame are set on the clone returned by
                // J1939FrameTriggering.Clone.
                surrogateFrameTriggering = J1939FrameTriggering.Clone(canFrameTriggering);
                surrogateFrameTriggering.Identifier = j1939Identifier;
                // The IDs contain both the PDU short name and the computed identifier.
                surrogateFrameTriggering.ID = $"{shortName}_FrameTriggering_{j1939Identifier}";
                // PayloadLength is given in bits and converted to bytes; it is 0 when unset.
                surrogateFrameTriggering.Frame = new J1939Frame
                {
                    ShortName = shortName,
                    ID = $"{shortName}_Frame_{j1939Identifier}",
                    PayloadLength = pduTriggering.IPDU.PayloadLength_isSet ? ConverterHelper.ConvertBitCountToByteCount(pduTriggering.IPDU.PayloadLength) : 0
                };
                return true;
            }

            return false;
        } 


        /// <summary>
        /// Determines whether the J1939 TP parameter group belongs to the cluster or not.
        /// </summary>
        /// <param name="j1939TpPg">The J1939 TP parameter group.</param>
        /// <param name="cluster">The cluster.</param>
        /// <returns>
        ///   <c>true</c> if [the J1939 TP parameter group] belongs to the cluster; otherwise, <c>false</c>.
        /// </returns>
        public bool IsTpPgBelongToCluster(IJ1939TpPg j1939TpPg, ICluster cluster)
        {
            // If any link in the chain is null, the result is true only when cluster is null as
            // well.
            return j1939TpPg?.J1939TpConnection?.J1939TpConfig?.CommunicationCluster == cluster;
        }

        /// <summary>
        /// Gets the frame triggering from J1939TpPg.
        /// </summary>
        /// <param name="j1939TpPg">The J1939 TP parameter group.</param>
        /// <param name="canFrameTriggering">The CAN FrameTriggering</param>
        /// <returns>True if frame triggering exists.</returns>
        internal static bool TryGetFrameTriggering(IJ1939TpPg j1939TpPg, out ICANFrameTriggering canFrameTriggering)
        {
            // Only the first IPDU instance and its first CAN frame triggering are considered.
            canFrameTriggering = j1939TpPg.DirectPdu?.IPDUInstances?.FirstOrDefault()?.Frame?.FrameTriggerings?.OfType<ICANFrameTriggering>()?.FirstOrDefault();
            return canFrameTriggering != null;
        }
        #endregion
    }
}
