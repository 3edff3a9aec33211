/*
 * Runs the play screen for one spot-the-difference level: it shows the level's two images, reacts
 * to misses and hint requests, and plays the finish sequence. SetLevel loads a level, and the
 * SpotIt level's Level.OnSucceed event, subscribed only while the view is enabled, drives the
 * finish popup. A shared tap cooldown links miss clicks, input gating and the screen shake: each
 * miss raises it, Update drains it, and IsInputAvailable accepts taps only at zero. Hint
 * highlights are kept in one list, matched to difference pairs by anchored position, and pulsed
 * every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Game.SpotIt;
using Nordedor.Framework;
using Nordedor.Framework.Utils.CanvasScaler;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class LevelScreen : View, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// Serialized set of circle animation settings; RandomizeCircleSprites picks one at random per
    /// difference pair.
    /// </summary>
    [Serializable]
    public class CCircleConfigs
    {
        public Sprite[] m_Sprites;
        public int _Fps = 25;
        public float rotOffsetRange = 30f;
    }

    [SerializeField] private GameObject m_TopBarGo;
    [SerializeField] private Image m_LeftImage;
    [SerializeField] private Image m_RightImage;
    [SerializeField] private Button m_RevealButton;
    [SerializeField] private SoundButton m_SoundButton;
    [SerializeField] private GameObject m_MissClickPrefab;
    [SerializeField] Text m_HintsAmountText;
    [SerializeField] private GameObject m_HighlighterPrefab;

    [UnityEngine.HeaderAttribute("Animations")]
    [SerializeField] private float m_LevelFinishedOffset = 480;
    [SerializeField] private float m_LevelFinishedAnimTime = 1;
    [SerializeField] private float m_HintsHighlightMaxScale = 1.2f;
    [SerializeField] private float m_HintsHighlightAnimSpeed = 0.4f;
    [SerializeField] private LevelFinishedGUI m_FinishedPopup;

    public PlayerProgressStars m_LevelProgress;
    public List<CCircleConfigs> cCircles = new List<CCircleConfigs>();
    public GameObject m_HintsPopupGo;

    [UnityEngine.HeaderAttribute("Sounds")]
    [SerializeField]
    private AudioClip[] m_SuccessSounds;
    [SerializeField] private AudioClip m_WrongClikSound;

    /// <summary>
    /// Active hint highlight markers, two per hinted pair; HintAt adds them, HideHints removes them
    /// and UpdateHighlights pulses them.
    /// </summary>
    private List<RectTransform> M_HintsHighlights = new List<RectTransform>();
    /// <summary>
    /// Static hook invoked by OnReveal before it spends or requests a hint.
    /// </summary>
    public static Action OnRevealButtonClicked;
    /// <summary>
    /// Set in OnInitialze; the nested popup reads this screen's fields and handlers through it.
    /// </summary>
    public static LevelScreen Instance;

    private Level m_CurrnetLevel;
    /// <summary>
    /// Seconds left before taps are accepted again; grown by OnMissClick, drained by UpdateShaker,
    /// and input is accepted only at exactly zero.
    /// </summary>
    private float m_TapCooldown;
    /// <summary>
    /// True while ShakeImage runs, so a miss during a shake starts no second coroutine.
    /// </summary>
    private bool m_Shaking;
    /// <summary>
    /// Grow or shrink direction shared by all highlights, so they pulse in step.
    /// </summary>
    private bool m_Highlights_Fade;
    /// <summary>
    /// Set once the level reaches full stars; blocks further reveal requests.
    /// </summary>
    private bool m_Finished;
    /// <summary>
    /// Successes counted since the view was enabled; OnBack logs the funnel event only when it is
    /// above zero.
    /// </summary>
    private int m_SessionStars;
    /// <summary>
    /// Stars from the last success, read by the popup to show the total before and after the gain;
    /// set before OnFinishedLevel runs.
    /// </summary>
    private int m_LastStarsGained;

    [Serializable]
    public partial class LevelFinishedGUI
    {
        public Image[] m_Stars;
        public Text m_TotalProgress;
        public Button m_NextLevelButton;
        public Image m_LevelFinished;

        public void Init()
        {
            m_NextLevelButton.onClick.AddListener(Instance.OnBack);
        }

        public void OnEnabled()
        {
            m_LevelFinished.gameObject.SetActive(false);

            // Records the resting position here so OnDisabled can restore it after the slide-in
            // moves the panel.
            m_DefaultFinishPanelPos = m_LevelFinished.rectTransform.anchoredPosition;
        }

        public void OnDisabled()
        {
            m_LevelFinished.rectTransform.anchoredPosition = m_DefaultFinishPanelPos;
            foreach (var star in m_Stars)
            {
                // Resets each star's glow child and material animation so the next finish starts
                // from hidden stars.
                star.transform.GetChild(0).gameObject.SetActive(false);
                star.GetComponent<DynamicMaterialAnimator>().enabled = false;

                star.gameObject.SetActive(false);
            }
        }

        public void OnDeinitialize()
        {
            m_NextLevelButton.onClick.RemoveAllListeners();
        }

        public void OnFinishedLevel(bool gainedStars)
        {
            var targetPos = m_LevelFinished.rectTransform.anchoredPosition;
            var targetStars = SpotIt.GetTotalStars();
            var maxStars = SpotIt.GetLevelCount() * SpotIt.MAX_STARS_PER_LEVEL;
            // When stars were gained, the counter first shows the old total, for example 10 total
            // with 1 gained shows 9, and AnimateStars then counts it up.
            m_TotalProgress.text = String.Format("{0}/{1}", targetStars - (gainedStars ? Instance.m_LastStarsGained : 0), maxStars);
            targetPos.x = Instance.m_LevelFinishedOffset;

            m_LevelFinished.gameObject.SetActive(true);
            // The panel slides with a bounce to x = m_LevelFinishedOffset, and the stars animate
            // only after the slide completes.
            m_LevelFinished.rectTransform.DOAnchorPos(targetPos, Instance.m_LevelFinishedAnimTime).SetEase(Ease.OutBounce).OnComplete(() => { AnimateStars(gainedStars); });
        }

        /// <summary>
        /// Pops three stars in a chain, each tween starting in the previous one's completion
        /// callback, so m_Stars needs at least three entries. With gains, the counter steps through
        /// targetStars-2, targetStars-1 and targetStars, never below startStars. For a total of 10
        /// with 1 gained it shows 9, 9, 10; with 3 gained it shows 8, 9, 10.
        /// </summary>
        private void AnimateStars(bool gainedStars) {
            int targetStars = SpotIt.GetTotalStars();
            int maxStars = SpotIt.GetLevelCount() * SpotIt.MAX_STARS_PER_LEVEL;
            int startStars = targetStars - Instance.m_LastStarsGained;
            
            m_Stars[0].gameObject.SetActive(true);
            // Scales up to 1.5 and back, since a two-loop yoyo returns the star to its start
            // scale.
            m_Stars[0].transform.DOScale(1.5f, 0.3f).SetEase(Ease.OutQuad).SetLoops(2,LoopType.Yoyo)
                    .OnComplete(() => {
                        if (gainedStars)
                        {
                            m_TotalProgress.text = String.Format("{0}/{1}", Mathf.Max(targetStars-2, startStars), maxStars);
                        }

                        Instance.Frontend.PlayOneShot(Instance.m_SuccessSounds[UnityEngine.Random.Range(0, Instance.m_SuccessSounds.Length)]);
                        m_Stars[0].transform.GetChild(0).gameObject.SetActive(true);
                        m_Stars[0].GetComponent<DynamicMaterialAnimator>().enabled = true;

                        m_Stars[1].gameObject.SetActive(true);
                        m_Stars[1].transform.DOScale(1.5f, 0.3f).SetEase(Ease.OutQuad).SetLoops(2, LoopType.Yoyo)
                            .OnComplete(() => {
                                if (gainedStars)
                                {
                                    m_TotalProgress.text = String.Format("{0}/{1}", Mathf.Max(targetStars-1, startStars), maxStars);
                                }

                                Instance.Frontend.PlayOneShot(Instance.m_SuccessSounds[UnityEngine.Random.Range(0, Instance.m_SuccessSounds.Length)]);
                                m_Stars[1].transform.GetChild(0).gameObject.SetActive(true);
                                m_Stars[1].GetComponent<DynamicMaterialAnimator>().enabled = true;

                                m_Stars[2].gameObject.SetActive(true);
                                m_Stars[2].transform.DOScale(1.5f, 0.3f).SetEase(Ease.OutQuad).SetLoops(2, LoopType.Yoyo)
                                    .OnComplete(() => {
                                        if (gainedStars)
                                        {
                                            m_TotalProgress.text = String.Format("{0}/{1}", targetStars, maxStars);
                                        }

                                        Instance.Frontend.PlayOneShot(Instance.m_SuccessSounds[UnityEngine.Random.Range(0, Instance.m_SuccessSounds.Length)]);
                                        m_Stars[2].transform.GetChild(0).gameObject.SetActive(true);
                                        m_Stars[2].GetComponent<DynamicMaterialAnimator>().enabled = true;
                                    });
                            });
                    });
        }
    }

    protected override void OnInitialze()
    {
        // Instance must be set before the popup's Init, which binds Instance.OnBack.
        Instance = this;
        m_FinishedPopup.Init();
        m_RevealButton.onClick.AddListener(OnReveal);

        // Taps on either image that miss every difference arrive here as a button click and count
        // as misses.
        m_LeftImage.GetComponent<Button>().onClick.AddListener(() => { OnMissClick(m_LeftImage); });
        m_RightImage.GetComponent<Button>().onClick.AddListener(() => { OnMissClick(m_RightImage); });

        m_SoundButton.Initialize(Frontend);
    }

    protected override void OnEnabled()
    {
        m_FinishedPopup.OnEnabled();
        m_SoundButton.Refresh();

        m_Finished = false;
        m_SessionStars = 0;

        // Subscribed on enable and removed on disable, so the handler is attached once for each
        // enabled period.
        Level.OnSucceed += OnLevelSucceed;

        m_TopBarGo.SetActive(true);
    }

    protected override void Update()
    {
        base.Update();
        UpdateHighlights();
        UpdateShaker();
    }

    protected override void OnDisabled()
    {
        if (m_CurrnetLevel!=null) {
            // Ends the running level when the screen closes, if one was set.
            m_CurrnetLevel.FinishLevel();
        }
        m_FinishedPopup.OnDisabled();

        Level.OnSucceed -= OnLevelSucceed;

        m_TopBarGo.SetActive(false);
    }

    protected override void OnDeinitialze()
    {
        m_RevealButton.onClick.RemoveAllListeners();
        m_SoundButton.Deinitialize();

        m_FinishedPopup.OnDeinitialize();
    }

    public override void OnBack()
    {
        base.OnBack();

        Frontend.CloseView(GetType());
        if (m_SessionStars > 0)
        {
            // The event name and value both come from the level's current star count.
            AnalyticsManager.LogEvent("V3_Funnel_" + m_CurrnetLevel.Stars.ToString(),SpotIt.GetFunnel(m_CurrnetLevel.Stars).ToString(),String.Empty);
        }

        // Counts down one unit of session progress on every exit through back.
        SpotIt.AddSessionProgress(-1);
    }

    #region PointerHandlers

    void IPointerUpHandler.OnPointerUp(PointerEventData pointerEventData)
    {
        Frontend.PlayOneShot(m_WrongClikSound);
    }

    void IPointerDownHandler.OnPointerDown(PointerEventData pointerEventData)
    {
    }
    #endregion

    #region Hints

    /// <summary>
    /// Finds highlights by exact anchored position match with either difference image. HintAt
    /// copies those positions, so its markers match. Matches are collected first and removed after
    /// the loop because the list cannot change while it is enumerated.
    /// </summary>
    public void HideHints(DifferencePair pair) {
        var leftDiff = pair.transform.Find("DiferenceImageLeft").GetComponent<RectTransform>();
        var rightDiff = pair.transform.Find("DiferenceImageRight").GetComponent<RectTransform>();

        List<RectTransform> hintsToRemove = new List<RectTransform>();
        foreach (var highlight in M_HintsHighlights) {
            if (highlight.anchoredPosition == leftDiff.anchoredPosition || highlight.anchoredPosition == rightDiff.anchoredPosition) {
                Destroy(highlight.gameObject);
                if (!hintsToRemove.Contains(highlight)) {
                    hintsToRemove.Add(highlight);
                }
            }
        }
        foreach (var item in hintsToRemove) {
            M_HintsHighlights.Remove(item);
        }
    }
    /// <summary>
    /// True when any highlight sits on either image of the pair.
    /// </summary>
    public bool IsPairHinted(DifferencePair pair) {
        var leftDiff = pair.transform.Find("DiferenceImageLeft").GetComponent<RectTransform>();
        var rightDiff = pair.transform.Find("DiferenceImageRight").GetComponent<RectTransform>();

        var value = M_HintsHighlights.Exists(h => h.anchoredPosition == leftDiff.anchoredPosition || h.anchoredPosition == rightDiff.anchoredPosition);
        return value;
    }

    public void HintAt(DifferencePair pair) {
        var leftDiff = pair.transform.Find("DiferenceImageLeft").GetComponent<RectTransform>();
        var rightDiff = pair.transform.Find("DiferenceImageRight").GetComponent<RectTransform>();

        // Both markers become children of this screen and start at scale zero; UpdateHighlights
        // clamps them to at least 1 on its next pass.
        RectTransform leftHighlight = Instantiate(m_HighlighterPrefab, transform).GetComponent<RectTransform>();
        RectTransform rightHighlight = Instantiate(m_HighlighterPrefab, transform).GetComponent<RectTransform>();

        leftHighlight.anchoredPosition = leftDiff.anchoredPosition;
        rightHighlight.anchoredPosition = rightDiff.anchoredPosition;

        leftHighlight.localScale = Vector3.zero;
        rightHighlight.localScale = Vector3.zero;

        M_HintsHighlights.Add(leftHighlight);
        M_HintsHighlights.Add(rightHighlight);
    }

    public void UpdateHintsLabel(int amount)
    {
        // Hides the counter's parent container when the amount is zero or negative.
        m_HintsAmountText.transform.parent.gameObject.SetActive(amount > 0);
        m_HintsAmountText.text = string.Format("{0}", amount);
    }
    #endregion

    #region InternalMethods

    /// <summary>
    /// Sets images, stars and circle sprites before StartLevel, so the level starts with its
    /// visuals already in place.
    /// </summary>
    public void SetLevel(int index) {
        m_CurrnetLevel = SpotIt.GetLevel(index);
        m_LeftImage.sprite = m_CurrnetLevel.Left;
        m_RightImage.sprite = m_CurrnetLevel.Right;
        m_LevelProgress.SetStars(m_CurrnetLevel.Stars);
        RandomizeCircleSprites(m_CurrnetLevel);
        m_CurrnetLevel.StartLevel();
    }

    public string GetLevelID() {
        return m_CurrnetLevel.ID;
    }


    /// <summary>
    /// When taps are blocked, the rejected tap counts as a miss on the image whose side matches the
    /// sign of position.x, which also extends the cooldown.
    /// </summary>
    public bool IsInputAvailable(Vector3 position) {
        var available = m_TapCooldown == 0;
        if (!available) {
            OnMissClick(position.x > 0 ? m_RightImage : m_LeftImage);
        }
        return available;
    }

    public void ResetTapCooldown() {
        m_TapCooldown = 0;
    }

    private void RandomizeCircleSprites(Level lvl)
    {
        DifferencePair[] pairs = lvl.gameObject.GetComponentsInChildren<DifferencePair>(true);
        foreach (var pair in pairs)
        {
            SpriteSheet[] circles = pair.gameObject.GetComponentsInChildren<SpriteSheet>(true);
            var sprite = cCircles[UnityEngine.Random.Range(0, cCircles.Count)];
        }
    }
    #endregion


    #region InternalListeners

    /// <summary>
    /// Effects and the wrong sound appear only when the cooldown is zero, but every call extends
    /// the cooldown. If MAX_TAPS_PER_SECOND is 4, each miss adds 0.25 s up to a cap of 0.75 s, so
    /// rapid misses cannot block input for longer than that.
    /// </summary>
    private void OnMissClick(Image img)
    {
        if (m_TapCooldown == 0)
        {
            var g = Instantiate(m_MissClickPrefab,transform);
            g.transform.position = GetMousePositionInScene();
            g.GetComponent<ParticleSystem>().Emit(1);

            var g2 = Instantiate(m_MissClickPrefab, transform);
            // The second effect mirrors the first onto the other image: an image left of the world
            // origin shifts it right by one image width scaled by the canvas, otherwise left.
            g2.transform.position = GetMousePositionInScene() + (img.transform.position.x<0?new Vector3(img.rectTransform.sizeDelta.x * CanvasScalerCustom.Instance._CanvasScaleX,0,0) : new Vector3(-(img.rectTransform.sizeDelta.x * CanvasScalerCustom.Instance._CanvasScaleX), 0,0));
            g2.GetComponent<ParticleSystem>().Emit(1);

            Frontend.PlayOneShot(m_WrongClikSound);
        }
        if (!m_Shaking)
        {
            // Shake strength is the cooldown before this miss adds to it, so a first miss at zero
            // cooldown gives a shake of zero frames.
            StartCoroutine(ShakeImage(img, m_TapCooldown));

        }
        m_TapCooldown = Mathf.Min(m_TapCooldown + (1f / SpotIt.MAX_TAPS_PER_SECOND), (1f / SpotIt.MAX_TAPS_PER_SECOND) * 3);

    }

    private Vector3 GetMousePositionInScene()
    {
        // Converts the pointer to world space and drops depth so effects sit on the canvas plane.
        Vector3 positionOnScreen = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        return new Vector3(positionOnScreen.x, positionOnScreen.y, 0);
    }

    /// <summary>
    /// All highlights share one direction flag: any highlight reaching the max scale turns it to
    /// shrinking and any at 1 turns it to growing. With speed 0.4 and max 1.2, a pulse takes 0.5 s
    /// each way, and the clamp keeps the scale within 1 to max.
    /// </summary>
    private void UpdateHighlights()
    {
        foreach (var highlight in M_HintsHighlights)
        {
            if (highlight.localScale.x >= m_HintsHighlightMaxScale)
                m_Highlights_Fade = true;

            if (highlight.localScale.x <= 1)
                m_Highlights_Fade = false;

            var scaleVal = Time.deltaTime * m_HintsHighlightAnimSpeed * (m_Highlights_Fade ? -1 : 1);
            var sclaeValClamp = Mathf.Min(m_HintsHighlightMaxScale, Mathf.Max(1, highlight.localScale.x + scaleVal));
            highlight.localScale = new Vector3(sclaeValClamp, sclaeValClamp, sclaeValClamp);
        }
    }

    private void UpdateShaker()
    {
        // Drains the cooldown by frame time and stops at zero, because IsInputAvailable compares
        // it with zero exactly.
        if (m_TapCooldown > 0)
            m_TapCooldown = Mathf.Max(0, m_TapCooldown - Time.deltaTime);
    }

    #endregion

    #region Coroutines

    /// <summary>
    /// Shakes the scaler's canvas transform, not the image, for a step count of targetFrameRate
    /// times strength, and a zero or negative product gives no steps. At 60 fps and strength 0.25
    /// there are 15 steps, with horizontal jitter of 3.75, vertical and depth jitter of about 0.47,
    /// and rotation jitter of 0.075 degrees. Each step moves toward a random target, then finishes
    /// rotating, one frame per yield.
    /// </summary>
    private IEnumerator ShakeImage(Image img, float strength)
    {
        var m_CanvasCustomScaler = CanvasScalerCustom.Instance;
        var image = m_CanvasCustomScaler._Canvas.transform;
        m_Shaking = true;

        int frames = Mathf.FloorToInt(Application.targetFrameRate * strength);
        float movingOffset = frames / 4f;
        float angularStrength = frames / 200.0F;
        var startingPosition = image.transform.position;
        int framesLeft = frames;
        
        while (framesLeft > 0)
        {
            // Movement and rotation speed is 10 + 10 × frames, so longer shakes move faster.
            float speed = 500f / 50 + 500f / 50 * frames;

            Vector3 newPosition = startingPosition + new Vector3(UnityEngine.Random.Range(-movingOffset, movingOffset),
                 UnityEngine.Random.Range(-movingOffset / 8, movingOffset / 8),
                 UnityEngine.Random.Range(-movingOffset / 8, movingOffset / 8));
            Quaternion newRotaion = new Quaternion();
            newRotaion.eulerAngles = new Vector3(0,0, image.rotation.eulerAngles.z + UnityEngine.Random.Range(-angularStrength, angularStrength));

            // The final step returns to the starting position and no rotation, and the second
            // check below sets them exactly after the move.
            if (framesLeft == 1)
            {
                newPosition = startingPosition;
                newRotaion = new Quaternion(0, 0, 0, -1);
                    
            }
            while (Vector3.Distance(image.position,newPosition)>0.1f)
            {
                image.position = Vector3.MoveTowards(image.position, newPosition, speed * Time.deltaTime * m_CanvasCustomScaler._CanvasScaleX);
                image.rotation = Quaternion.RotateTowards(image.rotation, newRotaion, speed * Time.deltaTime);
                yield return null;
            }

            float dif = Mathf.Abs(image.rotation.eulerAngles.z - newRotaion.eulerAngles.z);
            while (dif > 0.1f)
            {
                image.position = Vector3.MoveTowards(image.position, newPosition, speed * Time.deltaTime * m_CanvasCustomScaler._CanvasScaleX);
                image.rotation = Quaternion.RotateTowards(image.rotation, newRotaion, speed * Time.deltaTime);
                dif = Mathf.Abs(image.rotation.eulerAngles.z - newRotaion.eulerAngles.z);
                yield return null;
            }
            if (framesLeft==1)
            {
                image.position = startingPosition;
                image.rotation = new Quaternion(0, 0, 0, -1);
            }
            framesLeft--;
        }
        m_Shaking = false;
    }

    private void OnLevelSucceed(string ID, int starsGained)
    {
        // Only a success that leaves the level at full stars finishes it and opens the popup.
        if (m_CurrnetLevel.Stars == SpotIt.MAX_STARS_PER_LEVEL)
        {
            m_Finished = true;
            m_LastStarsGained = starsGained;
            m_FinishedPopup.OnFinishedLevel(starsGained > 0);

            if (m_SuccessSounds.Length == 0)
                return;

            int soundIndex = UnityEngine.Random.Range(0, m_SuccessSounds.Length);
            Frontend.PlayOneShot(m_SuccessSounds[soundIndex]);
        }
        // Counts every success event, finishing or not.
        m_SessionStars++;
    }

    private void OnReveal()
    {
        if (m_Finished) {
            return;
        }

        if (OnRevealButtonClicked != null)
        {
            OnRevealButtonClicked();
        }

        // Uses a free hint when one is available; otherwise logs a reward request, checks the
        // connection and asks for a rewarded video.
        if (SpotIt.UseFreeHint())
        {
            m_CurrnetLevel.RevealDifference();
            AnalyticsManager.LogEvent("V2_Booster", SpotIt.GetLevelIndex(Instance.GetLevelID()).ToString(),String.Empty);
        }
        else
        {
            AnalyticsManager.LogEvent("V2_RewardRequest", SpotIt.GetLevelIndex(Instance.GetLevelID()).ToString(),String.Empty);

            SpotIt.CheckConnection();
            AnalyticsManager.Instance.RewVideoCascadeShow();
        }
    }

    #endregion
}
