/*
 * Animates a Text that shows an integer, moving it one unit per step from its current value to a
 * target. The steps are spread over _AnimationTime after _Delay. AddCount and SetNewCount parse
 * the current text and set up the run, and Update advances it at most one unit per frame, passing
 * the units left to the change callback. If the text does not parse, AddCount does nothing, and
 * neither does an animated SetNewCount.
 */
using System;
using Assets.External_Assets.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.Common.src.UI
{
	[RequireComponent(typeof (Text))]
	public class CountingTextAnimation : MonoBehaviour
	{
		public float _AnimationTime;
		public float _Delay;
		public bool _Lerp = false;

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
			get
			{
				return _Text.text;
			}
			set
			{
				_Text.text = value;
			}
		}

		public int _Count
		{
			get 
			{
				int result;
				// Reads m_Text directly, which is assigned only in Awake or through _Text.
				if (int.TryParse(m_Text.text, out result))
				{
					return result;
				}
				return 0;
			}
		}

		public bool _Increase
		{
			get { return m_increase; }
		}

		private void Awake()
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
			int result;
			if (int.TryParse(_Text.text, out result))
			{
				if (animate)
				{
					m_previusCount = result;
					m_newCount = m_previusCount + count;
					m_increase = count > 0;
					m_difference = Mathf.Abs(count);
					m_interval = AnimationTime() / m_difference;
					m_animationTime = 0;
					m_animate = true;
				}
				else
				{
					_Text.text = (result + count).ToString();
				}
			}
		}

		public void SetNewCount(int count, bool animate = false)
		{
			if (animate)
			{
				int result;
				if (int.TryParse(_Text.text, out result))
				{
					if (result != count)
					{
						m_previusCount = result;
						m_newCount = count;
						m_increase = m_previusCount < m_newCount;
						m_difference = m_increase ? m_newCount - m_previusCount : m_previusCount - m_newCount;
						m_interval = AnimationTime() / m_difference;
						m_animationTime = 0;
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
			return m_increase ? m_newCount - m_previusCount : m_previusCount - m_newCount;
		}

		private float AnimationTime()
		{
			return _AnimationTime;
		}

		public void Stop()
		{
			m_animate = false;
		}

		private void Update()
		{
			if (m_animate)
			{
				if (Difference() != 0)
				{
					// The next step is due once elapsed time reaches the delay plus the time not
					// yet owed to the remaining steps. Example: 10 to 14 over 2 s with no delay
					// gives an interval of 0.5, so the thresholds are 0, 0.5, 1.0 and 1.5 with 4,
					// 3, 2 and 1 steps left. With _Lerp, elapsed time eases toward _AnimationTime
					// instead of growing linearly.
					if (m_animationTime >= _Delay + (AnimationTime() - (m_interval * Difference())))
					{
						m_previusCount = m_increase ? m_previusCount + 1 : m_previusCount - 1;
						Log.Debug(m_animationTime + " count " + m_previusCount);
						_Text.text = m_previusCount.ToString();
						m_animationTime = _Lerp ? Mathf.Lerp(m_animationTime, AnimationTime(), Time.deltaTime) : m_animationTime + Time.deltaTime;
						if (m_changeCallback != null)
						{
							m_changeCallback(Difference());
						}
					}
					else
					{
						m_animationTime = _Lerp ? Mathf.Lerp(m_animationTime, AnimationTime(), Time.deltaTime) : m_animationTime + Time.deltaTime;
					}
				}
				else
				{
					// Reaching the target ends the run and clears the elapsed time for the next
					// run.
					m_animate = false;
					m_animationTime = 0;
				}
			}
		}
	}
}
