/*
 * Changes an integer shown in a Text either at once or one unit at a time over _AnimationTime
 * after _Delay. AddCount and SetNewCount parse the current text and store the start value, the
 * target and the step interval. Update then steps toward the target, passing the remaining
 * difference to the change callback after each step. AddCount ignores text that does not parse;
 * SetNewCount ignores it only when animating.
 */
using System;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.NordeDor.Unity.Framework.UI
{
	[RequireComponent(typeof (Text))]
	public class CountingTextAnimation : MonoBehaviour
	{
		public float _AnimationTime;
		public float _Delay;
		public bool _Lerp;
		private Text m_Text;
		private int m_newCount;
		private int m_previusCount;
		private int m_difference;
		private bool m_animate;
		private float m_interval;
		private float m_animationTime;
		private bool m_increase;
		private Action<int> m_changeCallback;

		public Text _Text
		{
			get
			{
				m_Text = m_Text ?? GetComponent<Text>();
				return m_Text;
			}
			set { m_Text = value; }
		}

		public string text
		{
			get { return _Text.text; }
			set { _Text.text = value; }
		}

		public int _Count
		{
			get
			{
				int count;
				// Reads m_Text directly, so it relies on Awake or the _Text property having set
				// it.
				if (int.TryParse(m_Text.text, out count))
				{
					return count;
				}

				return 0;
			}
		}

		public bool _Increase
		{
			get { return m_increase; }
		}

		void Awake()
		{
			m_Text = GetComponent<Text>();
		}

		public CountingTextAnimation WithAnimationTime(float animationTime)
		{
			_AnimationTime = animationTime;
			return this;
		}

		public CountingTextAnimation WithDealay(float delay)
		{
			_Delay = delay; 
			return this;
		}

		public CountingTextAnimation AddChangeCallback(Action<int> action)
		{
			m_changeCallback = action;
			return this;
		}

		public void AddCount(int count, bool animate = false)
		{
			int countInt;
			if (int.TryParse(_Text.text, out countInt))
			{
				if (animate)
				{
					m_previusCount = countInt;
					m_newCount = m_previusCount + count;
					m_increase = count > 0;
					m_difference = Mathf.Abs(count);
					// Adding -20 over 2 s gives a difference of 20 and one step every 0.1 s.
					m_interval = AnimationTime()/m_difference;
					m_animationTime = 0f;
					m_animate = true;
				}
				else
				{
					_Text.text = (countInt + count).ToString();
				}
			}
		}

		public void SetNewCount(int count, bool animate = false)
		{
			if (animate)
			{
				int countInt;
				if (int.TryParse(_Text.text, out countInt))
				{
					if (countInt != count)
					{
						m_previusCount = countInt;
						m_newCount = count;

						m_increase = m_previusCount < m_newCount;

						m_difference = !m_increase ? m_previusCount - m_newCount : m_newCount - m_previusCount;
						m_interval = AnimationTime()/m_difference;
						m_animationTime = 0f;
						m_animate = true;
					}
				}
			}
			else
			{
				_Text.text = count.ToString();
			}
		}

		public int Difference()
		{
			return !m_increase ? m_previusCount - m_newCount : m_newCount - m_previusCount;
		}

		private float AnimationTime()
		{
			return _AnimationTime;
		}

		public void Stop()
		{
			m_animate = false;
		}

		void Update()
		{
			if (m_animate)
			{
				if (Difference() != 0)
				{
					// A step is due once elapsed time reaches _Delay plus the share of time
					// already used. With 2 s, 20 units and 15 remaining, the threshold is _Delay +
					// 0.5 s.
					if (m_animationTime >= _Delay + (AnimationTime() - (m_interval*Difference())))
					{
						m_previusCount = !m_increase ? m_previusCount - 1 : m_previusCount + 1;
						Log.Debug(m_animationTime + " count " + m_previusCount);
						_Text.text = m_previusCount.ToString();
						// With _Lerp, time moves part of the way toward _AnimationTime each frame
						// and slows near the end, so later steps come further apart.
						m_animationTime = !_Lerp
							? m_animationTime + Time.deltaTime
							: Mathf.Lerp(m_animationTime, AnimationTime(), Time.deltaTime);
						if (m_changeCallback != null)
						{
							m_changeCallback(Difference());
						}
					}
					else
					{
						m_animationTime = !_Lerp
							? m_animationTime + Time.deltaTime
							: Mathf.Lerp(m_animationTime, AnimationTime(), Time.deltaTime);
					}
				}
				else
				{
					m_animate = false;
					m_animationTime = 0;
				}
			}
		}
	}
}
