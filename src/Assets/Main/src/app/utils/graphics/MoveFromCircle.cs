/*
 * Moves a pooled item that bursts outward from a start point and then homes in on a goal. Init
 * works in world space and LocalMove in local space. Each frame the random outward push decays
 * while the pull toward the goal grows. Near the goal the item shrinks and fires
 * SIGNAL_BEFORE_FINISH. Once it moves past the goal with no push left, it fires SIGNAL_COMPLETED
 * and returns itself to the pool.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using Nordedor.Framework.Utils.Extensions;
using Nordedor.Framework.Utils.Helpers;
using Nordedor.Framework.Utils.ObjectPooling;
using Assets.External_Assets.Utils;
using Assets.Main.Common.src.MonoBehaviours;

namespace Assets.Main.src.app.utils.graphics
{
	public partial class MoveFromCircle : MonoBehaviour 
	{
		private float m_SecondPower = 0.0f;
		private float m_CurrentSpeed = 0.0f;
		private float m_LastDistace = 0.0f;
		private bool m_localMove;
		private Vector3 m_VectorPower;
		private Vector3 m_StartPosition;
		private Vector3 m_GoalPosition;
		private Vector3 m_Direction;
		public Signal SIGNAL_COMPLETED = new Signal();
		public Signal SIGNAL_BEFORE_FINISH = new Signal();
		public void Init(Vector3 startPosition,Vector3 goalPosition, float initScale = 1)
		{
			m_localMove = false;
			transform.localScale = Vector3.one * initScale;
			m_VectorPower = MathHelper.VectorFromAngle(Random.Range(0f,360f));
			// The start point is scattered up to 50 units along the same random vector that later
			// pushes the item outward.
			Vector3 start_ = startPosition + (m_VectorPower * Random.value * 50);
			transform.position = start_;
			m_StartPosition = start_;
			m_GoalPosition = goalPosition;
			m_SecondPower = Random.Range(3f,4.5f);
			m_CurrentSpeed = Random.Range(0f,0.3f);
			m_LastDistace = Vector2.Distance (m_GoalPosition,m_StartPosition);			
		}
		public void LocalMove(Vector3 startPosition,Vector3 goalPosition, float initScale = 1)
		{
			m_localMove = true;
			transform.localScale = Vector3.one * initScale;
			m_VectorPower = MathHelper.VectorFromAngle(Random.Range(0f,360f));
			Vector3 start_ = startPosition + (m_VectorPower * Random.value * 50);
			transform.localPosition = start_;
			m_StartPosition = start_;
			m_GoalPosition = goalPosition;
			m_SecondPower = Random.Range(3f,4.5f);
			m_CurrentSpeed = Random.Range(0f,0.3f);
			m_LastDistace = Vector2.Distance (m_GoalPosition,m_StartPosition);
		}
		void Update () 
		{
			// Motion is counted per frame, not per second. Speed gains 0.19 each frame, scaled by
			// the device pixel ratio only in world space. The 3 to 4.5 push loses 0.15 each frame,
			// so it reaches zero within 20 to 30 frames.
			m_CurrentSpeed += (0.19f * (float)(m_localMove? 1 :ScreenSizeHelper.GetDevicePixelRatio()));
			m_SecondPower -=0.15f;
			if(m_SecondPower <= 0)
			{
				m_SecondPower = 0;
			}
			
			if (m_localMove) {
				m_Direction = MathHelper.VectorDirectionFromPosition(transform.localPosition,m_GoalPosition);
				transform.localPosition += (m_VectorPower * m_SecondPower) + (m_Direction * m_CurrentSpeed);
				
			} else {
				m_Direction = MathHelper.VectorDirectionFromPosition(transform.position,m_GoalPosition);
				transform.position += (m_VectorPower * m_SecondPower) + (m_Direction * m_CurrentSpeed);
			}
			
			float disctance = Vector2.Distance(m_GoalPosition,m_localMove? transform.localPosition: transform.position);
			if(disctance < 100)
			{
				// The scale follows distance / 100 but never drops below 0.7. At 85 units it is
				// 0.85; at 40 units it stays at 0.7.
				float scale = disctance / 100;
				if(scale <= 0.7f)
				{
					scale =0.7f;
				}
				transform.localScale = new Vector3(scale,scale,scale);
			}
			if(disctance < 100)
			{
				SIGNAL_BEFORE_FINISH.Dispatch();
				// Clearing the listeners right after dispatch means each subscriber hears this
				// once, even though the check repeats every frame while the item is within 100
				// units.
				SIGNAL_BEFORE_FINISH.RemoveAllListeners();
			}
			// Completion needs the distance to have grown since the last frame, which means the
			// item overshot the goal, and the burst to be spent. Otherwise the early outward push
			// would count as moving away.
			if(m_LastDistace < disctance && m_SecondPower <= 0)
			{
				SIGNAL_COMPLETED.Dispatch();
				SIGNAL_COMPLETED.RemoveAllListeners();
				GetComponent<PoolableGameObject>()._destroy();
			}
			m_LastDistace = disctance;
		}
	}
}
