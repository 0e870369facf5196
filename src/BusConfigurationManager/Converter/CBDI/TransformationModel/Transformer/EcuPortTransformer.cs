/*
 * Turns one ECU port into a result that holds frames, and picks one of two paths from the
 * triggerings the port carries. A port with both PDU triggerings and frame triggerings gets one
 * FrameTriggeringTransformer per frame triggering. A port with PDU triggerings but no frame
 * triggerings gets one NonFrameBasedPduTriggeringTransformer per PDU triggering. A port without
 * PDU triggerings yields an empty result, even if it has frame triggerings. The parent, cluster,
 * connector, cache, port and direction given to the constructor are passed unchanged to every
 * sub-transformer.
 */
using System.Linq;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Cache;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer.Results;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer;

internal class EcuPortTransformer
{
    private readonly ITransformationObject parent;
    private readonly ICluster cluster;
    private readonly IECUConnector ecuConnector;
    private readonly ITransformerCache transformerCache;
    private readonly IECUPort ecuPort;
    private readonly PortDirection portDirection;

    internal EcuPortTransformer(ITransformationObject parent,
        IECUPort ecuPort,
        PortDirection portDirection,
        ICluster cluster,
        IECUConnector ecuConnector,
        ITransformerCache transformerCache)
    {
        this.parent = parent;
        this.ecuPort = ecuPort;
        this.portDirection = portDirection;
        this.cluster = cluster;
        this.ecuConnector = ecuConnector;
        this.transformerCache = transformerCache;
    }

    /// <summary>
    /// A null collection and an empty one are treated the same. For example, a port with 3 frame
    /// triggerings and 0 PDU triggerings returns an empty result, while 2 PDU triggerings and 0
    /// frame triggerings take the non-frame path.
    /// </summary>
    internal EcuPortTransformerResult DoTransform()
    {
        var frameTriggerings = ecuPort.FrameTriggerings;
        var pduTriggerings = ecuPort.IPDUTriggerings;

        if (pduTriggerings is not null && pduTriggerings.Any())
        {
            if (frameTriggerings is not null && frameTriggerings.Any())
            {
                return HandleStandardCase();
            }
            else
            {
                // This branch is reached only when PDU triggerings exist and frame triggerings are
                // null or empty.
                return HandleJ1939OrEthernetCase();
            }
        }

        return new EcuPortTransformerResult();
    }

    private EcuPortTransformerResult HandleStandardCase()
    {
        var ecuPortTransformerResult = new EcuPortTransformerResult();

        foreach(var  frameTriggering in ecuPort.FrameTriggerings)
        {
            // standard
            var frameTriggeringTransformer = new FrameTriggeringTransformer(parent,
                frameTriggering,
                cluster,
                 ecuConnector,
                transformerCache,
                ecuPort,
                portDirection);
            var frameTriggeringTransformerResult = frameTriggeringTransformer.DoTransform();
            // A frame triggering whose transformer yields no frame is skipped, so Frames can hold
            // fewer entries than there are frame triggerings.
            if(frameTriggeringTransformerResult.Frame is not null)
            {
                ecuPortTransformerResult.Frames.Add(frameTriggeringTransformerResult.Frame);
            }
        }
        return ecuPortTransformerResult;
    }

    private EcuPortTransformerResult HandleJ1939OrEthernetCase()
    {
        var ecuPortTransformerResult = new EcuPortTransformerResult();

        foreach (var pduTriggering in ecuPort.IPDUTriggerings)
        {
            var transformer = new NonFrameBasedPduTriggeringTransformer(parent,
                pduTriggering,
                cluster,
                ecuConnector,
                transformerCache,
                ecuPort,
                portDirection);
            var nonFrameBasedPduTriggeringTransformerResult = transformer.DoTransform();
            // Frames from all PDU triggerings are appended one triggering after another, keeping
            // the order in which the transformer returned them.
            if (nonFrameBasedPduTriggeringTransformerResult.Frames.Any())
            {
                foreach (var frame in nonFrameBasedPduTriggeringTransformerResult.Frames)
                {
                    ecuPortTransformerResult.Frames.Add(frame);
                }
            }
        }
        return ecuPortTransformerResult;
    }
}
