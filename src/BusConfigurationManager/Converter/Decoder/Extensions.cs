using System.Collections.Generic;
using torneTec.BusNavigator.Automation.Internal;
using torneTec.BusNavigator.BusConfigurationDocument;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.Decoder
{
    /// <summary>
    /// Adapts the document's collection interfaces to IEnumerable&lt;T&gt; so they work with
    /// foreach and LINQ.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Each overload calls GetEnumerator when Enumerate runs, not when the result is iterated.
        /// A null collection therefore throws NullReferenceException right away.
        /// </summary>
        public static IEnumerable<IBnFlexRayFrameTriggering> Enumerate(this IBnFlexRayFrameTriggerings objects)
        {
            return new EnumeratorEnumerable<IBnFlexRayFrameTriggering>(objects.GetEnumerator());
        }

        /// <summary>
        /// Enumerates all BnNetworkNode objects in the list.
        /// </summary>
        public static IEnumerable<IBnNetworkNode> Enumerate(this IBnNetworkNodes objects)
        {
            return new EnumeratorEnumerable<IBnNetworkNode>(objects.GetEnumerator());
        }

        /// <summary>
        /// Enumerates all BnChannel objects in the list.
        /// </summary>
        public static IEnumerable<IBnChannel> Enumerate(this IBnChannels objects)
        {
            // The cast picks the IEnumerable<IBnChannel> enumerator rather than whichever
            // GetEnumerator IBnChannels exposes directly.
            return new EnumeratorEnumerable<IBnChannel>(((IEnumerable<IBnChannel>)objects).GetEnumerator());
        }
        /// <summary>
        /// Enumerates all BnFlexRayFrame objects in the list.
        /// </summary>
        public static IEnumerable<IBnFlexRayFrame> Enumerate(this IBnFlexRayFrames objects)
        {
            return new EnumeratorEnumerable<IBnFlexRayFrame>(objects.GetEnumerator());
        }

        /// <summary>
        /// Enumerates all BnMessage objects in the list.
        /// </summary>
        public static IEnumerable<IBnMessage> Enumerate(this IBnMessages objects)
        {
            return new EnumeratorEnumerable<IBnMessage>(objects.GetEnumerator());
        }

        /// <summary>
        /// Enumerates all BnPhysicalSignal objects in the list.
        /// </summary>
        public static IEnumerable<IBnPhysicalSignal> Enumerate(this IBnPhysicalSignals objects)
        {
            return new EnumeratorEnumerable<IBnPhysicalSignal>(objects.GetEnumerator());
        }
    }
}
