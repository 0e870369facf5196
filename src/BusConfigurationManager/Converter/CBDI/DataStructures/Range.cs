/*
 * Models an immutable numeric interval whose ends are each open or closed, with tests for
 * membership, intersection and overlap. Intersect takes the tighter lower bound and the tighter
 * upper bound from the two operands, preferring the open end when bounds tie, and yields Empty
 * when no point remains. HasOverlap builds on Intersect, comparing its result with Empty through
 * the value equality defined here. It also treats narrow open intersections as no overlap. Empty
 * marks the no-result case with NaN bounds.
 */
using System;
using torneTec.BusNavigator.BusConfigurationManager.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.DataStructures
{
    ////only built for not empty ranges
    internal readonly struct Range: IEquatable<Range>
    {
        public double LowerBound { get;  }
        public double UpperBound { get;  }
        public RangeClassification Classification { get; }
        /// <summary>
        /// Each member records which ends belong to the range; Contains, Intersect and ToString all
        /// switch on it.
        /// </summary>
        internal enum RangeClassification
        {
            LeftClosedRightClosed, //range for a1 = [a1.Lower, a1.Upper]
            LeftClosedRightOpen, //range for a1 = [a1.Lower, a1.Upper)
            LeftOpenRightClosed, //range for a1 = (a1.Lower, a1.Upper]
            LeftOpenRightOpen, //range for a1 = (a1.Lower, a1.Upper)
        }

        /// <summary>
        /// Bounds are stored as given, with no check that lower does not exceed upper; without a
        /// classification the range is closed on both ends.
        /// </summary>
        public Range(double lower, double upper, RangeClassification classification = RangeClassification.LeftClosedRightClosed)
        {
            LowerBound = lower;
            UpperBound = upper;
            Classification = classification;
        }

        public bool Contains(double value)
        {
            bool result;
            // A classification outside the four named members falls to the default branch and
            // contains nothing.
            switch (Classification)
            {
                case RangeClassification.LeftClosedRightClosed:
                    result = value.CompareTo(LowerBound) >= 0 && value.CompareTo(UpperBound) <= 0;
                    break;
                case RangeClassification.LeftClosedRightOpen:
                    result = value.CompareTo(LowerBound) >= 0 && value.CompareTo(UpperBound) < 0;
                    break;
                case RangeClassification.LeftOpenRightClosed:
                    result = value.CompareTo(LowerBound) > 0 && value.CompareTo(UpperBound) <= 0;
                    break;
                case RangeClassification.LeftOpenRightOpen:
                    result = value.CompareTo(LowerBound) > 0 && value.CompareTo(UpperBound) < 0;
                    break;
                default: result = false;
                    break;
            }
            return result;
        }

        public bool HasOverlap(Range other) {
            Range intersection = this.Intersect(other);
            // Intersect returns Empty when the two ranges share no point.
            if (intersection.Equals(Empty))
            {
                return false;
            }

            // An open-open intersection of width 1 or less also counts as no overlap: [0, 5] with
            // (3, 4) intersects to (3, 4), width 1, so the result is false, while (3, 4.5) gives
            // true.
            if (intersection.Classification is RangeClassification.LeftOpenRightOpen &&
                intersection.UpperBound - intersection.LowerBound <= 1)
            {
                return false;
            }
            return true;
        }

        /*find the range with the highest lower bound and the range with the lowest upper bound and intersect them
        create a range from the thereby constructed LowerBound and UpperBound and check if it is empty (so that the construction was possible), if it is return an empty range*/
        public Range Intersect(Range other)
        {
            Range lowerRange;
            Range upperRange;

            // Returns the operand with the larger lower bound, which becomes the intersection's
            // lower bound; on a tie the left-open operand wins, since an open end excludes the
            // shared point.
            Range FindRangeForLower(Range range1, Range range2)
            {
                int diff = range1.LowerBound.CompareTo(range2.LowerBound);
                if (diff<0)
                {
                    return range2;
                }
                else if (diff > 0)
                {
                    return range1;
                }
                else
                {
                    //either open or closed on the left => return the range open on the left 
                    switch (range1.Classification)
                    {
                        case RangeClassification.LeftOpenRightClosed:
                        case RangeClassification.LeftOpenRightOpen:
                            return range1;
                        default:
                            return range2;
                    }
                }
            }
            
            // Mirror of the lower search: returns the operand with the smaller upper bound, and on
            // a tie the right-open one.
            Range FindRangeForUpper(Range range1, Range range2)
            {
                int diff = range1.UpperBound.CompareTo(range2.UpperBound);
           
                if (diff < 0)
                {
                    return range1;
                }
                else if (diff > 0)
                {
                    return range2;
                }
                else
                {
                    //either open or closed on the right => return the range open on the right 
                    switch (range1.Classification)
                    {
                        case RangeClassification.LeftClosedRightOpen:
                        case RangeClassification.LeftOpenRightOpen:
                            return range1;
                        default:
                            return range2;
                    }
                }
            }

            lowerRange = FindRangeForLower(this, other);
            upperRange = FindRangeForUpper(this, other);
            
            
            // Closedness of each end comes from the operand that supplied that bound, not from
            // this range.
            bool leftClosed = lowerRange.Classification is RangeClassification.LeftClosedRightClosed or RangeClassification.LeftClosedRightOpen;

            bool rightClosed = upperRange.Classification is RangeClassification.LeftClosedRightClosed or RangeClassification.LeftOpenRightClosed;

            // Example: [0, 2) with [2, 5] takes lower 2 from [2, 5] and upper 2 from [0, 2); the
            // bounds meet but the right end is open, so Empty is returned, whereas [0, 2] with [2,
            // 5] yields the single point [2, 2].
            int diff = lowerRange.LowerBound.CompareTo(upperRange.UpperBound);
            

            if (diff > 0)
            {
                return Range.Empty;
            }
            else if (diff == 0)
            {
                if (!leftClosed || !rightClosed)
                {
                    return Range.Empty;
                }
            }

            RangeClassification c;

            if (leftClosed && rightClosed)
            {
                c = RangeClassification.LeftClosedRightClosed;
            }
            else if (leftClosed && !rightClosed)
            {
                c = RangeClassification.LeftClosedRightOpen;
            }
            else if (!leftClosed && rightClosed)
            {
                c = RangeClassification.LeftOpenRightClosed;
            }
            else
            {
                c = RangeClassification.LeftOpenRightOpen;

            }

            return new Range(lowerRange.LowerBound, upperRange.UpperBound, c);
        }


        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (!(obj is Range))
                return false;

            return Equals((Range)obj);
        }

        public bool Equals(Range other)
        {
            // Both operands pass by readonly reference to the shared static comparison, which also
            // backs == and !=.
            return Equals(in this, in other);
        }

        private static bool Equals(in Range o1, in Range o2)
        {
            // Comparison goes through ValueTuple equality, which uses double.Equals, so NaN bounds
            // compare equal here even though NaN == NaN is false; this is what lets HasOverlap
            // detect Empty.
            return (o1.LowerBound, o1.UpperBound, o1.Classification).Equals((o2.LowerBound, o2.UpperBound, o2.Classification));
        }

        public static bool operator ==(in Range o1, in Range o2)
        {
            return Equals(in o1, in o2);
        }

        public static bool operator !=(in Range o1, in Range o2)
        {
            return !Equals(in o1, in o2);
        }
        public override int GetHashCode()
        {
            // Hashes the same three values that Equals compares, so equal ranges hash alike.
            return (LowerBound, UpperBound, Classification).GetHashCode();
        }

        public override string ToString()
        {
            switch (Classification)
            {
                case RangeClassification.LeftClosedRightClosed:
                    return $"[{LowerBound}, {UpperBound}]";
                case RangeClassification.LeftClosedRightOpen:
                    return $"[{LowerBound}, {UpperBound})";
                case RangeClassification.LeftOpenRightClosed:
                    return $"({LowerBound}, {UpperBound}]";
                case RangeClassification.LeftOpenRightOpen:
                    return $"({LowerBound}, {UpperBound})";
                default:
                    // Reached only for a classification value outside the four named members.
                    throw new InvalidOperationException();
            }
        }
        /// <summary>
        /// NaN bounds with both ends open; callers detect it through Equals rather than by
        /// comparing bounds.
        /// </summary>
        public static readonly Range Empty = new Range(double.NaN, double.NaN, RangeClassification.LeftOpenRightOpen);
    }
}
