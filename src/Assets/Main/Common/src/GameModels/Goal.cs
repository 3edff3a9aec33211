/*
 * A ScriptableObject that tracks progress toward _ValueToAchieve, with the raw number supplied by
 * its GoalCondition. UpdadeGoal reads the condition. For interval goals it subtracts a baseline
 * captured on the first update after creation or Reset, so only growth since then counts.
 * _Finished latches true once the target is reached and is cleared only by Reset. UpdateBasedOnMe
 * copies definition fields onto another goal while leaving that goal's progress alone. Equals and
 * GetHashCode compare definitions, matching the condition by its type name.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Main.Common.src.GameModels
{
    [System.Serializable]
    public class Goal : ScriptableObject
    {
        public int _Id;
        public string _Name;
        public int _Value;
        public int _ValueToAchieve;

        /// <summary>
        /// Skipped by Newtonsoft JSON, so a deserialized goal needs a condition assigned, for
        /// example through UpdateBasedOnMe, before UpdadeGoal runs.
        /// </summary>
        [JsonIgnore] public GoalCondition _Condition;

        public bool _IntervalContition;
        public bool _Finished;
        public bool _Recuring;

        [HideInInspector] public bool m_initialised;
        /// <summary>
        /// Condition value captured when an interval goal was initialised.
        /// </summary>
        [HideInInspector] public int m_baseValue;

        public void UpdadeGoal()
        {
            if (!m_initialised && _IntervalContition)
            {
                m_baseValue = _Condition.GetGoalConditionValue();
                m_initialised = true;
            }

            // Example: an interval goal with baseline 12 that now reads 17 gets _Value 5; a
            // non-interval goal keeps the raw 17.
            _Value = _Condition.GetGoalConditionValue() - (m_initialised && _IntervalContition ? m_baseValue : 0);
            // Adding m_baseValue to both sides leaves this equivalent to _Value >= _ValueToAchieve
            // as long as neither sum overflows.
            if (m_baseValue + _Value >= m_baseValue + _ValueToAchieve)
            {
                _Finished = true;
            }
        }

        /// <summary>
        /// Clearing m_initialised makes the next UpdadeGoal capture a fresh baseline.
        /// </summary>
        public void Reset(int newValue)
        {
            m_initialised = false;
            _Finished = false;
            _Value = 0;
        }

        public Goal Clone()
        {
            // Copies the runtime progress and baseline as well as the definition, so the clone
            // continues from the same state.
            return new Goal()
            {
                _Id = _Id,
                _Condition = _Condition,
                _Name = _Name,
                _Value = _Value,
                _ValueToAchieve = _ValueToAchieve,
                _Finished = _Finished,
                _IntervalContition = _IntervalContition,
                _Recuring = _Recuring,
                m_initialised = m_initialised,
                m_baseValue = m_baseValue,
            };
        }

        public void UpdateBasedOnMe(Goal other)
        {
            other._Id = _Id;
            other._Name = _Name;
            other._Condition = _Condition;
            other._IntervalContition = _IntervalContition;
            other._Recuring = _Recuring;
            // An interval goal keeps its own target.
            if (!other._IntervalContition)
            {
                other._ValueToAchieve = _ValueToAchieve;
            }
        }
        
        protected bool Equals(Goal other)
        {
            // Both goals must be non-interval to match, so two distinct interval goals are never
            // equal here, only the same reference is. Conditions count as equal when their type
            // names agree, even if they are different instances.
            return _Id == other._Id && string.Equals(_Name, other._Name) &&  other._IntervalContition == _IntervalContition && !_IntervalContition && _ValueToAchieve == other._ValueToAchieve && _Condition != null && other._Condition && object.Equals(_Condition.GetType().Name, other._Condition.GetType().Name) && other._Recuring == _Recuring;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((Goal) obj);
        }

        /// <summary>
        /// Hashes only fields that Equals also compares, so equal goals hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = _Id;
                hashCode = (hashCode * 397) ^ (_Name != null ? _Name.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ _ValueToAchieve;
                hashCode = (hashCode * 397) ^ (_Condition != null ? _Condition.GetType().Name.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
