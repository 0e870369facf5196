using System;


namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.DataStructures
{
    ///<summary>
/// RangeNodes store the interval and additional information used to manage the RangeTreeAvl.
/// <para>
/// NodeHeight and LeftChild/RightChild are needed for the balancing of the RangeTreeAvl, MaxEndValue for the intersection search.
/// </para>
/// </summary>
    internal class RangeNode
    {

        internal Range IntervalRange { get; set; }
        /// <summary>
        /// Largest UpperBound in the subtree rooted here. It starts as the node's own upper bound,
        /// and RangeTreeAvl.UpdateNode keeps it current.
        /// </summary>
        internal double MaxEndValue { get; set; }
        internal RangeNode LeftChild { get; set; }
        internal RangeNode RightChild { get; set; }
        /// <summary>
        /// A leaf has height 1; a missing child counts as 0.
        /// </summary>
        internal int NodeHeight { get; set; }
        
        internal RangeNode(Range intervalRange)
        {
            IntervalRange = intervalRange;
            MaxEndValue = intervalRange.UpperBound;
            NodeHeight = 1;
        }

    }
}
