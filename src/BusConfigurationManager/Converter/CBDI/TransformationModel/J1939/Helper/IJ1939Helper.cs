/*
 * Declares J1939 helpers for an IJ1939TpPg: computing a long CAN id, trying to build a surrogate
 * CAN frame triggering for a PDU triggering, and testing whether it belongs to a cluster.
 */
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.J1939.Helper;

internal interface IJ1939Helper
{
    long ComputeCanIdForJ1939(IJ1939TpPg j1939TpPg);

    bool TryCreateSurrogateJ1939FrameTriggeringAndFrame(IIPDUTriggering pduTriggering,
        IJ1939TpPg j1939TpPg, out ICANFrameTriggering surrogateFrameTriggering);

    bool IsTpPgBelongToCluster(IJ1939TpPg j1939TpPg, ICluster cluster);
}
