/*
 * Describes a board cell by its coordinates and symbol, plus per-direction cost and expansion
 * scores that strategies add up. Clone copies every field. The + and - operators work on a clone
 * of the left operand, combining the score fields and keeping its coordinates, type and
 * _WinningPosition. Equality and hashing use only _X, _Y and _Type, so scores never affect
 * identity. PositionList merges entries that share coordinates by adding their scores.
 */
using System.Collections.Generic;

namespace Assets.Main.TicTacToeGlow.src.game.ai
{
    public class Position
    {
        public int _X = 0;
        public int _Y = 0;
        public int _Type = 0;

        public float _CostVertical = 0;
        public float _CostHorizontal = 0;
        public float _CostDiagLeft = 0;
        public float _CostDiaglRight = 0;
        public float _CostDiagLeftBasic = 0;
        public float _CostDiagRightBasic = 0;
        public float _CostSum = 0;

        public float _ExpandVerticalValue = 0;
        public float _ExpandHorizontalValue = 0;
        public float _ExpandDiagLeftValue = 0;
        public float _ExpandDiagRightValue = 0;
        public float _ExpandValue = 0;
        public int _ExpandDiagLeftWays = 0;
        public int _ExpandDiagRightWays = 0;
        public int _ExpandVerticalWays = 0;
        public int _ExpandHorizontalWays = 0;
        public float _ExpandWaysTotal = 0;
        public float _SumExpandWaysAndCostSum = 0;
        public bool _WinningPosition = false;

        /// <summary>
        /// A field-by-field copy; a field added to the class is lost in clones, and in + and -,
        /// unless it is also added here and in the operators.
        /// </summary>
        public Position Clone()
        {
            var p = new Position();
            p._X = _X;
            p._Y = _Y;
            p._Type = _Type;
            p._CostVertical = _CostVertical;
            p._CostHorizontal = _CostHorizontal;
            p._CostDiagLeft = _CostDiagLeft;
            p._CostDiaglRight = _CostDiaglRight;
            p._CostDiagLeftBasic = _CostDiagLeftBasic;
            p._CostDiagRightBasic = _CostDiagRightBasic;
            p._CostSum = _CostSum;
            p._ExpandVerticalValue = _ExpandVerticalValue;
            p._ExpandHorizontalValue = _ExpandHorizontalValue;
            p._ExpandDiagLeftValue = _ExpandDiagLeftValue;
            p._ExpandDiagRightValue = _ExpandDiagRightValue;
            p._ExpandValue = _ExpandValue;
            p._ExpandDiagLeftWays = _ExpandDiagLeftWays;
            p._ExpandDiagRightWays = _ExpandDiagRightWays;
            p._ExpandVerticalWays = _ExpandVerticalWays;
            p._ExpandHorizontalWays = _ExpandHorizontalWays;
            p._ExpandWaysTotal = _ExpandWaysTotal;
            p._SumExpandWaysAndCostSum = _SumExpandWaysAndCostSum;
            p._WinningPosition = _WinningPosition;
            return p;
        }

        //[c1]: object, to which you want to add stuff
        //[c2]: object of which you want to add stuff
        public static Position operator +(Position c1, Position c2)
        {
            // Working on a clone leaves both operands unchanged. The result keeps c1's
            // coordinates, type and _WinningPosition, whatever c2 holds.
            var newPos = c1.Clone();

            newPos._CostVertical += c2._CostVertical;
            newPos._CostHorizontal += c2._CostHorizontal;
            newPos._CostDiagLeft += c2._CostDiagLeft;
            newPos._CostDiaglRight += c2._CostDiaglRight;
            newPos._CostDiagLeftBasic += c2._CostDiagLeftBasic;
            newPos._CostDiagRightBasic += c2._CostDiagRightBasic;
            newPos._CostSum += c2._CostSum;



            newPos._ExpandVerticalValue += c2._ExpandVerticalValue;
            newPos._ExpandHorizontalValue += c2._ExpandHorizontalValue;
            newPos._ExpandDiagLeftValue += c2._ExpandDiagLeftValue;
            newPos._ExpandDiagRightValue += c2._ExpandDiagRightValue;
            newPos._ExpandValue += c2._ExpandValue;
            newPos._ExpandDiagLeftWays += c2._ExpandDiagLeftWays;
            newPos._ExpandDiagRightWays += c2._ExpandDiagRightWays;
            newPos._ExpandVerticalWays += c2._ExpandVerticalWays;
            newPos._ExpandHorizontalWays += c2._ExpandHorizontalWays;
            newPos._ExpandWaysTotal += c2._ExpandWaysTotal;
            newPos._SumExpandWaysAndCostSum += c2._SumExpandWaysAndCostSum;

            return newPos;
        }

        public static Position operator -(Position c1, Position c2)
        {
            // Same as +, but it subtracts; for example, c1._CostSum 3 minus c2._CostSum 1 gives 2
            // on the new object.
            var newPos = c1.Clone();

            newPos._CostVertical -= c2._CostVertical;
            newPos._CostHorizontal -= c2._CostHorizontal;
            newPos._CostDiagLeft -= c2._CostDiagLeft;
            newPos._CostDiaglRight -= c2._CostDiaglRight;
            newPos._CostDiagLeftBasic -= c2._CostDiagLeftBasic;
            newPos._CostDiagRightBasic -= c2._CostDiagRightBasic;
            newPos._CostSum -= c2._CostSum;

            

            newPos._ExpandVerticalValue -= c2._ExpandVerticalValue;
            newPos._ExpandHorizontalValue -= c2._ExpandHorizontalValue;
            newPos._ExpandDiagLeftValue -= c2._ExpandDiagLeftValue;
            newPos._ExpandDiagRightValue -= c2._ExpandDiagRightValue;
            newPos._ExpandValue -= c2._ExpandValue;
            newPos._ExpandDiagLeftWays -= c2._ExpandDiagLeftWays;
            newPos._ExpandDiagRightWays -= c2._ExpandDiagRightWays;
            newPos._ExpandVerticalWays -= c2._ExpandVerticalWays;
            newPos._ExpandHorizontalWays -= c2._ExpandHorizontalWays;
            newPos._ExpandWaysTotal -= c2._ExpandWaysTotal;
            newPos._SumExpandWaysAndCostSum -= c2._SumExpandWaysAndCostSum;

            return newPos;
        }

        /// <summary>
        /// Two positions on the same cell with different scores are equal. The same cell with a
        /// different _Type is not equal.
        /// </summary>
        protected bool Equals(Position other)
        {
            return _X == other._X && _Y == other._Y && _Type == other._Type;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime types must match, so an instance of a subclass never equals a
            // plain Position.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((Position)obj);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply wrap on overflow instead of throwing. Example: X=1, Y=2,
            // Type=0 gives (1*397)^2 = 399, then (399*397)^0 = 158403.
            unchecked
            {
                var hashCode = _X;
                hashCode = (hashCode * 397) ^ _Y;
                hashCode = (hashCode * 397) ^ _Type;
                return hashCode;
            }
        }
    }

    /// <summary>
    /// A list that keeps one entry per cell by merging scores on Add.
    /// </summary>
    public class PositionList: List<Position>
    {
        public PositionList()
        {
            
        }

        /// <summary>
        /// new only hides List.Add, so merging happens only when the call goes through a
        /// PositionList-typed reference; calls through List&lt;Position&gt; or IList use the plain
        /// Add.
        /// </summary>
        public new void Add(Position item)
        {
            // Matching uses coordinates only, not _Type, unlike Equals.
            var pos = FindIndex(x=>x._X == item._X && x._Y==item._Y);
            if (pos != -1)
            {
                // += stores a new summed Position in the slot and does not change the old object,
                // so other references keep the old scores. Example: stored (2,3) with _CostSum 1.5
                // plus an added (2,3) with 2 leaves one entry with 3.5.
                this[pos]+=item;
            }
            else
            {
                base.Add(item);
            }
        }
    }
}
