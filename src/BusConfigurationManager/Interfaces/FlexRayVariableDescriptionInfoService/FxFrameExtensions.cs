namespace torneTec.BusNavigator.BusConfigurationManager.Interfaces.FlexRayVariableDescriptionInfoService
{
    public static class FxFrameExtensions
    {
        /// <summary>
        /// Whether the FlexRay frame is a sync frame: it is sent in the key slot of a controller of its cluster that uses
        /// the key slot for sync.
        /// </summary>
        public static bool IsSync(this IFxFrame frame)
        {
            return KeySlotControllers(frame).Any(controller => controller.PKeySlotUsedForSync);
        }

        /// <summary>
        /// Whether the FlexRay frame is a startup frame: it is sent in the key slot of a controller of its cluster that
        /// uses the key slot for startup.
        /// </summary>
        public static bool IsStartUpSync(this IFxFrame frame)
        {
            return KeySlotControllers(frame).Any(controller => controller.PKeySlotUsedForStartup);
        }

        private static IEnumerable<IFxFlexRayController> KeySlotControllers(IFxFrame frame)
        {
            var slots = (frame.Triggering as IFxFlexRayFrameTriggering)?.AbsolutelyScheduledTimings.Values.Select(timing => timing.SlotID).ToList() ?? [];
            return frame.GetParent<IFxCluster>().NetworkNodes.Values
                .SelectMany(node => node.Controllers.Values)
                .OfType<IFxFlexRayController>()
                .Where(controller => slots.Contains(controller.PKeySlotId));
        }
    }
}
