/*
 * Builds a bus configuration document tree from one LDF file: a LIN hardware holding one
 * controller, which holds one communication matrix. ImportHardware parses the file first, then
 * GetHardware, GetController and GetCommunicationMatrix build the tree from the reader's parsed
 * matrix. The matrix gets one message per LDF frame, with its signals, then one network node per
 * LDF node. Each node's channel holds alias messages that point back at the matrix messages,
 * matched by frame name. The only state kept between calls is the last reader in the ldfReader
 * field.
 */
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.BusConfigurationDocument.Parser.Ldf;
using LINFrameType = torneTec.BusNavigator.Automation.LINFrameType;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.LDF
{
    using System.Linq;

    using Automation;
    using Automation.Internal;

    internal class LDFConverter
    {
        /// <summary>
        /// Reader from the most recent ImportHardware call; the static builders are handed the
        /// reader as an argument and never read this field.
        /// </summary>
        private LdfReader ldfReader;

        // -----------------------------------------------------------------------------
        public IBnHardware ImportHardware(BusConfigurationDocument.Processor processor,
            BusConfigurationDocument.Configuration configuration)
        {
            // The path is SourcePath and SourceFileName joined by "//"; Parse has to run before
            // GetHardware, because every builder reads reader.CommunicationMatrix.
            ldfReader = new LdfReader(configuration.SourcePath + "//" + configuration.SourceFileName);
            ldfReader.Parse();
            return GetHardware(ldfReader, processor);
        }

        // -----------------------------------------------------------------------------
        private static IBnHardware GetHardware(LdfReader reader, Processor processor)
        {
            var hw = new BusConfigurationDocument.LINHardware(processor);
            hw.BusType = BusType.BTyLIN;
            // A new GUID is generated on each import, so importing the same file twice yields
            // hardware with different GUIDs.
            hw.GUID = System.Guid.NewGuid().ToString();
            hw.Name = "LIN-Interfaces";
            // The hardware always gets exactly one controller.
            hw.Controllers.Add(GetController(reader, hw));
            return hw;
        }

        // -----------------------------------------------------------------------------
        private static IBnController GetController(LdfReader reader, BusConfigurationDocument.LINHardware hw)
        {
            var ctrl = new BusConfigurationDocument.LINController(hw);
            ctrl.Name = "LIN-Controller";
            // Name, identifier and UniqueID are fixed, so every imported controller looks the same
            // apart from its matrix.
            ctrl.Identifier = "1";
            ctrl.UniqueID = 1;
            ctrl.VariableInfo = new BusConfigurationDocument.LINControllerVariableInfo(hw);

            // The monitoring variable has an empty name; only its trace path "MonitoringEnable" is
            // set.
            var variable = new BusConfigurationDocument.Variable("", ctrl);
            variable.TrcPath = "MonitoringEnable";
            ctrl.VariableInfo.MonitoringEnable = variable;

            ctrl.CommunicationMatrices = new BusConfigurationDocument.CommunicationMatrices(ctrl);
            ctrl.CommunicationMatrices.Add(GetCommunicationMatrix(reader, ctrl));
            return ctrl;
        }

        // -----------------------------------------------------------------------------
        private static IBnCommunicationMatrix GetCommunicationMatrix(LdfReader reader, BusConfigurationDocument.LINController ctrl)
        {
            // Database and unique IDs are fixed at 1, and SourceDBCFile receives the LDF file name
            // reported by the reader.
            var matrix = new BusConfigurationDocument.LINCommunicationMatrix(ctrl)
            {
                Name = reader.CommunicationMatrix.Name,
                DataBaseType = DataBaseType.Internal,
                DatabaseID = 1,
                UniqueID = 1,
                SourceDBCFile = reader.CommunicationMatrix.LdfFile,
                VariationValue = 1
            };
            // Messages must be built before nodes: the node channels look up alias targets in
            // matrix.BusMessages by name, so reversing these two lines would leave every channel
            // empty.
            matrix.BusMessages = GetBusMessages(matrix, reader.CommunicationMatrix);
            matrix.NetworkNodes = GetNetworkNodes(matrix, reader.CommunicationMatrix);
            return matrix;
        }

        // -----------------------------------------------------------------------------
        private static IBnMessages GetBusMessages(BusConfigurationDocument.LINCommunicationMatrix matrix, LdfCommunicationMatrix communicationMatrix)
        {
            var busMessages = new BusConfigurationDocument.Messages(matrix);
            // One LINMessage is created per LDF frame, in the reader's frame order, with no check
            // for duplicate names.
            foreach (var ldfFrame in communicationMatrix.Frames)
            {
                var message = new BusConfigurationDocument.LINMessage(matrix);
                // The frame type is decided first because event-triggered frames take their
                // signals from their associated frames instead of their own.
                message.FrameType = GetFrameType(ldfFrame);
                if (message.FrameType == LINFrameType.ETFrame)
                {
                    message.PhysicalSignals = GetEventTriggeredSignals(message, ldfFrame);
                }
                else
                {
                    message.PhysicalSignals = GetSignals(message, ldfFrame);
                }
                message.Direction = GetFrameDirection(ldfFrame);
                message.Name = ldfFrame.Name;
                message.MessageType = MessageType.MTyLIN;
                // Every imported message is marked ECU-present and configured, whatever its
                // direction.
                message.IsECUPresent = true;
                message.Configured = true;
                message.ID = ldfFrame.Id;
                message.Length = ldfFrame.ByteLength;
                // The TX and RX variable infos are newly constructed objects with nothing set on
                // them.
                message.TXVariableInfo = GetTXVariableInfo(message, ldfFrame);
                message.RXVariableInfo = GetRXVariableInfo(message, ldfFrame);
                message.RECUs = GetReceivingEcus(ldfFrame);
                message.SendECU = GetSendingEcus(ldfFrame);
                // These three helpers ignore the frame: both algorithms come back null and the
                // checksum comes back 0.
                message.CheckSumAlgorithm = GetCheckSumAlgorithm(ldfFrame);
                message.DynamicAlgorithm = GetDynamicAlgorithm(ldfFrame);
                message.LinFrameChecksum = GetLinFrameChecksum(ldfFrame);
                busMessages.Add(message);
            }
            return busMessages;
        }

        // -----------------------------------------------------------------------------
        private static IBnNetworkNodes GetNetworkNodes(BusConfigurationDocument.LINCommunicationMatrix matrix, LdfCommunicationMatrix communicationMatrix)
        {
            var nodes = new BusConfigurationDocument.NetworkNodes(matrix);
            foreach (var ldfNetworkNode in communicationMatrix.NetworkNodes)
            {
                // Each LDF node becomes one LINNetworkNode; only its name, master flag and
                // channels are copied.
                var node = new BusConfigurationDocument.LINNetworkNode(matrix);
                node.Name = ldfNetworkNode.Name;
                node.IsMaster = ldfNetworkNode.IsMaster;
                node.Channels = GetChannels(node, matrix, ldfNetworkNode);
                nodes.Add(node);
            }
            return nodes;
        }

        // -----------------------------------------------------------------------------
        private static IBnChannels GetChannels(BusConfigurationDocument.LINNetworkNode node, BusConfigurationDocument.LINCommunicationMatrix communicationMatrix, LdfNetworkNode ldfNetworkNode)
        {
            var channels = new BusConfigurationDocument.Channels(node);

            // Each node gets exactly one channel, with an empty name and a fixed ID string.
            var channel = new BusConfigurationDocument.LINChannel(node)
             {
                 Name = "",
                 ID = "IDForLinChannel"
             };

            channel.BusMessages = GetBusMessages(channel, communicationMatrix, ldfNetworkNode);

            channels.Add(channel);
            return channels;
        }

        /// <summary>
        /// Builds a node's channel messages as aliases of matrix messages. A sent frame is
        /// Transmit, or Both when the node also receives a frame with the same name. A received
        /// frame is added as Receive only when the node does not also send it, so it is not added
        /// twice. For example, a node that sends A and B and receives B and C gets A as Transmit, B
        /// as Both and C as Receive. A frame with no matrix message of the same name is skipped
        /// silently.
        /// </summary>
        private static IBnMessages GetBusMessages(BusConfigurationDocument.LINChannel channel, BusConfigurationDocument.LINCommunicationMatrix communicationMatrix, LdfNetworkNode ldfNetworkNode)
        {
            var busMessages = new BusConfigurationDocument.Messages(channel);

            foreach (var sendingFrame in ldfNetworkNode.SendingFrames)
            {
                var direction = Direction.Transmit;
                // The name match uses string.Equals, so it is case-sensitive and ordinal.
                var existingReceivingFrame = from frame in ldfNetworkNode.ReceivingFrames where frame.Name.Equals(sendingFrame.Name) select frame;
                if (existingReceivingFrame.Count() > 0)
                {
                    direction = Direction.Both;
                }

                // This is a linear search of the matrix messages for each frame; if several share
                // a name, only the first is aliased.
                var existingBusMessage = from busMessage in new EnumeratorEnumerable<IBnMessage>(communicationMatrix.BusMessages.GetEnumerator()) where busMessage.Name.Equals(sendingFrame.Name) select busMessage;
                if (existingBusMessage.Count() > 0)
                {
                    var busMsg = new BusConfigurationDocument.LINAliasMessage(channel, (IBnLINMessage)existingBusMessage.First(), direction);
                    busMessages.Add(busMsg);
                }
            }

            foreach (var receivingFrame in ldfNetworkNode.ReceivingFrames)
            {
                var existingFrame = from frame in ldfNetworkNode.SendingFrames where frame.Name.Equals(receivingFrame.Name) select frame;
                // Frames also present in SendingFrames were already added as Both in the first
                // loop.
                if (existingFrame.Count() == 0)
                {
                    var existingBusMessage = from busMessage in new EnumeratorEnumerable<IBnMessage>(communicationMatrix.BusMessages.GetEnumerator()) where busMessage.Name.Equals(receivingFrame.Name) select busMessage;
                    if (existingBusMessage.Count() > 0)
                    {
                        var busMsg = new BusConfigurationDocument.LINAliasMessage(channel, (IBnLINMessage)existingBusMessage.First(), Direction.Receive);
                        busMessages.Add(busMsg);
                    }
                }
            }

            return busMessages;
        }

        private static uint GetLinFrameChecksum(LdfFrame ldfFrame)
        {
            // Always returns 0, whatever the frame holds.
            return 0;
        }

        private static IBnDataSources GetDynamicAlgorithm(LdfFrame ldfFrame)
        {
            // Always returns null.
            return null;
        }

        private static IBnDataSources GetCheckSumAlgorithm(LdfFrame ldfFrame)
        {
            // Always returns null.
            return null;
        }

        /// <summary>
        /// Maps the parser's frame type enum to the automation enum; any value outside the four
        /// cases falls back to UCFrame.
        /// </summary>
        private static LINFrameType GetFrameType(LdfFrame ldfFrame)
        {
            switch (ldfFrame.FrameType)
            {
                case BusConfigurationDocument.Parser.Ldf.LINFrameType.Unconditional:
                    return LINFrameType.UCFrame;
                case BusConfigurationDocument.Parser.Ldf.LINFrameType.Sporadic:
                    return LINFrameType.SCFrame;
                case BusConfigurationDocument.Parser.Ldf.LINFrameType.EventTriggered:
                    return LINFrameType.ETFrame;
                case BusConfigurationDocument.Parser.Ldf.LINFrameType.Diagnostic:
                    return LINFrameType.DCFrame;
            }
            return LINFrameType.UCFrame;
        }

        private static IBnStrings GetReceivingEcus(LdfFrame ldfFrame)
        {
            // Node names are added in list order; a frame with no receiving nodes yields an empty
            // collection.
            var strings = new BusConfigurationDocument.Strings();

            foreach (var receivingNode in ldfFrame.ReceivingNodes)
            {
                strings.Add(receivingNode.Name);
            }

            return strings;
        }

        private static IBnStrings GetSendingEcus(LdfFrame ldfFrame)
        {
            // The sender list may hold several names; none yields an empty collection.
            var strings = new BusConfigurationDocument.Strings();

            foreach (var senderNode in ldfFrame.SenderNodes)
            {
                strings.Add(senderNode.Name);
            }

            return strings;
        }

        // -----------------------------------------------------------------------------
        private static IBnPhysicalSignals GetEventTriggeredSignals(BusConfigurationDocument.LINMessage message, LdfFrame ldfFrame)
        {
            // Flattens the signals of all associated frames into one list on the event-triggered
            // message. Each signal keeps the start bit it has in its own child frame. Its trace
            // path names the child frame under Frames/Unconditional, not the event-triggered
            // frame.
            var signals = new BusConfigurationDocument.PhysicalSignals(message);
            foreach (var child in ldfFrame.AssociatedFrames)
            {
                // Get the signals of all child frames.
                foreach (var ldfSignal in child.Signals)
                {
                    var sig = new BusConfigurationDocument.LINPhysicalSignal(message);
                    sig.Name = ldfSignal.Name;
                    sig.SignalStartBit = ldfSignal.Offset;
                    sig.Length = ldfSignal.BitLength;

                    // get view coding information
                    sig.Unit = ldfSignal.LdfCoding != null && ldfSignal.LdfCoding.CompuScale != null && ldfSignal.LdfCoding.CompuScale.Count > 0 ? ldfSignal.LdfCoding.CompuScale[0].Unit : string.Empty;
                    sig.Offset = ldfSignal.LdfCoding != null && ldfSignal.LdfCoding.CompuScale != null && ldfSignal.LdfCoding.CompuScale.Count > 0 ? ldfSignal.LdfCoding.CompuScale[0].Offset : 0f;
                    sig.Factor = ldfSignal.LdfCoding != null && ldfSignal.LdfCoding.CompuScale != null && ldfSignal.LdfCoding.CompuScale.Count > 0 ? ldfSignal.LdfCoding.CompuScale[0].Scale : 1f;

                    var rxVariableInfo = new BusConfigurationDocument.LINPhysicalSignalVariableInfo(sig);
                    var constVariable = new BusConfigurationDocument.Variable("Constant", rxVariableInfo);
                    constVariable.TrcPath = "Frames/Unconditional/" + child.Name + "/" + ldfSignal.Name;
                    rxVariableInfo.Constant = constVariable;
                    sig.RXVariableInfo = rxVariableInfo;
                    signals.Add(sig);
                }
            }
            return signals;
        }

        private static IBnPhysicalSignals GetSignals(BusConfigurationDocument.LINMessage message, LdfFrame ldfFrame)
        {
            // Builds the signals of a frame that is not event-triggered, taking physical
            // conversion data from the signal's coding.
            var signals = new PhysicalSignals(message);
            // Get the signals.
            foreach (var ldfSignal in ldfFrame.Signals)
            {
                var sig = new LINPhysicalSignal(message);
                sig.Name = ldfSignal.Name;
                sig.SignalStartBit = ldfSignal.Offset;
                sig.Length = ldfSignal.BitLength;

                // These defaults stand when the signal has no coding or no compu scales.
                sig.Unit = string.Empty;
                sig.Offset = 0D;
                sig.Factor = 1D;

                if (ldfSignal.LdfCoding != null)
                {
                    if (ldfSignal.LdfCoding.CompuScale != null)
                    {
                        var compuScales = new BusConfigurationDocument.LIN.LINPhysicalSignalCompuScales(sig);
                        for (int i = 0; i < ldfSignal.LdfCoding.CompuScale.Count; i++)
                        {
                            BusConfigurationDocument.Parser.Ldf.LdfCompuScale ldfCompuScale = ldfSignal.LdfCoding.CompuScale[i];
                            // The first scale sets the signal's conversion, and Min and Max become
                            // physical values as raw × Factor + Offset. For example, raw limits
                            // 0..254 with scale 0.5 and offset −10 give Min −10 and Max 117.
                            if (i == 0)
                            {
                                sig.Unit = ldfCompuScale.Unit;
                                sig.Offset = ldfCompuScale.Offset;
                                sig.Factor = ldfCompuScale.Scale;
                                sig.Min = ((ldfCompuScale.LowerLimit) * sig.Factor) + sig.Offset;
                                sig.Max = ((ldfCompuScale.UpperLimit) * sig.Factor) + sig.Offset;
                            }
                            var compuScale = new BusConfigurationDocument.LIN.LINPhysicalSignalCompuScale(sig)
                                                 {
                                                     Unit = ldfCompuScale.Unit,
                                                     Offset = ldfCompuScale.Offset,
                                                     Scale = ldfCompuScale.Scale,
                                                     LowerLimit = ((ldfCompuScale.LowerLimit) * sig.Factor) + sig.Offset,
                                                     UpperLimit = ((ldfCompuScale.UpperLimit) * sig.Factor) + sig.Offset
                                                 };
                            compuScales.Add(compuScale);
                        }
                        sig.CompuScales = compuScales;
                    }

                    if (ldfSignal.LdfCoding.CompuConsts != null)
                    {
                        var namePairs = new LINPhysicalSignalVNPairs(sig);
                        foreach (BusConfigurationDocument.Parser.Ldf.LdfCompuConst ldfCompuConst in ldfSignal.LdfCoding.CompuConsts)
                        {
                            // Compu constants become value-name pairs; their raw limits are copied
                            // unchanged into both the raw and the converted fields.
                            var namePair = new LINPhysicalSignalVNPair(sig)
                                               {
                                                   LowerLimit = ldfCompuConst.LowerLimit,
                                                   LowerLimitConverted = ldfCompuConst.LowerLimit,
                                                   UpperLimit = ldfCompuConst.UpperLimit,
                                                   UpperLimitConverted = ldfCompuConst.UpperLimit,
                                                   Name= ldfCompuConst.ValueText
                                               };
                            namePairs.Add(namePair);
                        }
                        sig.ValueNamePairs = namePairs;
                    }
                }

                // These recompute the same values from the first scale that the loop above set,
                // and keep the defaults when no scale exists.
                sig.Unit = ldfSignal.LdfCoding != null && ldfSignal.LdfCoding.CompuScale != null && ldfSignal.LdfCoding.CompuScale.Count > 0 ? ldfSignal.LdfCoding.CompuScale[0].Unit : string.Empty;
                sig.Offset = ldfSignal.LdfCoding != null && ldfSignal.LdfCoding.CompuScale != null && ldfSignal.LdfCoding.CompuScale.Count > 0 ? ldfSignal.LdfCoding.CompuScale[0].Offset : 0f;
                sig.Factor = ldfSignal.LdfCoding != null && ldfSignal.LdfCoding.CompuScale != null && ldfSignal.LdfCoding.CompuScale.Count > 0 ? ldfSignal.LdfCoding.CompuScale[0].Scale : 1f;
                var rxVariableInfo = new BusConfigurationDocument.LINPhysicalSignalVariableInfo(sig);
                var constVariable = new BusConfigurationDocument.Variable("Constant", rxVariableInfo);
                // Diagnostic frames get trace paths under Frames/Diagnostic; every other type,
                // sporadic included, goes under Frames/Unconditional, for example
                // "Frames/Unconditional/<frame>/<signal>".
                switch (ldfFrame.FrameType)
                {
                    case BusConfigurationDocument.Parser.Ldf.LINFrameType.Diagnostic:
                        constVariable.TrcPath = "Frames/Diagnostic/" + ldfFrame.Name + "/" + ldfSignal.Name;
                        break;
                    default:
                        constVariable.TrcPath = "Frames/Unconditional/" + ldfFrame.Name + "/" + ldfSignal.Name;
                        break;
                }
                rxVariableInfo.Constant = constVariable;
                sig.RXVariableInfo = rxVariableInfo;
                signals.Add(sig);
            }
            return signals;
        }

        private static IBnLINMessageVariableInfo GetRXVariableInfo(BusConfigurationDocument.LINMessage message, LdfFrame ldfFrame)
        {
            // Returns a newly constructed info with nothing set; the frame argument is not used.
            var variableInfo = new BusConfigurationDocument.LINMessageVariableInfo(message);
            return variableInfo;
        }

        private static IBnLINMessageVariableInfo GetTXVariableInfo(BusConfigurationDocument.LINMessage message, LdfFrame ldfFrame)
        {
            // Like GetRXVariableInfo, this returns a new, empty info and ignores the frame.
            var variableInfo = new BusConfigurationDocument.LINMessageVariableInfo(message);
            return variableInfo;
        }

        /// <summary>
        /// Derives the direction from the node lists. Senders and receivers both present give Both.
        /// No senders gives Receive, even when there are no receivers either. Senders only gives
        /// Transmit.
        /// </summary>
        private static Direction GetFrameDirection(LdfFrame ldfFrame)
        {
            if (ldfFrame.SenderNodes.Count > 0 && ldfFrame.ReceivingNodes.Count > 0)
            {
                // "Both" = for the case that there are nodes in the sender and receiver lists
                return Direction.Both;
            }

            if (ldfFrame.SenderNodes.Count <= 0)
            {
                return Direction.Receive;
            }

            return Direction.Transmit;
        }

    }
}
