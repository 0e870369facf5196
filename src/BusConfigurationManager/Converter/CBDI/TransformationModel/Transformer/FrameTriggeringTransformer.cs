/*
 * Turns one frame triggering on an ECU port into a Frame model whose FrameTriggering and EcuPort
 * are attached, then fills its SubPdus by running every PDU triggering of every IPDU instance in
 * the frame through a PduTransformer. A missing triggering or frame gives an empty result. Which
 * PDUs survive depends on the PduTransformer built from the connector, cache and port direction.
 * PDUs whose transformation yields no Pdu are left out. The frame itself is not put into the cache
 * here.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Cache;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer;

internal class FrameTriggeringTransformer
{
    private readonly ITransformationObject parent;
    private readonly IFrameTriggering? frameTriggering;
    private readonly ICluster? cluster;
    private readonly IECUConnector ecuConnector;
    private readonly ITransformerCache transformerCache;
    private readonly IECUPort ecuPort;
    private readonly PortDirection portDirection;

    internal FrameTriggeringTransformer(ITransformationObject parent, IFrameTriggering? frameTriggering,
        ICluster? cluster, IECUConnector ecuConnector, ITransformerCache transformerCache, IECUPort ecuPort,
        PortDirection portDirection)
    {
        this.parent = parent;
        this.frameTriggering = frameTriggering;
        this.cluster = cluster;
        this.ecuConnector = ecuConnector;
        this.transformerCache = transformerCache;
        this.ecuPort = ecuPort;
        this.portDirection = portDirection;
    }

    internal FrameTriggeringTransformerResult DoTransform()
    {
        // The null-conditional access plus type pattern covers two cases: a null frameTriggering
        // and a triggering with no frame. Both fall through to
        // FrameTriggeringTransformerResult.Empty().
        if (frameTriggering?.Frame is IFrame frame)
        {
            var transformedFrame = new Frame(parent, frame);
            // Both the triggering and its EcuPort take the transformer's parent, not the new
            // frame, as their parent.
            transformedFrame.FrameTriggering = new FrameTriggering(parent, transformedFrame, frameTriggering)
            {
                EcuPort = new EcuPort(parent, ecuPort),
            };

            // An IPDU with three triggerings gets three PduTransformer calls, one per triggering.
            // Each call can add one PDU to SubPdus.
            foreach (var iPdu in frame.IPDUInstances.Select(a => a.IPDU).ToList())
                foreach (var triggering in iPdu.IPDUTriggerings)
                {
                    // A new PduTransformer is created for each triggering. Each one builds its own
                    // RelevantPortProvider and SignalInstanceTransformer over the same cache.
                    var transformer = new PduTransformer(ecuConnector, transformerCache, portDirection);
                    var result = transformer.TransformPduTriggering(transformedFrame, triggering);
                    if (result.Pdu != null)
                    {
                        transformedFrame.SubPdus.Add(result.Pdu);
                    }
                }

            return new FrameTriggeringTransformerResult(transformedFrame);
        }

        return FrameTriggeringTransformerResult.Empty();
    }
}
