/*
 * FlexRay extensions of frames and PDUs: segment (static or dynamic), sync and startup-sync roles,
 * and a PDU's slot and cycle timing.
 */
namespace torneTec.BusNavigator.Data.Model.Bus.Interfaces.FlexRay
{
    public interface IFlexRayFrame : IFrame
    {
        bool IsStatic { get; set; }

        bool IsDynamic { get; set; }

        bool IsSync { get; set; }

        bool IsStartUpSync { get; set; }
    }

    public interface IFlexRayMessage : IMessage
    {
        bool IsSyncPdu { get; set; }

        bool IsStartUpSyncPdu { get; set; }

        IFlexRayFrameTiming FlexRayTiming { get; set; }
    }
}
