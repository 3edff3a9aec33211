/*
 * Flipbook animation for a UI Image. Update2 advances a fractional frame counter by the base
 * class's delta time times _Fps and shows m_Sprites[index] through a RendererWrapper, reapplying
 * the material of an attached DynamicMaterial on each frame change. GotoAndPlay, GotoAndStop and
 * GotoLast set the counter and the flags that Update2 reads; each calls Init first, so they also
 * work before Start. Non-looping playback stops on the last frame and can hide the sprite or
 * deactivate the object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Assets.External_Assets.DORDELIX;
using Nordedor.Framework.Utils.Helpers;

[AddComponentMenu("SpriteSheet")]
[ExecuteInEditMode]
public class SpriteSheet : UpdateInEditor
{
    public int _Fps = 30;
    public bool _Loop = true;
    private RendererWrapper m_spriteRenderer;
    public Sprite[] m_Sprites;
    public bool _EndFrameDisable = false;
    public bool _EndFrameSetActiveFalse = false;
    public int  _StartFrame = 0;
    public bool _ReplayOnEnable = false;

    private DynamicMaterial m_DynamicMaterial;

    private void Start() {
        Init();
    }

    private void Init()
    {
        // Built only once; it needs an Image on the same object, whose object is wrapped.
        if (m_spriteRenderer == null)
        {
            m_spriteRenderer = new RendererWrapper();
            Image image = gameObject.GetComponent<Image>();
            m_spriteRenderer.SetGameObject(gameObject.GetComponent<Image>().gameObject);

            m_DynamicMaterial = GetComponent<DynamicMaterial>();
        }


    }

    /// <summary>
    /// A finished non-looping sheet keeps its state on re-enable unless _ReplayOnEnable restarts it
    /// from _StartFrame.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        if (!m_Completed)
        {
            SetFrame();
        }
        if (_ReplayOnEnable)
        {
            m_spriteRenderer.SetSprite(m_Sprites[_StartFrame]);
            GotoAndPlay(_StartFrame);
        }
    }

    private void SetFrame()
    {
        if (_IsPlaying)
        {
            // A negative _StartFrame means a random frame from 0 to Length - 1.
            if (_StartFrame < 0)
                GotoAndPlayRandom();
            else
                GotoAndPlay(_StartFrame);
        }
        else
        {
            if (_StartFrame < 0)
                GotoAndStopRandom();
            else
                GotoAndStop(_StartFrame);
        }
    }

    public void GotoAndPlay(int frame)
    {
        Init();
        m_Completed = false;
        _IsPlaying = true;
        m_Filled = false;
        // The counter holds frames, not seconds. m_lastIndex is left as it is, so if frame equals
        // the index last shown, Update2 does not assign the sprite again.
        m_CurrentTime = frame;
    }

    public void GotoLast()
    {
        Init();
        m_Completed = true;
        _IsPlaying = false;
        m_Filled = true;
        // Setting m_Filled makes Update2 restart from frame 0 if the shown sprite later differs
        // from the last one.
        m_CurrentTime = m_Sprites.Length - 1;
        m_spriteRenderer.SetSprite(m_Sprites[m_Sprites.Length - 1]);
    }

    public void GotoAndPlayRandom()
    {
        GotoAndPlay(UnityEngine.Random.Range(0, m_Sprites.Length));
    }

    public void GotoAndStop(int frame)
    {
        Init();
        m_Completed = false;
        _IsPlaying = false;
        m_CurrentTime = frame;
        if (m_spriteRenderer != null)
        {
            m_spriteRenderer.SetSprite(m_Sprites[(int)m_CurrentTime]);
        }
    }

    public void GotoAndStopRandom()
    {
        GotoAndStop(UnityEngine.Random.Range(0, m_Sprites.Length));
    }

    private float m_CurrentTime;
    private bool m_Completed = false;
    public bool _IsPlaying = false;  
    private bool m_Filled;                      


    /// <summary>
    /// m_Filled is set only by GotoLast or by a non-looping finish without _EndFrameDisable; if the
    /// shown sprite is then changed by something else, playback restarts from frame 0.
    /// </summary>
    protected override void Update2()
    {
        if (m_Filled && m_spriteRenderer.GetSprite() != m_Sprites[m_Sprites.Length - 1])
        {
            GotoAndPlay(0);
        }
        if(m_Completed || m_spriteRenderer == null || m_Sprites == null || m_Sprites.Length == 0) {
			return ;
		}

        // A stopped sheet rewrites the current frame on every tick.
        if (!_IsPlaying)
        {
            m_spriteRenderer.SetSprite(m_Sprites[(int)m_CurrentTime]);
            return;
        }

        // At _Fps 30 and a 0.02 s delta the counter grows by 0.6, so the index changes about every
        // other call.
        m_CurrentTime += GetDeltaTime() * _Fps;
        int index = (int) m_CurrentTime;

        if (_Loop)
        {
            // Wrapping sets the counter to exactly 0 and drops any fractional overshoot: with 10
            // sprites, a counter of 10.4 becomes 0 rather than 0.4.
            if (index > m_Sprites.Length - 1)
            {
                m_CurrentTime = 0;
                index = 0;
            }
        }
        else
        {
            // Clamps to the last frame and latches m_Completed, after which Update2 returns early
            // until a Goto call clears it.
            if (index >= m_Sprites.Length)
            {
                index = m_Sprites.Length - 1;
                m_Completed = true;
                m_Filled = !_EndFrameDisable;

                if (_EndFrameSetActiveFalse)
                {
                    gameObject.SetActive(false);
                }

                if (_EndFrameDisable)
                {
                    m_spriteRenderer.SetSprite(null);
                    return;
                }
            }
        }

        // m_lastIndex starts at -1, so the first playing tick always assigns a sprite.
        if (m_lastIndex != index)
        {
            m_spriteRenderer.SetSprite(m_Sprites[index]);
            if (m_DynamicMaterial != null && m_DynamicMaterial.isActiveAndEnabled)
            {
                m_spriteRenderer.SetMaterial(m_DynamicMaterial.GetMaterial());
            }

            m_lastIndex = index;
        }
    }

    private int m_lastIndex = -1;
}
