using System;
using Newtonsoft.Json;
using UnityEngine;

namespace Nordedor.Framework.UnityComponents.Goals
{
    [Serializable]
    public class Goal : ScriptableObject
	{
		public int _Id;
		public string _Name;
		public int _Value;
		public int _ValueToAchieve;

		[JsonIgnore]
		public GoalCondition _Condition;

        /// <summary>
        /// Is based on used to condition ? eg get convert goal will be using there you can take the current and incease by x. 
        /// </summary>
        public bool _IntervalContition;

		public bool _Finished;

		public bool _Recuring;

		[HideInInspector]
        public bool m_initialised = false;

		[HideInInspector]
		public int m_baseValue;

		public void UpdadeGoal()
		{
			if (!m_initialised)
			{
			    if (_IntervalContition)
			    {
			        m_baseValue = _Condition.GetGoalConditionValue();
			        m_initialised = true;
			    }
			}

		    _Value = _Condition.GetGoalConditionValue() - (m_initialised && _IntervalContition? m_baseValue: 0);

			if (m_baseValue + _Value >= m_baseValue + _ValueToAchieve)
			{
				_Finished = true;
			}
		}

		public void Reset()
		{
			m_initialised = false;
			_Finished = false;
			_Value = 0;
			UpdadeGoal();
		}

		public Goal Clone()
		{
			var g = new Goal();
			g._Id = _Id;
			g._Condition = _Condition;
			g._Name = _Name;
			g._Value = _Value;
			g._ValueToAchieve = _ValueToAchieve;
			g._Finished = _Finished;
			g._IntervalContition = _IntervalContition;
			g._Recuring = _Recuring;
			g.m_initialised = m_initialised;
			g.m_baseValue = m_baseValue;
			return g;
		}

        /// <summary>
        /// Sets all parameters that are based on game data or set at runtime. This can be used for updated the description of the goal based on changes without resetting the progress of the goal.
        /// </summary>
        /// <param name="other"></param>
        public void UpdateBasedOnMe(Goal other)
        {
            other._Id = _Id;
            other._Name = _Name;
            other._Condition = _Condition;
            other._IntervalContition = _IntervalContition;
            other._Recuring = _Recuring;

            //update this only if it's not type interva
            if (!other._IntervalContition)
            {
                other._ValueToAchieve = _ValueToAchieve;
            }
        }

        protected bool Equals(Goal other)
        {
            return _Id == other._Id && string.Equals(_Name, other._Name)
                && other._IntervalContition == _IntervalContition && !_IntervalContition
                && //skip update if interval
                _ValueToAchieve == other._ValueToAchieve && _Condition != null && other._Condition
                && Equals(_Condition.GetType().Name, other._Condition.GetType().Name)
                && other._Recuring == _Recuring;
                
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((Goal) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = _Id;
                hashCode = (hashCode*397) ^ (_Name != null ? _Name.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ _ValueToAchieve;
                hashCode = (hashCode*397) ^ (_Condition != null ? _Condition.GetType().Name.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
