using torneTec.BusNavigator.Data.Model.Base.Interfaces;

namespace torneTec.BusNavigator.Data.Model.Bus.Interfaces.FlexRay
{
    /// <summary>
    /// When a frame is sent: in slot <see cref="SlotId"/> of every <see cref="CycleRepetition"/>th cycle from <see cref="BaseCycle"/>.
    /// </summary>
    public interface IFlexRayFrameTiming : IBnNamedObject
    {
        string ID { get; set; }

        int SlotId { get; set; }

        int BaseCycle { get; set; }

        int CycleRepetition { get; set; }
    }

    public interface IFlexRayFrameTriggering : IBnNamedObject
    {
        IFlexRayFrameTimings FrameTimings { get; set; }
    }

    public interface IFlexRayFrameTimings : IBnCollection<IFlexRayFrameTiming>
    {
    }

    public interface IFlexRayFrameTriggerings : IBnCollection<IFlexRayFrameTriggering>
    {
    }

    public interface IFlexRayFrames : IBnCollection<IFrame>
    {
    }
}
