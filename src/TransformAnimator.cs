/*
 * Loops a RectTransform through scale, position and rotation animations on each Update2 tick from
 * the UpdateInEditor base, and each animation can be turned on separately. Each channel keeps a
 * phase counter that grows by elapsed time divided by its period. GetOverrideT reshapes the
 * fractional part of that counter, and the result picks a point between the channel's two limits.
 * The move channel either lerps between two fixed points or moves back and forth from
 * _StartingPosition, which the inspector buttons reset or save.
 */
using System;
using Nordedor.Framework.Utils;
using Assets.Main.EditorAtributes;
using Nordedor.Framework.Utils.Extensions;
using Nordedor.Framework.Utils.Helpers;
using Nordedor.Framework.UnityComponents.Utils;
using UnityEngine;
using UnityEngine.UI;

public partial class TransformAnimator : UpdateInEditor , IInspectable
{
    public enum ANIMATION_TYPE
    {
        SIN,
        HALF_SIN,
        QUATER_SIN,
        DIGITAL
    };

    public RectTransform target;
    public ANIMATION_TYPE _AnimationType;

    public bool _CustomAnimation;
    [ConditionalHide("_CustomAnimation", true)]
    public AnimationCurve _CustomCurve;

    /// <summary>
    /// Phase counters for scale, move and rotation, measured in periods; only their fractional part
    /// is used.
    /// </summary>
    private float m_interator1;
    private float m_interator2;
    private float m_interator3;

    [Header("Rotation")]
    public bool animateRotation;
    public bool _LimitRotation;
    [ConditionalHide("_LimitRotation", true)]
    public float _AngleZShift;
    [ConditionalHide("_LimitRotation", true)]
    public Vector2 _AngleZLimitation;
    public Vector3 roationAxis;
    [Range(-36, 36)]
    public float _rotationSpeed;
    [Header("Scaling")]
    public bool animateScale;
    public bool scaleX;
    public bool scaleY;
    [Range(.01f, 5f)]
    [Space(2)]
    public float _scaleSpeed;
    public Vector2 scaleSize;
    [Header("Move")]
    public bool animateMove;
    public bool moveX;
    public bool moveY;
    [Space(2)]
    [Range(.01f, 2f)]
    public float _moveSpeed;
    public Vector2 moveSize;
    public Vector2 _StartingPosition;

    private bool m_positiveMove;

    [Header("Komponenta sa bude hybat iba z bodu A do bodu B")]    
    public bool _SetCustomPositions;
    [ConditionalHide("_SetCustomPositions", true)]
    public Vector3 _StartPosition;
    [ConditionalHide("_SetCustomPositions", true)]
    public Vector3 _EndPosition;
    
    

    /// <summary>
    /// These values are defaults for a newly added component; Unity then overwrites serialized
    /// fields with the saved values.
    /// </summary>
    public TransformAnimator()
    {
        _AngleZLimitation = new Vector2(-90, 90);
        roationAxis = new Vector3(0f, 0f, 1f);
        scaleX = true;
        scaleY = true;
        _scaleSpeed = 0.5f;
        scaleSize = new Vector2(1f, 1.25f);
        moveX = true;
        moveY = true;
        _moveSpeed = 0.5f;
        moveSize = new Vector2(0f, 0f);
        _StartingPosition = Vector2.zero;

        m_positiveMove = true;


        _StartPosition = new Vector3(0, 0, 0);
        _EndPosition = new Vector3(100, 100, 0);
    }

    [ShowAsButton("nastavit scale na 1 rotation na 0 a ulozi novy vychodziu poziciu")]
    public void ResetToDefault()
    {
        target.transform.localPosition = new Vector3(0, 0, 0);
        target.transform.localRotation = Quaternion.identity;
        target.transform.localScale = new Vector3(1, 1, 1);
        _StartingPosition = Vector2.zero;
    }

    [ShowAsButton("Ulozi novu vychodziu poziciu")]
    public void SaveDefaultPosition()
    {
        SetStartingposition(target.localPosition);    
    }

    void SetStartingposition(Vector2 position)
    {
        _StartingPosition = position;
    }


    void           Awake()
    {
        // Update2 uses target on every tick, so it must be set by here.
        if (target == null)
            target = GetComponent<RectTransform>();
    }

    protected override void                                                 Update2()
    {

        if (animateScale)
        {
            // Example: with _scaleSpeed 0.5, a 0.1 s frame adds 0.2, so a cycle lasts 0.5 s. At
            // phase 0.25, SIN gives 1, so the default scaleSize gives 1.25.
            m_interator1 += GetDeltaTime() / _scaleSpeed;
            float t = GetOverrideT(m_interator1 % 1f);
            float scaledSize = Mathf.Lerp(scaleSize.x, scaleSize.y, t);
             
            if (scaleX && scaleY)
            {
                // Assigning a Vector2 sets z to 0 here and in the move branch.
                target.localScale = new Vector2(scaledSize, scaledSize);
            }
            else if (scaleX)
            {
                target.localScale = new Vector2(scaledSize, target.localScale.y);
            }
            else if (scaleY)
            {
                target.localScale = new Vector2(target.localScale.x, scaledSize);
            }
        }
        if (animateMove)
        {
            m_interator2 += GetDeltaTime() / _moveSpeed;
            float t2 = GetOverrideT(m_interator2 % 1f);

            if (_SetCustomPositions)
            {
                target.localPosition = Vector3.Lerp(_StartPosition, _EndPosition, t2);
            }
            else
            {
                float movedX = !m_positiveMove ? Mathf.Lerp(_StartingPosition.x + moveSize.x, _StartingPosition.x, t2) : Mathf.Lerp(_StartingPosition.x, _StartingPosition.x + moveSize.x, t2);
                float movedY = !m_positiveMove ? Mathf.Lerp(_StartingPosition.y + moveSize.y, _StartingPosition.y, t2) : Mathf.Lerp(_StartingPosition.y, _StartingPosition.y + moveSize.y, t2);

                if (moveX && moveY)
                {
                    target.localPosition = new Vector2(movedX, movedY);
                }
                else if (moveX)
                {
                    target.localPosition = new Vector2(movedX, target.localPosition.y);
                }
                else if (moveY)
                {
                    target.localPosition = new Vector2(target.localPosition.x, movedY);
                }

                // The direction flag turns off when either axis reaches start plus moveSize and
                // back on when either falls to start. The second check runs last, so if both hold,
                // the flag ends true.
                if (target.localPosition.x - _StartingPosition.x >= moveSize.x || target.localPosition.y - _StartingPosition.y >= moveSize.y)
                    m_positiveMove = false;

                if (target.localPosition.x <= _StartingPosition.x || target.localPosition.y <= _StartingPosition.y)
                    m_positiveMove = true;
            }
        }

        if (animateRotation && _rotationSpeed != 0)
        {
            // Example: with _rotationSpeed 4, a 0.02 s frame turns 0.02*360/4 = 1.8 degrees around
            // roationAxis.
            float angleStep = GetDeltaTime() * 360 / _rotationSpeed;
            if (!_LimitRotation)
                target.Rotate(roationAxis.x * angleStep, roationAxis.y * angleStep, roationAxis.z * angleStep);
            else
            {
                // Limited mode ignores roationAxis and angleStep. It sets the world rotation to a
                // Z angle that swings between the two limits plus _AngleZShift, with X and Y at 0.
                m_interator3 += GetDeltaTime() / _rotationSpeed;
                float t3 = GetOverrideT(m_interator3 % 1f);
                float rotateBy = Mathf.Lerp(_AngleZLimitation.x + _AngleZShift, _AngleZLimitation.y + _AngleZShift, t3);
                target.rotation = Quaternion.Euler(0, 0, rotateBy);
            }
        }

        

    }

    private float                                                           GetOverrideT(float t)
    {
        // A custom curve overrides _AnimationType. Mathf.Lerp(0, 1, x) only clamps x into [0, 1].
        // Over the phase t: HALF_SIN rises from 0 to 1 at t 0.5 and falls back; QUATER_SIN falls
        // from 1 toward 0 and jumps back to 1 when t wraps; SIN starts at 0.5, peaks at t 0.25 and
        // bottoms at t 0.75.
        if (_CustomAnimation)
            return _CustomCurve.Evaluate(t);

        else if (_AnimationType == ANIMATION_TYPE.HALF_SIN)
            return Mathf.Lerp(0, 1f, Mathf.Sin(t * 3.1415f));
        else if (_AnimationType == ANIMATION_TYPE.QUATER_SIN)
            return Mathf.Lerp(0, 1f, Mathf.Cos(t * 1.57079f));
        else if (_AnimationType == ANIMATION_TYPE.SIN)
            return Mathf.Lerp(0, 1f, (Mathf.Sin(t * 6.283f) + 1f) / 2);
        else if (_AnimationType == ANIMATION_TYPE.DIGITAL)
        {
            // DIGITAL jumps between the two limits at the middle of the cycle; a t of exactly 0.5
            // gives 0.
            if (t > 0.5f)
                return 1;
            else
                return 0;
        }
        else return t;
    }
}
