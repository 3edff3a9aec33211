/*
 * Animates a popup panel in a loop of three states. On enable it slides from the position of
 * `from` to `to` while growing to maxScale, then waits waitingTime. After that it slides back
 * while shrinking and deactivates itself. SwitchState snaps the panel to the start pose of each
 * state, and Update advances the motion every frame. The close button skips straight to the slide
 * back.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public partial class HintsPopup : MonoBehaviour
{
    public static HintsPopup Instance;
    public Button CloseButton;

    [SerializeField]
    private RectTransform from, to;
    [SerializeField]
    private float speed, maxScale, waitingTime;

    private enum EAnimState
    {
        FadeIn,
        Waiting,
        FadeOut
    }

    private EAnimState animState;
    private RectTransform myTransform;
    private float waitingTimer;

    
    private void Awake()
    {
        Instance = this;

        myTransform = GetComponent<RectTransform>();

        CloseButton.onClick.AddListener(() =>
        {
            // Closing during the slide in snaps the panel to `to` at full size before it slides
            // back.
            SwitchState(EAnimState.FadeOut);
        });
    }

    private void OnEnable()
    {
        SwitchState(EAnimState.FadeIn);
    }

    private void Update()
    {
        // Full path length, used to turn the current distance into a scale fraction.
        var distanceNet = Vector2.Distance(from.anchoredPosition, to.anchoredPosition);

        if (animState == EAnimState.FadeIn)
        {
            var distCur = Vector2.Distance(myTransform.anchoredPosition, to.anchoredPosition);
            // Scale grows as the panel nears `to`. Example: a path of 100 with 50 left and
            // maxScale 1.2 gives 0.6.
            var scale = (1 - distCur / distanceNet) * maxScale;

            // SmoothDamp carries its velocity between frames in mySpeed, and `speed` is used as
            // the smoothing time.
            myTransform.anchoredPosition = Vector2.SmoothDamp(
                myTransform.anchoredPosition, to.anchoredPosition, ref mySpeed, speed, Mathf.Infinity, Time.deltaTime);
            myTransform.localScale = new Vector3(scale, scale, scale);

            // SmoothDamp only approaches its target, so a 2-unit margin is what ends the phase.
            if (distCur < 2)
            {
                SwitchState(EAnimState.Waiting);
            }
        }
        else if (animState == EAnimState.FadeOut)
        {
            var distCur = Vector2.Distance(myTransform.anchoredPosition, from.anchoredPosition);
            var scale = (distCur / distanceNet) * maxScale;

            myTransform.anchoredPosition = Vector2.SmoothDamp(
                myTransform.anchoredPosition, from.anchoredPosition, ref mySpeed, speed, Mathf.Infinity, Time.deltaTime);
            myTransform.localScale = new Vector3(scale, scale, scale);

            if (distCur < 2)
            {
                // Deactivating ends the cycle, and the next enable starts again at FadeIn through
                // OnEnable.
                gameObject.SetActive(false);
            }
        }
        else if (animState == EAnimState.Waiting)
        {
            waitingTimer -= Time.deltaTime;

            if (waitingTimer < 0)
            {
                SwitchState(EAnimState.FadeOut);
            }
        }
    }

    /// <summary>
    /// Sets the start pose for the new state: FadeIn begins at `from` with zero scale, while
    /// Waiting and FadeOut begin at `to` with maxScale. Entering Waiting also restarts the
    /// countdown.
    /// </summary>
    private void SwitchState(EAnimState state)
    {
        if (state == EAnimState.FadeIn)
        {
            myTransform.anchoredPosition = from.anchoredPosition;
            myTransform.localScale = Vector3.zero;
        }
        else if (state == EAnimState.FadeOut || state == EAnimState.Waiting)
        {
            myTransform.anchoredPosition = to.anchoredPosition;
            myTransform.localScale = new Vector3(maxScale, maxScale, maxScale);

            if (state == EAnimState.Waiting)
            {
                waitingTimer = waitingTime;
            }
        }

        myTransform.gameObject.SetActive(true);
        animState = state;
    }
}
