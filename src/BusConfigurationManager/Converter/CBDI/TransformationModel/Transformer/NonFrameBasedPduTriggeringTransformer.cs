/*
 * Turns a PDU triggering that has no frame of its own into transformed frames. Each J1939
 * transport-protocol parameter group of its PDU that sits on the given cluster gets one frame,
 * built from a surrogate CAN frame triggering and bound to the ECU port. The PDU itself is
 * attached as a sub-PDU only while its triggerings remain in a tally copied from the port.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Cache;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.J1939.Helper;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer;

internal class NonFrameBasedPduTriggeringTransformer
{
    private readonly ITransformationObject parent;
    private readonly IIPDUTriggering pduTriggering;
    private readonly ICluster? cluster;
    private readonly IECUConnector ecuConnector;
    private readonly ITransformerCache transformerCache;
    private readonly IECUPort ecuPort;
    private readonly PortDirection portDirection;
    /// <summary>
    /// New set filled from the port's triggerings at construction, so removals here leave the
    /// port's own collection unchanged.
    /// </summary>
    private readonly HashSet<IIPDUTriggering> ecuPortPduTriggeringsTallyHashSet;

    internal NonFrameBasedPduTriggeringTransformer(ITransformationObject parent, IIPDUTriggering pduTriggering,
        ICluster? cluster, IECUConnector ecuConnector, ITransformerCache transformerCache, IECUPort ecuPort,
        PortDirection portDirection)
    {
        this.parent = parent;
        this.pduTriggering = pduTriggering;
        this.cluster = cluster;
        this.ecuConnector = ecuConnector;
        this.transformerCache = transformerCache;
        this.ecuPort = ecuPort;
        this.portDirection = portDirection;
        ecuPortPduTriggeringsTallyHashSet = [.. this.ecuPort.IPDUTriggerings];
    }

    internal NonFrameBasedPduTriggeringTransformerResult DoTransform()
    {
        var nonFrameResult = new NonFrameBasedPduTriggeringTransformerResult([]);
        var helper = new J1939Helper();

        foreach (var j1939TpPg in pduTriggering.IPDU.J1939TpPgs
                     .Where(IsOnCluster))
        {
            // Groups for which the helper cannot build a surrogate triggering are skipped and
            // produce no frame.
            if (helper.TryCreateSurrogateJ1939FrameTriggeringAndFrame(pduTriggering, j1939TpPg, out var frameTriggering))
            {
                var newFrame = CreateTransformedFrame(frameTriggering!);
                nonFrameResult.Frames.Add(newFrame);
                // Example: with two matching groups, both produce frames, but the first pass
                // removes the PDU's triggerings from the tally, so only the first frame receives
                // the transformed PDU.
                if (ContainsAndRemoveFromPduTriggeringsTallyHashSet(pduTriggering.IPDU))
                {
                    var transformer = new PduTransformer(ecuConnector, transformerCache, portDirection);
                    var result = transformer.TransformPduTriggering(newFrame, pduTriggering);
                    // A null Pdu leaves the frame with no sub-PDUs.
                    if (result.Pdu != null)
                    {
                        newFrame.SubPdus.Add(result.Pdu);
                    }
                }
            }
        }

        return nonFrameResult;
    }

    private Frame CreateTransformedFrame(ICANFrameTriggering canFrameTriggering)
    {
        var transformedFrame = new Frame(parent, canFrameTriggering.Frame);

        var transformedFrameTriggering = new FrameTriggering(parent, transformedFrame, canFrameTriggering)
        {
            EcuPort = new EcuPort(parent, ecuPort)
        };

        // Links the triggering back onto the frame, so each refers to the other.
        transformedFrame.FrameTriggering = transformedFrameTriggering;

        return transformedFrame;
    }

    private bool ContainsAndRemoveFromPduTriggeringsTallyHashSet(IIPDU iPdu)
    {
        // Every triggering of the PDU still held in the tally is removed; the result is true only
        // if at least one was found.
        var containingTriggerings =
            iPdu.IPDUTriggerings.Intersect(ecuPortPduTriggeringsTallyHashSet)
                .ToList();
        if (containingTriggerings.Any())
        {
            containingTriggerings.ForEach(triggering =>
            {
                ecuPortPduTriggeringsTallyHashSet.Remove(triggering);
            });
            return true;
        }

        return false;
    }

    private bool IsOnCluster(IJ1939TpPg tpPg)
    {
        // Compares references; when cluster is null, groups lacking a connection, config or
        // cluster match instead.
        return tpPg.J1939TpConnection?.J1939TpConfig?.CommunicationCluster == cluster;
    }
}
