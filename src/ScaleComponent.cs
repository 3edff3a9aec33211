/*
 * Animates a RectTransform in three independent ways each editor or play update: pulsing its scale
 * between scaleSize.x and scaleSize.y, moving it back and forth by up to moveSize from a recorded
 * start position, and spinning it about roationAxis. Scale and move both use a sine of the
 * accumulator m_interator. Rotation turns by an angle based on delta time.
 */
using System;
using UnityEngine;
using Nordedor.Framework.Utils.Helpers;

public partial class ScaleComponent : UpdateInEditor 
{
    /// <summary>
    /// Scale and move both add to this one accumulator. With both enabled, the sine phase advances
    /// at the sum of their rates.
    /// </summary>
    private float m_interator;

    [Header("Rotation")]
    public bool animateRotation = false;
    [Range(-36, 36)]
    public float _rotationSpeed;
    public Vector3 roationAxis;

    [Header("Scaling")]
    public bool animateScale;
    public bool scaleX = true;
    public bool scaleY = true;
    [Range(0.01f,2), Space(2)]
    public float _scaleSpeed = 0.5f;
    public Vector2 scaleSize;

    [Header("Move")]
    public bool animateMove;
    public bool moveX = true;
    public bool moveY = true;
    [Range(0.01f, 2), Space(2)]
    public float _moveSpeed = 0.5f;
    public Vector2 moveSize;

    public RectTransform target;
    private bool m_positiveMove;
    private Vector2 m_startingPosition;

    public ScaleComponent()
    {
        roationAxis = new Vector3(0, 0, 1);

        scaleX = true;
        scaleY = true;
        _scaleSpeed = 0.5f;
        scaleSize = new Vector2(1.0f, 1.25f);

        moveX = true;
        moveY = true;
        _moveSpeed = 0.5f;
        moveSize = new Vector2(0.0f, 0.0f);

        m_startingPosition = Vector2.zero;

        m_positiveMove = true;
    }

    private void SetStartingposition(Vector2 position)
    { 
        // A recorded start of exactly (0,0) is treated as not set yet, so it can still be
        // replaced. Any other value stays fixed once stored.
        if (m_startingPosition == Vector2.zero)
        {
            m_startingPosition = position;
        }
    }
    void OnValidate()
    {
        if (target != null)
        {
            SetStartingposition(target.localPosition);
        }
    }

    void Awake()
    {
        if (target == null)
        {
            target = GetComponent<RectTransform>();
        }

        SetStartingposition(target.localPosition);
    }

    protected override void Update2()
    {
        if (animateScale)
        {
            // Dividing by _scaleSpeed makes it a duration: 0.5 advances the accumulator 2 per
            // second.
            m_interator += GetDeltaTime()/_scaleSpeed;

            // Taking the sine of the accumulator modulo 3.14 rises from 0 to 1 and back to 0 over
            // each half-cycle. With _scaleSpeed 0.5 and scaleSize (1, 1.25), the scale swells to
            // 1.25 and returns to 1 roughly every 1.57 seconds.
            var t = Mathf.Sin(m_interator%3.14f);

            var d = Mathf.Lerp(scaleSize.x, scaleSize.y, t);

            if (scaleX && scaleY)
            {
                // Only X and Y are written. The Vector2 converts to a Vector3 with z set to 0.
                target.localScale = new Vector2(d, d);
            }
            else if (scaleX)
            {
                target.localScale = new Vector2(d, target.localScale.y);
            }
            else if (scaleY)
            {
                target.localScale = new Vector2(target.localScale.x, d);
            }
        }

        if (animateMove)
        {
            m_interator += GetDeltaTime()/_moveSpeed;

            var t = Mathf.Sin(m_interator % 3.14f);

            // The lerp endpoints swap with m_positiveMove, so one half-cycle goes from the start
            // position toward start plus moveSize and the next half-cycle goes back.
            var x = !m_positiveMove ? Mathf.Lerp(m_startingPosition.x + moveSize.x, m_startingPosition.x, t) :
                Mathf.Lerp(m_startingPosition.x, m_startingPosition.x + moveSize.x, t);


            var y = !m_positiveMove ? 
                Mathf.Lerp(m_startingPosition.y + moveSize.y, m_startingPosition.y, t) :
                Mathf.Lerp(m_startingPosition.y, m_startingPosition.y + moveSize.y, t);

            if (moveX && moveY)
            {
                target.localPosition = new Vector2(x, y);
            }
            else if (moveX)
            {
                target.localPosition = new Vector2(x, target.localPosition.y);
            }
            else if (moveY)
            {
                target.localPosition = new Vector2(target.localPosition.x, y);
            }

            // The direction flips to returning once the offset reaches its moveSize on either axis,
            // and back to outward once either axis is at or below its start.
            if (target.localPosition.x - m_startingPosition.x >= moveSize.x ||
                target.localPosition.y - m_startingPosition.y >= moveSize.y)
            {
                m_positiveMove = false;
            }
            if (target.localPosition.x <= m_startingPosition.x ||
                target.localPosition.y <= m_startingPosition.y)
            {
                m_positiveMove = true;
            }
        }

        if (animateRotation && _rotationSpeed != 0)
        {
            // _rotationSpeed is the number of seconds per full turn. For example, with 2 and a
            // delta of 0.5, the step is 90 degrees. A negative value turns the other way.
            var rot = GetDeltaTime()*360/_rotationSpeed;
            target.Rotate(roationAxis.x * rot, roationAxis.y * rot, roationAxis.z * rot);
        }
    }
}
