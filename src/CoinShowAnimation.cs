/*
 * Reveals an array of sprites one at a time. After Show, the next sprite is enabled every speed +
 * 1 frames with an alpha of 2.5. Each revealed sprite's alpha then moves halfway toward 1 every
 * frame. Hide stops the sequence and hides all sprites.
 */
using UnityEngine;

public class CoinShowAnimation : MonoBehaviour {
    public SpriteRenderer[] sprites;
    public int speed = 5;

    private SpriteRenderer[] spritesToAnimate;
    private int m_currentSpeed;
    private int m_currentIndex;
    private bool m_show;

    void Start() {
    }

    void OnEnable() {
    }

    public void Show() {
        m_show = true;
        m_currentSpeed = 0;
        m_currentIndex = 0;
        Reset();
    }

    public void Hide() {
        m_show = false;
        Reset();
    }

    void Reset() {
        // A fresh tracking array is allocated, so previously revealed sprites stop fading.
        spritesToAnimate = new SpriteRenderer[sprites.Length];
        for (int i = 0; i < sprites.Length; i++) {
            SpriteRenderer sprite = sprites[i];
            sprite.enabled = false;
            spritesToAnimate[i] = null;
        }
    }

    void Update() {
        if (!m_show) {
            return;
        }

        // Once every sprite is revealed, the counter keeps counting but nothing more is enabled.
        if (m_currentIndex < sprites.Length && m_currentSpeed == speed) {
            sprites[m_currentIndex].enabled = true;
            foreach (Material material in sprites[m_currentIndex].materials) {
                // Starting above 1 makes the alpha settle from above through 2.5, 1.75, 1.375 and
                // so on.
                material.color = new Color(1, 1, 1, 2.5f);
            }

            spritesToAnimate[m_currentIndex] = sprites[m_currentIndex];
            m_currentIndex++;
            m_currentSpeed = 0;
        } else {
            m_currentSpeed++;
        }

        for (int i = 0; i < spritesToAnimate.Length; i++) {
            SpriteRenderer sprite = spritesToAnimate[i];
            if (sprite != null) {
                foreach (Material material in sprite.materials) {
                    float alpha = material.color.a;
                    alpha += (1 - alpha) / 2f;
                    material.color = new Color(1, 1, 1, alpha);
                }
            }
        }
    }
}
