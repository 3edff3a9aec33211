/*
 * Reveals a row of star sprites one by one and pulses each. After _StartDelay seconds, Update
 * enables the next sprite every speed + 1 frames and eases each revealed sprite's alpha toward 1.
 * It also runs a per-sprite DelayTime that waits, then scales and brightens the sprite along half
 * a sine wave over 20 frames before waiting 100 frames again. Show and Hide both rebuild this
 * state through Reset, and Hide also stops Update. Apart from _StartDelay, everything is counted
 * in frames, not seconds.
 */
using UnityEngine;

public class StarAnimation : MonoBehaviour
{
	public float _DefaultScale = 1f;
	public float _OffsetScale = 0.25f;
    public SpriteRenderer[] sprites;
	public int speed = 5;

	private SpriteRenderer[] spritesToAnimate;
	private DelayTime[] delayTimes;
	private int m_currentSpeed = 0;
	private int m_currentIndex = 0;
	private bool m_show;

    public float _StartDelay;
    private float m_CurrentDelay;

	private void Start()
	{
		Show();
	}

	private void OnEnable()
	{
		Show();
	}

	public void Show()
	{
        m_CurrentDelay = _StartDelay;
		m_show = true;
		m_currentSpeed = 0;
		m_currentIndex = 0;
		Reset();
	}

	public void Hide()
	{
		m_show = false;
		Reset();
	}

	private void Reset()
	{
		spritesToAnimate = new SpriteRenderer[sprites.Length];
		delayTimes = new DelayTime[sprites.Length];
		for (int i = 0; i < sprites.Length; i++)
		{
			SpriteRenderer sprite = sprites [i];
			sprite.enabled = false;
			spritesToAnimate [i] = null;

			delayTimes[i] = new DelayTime();
			delayTimes [i].spriteRenderer = sprite;
			delayTimes[i].time = 20;
			delayTimes[i].currentTime = 0;
			// Sprite i waits 30 + 10·i frames (30, 40, 50...) before its first pulse and 100
			// frames between pulses; the pulse runs even while the sprite is still hidden.
			delayTimes [i].currentDelay = 30 + (i * 10);
			delayTimes[i].delay = 100;
		}
	}

	private void Update()
	{
        m_CurrentDelay -= Time.deltaTime;

        if (!m_show || m_CurrentDelay >= 0)
		{
			return;
		}

        if (m_currentIndex < sprites.Length && m_currentSpeed == speed)
		{
			sprites[m_currentIndex].enabled = true;
			foreach (Material m in sprites [m_currentIndex].materials) {
				// Alpha starts at 2.5, and the loop below halves its distance to 1 every frame:
				// 1.75 in this same frame, then 1.375, then 1.1875.
				m.color = new Color(1f, 1f, 1f, 2.5f);
			}

			spritesToAnimate [m_currentIndex] = sprites [m_currentIndex];
			m_currentIndex++;

			m_currentSpeed = 0;
		}
		else
		{
			m_currentSpeed++;
		}

		SpriteRenderer spriteRenderer;
		for (int i = 0; i < spritesToAnimate.Length; i++)
		{
			spriteRenderer = spritesToAnimate [i];
			if (spriteRenderer != null)
			{
				// The colours come from sprites[i], the same renderer that is stored in
				// spritesToAnimate[i].
				foreach (Material m in sprites [i].materials) {
					float alpha = m.color.a;
					alpha += (1 - alpha) / 2;
					m.color = new Color(1f, 1f, 1f, alpha);
				}


			}


		}

		for (int i = 0; i < delayTimes.Length; i++)
		{
			DelayTime delayTime = delayTimes [i];
			if (delayTime != null)
			{
				if (delayTime.currentDelay > 0)
				{
					delayTime.currentDelay--;
				}
				else
				{
					// t goes 0, 0.05 ... 1 as currentTime runs from 0 to 20. At 20 the wait is
					// rescheduled, and because currentTime is incremented afterwards, the next
					// pulse starts from 1.
					float t = (float)delayTime.currentTime / (float)delayTime.time;
					if (delayTime.currentTime == delayTime.time)
					{
                        delayTime.currentTime = 0;
						delayTime.currentDelay = delayTime.delay;
					}

					float sin = Mathf.Sin (t * 3.14f);
					// sin peaks near 1 at t 0.5, so with the defaults the scale goes from 1 to
					// 1.25 and back, with z set to 0 by the two-argument Vector3. Alpha 1 + sin
					// runs from 1 to about 2 and, being written last, overrides the easing above
					// while a pulse runs.
					delayTime.spriteRenderer.transform.localScale = new Vector3 (_DefaultScale + sin * _OffsetScale, _DefaultScale + sin * _OffsetScale);
					foreach (Material m in delayTime.spriteRenderer.materials) {
						m.color = new Color(1f, 1f, 1f, 1 + sin);
					}

					delayTime.currentTime++;
				}
			}
		}
	}
}

/// <summary>
/// Per-sprite pulse schedule in frames: wait currentDelay, then step currentTime up to time, then
/// wait delay again.
/// </summary>
class DelayTime
{
	public int delay;
	public int currentDelay;
	public int time;
	public int currentTime;
	public SpriteRenderer spriteRenderer;
}
