using System;
using System.Linq;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.DataStructures
{
    /// <summary>
    /// Interval tree kept balanced as an AVL tree and ordered by LowerBound. Each node also holds
    /// its subtree's largest UpperBound so searches can skip whole subtrees.
    /// </summary>
    internal class RangeTreeAvl
    {
        private RangeNode rootNode;
        
        /// <summary>
        /// Adds <paramref name="intervalRange"/> to the <see cref="RangeTreeAvl"/>,
        /// so the intervals should be mutually distinct and non-overlapping.
        /// </summary>
        public void Insert(Range intervalRange)
        {
                // A rotation can replace the root, so the returned node is stored.
                rootNode = InsertNode(rootNode, intervalRange);
        }

        /// <summary>
        /// Determines whether an interval within the <see cref="RangeTreeAvl"/> overlaps with <paramref name="intervalRange"/>.
        /// </summary>
        public bool Intersects(Range intervalRange)
        {
             return CheckIntersection(rootNode, intervalRange);
        }

        /// <summary>
        /// Insert a node within <see cref="RangeTreeAvl"/> in sorted order by using the nodes <see cref="RangeNode.IntervalRange"/> lower bound.
        /// </summary>
        private RangeNode InsertNode(RangeNode currentNode, Range intervalRange)
        {
            //start with the root; if it is empty create the node
            if(currentNode is null)
            {
                return new RangeNode(intervalRange);
            }
            
            double lowerBound = intervalRange.LowerBound;
            
            // Equal lower bounds go to the right, so duplicates are kept rather than merged.
            if (lowerBound.CompareTo(currentNode.IntervalRange.LowerBound) < 0)
            {
                //go to the left child
                currentNode.LeftChild = InsertNode(currentNode.LeftChild, intervalRange);
            }else 
            {
                //go to the right child
                currentNode.RightChild = InsertNode(currentNode.RightChild, intervalRange);
            }
            
            // The child subtree may have changed below, so height and MaxEndValue are recomputed
            // before the balance check reads them.
            UpdateNode(currentNode);
            return BalanceNode(currentNode);
        }
        
        /// <summary>
        /// Search alogrithm trying to find an overlap between any interval within the <see cref="RangeTreeAvl"/> and <paramref name="intervalRange"/>.
        /// </summary>
        private bool CheckIntersection(RangeNode currentNode, Range intervalRange)
        {
            if (currentNode is null)
                return false;
                
            if (HasOverlap(currentNode.IntervalRange, intervalRange))
            {
                return true;
            }
            if (currentNode.LeftChild != null)
            {
                // If nothing on the left ends at or after the query's lower bound, no left
                // interval can reach the query and only the right is searched. Otherwise only the
                // left is searched.
                if(currentNode.LeftChild.MaxEndValue.CompareTo(intervalRange.LowerBound) >= 0)
                {
                    return CheckIntersection(currentNode.LeftChild, intervalRange);
                }
            }
            return CheckIntersection(currentNode.RightChild, intervalRange);
        }
        
        private bool HasOverlap(Range rangeA, Range rangeB)
        { 
            return rangeA.HasOverlap(rangeB);
        }
        
        //A balance factor is needed to check whether the node has to be balanced and where it is unbalanced
        private void UpdateNode(RangeNode currentNode)
        {
            currentNode.NodeHeight = 1 + Math.Max(GetHeight(currentNode.LeftChild), GetHeight(currentNode.RightChild));

            double maxEndValue = currentNode.IntervalRange.UpperBound;

            if (currentNode.LeftChild != null)
            {
                if(currentNode.LeftChild.MaxEndValue.CompareTo(maxEndValue) > 0)
                {
                    maxEndValue = currentNode.LeftChild.MaxEndValue;
                }
            }

            if (currentNode.RightChild != null)
            {
                if(currentNode.RightChild.MaxEndValue.CompareTo(maxEndValue) > 0)
                {
                    maxEndValue = currentNode.RightChild.MaxEndValue;
                }
            }
            

            currentNode.MaxEndValue = maxEndValue;
        }
        
        //standard methods serving as a member reading a field of the node undefined for a null node
        private int GetHeight(RangeNode node)
        {
            return (node == null) ? 0 : node.NodeHeight;
        }

        private int GetBalanceFactor(RangeNode node)
        {
            // Positive means the left subtree is taller. An AVL node keeps this within -1..1.
            return GetHeight(node.LeftChild) - GetHeight(node.RightChild);
        }

        //check balance factor and balance by rotating nodes
        private RangeNode BalanceNode(RangeNode currentNode)
        {
            // A factor above 1 means the left side is at least two levels taller, so the left
            // child is non-null when GetBalanceFactor reads it.
            int balanceFactor = GetBalanceFactor(currentNode);

            if (balanceFactor > 1)
            {
                // A left child leaning right needs a double rotation: rotate the child left first,
                // then this node right.
                if (GetBalanceFactor(currentNode.LeftChild) < 0)
                {
                    currentNode.LeftChild = RotateLeft(currentNode.LeftChild);
                }
                
                return RotateRight(currentNode);
            }else if (balanceFactor < -1)
            {
                // Mirror case: a right child leaning left is rotated right first.
                if (GetBalanceFactor(currentNode.RightChild) > 0)
                {
                    currentNode.RightChild = RotateRight(currentNode.RightChild);
                }
                return RotateLeft(currentNode);
            }
            
            return currentNode;
        }

        //set a new root by rotating the topmost unbalanced node to the right
        private RangeNode RotateRight(RangeNode unbalancedNode)
        {
            RangeNode startParent = unbalancedNode.LeftChild;
            RangeNode startLeftSubtree = startParent.RightChild;

            startParent.RightChild = unbalancedNode;
            unbalancedNode.LeftChild = startLeftSubtree;

            // The old root is now the child, so it is updated first; the new root's height and
            // MaxEndValue are then computed from it.
            UpdateNode(unbalancedNode);
            UpdateNode(startParent);
            return startParent;
        }
        //set a new root by rotating the topmost unbalanced node to the left
        private RangeNode RotateLeft(RangeNode unbalancedNode)
        {
            RangeNode startParent = unbalancedNode.RightChild;
            RangeNode startLeftSubtree = startParent.LeftChild;

            startParent.LeftChild = unbalancedNode;
            unbalancedNode.RightChild = startLeftSubtree;
            
            // Same order as in RotateRight: update the child before the new parent.
            UpdateNode(unbalancedNode);
            UpdateNode(startParent);
            return startParent;
        }
    }
}
