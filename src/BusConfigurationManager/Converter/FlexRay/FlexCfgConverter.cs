/*
 * Reads a FlexRay bus configuration from an XML file and builds an in-memory hardware tree from
 * it. The levels are hardware, one controller per bus system, one communication matrix per
 * variation, one network node per ECU, channels per ECU connector, frames grouped by scheduled
 * timing, PDUs with sub-PDUs, and physical signals bound to TRC variables. Import deserializes the
 * file, and each Get* method then creates one model object, parents it to the level above and
 * fills its children by calling the next level down. Each channel's scheduled timings are attached
 * before its frames are built, because frame and PDU lookups search the enclosing channel's
 * timings by ID. Exceptions while building signals are logged per PDU. Any other exception after
 * the file is opened aborts the import, is logged, and makes Import return null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.BusConfigurationDocument.FLEXRAY;
using torneTec.BusNavigator.BusNavigatorCommonTypes;
using torneTec.BusNavigator.BusNavigatorCommonTypes.Helper;
using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces.FlexRay;
using torneTec.BusNavigator.Data.Model.Configuration.Interfaces;
using torneTec.BusNavigator.Data.Model.Extensions;
using torneTec.BusNavigator.Data.Model.Features.Interfaces;
using torneTec.BusNavigator.Data.Model.Features.Interfaces.FlexRay;
using torneTec.BusNavigator.Services.ErrorService;
using torneTec.BusNavigator.BusConfigurationManager.Properties;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.FlexRay
{
    /// <summary>
    /// Holds only the processor, configuration and sparse-load flag given at construction. It keeps
    /// no state between calls, so each Import call rereads the file and builds a completely new
    /// tree.
    /// </summary>
    public class FlexCfgConverter
    {
        /// <summary>
        /// When true, PDUs and sub-PDUs get empty signal collections instead of parsed signals.
        /// Frames, timings and PDU-level variable infos are still built. The value is copied into
        /// each Get* call as a parameter rather than read from here.
        /// </summary>
        private readonly bool sparseLoad;

        /// <summary>
        /// The processor becomes the parent object of the imported hardware. The configuration
        /// supplies the source folder and file name, and the file name is also used as the source
        /// in log entries.
        /// </summary>
        public FlexCfgConverter(IProcessor processor, Configuration configuration, bool sparseLoad)
        {
            Processor = processor;
            Configuration = configuration;
            this.sparseLoad = sparseLoad;
        }

        /// <summary>
        /// Tags passed to CreateSubSignalTRCEntry to tell which Rx or Tx variable slot each array
        /// element should fill. Being a private nested enum, it is used only inside this class.
        /// </summary>
        private enum TRCENTRYTYPES
        {
            VALUE = 0,
            PHYSICALVALUE = 1,
            STATUS = 2,
            COUNTDOWNVALUE = 3,
            DYNAMICPHYSICALVALUE = 4,
            DYNAMICVALIDTY = 5,
            DYNAMICVALUE = 6,
            SOURCESWITCH = 7,
            CODEDPHYSICALSOURCESWITCH = 8,
            VALIDITY = 9,
            OFFSET = 10,
            RUNTIMEBEHAVIOR = 11,
            TXVALUE = 12,
            TXPHYSICALVALUE = 13,
            AVAILABLESLPHYSICALVALUE = 14,
            AVAILABLESLVALUE = 15
        }

        /// <summary>
        /// Passed unchanged to GetHardware as the parent of the new FlexRayHardware.
        /// </summary>
        public IProcessor Processor { get; private set; }

        /// <summary>
        /// Read by Import for the file location and by both error logs for the file name.
        /// </summary>
        public Configuration Configuration { get; private set; }

        /// <summary>
        /// Returns the root of the imported tree, or null when deserialization or tree building
        /// throws. In that case the exception is logged instead of rethrown.
        /// </summary>
        public IHardware Import()
        {
            IHardware newHardware = null;

            // The serializer comes from a shared cache keyed by the root type, so repeated imports
            // reuse one serializer instance instead of constructing a new one each time.
            var serializer = XMLSerializerCache.Instance.GetSerializer(typeof(EXP_SW_CFG_ROOT));
            // The reader is opened before the try block, so a missing or unreadable file throws
            // out of Import instead of being logged. The using block closes the reader on both the
            // success and the failure path.
            using (var sr = new StreamReader(Configuration.SourcePath + "//" + Configuration.SourceFileName))
            {
                try
                {
                    // The whole file is deserialized into EXP_SW_CFG_ROOT before any model object
                    // exists. A malformed document therefore fails here, before GetHardware runs.
                    var expSwCfgRoot = (EXP_SW_CFG_ROOT)serializer.Deserialize(sr);
                    newHardware = GetHardware(Processor, expSwCfgRoot, sparseLoad);
                }
                catch (Exception ex)
                {
                    // Logs with the value 2018, the same one GetSignals uses, and the source file
                    // name. The inner exception's message is appended with no separator: "Outer."
                    // plus "Inner." gives "Outer.Inner.".
                    BusNavigatorServiceProvider.GetService<IErrorMessageService>().AddToLogView(2018, Severity.Error, Configuration.SourceFileName, ex.Message + (ex.InnerException != null ? ex.InnerException.Message : string.Empty));
                }
            }

            // Still null if the try block threw, because newHardware is assigned only after
            // GetHardware returns.
            return newHardware;
        }

        /// <summary>
        /// Creates the hardware node and hangs one controller per bus system under it. The
        /// sparse-load flag passes straight through to every lower level.
        /// </summary>
        private IHardware GetHardware(object parent, EXP_SW_CFG_ROOT expSwCfgRoot, bool sparseLoad)
        {
            // The hardware always gets the fixed name RT-FLEXRAYHW and the number 0, with the root
            // GUID from the file; MonitoringHostServiceId is forced to 0 for every import.
            var newHardware = new FlexRayHardware(parent, "RT-FLEXRAYHW", 0, expSwCfgRoot.GUID)
            {
                MonitoringHostServiceId = 0
            };

            // Controllers are built after the hardware exists so each one can take the hardware as
            // its parent.
            newHardware.Controllers = GetControllers(newHardware, expSwCfgRoot.BUSSYSTEMS, sparseLoad);

            return newHardware;
        }

        /// <summary>
        /// Builds one FlexRayController for each BUSSYSTEMTYPE, in file order. Each controller gets
        /// a display name, a slash-separated identifier built from all controller IDs of that bus
        /// system, and its communication matrices.
        /// </summary>
        private IControllers GetControllers(IHardware parent, List<BUSSYSTEMTYPE> bussystemtypes, bool sparseLoad)
        {
            var controllers = new Controllers(parent);

            foreach (var bsys in bussystemtypes)
            {
                // SHORTNAMEs are joined with "_". For example, controllers CtrlA and CtrlB give
                // "CtrlA_CtrlB_" here, and the trailing underscore is removed below.
                var controllernames = string.Empty;
                var identifier = "/";
                foreach (var controller in bsys.CONTROLLERS)
                {
                    controllernames += controller.SHORTNAME + "_";
                }

                // Needs at least one controller in the bus system. With none the string is empty,
                // Remove is called with index -1 and throws ArgumentOutOfRangeException, and
                // Import catches and logs it, so the whole import yields null.
                controllernames = controllernames.Remove(controllernames.Length - 1, 1);
                // The identifier starts and ends with "/". Controller IDs 1 and 2 give "/1/2/",
                // and a single ID 7 gives "/7/".
                foreach (var controller in bsys.CONTROLLERS)
                {
                    identifier += controller.ID + "/";
                }

                // When the first variation carries a BUSACCESSALIAS, that alias replaces the
                // joined short names as the controller name. The identifier is kept either way,
                // and later variations are never consulted for an alias.
                if (bsys.VARIATIONS != null && bsys.VARIATIONS.VARIATION != null && bsys.VARIATIONS.VARIATION.Count > 0)
                {
                    var variationFirst = bsys.VARIATIONS.VARIATION[0];
                    if (variationFirst?.BUSACCESSALIAS != null)
                    {
                        controllernames = variationFirst.BUSACCESSALIAS;
                    }
                }

                // The controller's name comes from the alias or the joined names, and its
                // Identifier is the slash-delimited ID chain built above.
                var newController = new FlexRayController(parent, controllernames)
                {
                    Identifier = identifier
                };
                // All variations of the bus system become matrices of this single controller.
                newController.CommunicationMatrices = GetCommunicationMatrices(newController, bsys, sparseLoad);
                controllers.Add(newController);
            }

            return controllers;
        }

        /// <summary>
        /// Creates one FlexRayCommunicationMatrix per variation of the bus system. A missing
        /// VARIATIONS element or VARIATION list yields an empty collection rather than an
        /// exception.
        /// </summary>
        private ICommunicationMatrices GetCommunicationMatrices(FlexRayController flexRayController, BUSSYSTEMTYPE bussystemtype, bool sparseLoad)
        {
            var flexRayCommunicationMatrices = new CommunicationMatrices(flexRayController);

            // The null-conditional access combined with the empty collection fallback lets bus
            // systems without variations pass through with zero matrices.
            foreach (var variationtype in from o in bussystemtype.VARIATIONS?.VARIATION ?? []
                     select o)
            {
                // Every matrix of the bus system carries the bus system's SHORTNAME, so several
                // variations produce matrices with the same name, distinguished only by
                // SourceDBCFile. VARIATIONINFO and COMMATRIXFILEINFO must be present.
                var newMatrix = new FlexRayCommunicationMatrix(flexRayController, bussystemtype.SHORTNAME)
                {
                    SourceDBCFile = variationtype.VARIATIONINFO.COMMATRIXFILEINFO.COMMATRIXFILENAME
                };
                // The bus system's PROCESSINGINFORMATION is handed down to every level because
                // codings referenced by variables and signals are resolved against it, not against
                // the variation.
                newMatrix.NetworkNodes = GetNetworkNodes(newMatrix, bussystemtype.PROCESSINGINFORMATION, variationtype, sparseLoad);
                flexRayCommunicationMatrices.Add(newMatrix);
            }

            return flexRayCommunicationMatrices;
        }

        /// <summary>
        /// Adds one FlexRayNetworkNode per ECU listed in the variation's ELEMENTS, named by the
        /// ECU's SHORTNAME; ELEMENTS and ECUS must not be null.
        /// </summary>
        private INetworkNodes GetNetworkNodes(FlexRayCommunicationMatrix flexRayCommunicationMatrix, BUSSYSTEMTYPEPROCESSINGINFORMATION processinginformation, VARIATIONTYPE variationtype, bool sparseLoad)
        {
            var flexRayNetworkNodes = new NetworkNodes(flexRayCommunicationMatrix);

            foreach (var ecu in from o in variationtype.ELEMENTS.ECUS
                     select o)
            {
                var flexRayNetworkNode = new FlexRayNetworkNode(flexRayCommunicationMatrix, ecu.SHORTNAME);
                // Channels are built per ECU, so two ECUs on the same bus channel each get their
                // own channel object with its own timings and frames.
                flexRayNetworkNode.Channels = GetChannels(flexRayNetworkNode, processinginformation, variationtype, ecu, sparseLoad);
                flexRayNetworkNodes.Add(flexRayNetworkNode);
            }

            return flexRayNetworkNodes;
        }

        /// <summary>
        /// Builds the channels of one ECU from its connectors. Each channel gets a single frame
        /// triggering holding all of the channel's absolutely scheduled timings, and then its
        /// frames, built only from the connectors that reference that channel.
        /// </summary>
        private IChannels GetChannels(FlexRayNetworkNode flexRayNetworkNode, BUSSYSTEMTYPEPROCESSINGINFORMATION processinginformation,
            VARIATIONTYPE variationtype, ECUTYPE ecutype, bool sparseLoad)
        {
            // The ECU's channel collection. Connectors decide which channels appear, so a channel
            // with no connector on this ECU gets no entry.
            var flexRayChannels = new Channels(flexRayNetworkNode);

            // Maps each resolved channel to every connector of this ECU that refers to it, so
            // frames for a channel can be built from all its connectors together.
            var networkChannelDic = new Dictionary<CHANNELTYPE1, List<CONNECTORTYPE>>();
            // Each connector's CHANNELREF is resolved within the variation. OfType drops null
            // results and anything that is not a CHANNELTYPE1, so unresolved references are
            // ignored instead of failing, and Distinct keeps one entry per channel object.
            foreach (var channel in ecutype.CONNECTORS.Select((a) => a.CHANNELREF.REF(variationtype)).OfType<CHANNELTYPE1>().Distinct())
            {
                // each channel can be defined several times
                // iterate over all connectors and check if we have the current channel
                var connectors = ecutype.CONNECTORS.Where(j => j.CHANNELREF.IDREF.Equals(channel.ID)).ToList();
                // Connectors are matched by comparing their IDREF with the resolved channel's ID.
                // For example, connectors pointing at ID "CH_A" all end up in the list for the
                // channel whose ID is "CH_A".
                if (networkChannelDic.ContainsKey(channel))
                {
                    networkChannelDic[channel].AddRange(connectors);
                }
                else
                {
                    networkChannelDic.Add(channel, connectors);
                }
            }

            // Each dictionary entry becomes one BnFlexRayChannel with its timings and frames.
            foreach (var networkChannel in networkChannelDic)
            {
                // IsChannelA is true only for FLEXRAYCHANNELNAME A; every other value, including
                // B, leaves it false.
                var newChannel = new BnFlexRayChannel(flexRayNetworkNode, networkChannel.Key.SHORTNAME)
                {
                    IsChannelA = networkChannel.Key.FLEXRAYCHANNELNAME == CHANNELTYPEFLEXRAYCHANNELNAME.A,
                    ID = networkChannel.Key.ID
                };
                // Exactly one frame triggering with an empty name is created per channel, and all
                // timings go into it. GetFlexRayTiming and GetFrameTiming still search every
                // triggering, so adding more would not change lookups.
                newChannel.FrameTriggerings = new FlexRayFrameTriggerings(newChannel);
                var newFrameTriggering = new FlexRayFrameTriggering(newChannel, string.Empty);
                newChannel.FrameTriggerings.Add(newFrameTriggering);

                // The timings must be attached before GetFrames runs. Frame grouping and PDU
                // timing look up timings by ID through the enclosing channel, and an empty
                // collection would leave every lookup null.
                newFrameTriggering.FrameTimings = new FlexRayFrameTimings(newFrameTriggering);
                foreach (var item in networkChannel.Key.ABSOLUTELYSCHEDULEDTIMINGS)
                {
                    // BASECYCLE and CYCLEREPETITION are cast to int, while SLOTID goes through
                    // Convert.ToInt32, so a slot value outside the int range throws
                    // OverflowException and aborts the import.
                    var scheduledTiming = new FlexRayFrameTiming(newFrameTriggering, string.Empty)
                    {
                        BaseCycle = (int)item.BASECYCLE,
                        CycleRepetition = (int)item.CYCLEREPETITION,
                        ID = item.ID,
                        SlotId = Convert.ToInt32(item.SLOTID)
                    };
                    newFrameTriggering.FrameTimings.Add(scheduledTiming);
                }

                // Only the connectors collected for this channel are passed on, so PDUs from ports
                // on other channels cannot land in this channel's frames.
                newChannel.Frames = GetFrames(newChannel, processinginformation, variationtype, networkChannel.Value, sparseLoad);
                flexRayChannels.Add(newChannel);
            }

            return flexRayChannels;
        }

        /// <summary>
        /// Groups the PDUs of all given connectors into frames keyed by scheduled timing. A PDU
        /// whose timing object already belongs to a frame joins that frame; otherwise a new frame
        /// is created from this PDU's attributes. Input ports are processed first, then output
        /// ports, then monitoring ports, for each connector in turn.
        /// </summary>
        private IFlexRayFrames GetFrames(BnFlexRayChannel bnFlexRayChannel, BUSSYSTEMTYPEPROCESSINGINFORMATION processinginformation,
            VARIATIONTYPE variationtype, List<CONNECTORTYPE> connectortypes, bool sparseLoad)
        {
            // One collection for the whole channel, shared by all connectors, so PDUs from
            // different connectors that reference the same timing share one frame.
            var flexRayFrames = new FlexRayFrames(bnFlexRayChannel);

            foreach (var connectortype in connectortypes)
            {
                // The three port lists are copied up front. INPUTS, OUTPUTS and MONITORING must
                // each be non-null, or the query throws and the import aborts.
                var inports = (from a in connectortype.INPUTS select a).ToList();
                var outports = (from a in connectortype.OUTPUTS select a).ToList();
                var monitoringports = (from a in connectortype.MONITORING select a).ToList();

                // inports
                foreach (var port in inports)
                {
                    // Input ports produce receive PDUs that are not monitored.
                    foreach (var includedpdutype2 in port.INCLUDEDPDUS)
                    {
                        // Resolves the PDU's ABSOLUTELYSCHEDULEDTIMINGREF to a timing object on
                        // this channel, by way of the collection's parent chain.
                        var timing = GetFlexRayTiming(flexRayFrames,includedpdutype2);
                        // Finds a frame already holding exactly this timing object. Two PDUs
                        // referencing timing "T1" therefore end up in the same frame even if they
                        // come from different ports or directions.
                        var flexRayFrame = GetFrameByTiming(flexRayFrames, timing);
                        // Only the first PDU seen for a timing creates the frame, so the frame's
                        // direction, monitor flag, static or dynamic kind and sync flags all come
                        // from that PDU. Later PDUs join without changing them.
                        if (flexRayFrame == null)
                        {
                            var pdu = includedpdutype2.PDUREF.REF(variationtype);
                            // The frame is named after the PDU that created it: a PDU with
                            // SHORTNAME "P1" yields "[DummyFrame]P1". Its ID also starts as the
                            // short name, but GetPdu replaces it with the timing ID.
                            flexRayFrame = new FlexRayFrame("[DummyFrame]" + pdu.SHORTNAME, bnFlexRayChannel)
                            {
                                Direction = Direction.Rx,
                                IsMonitor = false,
                                IsDynamic = includedpdutype2.ADDITIONALINFORMATION.TIMINGTYPE == ADDITIONALPDUINFORMATIONTYPETIMINGTYPE.DYNAMIC,
                                IsStatic = includedpdutype2.ADDITIONALINFORMATION.TIMINGTYPE == ADDITIONALPDUINFORMATIONTYPETIMINGTYPE.STATIC,
                                IsSync = includedpdutype2.ADDITIONALINFORMATION.ISSYNCPDU,
                                IsStartUpSync = includedpdutype2.ADDITIONALINFORMATION.ISSTARTUPSYNCPDU,
                                ID = pdu.SHORTNAME
                            };
                            // The PDU collection must exist before GetPdu returns, because the new
                            // PDU is added to it right after.
                            flexRayFrame.PDUs = new Messages(flexRayFrame);
                            flexRayFrames.Add(flexRayFrame);
                        }

                        // GetPdu needs the frame's IsStatic and IsDynamic already set, which is
                        // why the PDU is built after the frame.
                        var newPdu = GetPdu(flexRayFrame, processinginformation, variationtype, includedpdutype2, false, Direction.Rx, sparseLoad);
                        flexRayFrame.PDUs.Add(newPdu);
                        // Storing the timing object on the frame is what lets GetFrameByTiming
                        // find this frame for later PDUs. The value is the same object
                        // GetFlexRayTiming returned for the lookup above.
                        flexRayFrame.Timing = GetFrameTiming(flexRayFrame, includedpdutype2);
                    }
                }

                // outports
                foreach (var port in outports)
                {
                    // Output ports follow the same grouping as inputs, but frames they create are
                    // marked Tx. An output PDU that shares a timing with an input processed
                    // earlier joins that Rx frame.
                    foreach (var includedpdutype2 in port.INCLUDEDPDUS)
                    {
                        var timing = GetFlexRayTiming(flexRayFrames, includedpdutype2);
                        var flexRayFrame = GetFrameByTiming(flexRayFrames, timing);
                        // Uses the same reference-based lookup as the input branch, so frames
                        // created while handling inputs are reused here.
                        if (flexRayFrame == null)
                        {
                            var pdu = includedpdutype2.PDUREF.REF(variationtype);
                            // Frames first created by an output port are transmit frames;
                            // everything else matches the input branch.
                            flexRayFrame = new FlexRayFrame("[DummyFrame]" + pdu.SHORTNAME, bnFlexRayChannel)
                            {
                                Direction = Direction.Tx,
                                IsMonitor = false,
                                IsDynamic = includedpdutype2.ADDITIONALINFORMATION.TIMINGTYPE == ADDITIONALPDUINFORMATIONTYPETIMINGTYPE.DYNAMIC,
                                IsStatic = includedpdutype2.ADDITIONALINFORMATION.TIMINGTYPE == ADDITIONALPDUINFORMATIONTYPETIMINGTYPE.STATIC,
                                IsSync = includedpdutype2.ADDITIONALINFORMATION.ISSYNCPDU,
                                IsStartUpSync = includedpdutype2.ADDITIONALINFORMATION.ISSTARTUPSYNCPDU,
                                ID = pdu.SHORTNAME
                            };
                            flexRayFrame.PDUs = new Messages(flexRayFrame);
                            flexRayFrames.Add(flexRayFrame);
                        }

                        // isMonitor is false and the PDU's own direction is Tx, even when it joins
                        // a frame whose direction is Rx.
                        var newPdu = GetPdu(flexRayFrame, processinginformation, variationtype, includedpdutype2, false, Direction.Tx, sparseLoad);
                        flexRayFrame.PDUs.Add(newPdu);
                        flexRayFrame.Timing = GetFrameTiming(flexRayFrame, includedpdutype2);
                    }
                }

                // monitoringports
                foreach (var port in monitoringports)
                {
                    // Monitoring ports create receive frames with IsMonitor set, and their PDUs
                    // receive the Monitoring flag in GetPdu.
                    foreach (var includedpdutype2 in port.INCLUDEDPDUS)
                    {
                        var timing = GetFlexRayTiming(flexRayFrames, includedpdutype2);
                        var flexRayFrame = GetFrameByTiming(flexRayFrames, timing);
                        if (flexRayFrame == null)
                        {
                            var pdu = includedpdutype2.PDUREF.REF(variationtype);
                            // A frame first created by a monitoring port is Rx with IsMonitor
                            // true. If an input or output PDU already created the frame for this
                            // timing, the frame stays non-monitor.
                            flexRayFrame = new FlexRayFrame("[DummyFrame]" + pdu.SHORTNAME, bnFlexRayChannel)
                            {
                                Direction = Direction.Rx,
                                IsMonitor = true,
                                IsDynamic = includedpdutype2.ADDITIONALINFORMATION.TIMINGTYPE == ADDITIONALPDUINFORMATIONTYPETIMINGTYPE.DYNAMIC,
                                IsStatic = includedpdutype2.ADDITIONALINFORMATION.TIMINGTYPE == ADDITIONALPDUINFORMATIONTYPETIMINGTYPE.STATIC,
                                IsSync = includedpdutype2.ADDITIONALINFORMATION.ISSYNCPDU,
                                IsStartUpSync = includedpdutype2.ADDITIONALINFORMATION.ISSTARTUPSYNCPDU,
                                ID = pdu.SHORTNAME
                            };
                            flexRayFrame.PDUs = new Messages(flexRayFrame);
                            flexRayFrames.Add(flexRayFrame);
                        }

                        // Passing true makes GetPdu add MessageType.Monitoring to this PDU
                        // regardless of the frame's monitor flag.
                        var newPdu = GetPdu(flexRayFrame, processinginformation, variationtype, includedpdutype2, true, Direction.Rx, sparseLoad);
                        flexRayFrame.PDUs.Add(newPdu);
                        flexRayFrame.Timing = GetFrameTiming(flexRayFrame, includedpdutype2);
                    }
                }
            }

            return flexRayFrames;
        }

        /// <summary>
        /// Matches frames by object reference on Timing, not by timing ID. A null timing matches
        /// the first frame whose Timing is null.
        /// </summary>
        private static FlexRayFrame GetFrameByTiming(FlexRayFrames frames, IFlexRayFrameTiming timing)
        {
            foreach (FlexRayFrame flexRayFrame in frames)
            {
                if (!ReferenceEquals(flexRayFrame.Timing, timing))
                {
                    continue;
                }

                return flexRayFrame;
            }

            return null;
        }

        /// <summary>
        /// Builds one FlexRayMessage for an included PDU inside a frame: type flags, sync flags,
        /// signals (unless sparse), sub-PDUs, Rx/Tx variable infos, timing and length. It also
        /// rewrites the owning frame's ID. The parent must be a FlexRayFrame, because it is cast to
        /// one twice.
        /// </summary>
        private FlexRayMessage GetPdu(object parent, BUSSYSTEMTYPEPROCESSINGINFORMATION processinginformation,
            VARIATIONTYPE variationtype, INCLUDEDPDUTYPE2 includedpdutype, bool isMonitor, Direction direction,
            bool sparseLoad)
        {
            // The PDU reference is resolved within the variation to get the short name and the
            // length choice.
            var pdu = includedpdutype.PDUREF.REF(variationtype);
            var newflexraypdu = new FlexRayMessage(pdu.SHORTNAME, parent)
            {
                Direction = direction,
                MessageType = ((FlexRayFrame)parent).IsStatic ? MessageType.Static : (((FlexRayFrame)parent).IsDynamic ? MessageType.Dynamic : MessageType.Unknown),
                IsStartUpSyncPdu = includedpdutype.ADDITIONALINFORMATION.ISSTARTUPSYNCPDU,
                IsSyncPdu = includedpdutype.ADDITIONALINFORMATION.ISSYNCPDU,
                Configured = true
            };
            // Monitoring ports add the Monitoring flag on top of the static or dynamic type chosen
            // above; other ports OR in Unknown instead.
            newflexraypdu.MessageType |= isMonitor ? MessageType.Monitoring : MessageType.Unknown;

            // With sparse loading, the PDU gets an empty signal collection and GetSignals is never
            // called, so no signal-level variables or sub-signals are created.
            newflexraypdu.PhysicalSignals = sparseLoad ? new PhysicalSignals(newflexraypdu) : GetSignals(newflexraypdu, processinginformation, variationtype, includedpdutype);
            // Sub-PDUs are built after the type is final, because each sub-PDU copies the parent's
            // MessageType including any Monitoring flag.
            newflexraypdu.SubPDUs = GetSubPdus(newflexraypdu, processinginformation, variationtype, includedpdutype, sparseLoad);

            // Both Rx and Tx infos are requested from the same Item; each returns null unless Item
            // has the matching runtime type, so a receive-only entry leaves the Tx info null.
            newflexraypdu.FlexRayRxMessageVariableInfo = GetFlexRayRxMessageVariableInfo(newflexraypdu, processinginformation, includedpdutype.Item);
            newflexraypdu.FlexRayTxMessageVariableInfo = GetFlexRayTxMessageVariableInfo(newflexraypdu, processinginformation, includedpdutype.Item);
            // The timing must resolve. If the PDU's timing reference matches no timing on the
            // channel, FlexRayTiming is null and reading its ID below throws, which aborts the
            // import.
            newflexraypdu.FlexRayTiming = GetFlexRayTiming(newflexraypdu, includedpdutype);
            // Length is taken only when the XML choice element is PDULENGTH; any other choice
            // gives 0.
            newflexraypdu.Length = pdu.ItemElementName.Equals(ItemChoiceType1.PDULENGTH) ? pdu.Item : 0;

            var flexRayFrame = (FlexRayFrame)newflexraypdu.Parent;
            // The frame's ID becomes the scheduled-timing ID, replacing the PDU short name set
            // when the frame was created. Every PDU in a frame shares that timing, so repeated
            // calls write the same value.
            flexRayFrame.ID = newflexraypdu.FlexRayTiming.ID;

            return newflexraypdu;
        }

        /// <summary>
        /// Builds the sub-PDUs listed under an included PDU. Each inherits direction and type from
        /// the parent PDU, adds the SubPdu flag, and uses the parent's timing reference rather than
        /// any of its own.
        /// </summary>
        private IMessages GetSubPdus(FlexRayMessage parent, BUSSYSTEMTYPEPROCESSINGINFORMATION processinginformation,
            VARIATIONTYPE variationtype, INCLUDEDPDUTYPE2 includedpdutype, bool sparseLoad)
        {
            var flexRaySubPdus = new Messages(parent);

            // INCLUDEDSUBPDUS is enumerated directly; a null list would throw and abort the
            // import.
            foreach (var includedsubpdutype in includedpdutype.INCLUDEDSUBPDUS)
            {
                var subpdu = includedsubpdutype.PDUREF.REF(variationtype);
                // Sync flags and length come from the sub-PDU's own entry, while direction and
                // MessageType are copied from the parent, so a monitored dynamic parent gives
                // Dynamic plus Monitoring here.
                var newflexraypdu = new FlexRayMessage(subpdu.SHORTNAME, parent)
                {
                    Direction = parent.Direction,
                    MessageType = parent.MessageType,
                    IsStartUpSyncPdu = includedsubpdutype.ADDITIONALINFORMATION.ISSTARTUPSYNCPDU,
                    IsSyncPdu = includedsubpdutype.ADDITIONALINFORMATION.ISSYNCPDU,
                    Configured = true,
                    Length = subpdu.ItemElementName.Equals(ItemChoiceType1.PDULENGTH) ? subpdu.Item : 0
                };
                // The SubPdu flag is ORed onto the inherited type, so sub-PDUs keep the parent's
                // static, dynamic and monitoring bits.
                newflexraypdu.MessageType |= MessageType.SubPdu;

                // Sub-PDU signals follow the same sparse-load rule as the parent; the included
                // sub-PDU entry is passed where GetSignals expects an included PDU.
                newflexraypdu.PhysicalSignals = sparseLoad ? new PhysicalSignals(newflexraypdu) : GetSignals(newflexraypdu, processinginformation, variationtype, includedsubpdutype);
                newflexraypdu.FlexRayRxMessageVariableInfo = GetFlexRayRxMessageVariableInfo(newflexraypdu, processinginformation, includedsubpdutype.Item);
                newflexraypdu.FlexRayTxMessageVariableInfo = GetFlexRayTxMessageVariableInfo(newflexraypdu, processinginformation, includedsubpdutype.Item);
                // Deliberately uses the parent's included PDU, so every sub-PDU resolves to the
                // same timing object as its containing PDU.
                newflexraypdu.FlexRayTiming = GetFlexRayTiming(newflexraypdu, includedpdutype);

                flexRaySubPdus.Add(newflexraypdu);
            }

            return flexRaySubPdus;
        }

        /// <summary>
        /// Looks up a scheduled timing by ID across every frame triggering of the channel above the
        /// given object, as returned by GetParent. It returns the first timing whose ID equals the
        /// PDU's ABSOLUTELYSCHEDULEDTIMINGREF.IDREF, or null if none matches.
        /// </summary>
        private static IFlexRayFrameTiming GetFlexRayTiming(IBnObject parent, INCLUDEDPDUTYPE2 includedpdutype)
        {
            return (parent.GetParent<BnFlexRayChannel>().FrameTriggerings.Enumerate()
                .SelectMany((a) => a.FrameTimings.Enumerate(), (a, b) => new { a, b }).Where(a => a.b.ID.Equals(includedpdutype.ADDITIONALINFORMATION.ABSOLUTELYSCHEDULEDTIMINGREF.IDREF))
                .Select(a => a.b)).FirstOrDefault();
        }

        /// <summary>
        /// Same lookup as GetFlexRayTiming, but typed to start from a frame. Because both return
        /// the first match from the same channel, a frame's Timing and its PDUs' FlexRayTiming are
        /// the same object.
        /// </summary>
        private static IFlexRayFrameTiming GetFrameTiming(FlexRayFrame frame, INCLUDEDPDUTYPE2 includedpdutype)
        {
            return (frame.GetParent<BnFlexRayChannel>().FrameTriggerings.Enumerate()
                .SelectMany((a) => a.FrameTimings.Enumerate(), (a, b) => new { a, b }).Where(a => a.b.ID.Equals(includedpdutype.ADDITIONALINFORMATION.ABSOLUTELYSCHEDULEDTIMINGREF.IDREF))
                .Select(a => a.b)).FirstOrDefault();
        }

        /// <summary>
        /// Builds the transmit-side PDU variable info only when the entry is a PDUTRCENTRIESTX, and
        /// otherwise returns null. Each of the eight groups is built only when its XML element is
        /// present, so absent groups stay unset on the info object.
        /// </summary>
        private static IPduTrcEntriesTx GetFlexRayTxMessageVariableInfo(object parent, BUSSYSTEMTYPEPROCESSINGINFORMATION processinginformation,
            ABSTRACTTRCENTRIESTYPE abstracttrcentriestype)
        {
            FlexRayTxMessageVariableInfo newTxMessageVariableInfo = null;
            // A pattern match on the runtime type: receive entries and null both skip the block
            // and return null.
            if (abstracttrcentriestype is PDUTRCENTRIESTX pdutrcentriestx)
            {
                newTxMessageVariableInfo = new FlexRayTxMessageVariableInfo(parent, string.Empty);

                if (pdutrcentriestx.CRCGROUP != null)
                {
                    newTxMessageVariableInfo.CrcGroup = GetFlexRayPduTrcCrcGroupTx(newTxMessageVariableInfo, processinginformation, pdutrcentriestx.CRCGROUP);
                }

                if (pdutrcentriestx.ENABLEGROUP != null)
                {
                    newTxMessageVariableInfo.EnableGroup = GetFlexRayPduTrcEnableGroupTx(newTxMessageVariableInfo, processinginformation, pdutrcentriestx.ENABLEGROUP);
                }

                if (pdutrcentriestx.RAWDATAGROUP != null)
                {
                    newTxMessageVariableInfo.RawDataGroup = GetFlexRayPduTrcRawDataGroupTx(newTxMessageVariableInfo, processinginformation, pdutrcentriestx.RAWDATAGROUP);
                }

                if (pdutrcentriestx.TRIGGERGROUP != null)
                {
                    newTxMessageVariableInfo.TriggerGroup = GetFlexRayPduTrcTriggerGroupTx(newTxMessageVariableInfo, processinginformation, pdutrcentriestx.TRIGGERGROUP);
                }

                if (pdutrcentriestx.UPDATEBITGROUP != null)
                {
                    newTxMessageVariableInfo.UpdateBitGroup = GetFlexRayPduTrcUpdateBitGroupTx(newTxMessageVariableInfo, processinginformation, pdutrcentriestx.UPDATEBITGROUP);
                }

                if (pdutrcentriestx.TRANSMISSIONMODEGROUP != null)
                {
                    newTxMessageVariableInfo.TransmissionModeGroup = GetFlexRayPduTrcTransmissionModeGroupTx(newTxMessageVariableInfo, processinginformation, pdutrcentriestx.TRANSMISSIONMODEGROUP);
                }

                if (pdutrcentriestx.GTSGROUP != null)
                {
                    newTxMessageVariableInfo.GtsGroup = GetFlexRayPduTrcGtsGroupTx(newTxMessageVariableInfo, processinginformation, pdutrcentriestx.GTSGROUP);
                }

                if (pdutrcentriestx.MINIMUMDELAYTIMEGROUP != null)
                {
                    newTxMessageVariableInfo.MinimumDelayTimeGroup = GetFlexRayPduTrcMinimumDelayTimeGroupTx(newTxMessageVariableInfo, processinginformation, pdutrcentriestx.MINIMUMDELAYTIMEGROUP);
                }
            }

            return newTxMessageVariableInfo;
        }

        /// <summary>
        /// Builds the transmit global-time-sync group. Unlike the other group builders it checks
        /// nothing for null, so all six sub-groups, GTSSENTVALUES and every entry read from them
        /// must be present, or GetFlexRayVariable throws and the import aborts.
        /// </summary>
        private static IPduTrcGtsGroupTx GetFlexRayPduTrcGtsGroupTx(FlexRayTxMessageVariableInfo parent, BUSSYSTEMTYPEPROCESSINGINFORMATION processinginformation, PDUTRCGLOBALTIMESYNCGROUPTX gtsGroup )
        {
            var newTxGts = new FlexRayPduTrcGtsGroupTx(parent, string.Empty);

            // Each of the six GTS items combines the same five variables: source switch, value,
            // dynamic value and countdown value from its own sub-group, plus the matching
            // sent-value entry from GTSSENTVALUES.
            var crcGroup = gtsGroup.GTSCRC;
            var crcSourceSwitch = GetFlexRayVariable(newTxGts, processinginformation, crcGroup.SOURCESWITCH);
            var crcValue = GetFlexRayVariable(newTxGts, processinginformation, crcGroup.VALUE);
            var crcDynamicValue = GetFlexRayVariable(newTxGts, processinginformation, crcGroup.DYNAMICVALUE);
            var crcCountDownValue = GetFlexRayVariable(newTxGts, processinginformation, crcGroup.COUNTDOWNVALUE);
            var crcSentValue = GetFlexRayVariable(newTxGts, processinginformation, gtsGroup.GTSSENTVALUES.CRC);
            // The item also carries the sub-group's GROUPNAME, while the outer group name is set
            // separately at the end.
            newTxGts.Crc = new FlexRayPduTrcGtsItemTx(crcSourceSwitch, crcValue, crcDynamicValue, crcCountDownValue, crcSentValue, crcGroup.GROUPNAME);

            var e2ESequenceCounterGroup = gtsGroup.GTSE2ESEQUENCECOUNTER;
            var e2ESequenceCounterSourceSwitch = GetFlexRayVariable(newTxGts, processinginformation, e2ESequenceCounterGroup.SOURCESWITCH);
            var e2ESequenceCounterValue = GetFlexRayVariable(newTxGts, processinginformation, e2ESequenceCounterGroup.VALUE);
            var e2ESequenceCounterDynamicValue = GetFlexRayVariable(newTxGts, processinginformation, e2ESequenceCounterGroup.DYNAMICVALUE);
            var e2ESequenceCounterCountDownValue = GetFlexRayVariable(newTxGts, processinginformation, e2ESequenceCounterGroup.COUNTDOWNVALUE);
            var e2ESequenceCounterSentValue = GetFlexRayVariable(newTxGts, processinginformation, gtsGroup.GTSSENTVALUES.E2ESEQUENCECOUNTER);
            newTxGts.E2ESequenceCounter = new FlexRayPduTrcGtsItemTx(e2ESequenceCounterSourceSwitch, e2ESequenceCounterValue, e2ESequenceCounterDynamicValue, e2ESequenceCounterCountDownValue, e2ESequenceCounterSentValue, e2ESequenceCounterGroup.GROUPNAME);

            var timeGatewaySyncGroup = gtsGroup.GTSTIMEGATEWAYSYNCVALUE;
            var timeGatewaySyncSourceSwitch = GetFlexRayVariable(newTxGts, processinginformation, timeGatewaySyncGroup.SOURCESWITCH);
            var timeGatewaySyncValue = GetFlexRayVariable(newTxGts, processinginformation, timeGatewaySyncGroup.VALUE);
            var timeGatewaySyncDynamicValue = GetFlexRayVariable(newTxGts, processinginformation, timeGatewaySyncGroup.DYNAMICVALUE);
            var timeGatewaySyncCountDownValue = GetFlexRayVariable(newTxGts, processinginformation, timeGatewaySyncGroup.COUNTDOWNVALUE);
            var timeGatewaySyncSentValue = GetFlexRayVariable(newTxGts, processinginformation, gtsGroup.GTSSENTVALUES.TIMEGATEWAYSYNCHRONIZATIONVALUE);
            // The item built from GTSTIMEGATEWAYSYNCVALUE is stored in the
            // TimeGatewaySynchronizationStatus property.
            newTxGts.TimeGatewaySynchronizationStatus = new FlexRayPduTrcGtsItemTx(timeGatewaySyncSourceSwitch, timeGatewaySyncValue, timeGatewaySyncDynamicValue, timeGatewaySyncCountDownValue, timeGatewaySyncSentValue, timeGatewaySyncGroup.GROUPNAME);

            var totalTimeGroup = gtsGroup.GTSTOTALTIME;
            var totalTimeSourceSwitch = GetFlexRayVariable(newTxGts, processinginformation, totalTimeGroup.SOURCESWITCH);
            var totalTimeSyncValue = GetFlexRayVariable(newTxGts, processinginformation, totalTimeGroup.VALUE);
            var totalTimeDynamicValue = GetFlexRayVariable(newTxGts, processinginformation, totalTimeGroup.DYNAMICVALUE);
            var totalTimeCountDownValue = GetFlexRayVariable(newTxGts, processinginformation, totalTimeGroup.COUNTDOWNVALUE);
            var totalTimeSentValue = GetFlexRayVariable(newTxGts, processinginformation, gtsGroup.GTSSENTVALUES.TOTALTIME);
            newTxGts.TotalTime = new FlexRayPduTrcGtsItemTx(totalTimeSourceSwitch, totalTimeSyncValue, totalTimeDynamicValue, totalTimeCountDownValue, totalTimeSentValue, totalTimeGroup.GROUPNAME);

            var userByte0Group = gtsGroup.GTSUSERBYTE0;
            var userByte0SourceSwitch = GetFlexRayVariable(newTxGts, processinginformation, userByte0Group.SOURCESWITCH);
            var userByte0Value = GetFlexRayVariable(newTxGts, processinginformation, userByte0Group.VALUE);
            var userByte0DynamicValue = GetFlexRayVariable(newTxGts, processinginformation, userByte0Group.DYNAMICVALUE);
            var userByte0CountDownValue = GetFlexRayVariable(newTxGts, processinginformation, userByte0Group.COUNTDOWNVALUE);
            var userByte0SentValue = GetFlexRayVariable(newTxGts, processinginformation, gtsGroup.GTSSENTVALUES.USERBYTE0);
            newTxGts.UserByte0 = new FlexRayPduTrcGtsItemTx(userByte0SourceSwitch, userByte0Value, userByte0DynamicValue, userByte0CountDownValue, userByte0SentValue, userByte0Group.GROUPNAME);

            var userByte1Group = gtsGroup.GTSUSERBYTE1;
            var userByte1SourceSwitch = GetFlexRayVariable(newTxGts, processinginformation, userByte1Group.SOURCESWITCH);
            var userByte1Value = GetFlexRayVariable(newTxGts, processinginformation, userByte1Group.VALUE);
            var userByte1DynamicValue = GetFlexRayVariable(newTxGts, processinginformation, userByte1Group.DYNAMICVALUE);
            var userByte1CountDownValue = GetFlexRayVariable(newTxGts, processinginformation, userByte1Group.COUNTDOWNVALUE);
            var userByte1SentValue = GetFlexRayVariable(newTxGts, processinginformation, gtsGroup.GTSSENTVALUES.USERBYTE1);
            newTxGts.UserByte1 = new FlexRayPduTrcGtsItemTx(userByte1SourceSwitch, userByte1Value, userByte1DynamicValue, userByte1CountDownValue, userByte1SentValue, userByte1Group.GROUPNAME);

            // These four fields exist only in GTSSENTVALUES and become plain variables rather than
            // five-part items.
            newTxGts.TimeDomainId = GetFlexRayVariable(newTxGts, processinginformation, gtsGroup.GTSSENTVALUES.TIMEDOMAINID);

            newTxGts.FlexRayCycleCounter = GetFlexRayVariable(newTxGts, processinginformation, gtsGroup.GTSSENTVALUES.FLEXRAYCYCLECOUNTER);

            newTxGts.Nanoseconds = GetFlexRayVariable(newTxGts, processinginformation, gtsGroup.GTSSENTVALUES.SYNCTIMENANOSECONDS);

            newTxGts.Seconds = GetFlexRayVariable(newTxGts, processinginformation, gtsGroup.GTSSENTVALUES.SYNCTIMESECONDS);

            // The outer GROUPNAME is copied last, after all items are attached.
            newTxGts.GroupName = gtsGroup.GROUPNAME;
            return newTxGts;
        }

        /// <summary>
        /// Builds the transmit update-bit group, converting each present entry into a variable
        /// parented to the group. Missing entries leave their property unset.
        /// </summary>
        private static IPduTrcUpdateBitGroupTx GetFlexRayPduTrcUpdateBitGroupTx(object parent, BUSSYSTEMTYPEPROCESSINGINFORMATION processinginformation, PDUTRCUPDATEBITGROUPTX updatebitgroup)
        {
            var newFlexRayPduTrcUpdateBitGroupTx = new FlexRayPduTrcUpdateBitGroupTx(parent, string.Empty);

            if (updatebitgroup.VALUE != null)
            {
                newFlexRayPduTrcUpdateBitGroupTx.Value = GetFlexRayVariable(newFlexRayPduTrcUpdateBitGroupTx, processinginformation, updatebitgroup.VALUE);
            }

            if (updatebitgroup.UPDATEBITENABLE != null)
            {
                newFlexRayPduTrcUpdateBitGroupTx.UpdateBitEnable = GetFlexRayVariable(newFlexRayPduTrcUpdateBitGroupTx, processinginformation, updatebitgroup.UPDATEBITENABLE);
            }

            if (updatebitgroup.SOURCESWITCH != null)
            {
                newFlexRayPduTrcUpdateBitGroupTx.SourceSwitch = GetFlexRayVariable(newFlexRayPduTrcUpdateBitGroupTx, processinginformation, updatebitgroup.SOURCESWITCH);
            }

            if (updatebitgroup.DYNAMICUPDATEBITENABLE != null)
            {
                newFlexRayPduTrcUpdateBitGroupTx.DynamicUpdateBitEnable = GetFlexRayVariable(newFlexRayPduTrcUpdateBitGroupTx, processinginformation, updatebitgroup.DYNAMICUPDATEBITENABLE);
            }

            if (updatebitgroup.DYNAMICVALUE != null)
            {
                newFlexRayPduTrcUpdateBitGroupTx.DynamicValue = GetFlexRayVariable(newFlexRayPduTrcUpdateBitGroupTx, processinginformation, updatebitgroup.DYNAMICVALUE);
            }

            if (updatebitgroup.COUNTDOWNVALUE != null)
            {
                newFlexRayPduTrcUpdateBitGroupTx.CountdownValue = GetFlexRayVariable(newFlexRayPduTrcUpdateBitGroupTx, processinginformation, updatebitgroup.COUNTDOWNVALUE);
            }

            // GroupName is copied even when null, so the model's group name mirrors the XML
            // exactly.
            newFlexRayPduTrcUpdateBitGroupTx.GroupName = updatebitgroup.GROUPNAME;
            return newFlexRayPduTrcUpdateBitGroupTx;
        }

        /// <summary>
        /// Transmission-mode group: only the value and the source switch are read, each skipped
        /// when absent.
        /// </summary>
        private static IPduTrcTransmissionModeGroupTx GetFlexRayPduTrcTransmissionModeGroupTx(object parent, BUSSYSTEMTYPEPROCESSINGINFORMATION processinginformation, PDUTRCTRANSMISSIONMODEGROUPTX transmissionmodegroup)
        {
            var newFlexRayPduTrcTransmissionModeGroupTx = new FlexRayPduTrcTransmissionModeGroupTx(parent, string.Empty);

            if (transmissionmodegroup.VALUE != null)
            {
                newFlexRayPduTrcTransmissionModeGroupTx.Value = GetFlexRayVariable(newFlexRayPduTrcTransmissionModeGroupTx, processinginformation, transmissionmodegroup.VALUE);
            }

            if (transmissionmodegroup.SOURCESWITCH != null)
            {
                newFlexRayPduTrcTransmissionModeGroupTx.SourceSwitch = GetFlexRayVariable(newFlexRayPduTrcTransmissionModeGroupTx, processinginformation, transmissionmodegroup.SOURCESWITCH);
            }

            newFlexRayPduTrcTransmissionModeGroupTx.GroupName = transmissionmodegroup.GROUPNAME;
            return newFlexRayPduTrcTransmissionModeGroupTx;
        }

        /// <summary>
        /// Minimum-delay-time group: time, enable, state and source switch, each converted only
        /// when present.
        /// </summary>
        private static IPduTrcMinimumDelayTimeGroupTx GetFlexRayPduTrcMinimumDelayTimeGroupTx(object parent, BUSSYSTEMTYPEPROCESSINGINFORMATION processinginformation, PDUTRCMINIMUMDELAYTIMEGROUPTX minimumdelaytimegroup)
        {
            var newFlexRayPduTrcMinimumDelayTimeGroupTx = new FlexRayPduTrcMinimumDelayTimeGroupTx(parent, string.Empty);

            if (minimumdelaytimegroup.TIME != null)
            {
                newFlexRayPduTrcMinimumDelayTimeGroupTx.Time = GetFlexRayVariable(newFlexRayPduTrcMinimumDelayTimeGroupTx, processinginformation, minimumdelaytimegroup.TIME);
            }

            if (minimumdelaytimegroup.ENABLE != null)
            {
                newFlexRayPduTrcMinimumDelayTimeGroupTx.Enable = GetFlexRayVariable(newFlexRayPduTrcMinimumDelayTimeGroupTx, processinginformation, minimumdelaytimegroup.ENABLE);
            }

            if (minimumdelaytimegroup.STATE != null)
            {
                newFlexRayPduTrcMinimumDelayTimeGroupTx.State = GetFlexRayVariable(newFlexRayPduTrcMinimumDelayTimeGroupTx, processinginformation, minimumdelaytimegroup.STATE);
            }

            if (minimumdelaytimegroup.SOURCESWITCH != null)
            {
                newFlexRayPduTrcMinimumDelayTimeGroupTx.SourceSwitch = GetFlexRayVariable(newFlexRayPduTrcMinimumDelayTimeGroupTx, processinginformation, minimumdelaytimegroup.SOURCESWITCH);
            }

            newFlexRayPduTrcMinimumDelayTimeGroupTx.GroupName = minimumdelaytimegroup.GROUPNAME;
            return newFlexRayPduTrcMinimumDelayTimeGroupTx;
        }

        /// <summary>
        /// Trigger group: the transmit trigger, multiplexer switch code and source switch, each
        /// optional.
        /// </summary>
        private static IPduTrcTriggerGroupTx GetFlexRayPduTrcTriggerGroupTx(object parent, BUSSYSTEMTYPEPROCESSINGINFORMATION processinginformation, PDUTRCTRIGGERGROUPTX pdutrctriggergrouptx)
        {
            var newFlexRayPduTrcTriggerGroupTx = new FlexRayPduTrcTriggerGroupTx(parent, string.Empty);

            if (pdutrctriggergrouptx.TXTRIGGER != null)
            {
                newFlexRayPduTrcTriggerGroupTx.TxTrigger = GetFlexRayVariable(newFlexRayPduTrcTriggerGroupTx, processinginformation, pdutrctriggergrouptx.TXTRIGGER);
            }

            if (pdutrctriggergrouptx.MULTIPLEXERSWITCHCODE != null)
            {
                newFlexRayPduTrcTriggerGroupTx.MultiplexerSwitchCode = GetFlexRayVariable(newFlexRayPduTrcTriggerGroupTx, processinginformation, pdutrctriggergrouptx.MULTIPLEXERSWITCHCODE);
            }

            if (pdutrctriggergrouptx.SOURCESWITCH != null)
            {
                newFlexRayPduTrcTriggerGroupTx.SourceSwitch = GetFlexRayVariable(newFlexRayPduTrcTriggerGroupTx, processinginformation, pdutrctriggergrouptx.SOURCESWITCH);
            }

            newFlexRayPduTrcTriggerGroupTx.GroupName = pdutrctriggergrouptx.GROUPNAME;
            return newFlexRayPduTrcTriggerGroupTx;
        }

        /// <summary>
        /// Builds the transmit raw-data group. A present TXBYTES always creates an empty TxBytes
        /// collection, but it is filled only when TXBYTES is marked as a pointer.
        /// </summary>
        private static IPduTrcRawDataGroupTx GetFlexRayPduTrcRawDataGroupTx(object parent, BUSSYSTEMTYPEPROCESSINGINFORMATION processinginformation, PDUTRCRAWDATAGROUPTX pdutrcrawdatagrouptx)
        {
            var newFlexRayPduTrcRawDataGroupTx = new FlexRayPduTrcRawDataGroupTx(parent, string.Empty);

            if (pdutrcrawdatagrouptx.TXBYTES != null)
            {
                newFlexRayPduTrcRawDataGroupTx.TxBytes = new VariablePaths(newFlexRayPduTrcRawDataGroupTx);
                // A TXBYTES entry that is not a pointer leaves TxBytes as an empty collection, not
                // null.
                if (pdutrcrawdatagrouptx.TXBYTES.ISPOINTER)
                {
                    // One variable is made per array element, so ARRAYLENGTH 4 yields four
                    // variables; a length of 0 or less yields none.
                    for (var index = 0; index < pdutrcrawdatagrouptx.TXBYTES.ARRAYLENGTH; index++)
                    {
                        // Element paths use a zero-padded index of at least two digits: TRCPATH
                        // "buf" gives "buf[00]", "buf[01]", and index 100 gives "buf[100]". Every
                        // element keeps the array's data type, coding reference and VARIABLENAME.
                        var trcentrytype = new TRCENTRYTYPE(pdutrcrawdatagrouptx.TXBYTES.TRCPATH + "[" + index.ToString("D2") + "]", pdutrcrawdatagrouptx.TXBYTES.TRCDATATYPE, 
                            false, true, pdutrcrawdatagrouptx.TXBYTES.CODINGREF, 0, false, pdutrcrawdatagrouptx.TXBYTES.VARIABLENAME);
                        // Each synthetic entry goes through the normal variable conversion, so the
                        // per-element path still passes through AdjustTRCPath and the coding's
                        // compu scales are attached.
                        var newFlexRayVariable = GetFlexRayVariable(newFlexRayPduTrcRawDataGroupTx, processinginformation, trcentrytype);
                        newFlexRayPduTrcRawDataGroupTx.TxBytes.Add(newFlexRayVariable);
                    }
                }
            }

            // The raw-data enable and the source switch are single variables, converted only when
            // present.
            if (pdutrcrawdatagrouptx.RAWDATAENABLE != null)
            {
                newFlexRayPduTrcRawDataGroupTx.RawDataEnable = GetFlexRayVariable(newFlexRayPduTrcRawDataGroupTx, processinginformation, pdutrcrawdatagrouptx.RAWDATAENABLE);
            }

            if (pdutrcrawdatagrouptx.SOURCESWITCH != null)
            {
                newFlexRayPduTrcRawDataGroupTx.SourceSwitch = GetFlexRayVariable(newFlexRayPduTrcRawDataGroupTx, processinginformation, pdutrcrawdatagrouptx.SOURCESWITCH);
            }

            newFlexRayPduTrcRawDataGroupTx.GroupName = pdutrcrawdatagrouptx.GROUPNAME;
            return newFlexRayPduTrcRawDataGroupTx;
        }

        /// <summary>
        /// Builds the transmit enable group. The XML choice decides whether the single Item becomes
        /// the software enable or the transmit enable; any other choice value leaves both unset.
        /// </summary>
        private static IPduTrcEnableGroupTx GetFlexRayPduTrcEnableGroupTx(object parent, BUSSYSTEMTYPEPROCESSINGINFORMATION processinginformation, PDUTRCENABLEGROUPTX pdutrcenablegrouptx)
        {
            var newFlexRayPduTrcEnableGroupTx = new FlexRayPduTrcEnableGroupTx(parent, string.Empty);

            // ItemElementName is the choice discriminator for Item, so only one of SwEnable and
            // TxEnable can be filled per group.
            switch (pdutrcenablegrouptx.ItemElementName)
            {
                case ItemChoiceType.SWENABLE:
                    newFlexRayPduTrcEnableGroupTx.SwEnable = GetFlexRayVariable(newFlexRayPduTrcEnableGroupTx, processinginformation, pdutrcenablegrouptx.Item);
                    break;
                case ItemChoiceType.TXENABLE:
                    newFlexRayPduTrcEnableGroupTx.TxEnable = GetFlexRayVariable(newFlexRayPduTrcEnableGroupTx, processinginformation, pdutrcenablegrouptx.Item);
                    break;
            }

            // The multiplexer switch code and the source switch are independent of the choice and
            // optional.
            if (pdutrcenablegrouptx.MULTIPLEXERSWITCHCODE != null)
            {
                newFlexRayPduTrcEnableGroupTx.MultiplexerSwitchCode = GetFlexRayVariable(newFlexRayPduTrcEnableGroupTx, processinginformation, pdutrcenablegrouptx.MULTIPLEXERSWITCHCODE);
            }

            if (pdutrcenablegrouptx.SOURCESWITCH != null)
            {
                newFlexRayPduTrcEnableGroupTx.SourceSwitch = GetFlexRayVariable(newFlexRayPduTrcEnableGroupTx, processinginformation, pdutrcenablegrouptx.SOURCESWITCH);
            }

            newFlexRayPduTrcEnableGroupTx.GroupName = pdutrcenablegrouptx.GROUPNAME;
            return newFlexRayPduTrcEnableGroupTx;
        }

        /// <summary>
        /// Builds the transmit CRC group from up to six optional entries: enable, type, source
        /// switch, dynamic enable, dynamic type and countdown value.
        /// </summary>
        private static IPduTrcCrcGroupTx GetFlexRayPduTrcCrcGroupTx(object parent, BUSSYSTEMTYPEPROCESSINGINFORMATION processinginformation, PDUTRCCRCGROUPTX pdutrccrcgrouptx)
        {
            var newFlexRayPduTrcCrcGroupTx = new FlexRayPduTrcCrcGroupTx(parent, string.Empty);
            if (pdutrccrcgrouptx.CRCENABLE != null)
            {
                newFlexRayPduTrcCrcGroupTx.CrcEnable = GetFlexRayVariable(newFlexRayPduTrcCrcGroupTx, processinginformation, pdutrccrcgrouptx.CRCENABLE);
            }

            if (pdutrccrcgrouptx.TYPE != null)
            {
                newFlexRayPduTrcCrcGroupTx.Type = GetFlexRayVariable(newFlexRayPduTrcCrcGroupTx, processinginformation, pdutrccrcgrouptx.TYPE);
            }

            if (pdutrccrcgrouptx.SOURCESWITCH != null)
            {
                newFlexRayPduTrcCrcGroupTx.SourceSwitch = GetFlexRayVariable(newFlexRayPduTrcCrcGroupTx, processinginformation, pdutrccrcgrouptx.SOURCESWITCH);
            }

            if (pdutrccrcgrouptx.DYNAMICCRCENABLE != null)
            {
                newFlexRayPduTrcCrcGroupTx.DynamicCrcEnable = GetFlexRayVariable(newFlexRayPduTrcCrcGroupTx, processinginformation, pdutrccrcgrouptx.DYNAMICCRCENABLE);
            }

            if (pdutrccrcgrouptx.DYNAMICTYPE != null)
            {
                newFlexRayPduTrcCrcGroupTx.DynamicType = GetFlexRayVariable(newFlexRayPduTrcCrcGroupTx, processinginformation, pdutrccrcgrouptx.DYNAMICTYPE);
            }

            if (pdutrccrcgrouptx.COUNTDOWNVALUE != null)
            {
                newFlexRayPduTrcCrcGroupTx.CountdownValue = GetFlexRayVariable(newFlexRayPduTrcCrcGroupTx, processinginformation, pdutrccrcgrouptx.COUNTDOWNVALUE);
            }
            newFlexRayPduTrcCrcGroupTx.GroupName = pdutrccrcgrouptx.GROUPNAME;
            return newFlexRayPduTrcCrcGroupTx;
        }

        /// <summary>
        /// Receive counterpart of the Tx info builder: it returns null unless Item is a
        /// PDUTRCENTRIESRX, and builds the CRC, raw-data, status, GTS and update-bit groups only
        /// when present.
        /// </summary>
        private static IPduTrcEntriesRx GetFlexRayRxMessageVariableInfo(FlexRayMessage parent,
            BUSSYSTEMTYPEPROCESSINGINFORMATION processinginformation, ABSTRACTTRCENTRIESTYPE abstracttrcentriestype)
        {
            FlexRayRxMessageVariableInfo newRxMessageVariableInfo = null;
            // The runtime type of Item decides which side is filled, so a transmit entry returns
            // null here.
            if (abstracttrcentriestype is PDUTRCENTRIESRX pdutrcentriesrx)
            {
                newRxMessageVariableInfo = new FlexRayRxMessageVariableInfo(parent, string.Empty);

                if (pdutrcentriesrx.CRCGROUP != null)
                {
                    newRxMessageVariableInfo.CrcGroup = GetFlexRayPduTrcCrcGroupRx(newRxMessageVariableInfo, processinginformation, pdutrcentriesrx.CRCGROUP);
                }

                if (pdutrcentriesrx.RAWDATAGROUP != null)
                {
                    newRxMessageVariableInfo.RawDataGroup = GetFlexRayPduTrcRawDataGroupRx(newRxMessageVariableInfo, processinginformation, pdutrcentriesrx.RAWDATAGROUP);
                }

                if (pdutrcentriesrx.STATUSGROUP != null)
                {
                    newRxMessageVariableInfo.StatusGroup = GetFlexRayPduTrcStatusGroupRx(newRxMessageVariableInfo, processinginformation, pdutrcentriesrx.STATUSGROUP);
                }

                if (pdutrcentriesrx.GTSGROUP != null)
                {
                    newRxMessageVariableInfo.GtsGroup = GetFlexRayPduTrcGtsGroupRx(newRxMessageVariableInfo, processinginformation, pdutrcentriesrx.GTSGROUP);
                }

                if (pdutrcentriesrx.UPDATEBITGROUP != null)
                {
                    newRxMessageVariableInfo.UpdateBitGroup = GetFlexRayPduTrcUpdateBitGroupRx(newRxMessageVariableInfo, processinginformation, pdutrcentriesrx.UPDATEBITGROUP);
                }
            }

            return newRxMessageVariableInfo;
        }

        /// <summary>
        /// Receive update-bit group with only a value and an ignore flag, each optional.
        /// </summary>
        private static IPduTrcUpdateBitGroupRx GetFlexRayPduTrcUpdateBitGroupRx(object parent, BUSSYSTEMTYPEPROCESSINGINFORMATION processinginformation, PDUTRCUPDATEBITGROUPRX updatebitgroup)
        {
            var newFlexRayPduTrcUpdateBitGroupRx = new FlexRayPduTrcUpdateBitGroupRx(parent, string.Empty);

            if (updatebitgroup.VALUE != null)
            {
                newFlexRayPduTrcUpdateBitGroupRx.Value = GetFlexRayVariable(newFlexRayPduTrcUpdateBitGroupRx, processinginformation, updatebitgroup.VALUE);
            }

            if (updatebitgroup.IGNOREUPDATEBIT != null)
            {
                newFlexRayPduTrcUpdateBitGroupRx.IgnoreUpdateBit = GetFlexRayVariable(newFlexRayPduTrcUpdateBitGroupRx, processinginformation, updatebitgroup.IGNOREUPDATEBIT);
            }

            newFlexRayPduTrcUpdateBitGroupRx.GroupName = updatebitgroup.GROUPNAME;
            return newFlexRayPduTrcUpdateBitGroupRx;
        }

        /// <summary>
        /// Receive status group: error, data receive counter, null-frame flag and multiplexer
        /// switch code, each converted only when present.
        /// </summary>
        private static IPduTrcStatusGroupRx GetFlexRayPduTrcStatusGroupRx(object parent, BUSSYSTEMTYPEPROCESSINGINFORMATION processinginformation, PDUTRCSTATUSGROUPRX statusgroup)
        {
            var newFlexRayPduTrcStatusGroupRx = new FlexRayPduTrcStatusGroupRx(parent, string.Empty);

            if (statusgroup.ERROR != null)
            {
                newFlexRayPduTrcStatusGroupRx.Error = GetFlexRayVariable(newFlexRayPduTrcStatusGroupRx, processinginformation, statusgroup.ERROR);
            }

            if (statusgroup.DATARECEIVECOUNTER != null)
            {
                newFlexRayPduTrcStatusGroupRx.DataReceiveCounter = GetFlexRayVariable(newFlexRayPduTrcStatusGroupRx, processinginformation, statusgroup.DATARECEIVECOUNTER);
            }

            if (statusgroup.NULLFRAME != null)
            {
                newFlexRayPduTrcStatusGroupRx.NullFrame = GetFlexRayVariable(newFlexRayPduTrcStatusGroupRx, processinginformation, statusgroup.NULLFRAME);
            }

            if (statusgroup.MULTIPLEXERSWITCHCODE != null)
            {
                newFlexRayPduTrcStatusGroupRx.MultiplexerSwitchCode = GetFlexRayVariable(newFlexRayPduTrcStatusGroupRx, processinginformation, statusgroup.MULTIPLEXERSWITCHCODE);
            }

            newFlexRayPduTrcStatusGroupRx.GroupName = statusgroup.GROUPNAME;
            return newFlexRayPduTrcStatusGroupRx;
        }

        /// <summary>
        /// Receive global-time-sync group. Unlike the transmit builder, every field here is a
        /// single optional variable with its own null check, so a partial GTS section loads without
        /// error.
        /// </summary>
        private static IPduTrcGtsGroupRx GetFlexRayPduTrcGtsGroupRx(object parent, BUSSYSTEMTYPEPROCESSINGINFORMATION processinginformation, PDUTRCGLOBALTIMESYNCGROUPRX pdutrcgtsgrouprx)
        {
            var newFlexRayPduTrcGtsGroupRx = new FlexRayPduTrcGtsGroupRx(parent, string.Empty);
            if (pdutrcgtsgrouprx.CRC != null)
            {
                newFlexRayPduTrcGtsGroupRx.Crc = GetFlexRayVariable(newFlexRayPduTrcGtsGroupRx, processinginformation, pdutrcgtsgrouprx.CRC);
            }

            if (pdutrcgtsgrouprx.E2EPROTECTIONSTATUS != null)
            {
                newFlexRayPduTrcGtsGroupRx.E2EProtectionStatus = GetFlexRayVariable(newFlexRayPduTrcGtsGroupRx, processinginformation, pdutrcgtsgrouprx.E2EPROTECTIONSTATUS);
            }

            if (pdutrcgtsgrouprx.E2ESEQUENCECOUNTER != null)
            {
                newFlexRayPduTrcGtsGroupRx.E2ESequenceCounter = GetFlexRayVariable(newFlexRayPduTrcGtsGroupRx, processinginformation, pdutrcgtsgrouprx.E2ESEQUENCECOUNTER);
            }

            if (pdutrcgtsgrouprx.FLEXRAYCYCLECOUNTER != null)
            {
                newFlexRayPduTrcGtsGroupRx.FlexRayCycleCounter = GetFlexRayVariable(newFlexRayPduTrcGtsGroupRx, processinginformation, pdutrcgtsgrouprx.FLEXRAYCYCLECOUNTER);
            }

            if (pdutrcgtsgrouprx.SYNCHRONIZATIONTIMENANOSECONDS != null)
            {
                newFlexRayPduTrcGtsGroupRx.Nanoseconds = GetFlexRayVariable(newFlexRayPduTrcGtsGroupRx, processinginformation, pdutrcgtsgrouprx.SYNCHRONIZATIONTIMENANOSECONDS);
            }

            if (pdutrcgtsgrouprx.SYNCHRONIZATIONTIMESECONDS != null)
            {
                newFlexRayPduTrcGtsGroupRx.Seconds = GetFlexRayVariable(newFlexRayPduTrcGtsGroupRx, processinginformation, pdutrcgtsgrouprx.SYNCHRONIZATIONTIMESECONDS);
            }

            if (pdutrcgtsgrouprx.STATUS != null)
            {
                newFlexRayPduTrcGtsGroupRx.Status = GetFlexRayVariable(newFlexRayPduTrcGtsGroupRx, processinginformation, pdutrcgtsgrouprx.STATUS);
            }

            if (pdutrcgtsgrouprx.TIMEBASESTATUS != null)
            {
                newFlexRayPduTrcGtsGroupRx.TimeBaseStatus = GetFlexRayVariable(newFlexRayPduTrcGtsGroupRx, processinginformation, pdutrcgtsgrouprx.TIMEBASESTATUS);
            }

            if (pdutrcgtsgrouprx.TIMEDOMAINID != null)
            {
                newFlexRayPduTrcGtsGroupRx.TimeDomainId = GetFlexRayVariable(newFlexRayPduTrcGtsGroupRx, processinginformation, pdutrcgtsgrouprx.TIMEDOMAINID);
            }

            if (pdutrcgtsgrouprx.TIMEGATEWAYSYNCHRONIZATIONSTATUS != null)
            {
                newFlexRayPduTrcGtsGroupRx.TimeGatewaySynchronizationStatus = GetFlexRayVariable(newFlexRayPduTrcGtsGroupRx, processinginformation, pdutrcgtsgrouprx.TIMEGATEWAYSYNCHRONIZATIONSTATUS);
            }

            if (pdutrcgtsgrouprx.TOTALTIME != null)
            {
                newFlexRayPduTrcGtsGroupRx.TotalTime = GetFlexRayVariable(newFlexRayPduTrcGtsGroupRx, processinginformation, pdutrcgtsgrouprx.TOTALTIME);
            }

            if (pdutrcgtsgrouprx.USERBYTE0 != null)
            {
                newFlexRayPduTrcGtsGroupRx.UserByte0 = GetFlexRayVariable(newFlexRayPduTrcGtsGroupRx, processinginformation, pdutrcgtsgrouprx.USERBYTE0);
            }

            if (pdutrcgtsgrouprx.USERBYTE1 != null)
            {
                newFlexRayPduTrcGtsGroupRx.UserByte1 = GetFlexRayVariable(newFlexRayPduTrcGtsGroupRx, processinginformation, pdutrcgtsgrouprx.USERBYTE1);
            }

            newFlexRayPduTrcGtsGroupRx.GroupName = pdutrcgtsgrouprx.GROUPNAME;
            return newFlexRayPduTrcGtsGroupRx;
        }

        /// <summary>
        /// Builds the receive raw-data group with the same rules as the transmit version: RxBytes
        /// is created whenever RXBYTES exists, but filled only for pointer entries.
        /// </summary>
        private static IPduTrcRawDataGroupRx GetFlexRayPduTrcRawDataGroupRx(object parent, BUSSYSTEMTYPEPROCESSINGINFORMATION processinginformation, PDUTRCRAWDATAGROUPRX rawdatagroup)
        {
            var newFlexRayPduTrcRawDataGroupRx = new FlexRayPduTrcRawDataGroupRx(parent, string.Empty);
            if (rawdatagroup.RXBYTES != null)
            {
                newFlexRayPduTrcRawDataGroupRx.RxBytes = new VariablePaths(newFlexRayPduTrcRawDataGroupRx);
                // A non-pointer RXBYTES leaves RxBytes empty.
                if (rawdatagroup.RXBYTES.ISPOINTER)
                {
                    for (int index = 0; index < rawdatagroup.RXBYTES.ARRAYLENGTH; index++)
                    {
                        // Uses the same two-digit zero-padded index as the Tx side: "rx[00]" up to
                        // "rx[99]", then three digits.
                        var trcentrytype = new TRCENTRYTYPE(rawdatagroup.RXBYTES.TRCPATH + "[" + index.ToString("D2") + "]", rawdatagroup.RXBYTES.TRCDATATYPE, false, true, 
                            rawdatagroup.RXBYTES.CODINGREF, 0, false, rawdatagroup.RXBYTES.VARIABLENAME);
                        var newFlexRayVariable = GetFlexRayVariable(newFlexRayPduTrcRawDataGroupRx, processinginformation, trcentrytype);
                        newFlexRayPduTrcRawDataGroupRx.RxBytes.Add(newFlexRayVariable);
                    }
                }
            }

            // The payload length is an ordinary single variable next to the byte array.
            if (rawdatagroup.PAYLOADLENGTHVALUE != null)
            {
                newFlexRayPduTrcRawDataGroupRx.PayloadLengthValue = GetFlexRayVariable(newFlexRayPduTrcRawDataGroupRx, processinginformation, rawdatagroup.PAYLOADLENGTHVALUE);
            }

            newFlexRayPduTrcRawDataGroupRx.GroupName = rawdatagroup.GROUPNAME;
            return newFlexRayPduTrcRawDataGroupRx;
        }

        /// <summary>
        /// Receive CRC group: up to seven optional entries, including a status entry that the
        /// transmit side has no equivalent for.
        /// </summary>
        private static IPduTrcCrcGroupRx GetFlexRayPduTrcCrcGroupRx(object parent, BUSSYSTEMTYPEPROCESSINGINFORMATION processinginformation, PDUTRCCRCGROUPRX crcgroup)
        {
            var newFlexRayPduTrcCrcGroupRx = new FlexRayPduTrcCrcGroupRx(parent, string.Empty);

            if (crcgroup.CRCENABLE != null)
            {
                newFlexRayPduTrcCrcGroupRx.CrcEnable = GetFlexRayVariable(newFlexRayPduTrcCrcGroupRx, processinginformation, crcgroup.CRCENABLE);
            }

            if (crcgroup.SOURCESWITCH != null)
            {
                newFlexRayPduTrcCrcGroupRx.SourceSwitch = GetFlexRayVariable(newFlexRayPduTrcCrcGroupRx, processinginformation, crcgroup.SOURCESWITCH);
            }

            if (crcgroup.STATUS != null)
            {
                newFlexRayPduTrcCrcGroupRx.Status = GetFlexRayVariable(newFlexRayPduTrcCrcGroupRx, processinginformation, crcgroup.STATUS);
            }

            if (crcgroup.TYPE != null)
            {
                newFlexRayPduTrcCrcGroupRx.Type = GetFlexRayVariable(newFlexRayPduTrcCrcGroupRx, processinginformation, crcgroup.TYPE);
            }

            if (crcgroup.DYNAMICCRCENABLE != null)
            {
                newFlexRayPduTrcCrcGroupRx.DynamicCrcEnable = GetFlexRayVariable(newFlexRayPduTrcCrcGroupRx, processinginformation, crcgroup.DYNAMICCRCENABLE);
            }

            if (crcgroup.DYNAMICTYPE != null)
            {
                newFlexRayPduTrcCrcGroupRx.DynamicType = GetFlexRayVariable(newFlexRayPduTrcCrcGroupRx, processinginformation, crcgroup.DYNAMICTYPE);
            }

            if (crcgroup.COUNTDOWNVALUE != null)
            {
                newFlexRayPduTrcCrcGroupRx.CountdownValue = GetFlexRayVariable(newFlexRayPduTrcCrcGroupRx, processinginformation, crcgroup.COUNTDOWNVALUE);
            }

            newFlexRayPduTrcCrcGroupRx.GroupName = crcgroup.GROUPNAME;
            return newFlexRayPduTrcCrcGroupRx;
        }

        /// <summary>
        /// Converts one TRC entry into a FlexRayVariable parented to the given object and collects
        /// the compu scales of the entry's coding. CODINGREF must resolve against the processing
        /// information and its COMPUMETHODS must not be null, or this throws.
        /// </summary>
        private static IVariable GetFlexRayVariable(object parent, BUSSYSTEMTYPEPROCESSINGINFORMATION processinginformation, TRCENTRYTYPE trcentrytype)
        {
            // VARIABLENAME is used for the constructor name, DisplayName, Name and ShortName
            // alike, so all array elements built from one entry share the same names.
            var newVariable = new FlexRayVariable(parent, trcentrytype.VARIABLENAME);
            newVariable.DisplayName = trcentrytype.VARIABLENAME;
            newVariable.Name = trcentrytype.VARIABLENAME;
            newVariable.ShortName = trcentrytype.VARIABLENAME;
            // The raw TRCPATH goes through AdjustTRCPath together with the new variable.
            // CreateSubSignalTRCEntry later overwrites this path with an indexed one.
            newVariable.TrcPath = ConfigurationHelper.AdjustTRCPath(trcentrytype.TRCPATH, newVariable);

            // Flattens the scales of every compu method of the coding. A compu method without
            // COMPUINTERNALTOPHYS contributes nothing instead of throwing, so a coding with no
            // conversions yields an empty list.
            var compuScales = from a in trcentrytype.CODINGREF.REF(processinginformation).COMPUMETHODS
                from r
                in (a.COMPUINTERNALTOPHYS == null ? new List<COMPUMETHODCOMPUINTERNALTOPHYSCOMPUSCALE> { } : a.COMPUINTERNALTOPHYS.COMPUSCALES)
                select r;

            // ToArray forces the query now, so the list holds a snapshot taken while the
            // processing information is at hand.
            newVariable.CompuScales = new List<ICompuMethodCompuInternalToPhysCompuScale>(compuScales.ToArray());

            return newVariable;
        }

        /// <summary>
        /// Builds the physical signals of one PDU or sub-PDU. It binds each signal's Rx and Tx
        /// variables, takes length, unit and limits from its coding, and then pushes shared values
        /// down to any array sub-signals.
        /// </summary>
        private IPhysicalSignals GetSignals(FlexRayMessage parent, BUSSYSTEMTYPEPROCESSINGINFORMATION processinginformation,
            VARIATIONTYPE variationtype, INCLUDEDPDUTYPE2 includedpdutype)
        {
            var newFlexraySignals = new PhysicalSignals(parent);

            // The try wraps the entire loop. An exception on one signal stops the remaining
            // signals of this PDU, logs the failure, and returns the signals added so far; the
            // import itself continues.
            try
            {
                foreach (INCLUDEDSIGNALTYPE1 includedsignaltype in includedpdutype.INCLUDEDSIGNALS)
                {
                    // The signal instance reference is resolved against both the variation and the
                    // included PDU, and its SHORTNAME names the signal.
                    var newSignal = new FlexRayPhysicalSignal(parent, includedsignaltype.SIGNALINSTANCEREF.REF(variationtype, includedpdutype).SHORTNAME);
                    var signalref1 = includedsignaltype.SIGNALINSTANCEREF.REF(variationtype, includedpdutype);

                    // Rx before Tx. Both may create sub-signals, and the Tx builder also assigns
                    // TxVariableInfo itself before filling it, which its array helpers rely on.
                    newSignal.RxVariableInfo = GetFlexRaySignalRxVariableInfo(newSignal, processinginformation, includedsignaltype);
                    newSignal.TxVariableInfo = GetFlexRaySignalTxVariableInfo(newSignal, processinginformation, includedsignaltype);

                    // Constant input is enabled only when the Tx side has a scalar Value or
                    // PhysicalValue. Array-typed values live on sub-signals, so they leave this
                    // false, and a receive-only signal leaves the flag unchanged.
                    if (newSignal.TxVariableInfo != null)
                    {
                        newSignal.IsConstantInputEnabled = newSignal.TxVariableInfo.Value != null
                                                     || newSignal.TxVariableInfo.PhysicalValue != null;
                    }

                    // Explicit cast: a reference that resolves to anything other than SIGNALTYPE1
                    // throws InvalidCastException, and the catch below ends this PDU's signal
                    // loop.
                    var signalref = (SIGNALTYPE1)includedsignaltype.SIGNALINSTANCEREF.REF(variationtype, includedpdutype);
                    if (signalref != null)
                    {
                        // EXTENDEDSIGNALINFO must be present; a coding reference that does not
                        // resolve skips the decoding info and leaves length, unit and limits
                        // untouched.
                        var coding = signalref.EXTENDEDSIGNALINFO.CODINGREF.REF(processinginformation);
                        if (coding != null)
                        {
                            // The bit length is the first entry of CODEDTYPE.Items; later entries
                            // are ignored.
                            newSignal.DecodingInfo.Length = coding.CODEDTYPE.Items[0];
                            if (!coding.COMPUMETHODS.IsNullOrEmpty())
                            {
                                // Only the first compu method supplies the unit, however many the
                                // coding lists.
                                var compuMethod = coding.COMPUMETHODS[0];
                                newSignal.DecodingInfo.Unit = compuMethod.UNIT;
                                if (!compuMethod.INTERNALCONSTRS.IsNullOrEmpty())
                                {
                                    // Min and Max come from the first internal constraint's lower
                                    // and upper limits; a method without constraints keeps the
                                    // signal's existing limits.
                                    var internalConstraint = compuMethod.INTERNALCONSTRS[0];
                                    newSignal.Min = internalConstraint.LOWERLIMIT.Value;
                                    newSignal.Max = internalConstraint.UPPERLIMIT.Value;
                                }
                            }
                        }
                    }

                    // Data sources are cleared, and the monitoring offset and start bit are forced
                    // to 0 for every imported signal, whatever the coding says.
                    newSignal.DataSources = null;
                    newSignal.DecodingInfo.MonitoringScalingInfo.Offset = 0.0;
                    newSignal.DecodingInfo.SignalStartBit = 0;
                    // Sub-signals were created during the Rx and Tx steps, before unit,
                    // constant-input flag and data sources were final, so those three values are
                    // copied again here. Length, Min and Max of sub-signals stay at their per-byte
                    // defaults.
                    foreach (FlexRayPhysicalSignal subSignal in newSignal.SubSignals)
                    {
                        subSignal.DecodingInfo.Unit = newSignal.DecodingInfo.Unit;
                        subSignal.IsConstantInputEnabled = newSignal.IsConstantInputEnabled;
                        subSignal.DataSources = newSignal.DataSources;
                    }
                    // The signal is added only after all steps succeed, so a signal that throws
                    // part-way never appears in the collection.
                    newFlexraySignals.Add(newSignal);
                }
            }
            catch (Exception e)
            {
                // Logs with the same value 2018 as Import and formats the resource message with
                // the PDU name and the exception message.
                BusNavigatorServiceProvider.GetService<IErrorMessageService>().AddToLogView(2018, Severity.Error, Configuration.SourceFileName, string.Format(Resource.SignalsForPduCouldNotRetrieveTheFollowingExceptionOccurred, parent.Name, e.Message));
            }

            return newFlexraySignals;
        }

        /// <summary>
        /// Builds the transmit-side signal info when the signal's Item is a SIGNALTRCENTRIESTX, and
        /// returns null otherwise. Each entry or group is either a scalar variable on this info or,
        /// when IsArrayType() is true, spread across indexed sub-signals.
        /// </summary>
        private static ISignalTrcEntriesTx GetFlexRaySignalTxVariableInfo(FlexRayPhysicalSignal parentSignal, BUSSYSTEMTYPEPROCESSINGINFORMATION processinginformation, INCLUDEDSIGNALTYPE1 includedsignaltype1)
        {
            FlexRaySignalTxVariableInfo flexRaySignalTxVariableInfo = null;
            if (includedsignaltype1.Item is SIGNALTRCENTRIESTX signaltrcentrytx)
            {
                flexRaySignalTxVariableInfo = new FlexRaySignalTxVariableInfo(parentSignal, string.Empty);
                // Assigned to the signal before any entries are read, because the array helpers
                // reach the info through parentSignal.TxVariableInfo rather than through this
                // local.
                parentSignal.TxVariableInfo = flexRaySignalTxVariableInfo;

                if (signaltrcentrytx.ALIVECOUNTERGROUP != null)
                {
                    // An array-typed alive-counter group is split: its array members go to
                    // sub-signals and its scalar members to this signal's group. A non-array group
                    // becomes one complete group object.
                    if (signaltrcentrytx.ALIVECOUNTERGROUP.IsArrayType())
                    {
                        CreateSubSignalTrcAliveCounterGroupTx(parentSignal, processinginformation, signaltrcentrytx.ALIVECOUNTERGROUP);
                    }
                    else
                    {
                        flexRaySignalTxVariableInfo.AliveCounterGroup = GetFlexRaySignalTrcAliveCounterGroupTx(flexRaySignalTxVariableInfo, processinginformation, signaltrcentrytx.ALIVECOUNTERGROUP);
                    }
                }

                // The inspect group follows the same split as the alive-counter group.
                if (signaltrcentrytx.TXINSPECTGROUP != null)
                {
                    if (signaltrcentrytx.TXINSPECTGROUP.IsArrayType())
                    {
                        CreateSubSignalTrcTxInspectGroup(parentSignal, processinginformation, signaltrcentrytx.TXINSPECTGROUP, false, true);
                    }
                    else
                    {
                        flexRaySignalTxVariableInfo.TxInspectGroup = GetFlexRaySignalTrcTxInspectGroup(flexRaySignalTxVariableInfo, processinginformation, signaltrcentrytx.TXINSPECTGROUP);
                    }
                }

                // From here on, each plain entry becomes either a single variable on this info or,
                // when it is an array, one variable per sub-signal, tagged with the matching
                // TRCENTRYTYPES value and marked Tx.
                if (signaltrcentrytx.VALUE != null)
                {
                    if (signaltrcentrytx.VALUE.IsArrayType())
                    {
                        CreateSubSignalTRCEntry(parentSignal, processinginformation, signaltrcentrytx.VALUE, TRCENTRYTYPES.VALUE, false, true);
                    }
                    else
                    {
                        flexRaySignalTxVariableInfo.Value = GetFlexRayVariable(flexRaySignalTxVariableInfo, processinginformation, signaltrcentrytx.VALUE);
                    }
                }

                if (signaltrcentrytx.COUNTDOWNVALUE != null)
                {
                    if (signaltrcentrytx.COUNTDOWNVALUE.IsArrayType())
                    {
                        CreateSubSignalTRCEntry(parentSignal, processinginformation, signaltrcentrytx.COUNTDOWNVALUE, TRCENTRYTYPES.COUNTDOWNVALUE, false, true);
                    }
                    else
                    {
                        flexRaySignalTxVariableInfo.CountDownValue = GetFlexRayVariable(flexRaySignalTxVariableInfo, processinginformation, signaltrcentrytx.COUNTDOWNVALUE);
                    }
                }

                if (signaltrcentrytx.DYNAMICPHYSICALVALUE != null)
                {
                    if (signaltrcentrytx.DYNAMICPHYSICALVALUE.IsArrayType())
                    {
                        CreateSubSignalTRCEntry(parentSignal, processinginformation, signaltrcentrytx.DYNAMICPHYSICALVALUE, TRCENTRYTYPES.DYNAMICPHYSICALVALUE, false, true);
                    }
                    else
                    {
                        flexRaySignalTxVariableInfo.DynamicPhysicalValue = GetFlexRayVariable(flexRaySignalTxVariableInfo, processinginformation, signaltrcentrytx.DYNAMICPHYSICALVALUE);
                    }
                }

                if (signaltrcentrytx.DYNAMICVALIDTY != null)
                {
                    if (signaltrcentrytx.DYNAMICVALIDTY.IsArrayType())
                    {
                        CreateSubSignalTRCEntry(parentSignal, processinginformation, signaltrcentrytx.DYNAMICVALIDTY, TRCENTRYTYPES.DYNAMICVALIDTY, false, true);
                    }
                    else
                    {
                        flexRaySignalTxVariableInfo.DynamicValidty = GetFlexRayVariable(flexRaySignalTxVariableInfo, processinginformation, signaltrcentrytx.DYNAMICVALIDTY);
                    }
                }

                if (signaltrcentrytx.DYNAMICVALUE != null)
                {
                    if (signaltrcentrytx.DYNAMICVALUE.IsArrayType())
                    {
                        CreateSubSignalTRCEntry(parentSignal, processinginformation, signaltrcentrytx.DYNAMICVALUE, TRCENTRYTYPES.DYNAMICVALUE, false, true);
                    }
                    else
                    {
                        flexRaySignalTxVariableInfo.DynamicValue = GetFlexRayVariable(flexRaySignalTxVariableInfo, processinginformation, signaltrcentrytx.DYNAMICVALUE);
                    }
                }

                // An array-typed PHYSICALVALUE leaves PhysicalValue null on the parent, so it does
                // not count towards IsConstantInputEnabled in GetSignals.
                if (signaltrcentrytx.PHYSICALVALUE != null)
                {
                    if (signaltrcentrytx.PHYSICALVALUE.IsArrayType())
                    {
                        CreateSubSignalTRCEntry(parentSignal, processinginformation, signaltrcentrytx.PHYSICALVALUE, TRCENTRYTYPES.PHYSICALVALUE, false, true);
                    }
                    else
                    {
                        flexRaySignalTxVariableInfo.PhysicalValue = GetFlexRayVariable(flexRaySignalTxVariableInfo, processinginformation, signaltrcentrytx.PHYSICALVALUE);
                    }
                }

                if (signaltrcentrytx.SOURCESWITCH != null)
                {
                    if (signaltrcentrytx.SOURCESWITCH.IsArrayType())
                    {
                        CreateSubSignalTRCEntry(parentSignal, processinginformation, signaltrcentrytx.SOURCESWITCH, TRCENTRYTYPES.SOURCESWITCH, false, true);
                    }
                    else
                    {
                        flexRaySignalTxVariableInfo.SourceSwitch = GetFlexRayVariable(flexRaySignalTxVariableInfo, processinginformation, signaltrcentrytx.SOURCESWITCH);
                    }
                }

                if (signaltrcentrytx.CODEDPHYSICALSOURCESWITCH != null)
                {
                    if (signaltrcentrytx.CODEDPHYSICALSOURCESWITCH.IsArrayType())
                    {
                        CreateSubSignalTRCEntry(parentSignal, processinginformation, signaltrcentrytx.CODEDPHYSICALSOURCESWITCH, TRCENTRYTYPES.CODEDPHYSICALSOURCESWITCH, false, true);
                    }
                    else
                    {
                        flexRaySignalTxVariableInfo.CodedPhysicalSourceSwitch = GetFlexRayVariable(flexRaySignalTxVariableInfo, processinginformation, signaltrcentrytx.CODEDPHYSICALSOURCESWITCH);
                    }
                }

                if (signaltrcentrytx.VALIDITY != null)
                {
                    if (signaltrcentrytx.VALIDITY.IsArrayType())
                    {
                        CreateSubSignalTRCEntry(parentSignal, processinginformation, signaltrcentrytx.VALIDITY, TRCENTRYTYPES.VALIDITY, false, true);
                    }
                    else
                    {
                        flexRaySignalTxVariableInfo.Validity = GetFlexRayVariable(flexRaySignalTxVariableInfo, processinginformation, signaltrcentrytx.VALIDITY);
                    }
                }
            }

            return flexRaySignalTxVariableInfo;
        }

        /// <summary>
        /// Handles an inspect group flagged as an array type. Array members go to indexed
        /// sub-signals, and scalar members are written onto the parent signal's own inspect group.
        /// The group's GROUPNAME is not copied on this path.
        /// </summary>
        private static void CreateSubSignalTrcTxInspectGroup(FlexRayPhysicalSignal parentSignal, BUSSYSTEMTYPEPROCESSINGINFORMATION processinginformation,
            SIGNALTRCTXINSPECTGROUP txinspectgroup, bool isRx, bool isTx)
        {
            if (txinspectgroup != null)
            {
                // Needs parentSignal.TxVariableInfo to be set, which
                // GetFlexRaySignalTxVariableInfo guarantees. EnsureCreated is called on the
                // inspect group with that info before any member below is written.
                parentSignal.TxVariableInfo.TxInspectGroup.EnsureCreated(parentSignal.TxVariableInfo);
                if (txinspectgroup.TXVALUE != null)
                {
                    if (txinspectgroup.TXVALUE.IsArrayType())
                    {
                        CreateSubSignalTRCEntry(parentSignal, processinginformation, txinspectgroup.TXVALUE, TRCENTRYTYPES.TXVALUE, false, true);
                    }
                    else
                    {
                        // Scalar members on this path are parented to the signal's Tx info, not to
                        // the inspect group as in GetFlexRaySignalTrcTxInspectGroup.
                        parentSignal.TxVariableInfo.TxInspectGroup.TxValue = GetFlexRayVariable(
                            parentSignal.TxVariableInfo, processinginformation, txinspectgroup.TXVALUE);
                    }
                }

                if (txinspectgroup.TXPHYSICALVALUE != null)
                {
                    if (txinspectgroup.TXPHYSICALVALUE.IsArrayType())
                    {
                        CreateSubSignalTRCEntry(parentSignal, processinginformation, txinspectgroup.TXPHYSICALVALUE, TRCENTRYTYPES.TXPHYSICALVALUE, false, true);
                    }
                    else
                    {
                        parentSignal.TxVariableInfo.TxInspectGroup.TxPhysicalValue = GetFlexRayVariable(
                            parentSignal.TxVariableInfo, processinginformation, txinspectgroup.TXPHYSICALVALUE);
                    }
                }

                if (txinspectgroup.AVAILABLESLPHYSICALVALUE != null)
                {
                    if (txinspectgroup.AVAILABLESLPHYSICALVALUE.IsArrayType())
                    {
                        CreateSubSignalTRCEntry(parentSignal, processinginformation, txinspectgroup.AVAILABLESLPHYSICALVALUE, TRCENTRYTYPES.AVAILABLESLPHYSICALVALUE, false, true);
                    }
                    else
                    {
                        parentSignal.TxVariableInfo.TxInspectGroup.AvailableSlPhysicalValue = GetFlexRayVariable(
                            parentSignal.TxVariableInfo, processinginformation, txinspectgroup.AVAILABLESLPHYSICALVALUE);
                    }
                }

                if (txinspectgroup.AVAILABLESLVALUE != null)
                {
                    if (txinspectgroup.AVAILABLESLVALUE.IsArrayType())
                    {
                        CreateSubSignalTRCEntry(parentSignal, processinginformation, txinspectgroup.AVAILABLESLVALUE, TRCENTRYTYPES.AVAILABLESLVALUE, false, true);
                    }
                    else
                    {
                        parentSignal.TxVariableInfo.TxInspectGroup.AvailableSlValue = GetFlexRayVariable(
                            parentSignal.TxVariableInfo, processinginformation, txinspectgroup.AVAILABLESLVALUE);
                    }
                }
            }
        }

        /// <summary>
        /// Array-type variant for the alive-counter group, with the same split as the inspect
        /// group: array members go to sub-signals, scalar members go to the parent's group, and
        /// GROUPNAME is not copied.
        /// </summary>
        private static void CreateSubSignalTrcAliveCounterGroupTx(FlexRayPhysicalSignal parentSignal, BUSSYSTEMTYPEPROCESSINGINFORMATION processinginformation, SIGNALTRCALIVECOUNTERGROUPTX alivecountergroup)
        {
            if (alivecountergroup != null)
            {
                parentSignal.TxVariableInfo.AliveCounterGroup.EnsureCreated(parentSignal.TxVariableInfo);
                if (alivecountergroup.OFFSET != null)
                {
                    if (alivecountergroup.OFFSET.IsArrayType())
                    {
                        CreateSubSignalTRCEntry(parentSignal, processinginformation, alivecountergroup.OFFSET, TRCENTRYTYPES.OFFSET, false, true);
                    }
                    else
                    {
                        parentSignal.TxVariableInfo.AliveCounterGroup.Offset = GetFlexRayVariable(
                            parentSignal.TxVariableInfo, processinginformation, alivecountergroup.OFFSET);
                    }
                }

                if (alivecountergroup.RUNTIMEBEHAVIOR != null)
                {
                    if (alivecountergroup.RUNTIMEBEHAVIOR.IsArrayType())
                    {
                        CreateSubSignalTRCEntry(parentSignal, processinginformation, alivecountergroup.RUNTIMEBEHAVIOR, TRCENTRYTYPES.RUNTIMEBEHAVIOR, false, true);
                    }
                    else
                    {
                        parentSignal.TxVariableInfo.AliveCounterGroup.RuntimeBehavior = GetFlexRayVariable(
                            parentSignal.TxVariableInfo, processinginformation, alivecountergroup.RUNTIMEBEHAVIOR);
                    }
                }

                if (alivecountergroup.VALUE != null)
                {
                    if (alivecountergroup.VALUE.IsArrayType())
                    {
                        // The array VALUE of the alive counter is tagged TRCENTRYTYPES.VALUE, so
                        // CreateSubSignalTRCEntry stores it in each sub-signal's
                        // TxVariableInfo.Value, the same slot a plain VALUE entry uses.
                        CreateSubSignalTRCEntry(parentSignal, processinginformation, alivecountergroup.VALUE, TRCENTRYTYPES.VALUE, false, true);
                    }
                    else
                    {
                        parentSignal.TxVariableInfo.AliveCounterGroup.Value = GetFlexRayVariable(
                            parentSignal.TxVariableInfo, processinginformation, alivecountergroup.VALUE);
                    }
                }
            }

        }

        /// <summary>
        /// Builds a complete inspect group for the non-array case. It returns null for a null
        /// group, and each of the four values and the group name is copied only when present.
        /// </summary>
        private static ISignalTrcTxInspectGroup GetFlexRaySignalTrcTxInspectGroup(object parent, BUSSYSTEMTYPEPROCESSINGINFORMATION processinginformation,
            SIGNALTRCTXINSPECTGROUP txinspectgroup)
        {
            FlexRaySignalTrcTxInspectGroup flexRaySignalTrcTxInspectGroup = null;
            if (txinspectgroup != null)
            {
                flexRaySignalTrcTxInspectGroup = new FlexRaySignalTrcTxInspectGroup(parent, string.Empty);
                if (txinspectgroup.TXVALUE != null)
                {
                    flexRaySignalTrcTxInspectGroup.TxValue =
                        GetFlexRayVariable(flexRaySignalTrcTxInspectGroup, processinginformation, txinspectgroup.TXVALUE);
                }

                if (txinspectgroup.TXPHYSICALVALUE != null)
                {
                    flexRaySignalTrcTxInspectGroup.TxPhysicalValue =
                        GetFlexRayVariable(flexRaySignalTrcTxInspectGroup, processinginformation, txinspectgroup.TXPHYSICALVALUE);
                }

                if (txinspectgroup.AVAILABLESLVALUE != null)
                {
                    flexRaySignalTrcTxInspectGroup.AvailableSlValue =
                        GetFlexRayVariable(flexRaySignalTrcTxInspectGroup, processinginformation, txinspectgroup.AVAILABLESLVALUE);
                }

                if (txinspectgroup.AVAILABLESLPHYSICALVALUE != null)
                {
                    flexRaySignalTrcTxInspectGroup.AvailableSlPhysicalValue =
                        GetFlexRayVariable(flexRaySignalTrcTxInspectGroup, processinginformation, txinspectgroup.AVAILABLESLPHYSICALVALUE);
                }

                // GroupName is copied only when present, leaving the model's default otherwise,
                // unlike the PDU-level groups which copy it unconditionally.
                if (txinspectgroup.GROUPNAME != null)
                {
                    flexRaySignalTrcTxInspectGroup.GroupName = txinspectgroup.GROUPNAME;
                }
            }
            return flexRaySignalTrcTxInspectGroup;
        }

        /// <summary>
        /// Non-array alive-counter group: value, offset and runtime behavior become variables
        /// parented to the new group, each only when present.
        /// </summary>
        private static ISignalTrcAliveCounterGroupTx GetFlexRaySignalTrcAliveCounterGroupTx(
            object parent, BUSSYSTEMTYPEPROCESSINGINFORMATION processinginformation,
            SIGNALTRCALIVECOUNTERGROUPTX alivecountergroup)
        {
            FlexRaySignalTrcAliveCounterGroupTx flexRaySignalTrcAliveCounterGroupTx = null;
            if (alivecountergroup != null)
            {
                flexRaySignalTrcAliveCounterGroupTx = new FlexRaySignalTrcAliveCounterGroupTx(parent, string.Empty);
                if (alivecountergroup.VALUE != null)
                {
                    flexRaySignalTrcAliveCounterGroupTx.Value = GetFlexRayVariable(
                        flexRaySignalTrcAliveCounterGroupTx, processinginformation, alivecountergroup.VALUE);
                }

                if (alivecountergroup.OFFSET != null)
                {
                    flexRaySignalTrcAliveCounterGroupTx.Offset = GetFlexRayVariable(
                        flexRaySignalTrcAliveCounterGroupTx, processinginformation, alivecountergroup.OFFSET);
                }

                if (alivecountergroup.RUNTIMEBEHAVIOR != null)
                {
                    flexRaySignalTrcAliveCounterGroupTx.RuntimeBehavior = GetFlexRayVariable(
                        flexRaySignalTrcAliveCounterGroupTx, processinginformation, alivecountergroup.RUNTIMEBEHAVIOR);
                }

                if (alivecountergroup.GROUPNAME != null)
                {
                    flexRaySignalTrcAliveCounterGroupTx.GroupName = alivecountergroup.GROUPNAME;
                }
            }

            return flexRaySignalTrcAliveCounterGroupTx;
        }

        /// <summary>
        /// Builds the receive-side signal info when Item is a SIGNALTRCENTRIESRX. Value, physical
        /// value, status and validity are each converted to a scalar variable or, for arrays,
        /// spread over sub-signals. Unlike the Tx side, the info is not stored on the signal here;
        /// the caller assigns the return value.
        /// </summary>
        private static ISignalTrcEntriesRx GetFlexRaySignalRxVariableInfo(FlexRayPhysicalSignal parentSignal, BUSSYSTEMTYPEPROCESSINGINFORMATION processinginformation, INCLUDEDSIGNALTYPE1 includedsignaltype1)
        {
            FlexRaySignalRxVariableInfo flexRaySignalRxVariableInfo = null;
            if (includedsignaltype1.Item is SIGNALTRCENTRIESRX signaltrcentryrx)
            {
                flexRaySignalRxVariableInfo = new FlexRaySignalRxVariableInfo(parentSignal, string.Empty);

                if (signaltrcentryrx.VALUE != null)
                {
                    if (signaltrcentryrx.VALUE.IsArrayType())
                    {
                        // Rx arrays pass isRx true and isTx false, so only the sub-signals'
                        // RxVariableInfo is touched.
                        CreateSubSignalTRCEntry(parentSignal, processinginformation, signaltrcentryrx.VALUE, TRCENTRYTYPES.VALUE, true, false);
                    }
                    else
                    {
                        flexRaySignalRxVariableInfo.Value = GetFlexRayVariable(
                            flexRaySignalRxVariableInfo, processinginformation, signaltrcentryrx.VALUE);
                    }
                }

                if (signaltrcentryrx.PHYSICALVALUE != null)
                {
                    if (signaltrcentryrx.PHYSICALVALUE.IsArrayType())
                    {
                        CreateSubSignalTRCEntry(parentSignal, processinginformation, signaltrcentryrx.PHYSICALVALUE, TRCENTRYTYPES.PHYSICALVALUE, true, false);
                    }
                    else
                    {
                        flexRaySignalRxVariableInfo.PhysicalValue = GetFlexRayVariable(
                            flexRaySignalRxVariableInfo, processinginformation, signaltrcentryrx.PHYSICALVALUE);
                    }
                }

                if (signaltrcentryrx.STATUS != null)
                {
                    if (signaltrcentryrx.STATUS.IsArrayType())
                    {
                        CreateSubSignalTRCEntry(parentSignal, processinginformation, signaltrcentryrx.STATUS, TRCENTRYTYPES.STATUS, true, false);
                    }
                    else
                    {
                        flexRaySignalRxVariableInfo.Status = GetFlexRayVariable(
                            flexRaySignalRxVariableInfo, processinginformation, signaltrcentryrx.STATUS);
                    }
                }

                if (signaltrcentryrx.VALIDITY != null)
                {
                    if (signaltrcentryrx.VALIDITY.IsArrayType())
                    {
                        CreateSubSignalTRCEntry(parentSignal, processinginformation, signaltrcentryrx.VALIDITY, TRCENTRYTYPES.VALIDITY, true, false);
                    }
                    else
                    {
                        flexRaySignalRxVariableInfo.Validity = GetFlexRayVariable(
                            flexRaySignalRxVariableInfo, processinginformation, signaltrcentryrx.VALIDITY);
                    }
                }
            }

            return flexRaySignalRxVariableInfo;
        }

        /// <summary>
        /// Expands one array-typed TRC entry over indexed sub-signals of the parent and stores a
        /// variable in the Rx or Tx slot selected by the tag. Calling it for several entries of one
        /// signal fills different slots of the same sub-signals, because they are fetched by index.
        /// </summary>
        private static void CreateSubSignalTRCEntry(
            FlexRayPhysicalSignal parentSignal, BUSSYSTEMTYPEPROCESSINGINFORMATION processinginformation,
            TRCENTRYTYPE trcentry, TRCENTRYTYPES trcentrytypes, bool isRx, bool isTx)
        {
            // One sub-signal per array element: ARRAYLENGTH 3 touches indexes 0, 1 and 2, and a
            // length of 0 does nothing.
            for (var index = 0; index < trcentry.ARRAYLENGTH; index++)
            {
                // Sub-signals are fetched by index through GetCreateItem, so a later entry with
                // the same length reuses the sub-signals an earlier entry produced.
                var subSignal = parentSignal.SubSignals.GetCreateItem(index);
                // Sub-signals are leaves and never get their own sub-signals.
                subSignal.SubSignals = null;
                subSignal.IsConstantInputEnabled = parentSignal.IsConstantInputEnabled;
                // Each element is modeled as an 8-bit value with range 0 to 255, whatever the
                // parent signal's coding; GetSignals does not overwrite these three values
                // afterwards.
                subSignal.DecodingInfo.Length = 8;
                subSignal.Min = 0;
                subSignal.Max = 255;
                // Names append the plain index: parent "Speed" gives "Speed[0]", "Speed[1]" and so
                // on, without zero padding.
                subSignal.Name = parentSignal.Name + "[" + index + "]";
                // Unit, constant-input flag and data sources are copied from the parent as they
                // are at this moment, before GetSignals has set them, which is why GetSignals
                // copies them again at the end.
                subSignal.DecodingInfo.Unit = parentSignal.DecodingInfo.Unit;
                subSignal.DataSources = parentSignal.DataSources;
                subSignal.DecodingInfo.MonitoringScalingInfo.Offset = 0;
                subSignal.DecodingInfo.SignalStartBit = 0;

                if (isRx)
                {
                    // The info is created only when missing, so a second array entry for the same
                    // sub-signal adds its slot to the existing info instead of replacing it.
                    if (subSignal.RxVariableInfo == null)
                    {
                        subSignal.RxVariableInfo = new FlexRaySignalRxVariableInfo(subSignal, string.Empty);
                    }

                    // Only VALUE, PHYSICALVALUE, STATUS and VALIDITY have Rx cases; other tags
                    // leave the sub-signal's Rx info as it is.
                    switch (trcentrytypes)
                    {
                        case TRCENTRYTYPES.VALUE:
                            // The variable is parented to the sub-signal itself, not to its Rx
                            // info, and its names are the array's VARIABLENAME, the same for every
                            // element.
                            subSignal.RxVariableInfo.Value = GetFlexRayVariable(
                                subSignal, processinginformation, trcentry);
                            // The path from GetFlexRayVariable is replaced with the array path
                            // plus the plain index: TRCPATH "sig" and index 2 give "sig[2]". It
                            // then goes through AdjustTRCPath with the sub-signal.
                            subSignal.RxVariableInfo.Value.TrcPath =
                                trcentry.TRCPATH + "[" + index + "]";
                            subSignal.RxVariableInfo.Value.TrcPath = ConfigurationHelper.AdjustTRCPath(subSignal.RxVariableInfo.Value.TrcPath, subSignal);
                            break;
                        case TRCENTRYTYPES.PHYSICALVALUE:
                            subSignal.RxVariableInfo.PhysicalValue = GetFlexRayVariable(
                                subSignal, processinginformation, trcentry);
                            subSignal.RxVariableInfo.PhysicalValue.TrcPath =
                                trcentry.TRCPATH + "[" + index + "]";
                            subSignal.RxVariableInfo.PhysicalValue.TrcPath = ConfigurationHelper.AdjustTRCPath(subSignal.RxVariableInfo.PhysicalValue.TrcPath, subSignal);
                            break;
                        case TRCENTRYTYPES.STATUS:
                            subSignal.RxVariableInfo.Status = GetFlexRayVariable(
                                subSignal, processinginformation, trcentry);
                            subSignal.RxVariableInfo.Status.TrcPath =
                                trcentry.TRCPATH + "[" + index + "]";
                            subSignal.RxVariableInfo.Status.TrcPath = ConfigurationHelper.AdjustTRCPath(subSignal.RxVariableInfo.Status.TrcPath, subSignal);
                            break;
                        case TRCENTRYTYPES.VALIDITY:
                            subSignal.RxVariableInfo.Validity = GetFlexRayVariable(
                                subSignal, processinginformation, trcentry);
                            subSignal.RxVariableInfo.Validity.TrcPath =
                                trcentry.TRCPATH + "[" + index + "]";
                            subSignal.RxVariableInfo.Validity.TrcPath = ConfigurationHelper.AdjustTRCPath(subSignal.RxVariableInfo.Validity.TrcPath, subSignal);
                            break;
                    }
                }

                if (isTx)
                {
                    // Same create-when-missing rule as the Rx side, letting several Tx array
                    // entries share one info per sub-signal.
                    if (subSignal.TxVariableInfo == null)
                    {
                        subSignal.TxVariableInfo = new FlexRaySignalTxVariableInfo(subSignal, string.Empty);
                    }

                    // Tx cases cover the scalar Tx slots plus the alive-counter and inspect-group
                    // members. A tag with no case here, such as STATUS, leaves the sub-signal's Tx
                    // info unchanged.
                    switch (trcentrytypes)
                    {
                        case TRCENTRYTYPES.VALUE:
                            subSignal.TxVariableInfo.Value = GetFlexRayVariable(
                                subSignal, processinginformation, trcentry);
                            subSignal.TxVariableInfo.Value.TrcPath =
                                trcentry.TRCPATH + "[" + index + "]";
                            subSignal.TxVariableInfo.Value.TrcPath = ConfigurationHelper.AdjustTRCPath(subSignal.TxVariableInfo.Value.TrcPath, subSignal);
                            break;
                        case TRCENTRYTYPES.PHYSICALVALUE:
                            subSignal.TxVariableInfo.PhysicalValue = GetFlexRayVariable(
                                subSignal, processinginformation, trcentry);
                            subSignal.TxVariableInfo.PhysicalValue.TrcPath =
                                trcentry.TRCPATH + "[" + index + "]";
                            subSignal.TxVariableInfo.PhysicalValue.TrcPath = ConfigurationHelper.AdjustTRCPath(subSignal.TxVariableInfo.PhysicalValue.TrcPath, subSignal);
                            break;
                        case TRCENTRYTYPES.COUNTDOWNVALUE:
                            subSignal.TxVariableInfo.CountDownValue = GetFlexRayVariable(
                                subSignal, processinginformation, trcentry);
                            subSignal.TxVariableInfo.CountDownValue.TrcPath =
                                trcentry.TRCPATH + "[" + index + "]";
                            subSignal.TxVariableInfo.CountDownValue.TrcPath = ConfigurationHelper.AdjustTRCPath(subSignal.TxVariableInfo.CountDownValue.TrcPath, subSignal);
                            break;
                        case TRCENTRYTYPES.DYNAMICPHYSICALVALUE:
                            subSignal.TxVariableInfo.DynamicPhysicalValue = GetFlexRayVariable(
                                subSignal, processinginformation, trcentry);
                            subSignal.TxVariableInfo.DynamicPhysicalValue.TrcPath =
                                trcentry.TRCPATH + "[" + index + "]";
                            subSignal.TxVariableInfo.DynamicPhysicalValue.TrcPath = ConfigurationHelper.AdjustTRCPath(subSignal.TxVariableInfo.DynamicPhysicalValue.TrcPath, subSignal);
                            break;
                        case TRCENTRYTYPES.DYNAMICVALIDTY:
                            subSignal.TxVariableInfo.DynamicValidty = GetFlexRayVariable(subSignal, processinginformation, trcentry);
                            subSignal.TxVariableInfo.DynamicValidty.TrcPath =
                                trcentry.TRCPATH + "[" + index + "]";
                            subSignal.TxVariableInfo.DynamicValidty.TrcPath = ConfigurationHelper.AdjustTRCPath(subSignal.TxVariableInfo.DynamicValidty.TrcPath, subSignal);
                            break;
                        case TRCENTRYTYPES.DYNAMICVALUE:
                            subSignal.TxVariableInfo.DynamicValue = GetFlexRayVariable
                                (subSignal, processinginformation, trcentry);
                            subSignal.TxVariableInfo.DynamicValue.TrcPath =
                                trcentry.TRCPATH + "[" + index + "]";
                            subSignal.TxVariableInfo.DynamicValue.TrcPath = ConfigurationHelper.AdjustTRCPath(subSignal.TxVariableInfo.DynamicValue.TrcPath, subSignal);
                            break;
                        case TRCENTRYTYPES.SOURCESWITCH:
                            subSignal.TxVariableInfo.SourceSwitch = GetFlexRayVariable(
                                subSignal, processinginformation, trcentry);
                            subSignal.TxVariableInfo.SourceSwitch.TrcPath =
                                trcentry.TRCPATH + "[" + index + "]";
                            subSignal.TxVariableInfo.SourceSwitch.TrcPath = ConfigurationHelper.AdjustTRCPath(subSignal.TxVariableInfo.SourceSwitch.TrcPath, subSignal);
                            break;
                        case TRCENTRYTYPES.VALIDITY:
                            subSignal.TxVariableInfo.Validity = GetFlexRayVariable(
                                subSignal, processinginformation, trcentry);
                            subSignal.TxVariableInfo.Validity.TrcPath =
                                trcentry.TRCPATH + "[" + index + "]";
                            subSignal.TxVariableInfo.Validity.TrcPath = ConfigurationHelper.AdjustTRCPath(subSignal.TxVariableInfo.Validity.TrcPath, subSignal);
                            break;
                        case TRCENTRYTYPES.OFFSET:
                            // Alive-counter members live inside a group, so EnsureCreated is
                            // called with the sub-signal's Tx info before the member is assigned;
                            // the inspect-group cases below do the same.
                            subSignal.TxVariableInfo.AliveCounterGroup.EnsureCreated(subSignal.TxVariableInfo);
                            subSignal.TxVariableInfo.AliveCounterGroup.Offset = GetFlexRayVariable(
                                subSignal, processinginformation, trcentry);
                            subSignal.TxVariableInfo.AliveCounterGroup.Offset.TrcPath =
                                trcentry.TRCPATH + "[" + index + "]";
                            subSignal.TxVariableInfo.AliveCounterGroup.Offset.TrcPath = ConfigurationHelper.AdjustTRCPath(subSignal.TxVariableInfo.AliveCounterGroup.Offset.TrcPath, subSignal);
                            break;
                        case TRCENTRYTYPES.RUNTIMEBEHAVIOR:
                            subSignal.TxVariableInfo.AliveCounterGroup.EnsureCreated(subSignal.TxVariableInfo);
                            subSignal.TxVariableInfo.AliveCounterGroup.RuntimeBehavior = GetFlexRayVariable(
                                subSignal, processinginformation, trcentry);
                            subSignal.TxVariableInfo.AliveCounterGroup.RuntimeBehavior.TrcPath =
                                trcentry.TRCPATH + "[" + index + "]";
                            subSignal.TxVariableInfo.AliveCounterGroup.RuntimeBehavior.TrcPath = ConfigurationHelper.AdjustTRCPath(subSignal.TxVariableInfo.AliveCounterGroup.RuntimeBehavior.TrcPath, subSignal);
                            break;
                        case TRCENTRYTYPES.TXVALUE:
                            // Inspect-group members of each element go into that element's own
                            // inspect group, parented like all other element variables to the
                            // sub-signal.
                            subSignal.TxVariableInfo.TxInspectGroup.EnsureCreated(subSignal.TxVariableInfo);
                            subSignal.TxVariableInfo.TxInspectGroup.TxValue = GetFlexRayVariable(
                                subSignal, processinginformation, trcentry);
                            subSignal.TxVariableInfo.TxInspectGroup.TxValue.TrcPath =
                                trcentry.TRCPATH + "[" + index + "]";
                            subSignal.TxVariableInfo.TxInspectGroup.TxValue.TrcPath = ConfigurationHelper.AdjustTRCPath(subSignal.TxVariableInfo.TxInspectGroup.TxValue.TrcPath, subSignal);
                            break;
                        case TRCENTRYTYPES.TXPHYSICALVALUE:
                            subSignal.TxVariableInfo.TxInspectGroup.EnsureCreated(subSignal.TxVariableInfo);
                            subSignal.TxVariableInfo.TxInspectGroup.TxPhysicalValue = GetFlexRayVariable(
                                subSignal, processinginformation, trcentry);
                            subSignal.TxVariableInfo.TxInspectGroup.TxPhysicalValue.TrcPath =
                                trcentry.TRCPATH + "[" + index + "]";
                            subSignal.TxVariableInfo.TxInspectGroup.TxPhysicalValue.TrcPath = ConfigurationHelper.AdjustTRCPath(subSignal.TxVariableInfo.TxInspectGroup.TxPhysicalValue.TrcPath, subSignal);
                            break;
                        case TRCENTRYTYPES.AVAILABLESLPHYSICALVALUE:
                            subSignal.TxVariableInfo.TxInspectGroup.EnsureCreated(subSignal.TxVariableInfo);
                            subSignal.TxVariableInfo.TxInspectGroup.AvailableSlPhysicalValue = GetFlexRayVariable(
                                subSignal, processinginformation, trcentry);
                            subSignal.TxVariableInfo.TxInspectGroup.AvailableSlPhysicalValue.TrcPath =
                                trcentry.TRCPATH + "[" + index + "]";
                            subSignal.TxVariableInfo.TxInspectGroup.AvailableSlPhysicalValue.TrcPath = ConfigurationHelper.AdjustTRCPath(subSignal.TxVariableInfo.TxInspectGroup.AvailableSlPhysicalValue.TrcPath, subSignal);
                            break;
                        case TRCENTRYTYPES.AVAILABLESLVALUE:
                            subSignal.TxVariableInfo.TxInspectGroup.EnsureCreated(subSignal.TxVariableInfo);
                            subSignal.TxVariableInfo.TxInspectGroup.AvailableSlValue = GetFlexRayVariable(
                                subSignal, processinginformation, trcentry);
                            subSignal.TxVariableInfo.TxInspectGroup.AvailableSlValue.TrcPath =
                                trcentry.TRCPATH + "[" + index + "]";
                            subSignal.TxVariableInfo.TxInspectGroup.AvailableSlValue.TrcPath = ConfigurationHelper.AdjustTRCPath(subSignal.TxVariableInfo.TxInspectGroup.AvailableSlValue.TrcPath, subSignal);
                            break;
                    }
                }
            }
        }
    }
}
