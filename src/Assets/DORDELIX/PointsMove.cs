/*
 * Moves its transform from one waypoint to the next at a fixed speed, either stopping at the end
 * or looping back to the first point. OnEnable captures the world positions of _Positions into
 * m_positions, and Refresh picks the start index and the first target. Each Update2 steps toward
 * the target, and on arrival it chooses the next point and dispatches DIRECTION_CHANGE with the
 * vector between the two.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Nordedor.Framework.Utils.Helpers;
using strange.extensions.signal.impl;


namespace Assets.DORDELIX
{
    public partial class PointsMove : global::Nordedor.Framework.Utils.Helpers.UpdateInEditor
    {
        public bool _Loop;
        public bool _FistPositionSet;
		public float _Speed;
		public GameObject[] _Positions; 

        private int m_Index;
        private bool m_Finished;
        private Vector3 m_TargetPoint;
        private List<Vector3> m_positions;

        public Signal<Vector3> DIRECTION_CHANGE;

        public int _IndexStart;

        public PointsMove()
        {
            m_positions = new List<Vector3>();
            m_Finished = true;
            

            DIRECTION_CHANGE = new Signal<Vector3>();
        }

        private void Refresh()
        {
            // When the start index is past the end of the list, nothing changes and the mover
            // stays finished. Without _FistPositionSet, the first target is always point 0, and
            // travel continues from _IndexStart after that. For example, with _IndexStart 2 the
            // order is point 0, then 2, then 3.
            if (m_positions != null && m_positions.Count > _IndexStart)
            {
                m_Index = _IndexStart;
                m_Finished = false;
                
                m_TargetPoint = m_positions[0];

                if (_FistPositionSet && m_positions.Count > _IndexStart + 1)
                {
                    m_Index = _IndexStart + 1;
                    m_TargetPoint = m_positions[m_Index++];
                    transform.position = m_positions[_IndexStart];
                }   
            }
        }

		public void Reset()
		{
			Refresh();
		}

        private void FillPositions() 
        {
            // The waypoints are snapshots taken at enable time, so waypoint objects that move
            // afterwards are not followed.
            m_positions = _Positions.Select(x => x.transform.position).ToList();
        }

        public void AddPosition(Vector3 position)
        {
            if (m_positions != null)
            {
                m_positions.Add(position);
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            FillPositions();
            Refresh();
        }

		protected override void Update2()
		{
		    if (m_Finished && (!_Loop || m_positions.Count == 0))
		    {
		        return;
		    }
			transform.position = Vector3.MoveTowards(transform.position, m_TargetPoint, _Speed * GetDeltaTime());
			// A point counts as reached once the mover is within one world unit of it, not only
			// when it lands exactly on it.
			if(Vector3.Distance(m_TargetPoint, transform.position) < 1)
			{
			    var oldValue = m_TargetPoint;
				if (m_Index >= m_positions.Count)
				{
				    if (!_Loop)
				    {
				        m_Finished = true;
				        return;
				    }
				    m_Index =0;
				}
					
				m_TargetPoint = m_positions[m_Index];
				// Sends the step from the point just reached to the new target, which listeners
				// can use as the new heading.
				DIRECTION_CHANGE.Dispatch(m_TargetPoint - oldValue);	
				m_Index++;	
			}
			base.Update2();
		}
    }
}
