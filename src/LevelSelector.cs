/*
 * Drives one level tile on the level selection screen: its preview image, stars, play button and
 * golden frame for a fully starred level. Init binds the tile to a level index and a frontend and
 * must run before Refresh or a click. Refresh reads the level's stars from SpotIt. AnimateStars
 * plays newly earned stars and updates the selection screen's global counter, and meanwhile sets
 * SkipRefresh to keep Refresh from switching stars on. A click opens the level screen on this
 * tile's level.
 */
using System.Collections;
using Assets.Main.src.app.utils;
using Nordedor.Framework.Utils.CanvasScaler;
using DG.Tweening;
using Game.SpotIt;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelector : MonoBehaviour
{
    [SerializeField]
    [Header("SceneReferences")]
    private GameObject m_GoldenFrameGo;
    [SerializeField]
    private Button m_PlayButton;
    [SerializeField]
    private Image m_PreviewImage;
    [SerializeField]
    private GameObject m_StarsGo;
    private DynamicMaterial m_DynamicMaterial;

    private SaveMouseDown m_SaveMouseDown;
    private int m_Idx;

    private Vector3 StarStart { get { return m_PlayButton.transform.position; } }

    private GuiFrontend m_FrontEnd;

    public int StarsCompleted { get; private set; }
    /// <summary>
    /// True while star animations run, so Refresh does not switch stars or the material on.
    /// </summary>
    private bool SkipRefresh = false;

    public void Init(GuiFrontend frontend, int idx) {
        m_Idx = idx;
        m_FrontEnd = frontend;

        var level = SpotIt.GetLevel(m_Idx);

        name = "LevelBotton-" + idx;

        StarsCompleted = level.Stars;
        m_SaveMouseDown = GetComponent<SaveMouseDown>();
        // Deinit removes this listener.
        m_SaveMouseDown.CLICK.AddListener(OnClicked);
        m_DynamicMaterial = m_PreviewImage.GetComponent<DynamicMaterial>();
    }

    public bool IsLevelComleted(Level level) {
        return level.Stars == SpotIt.MAX_STARS_PER_LEVEL;
    }

    public void Refresh() {
        Level level = SpotIt.GetLevel(m_Idx);

        m_PreviewImage.sprite = level.Selection;
        StarsCompleted = level.Stars;
        // The play button shows only for unplayed levels, the star row only once at least one star
        // is earned.
        m_PlayButton.gameObject.SetActive(StarsCompleted <= 0);
        m_StarsGo.SetActive(StarsCompleted > 0);

        SetFrame(IsLevelComleted(level));

        if (SkipRefresh==false)
        {
            if(m_DynamicMaterial != null)
                m_DynamicMaterial.enabled = IsLevelComleted(level);
            

            // Switches on one child of the star row per earned star, so the row needs at least
            // StarsCompleted children.
            for (int i = 0; i < StarsCompleted; i++)
            {
                m_StarsGo.transform.GetChild(i).gameObject.SetActive(true);
            }
        }
    }

    #region Sequences
    public void Deinit() {
        m_SaveMouseDown.CLICK.RemoveListener(OnClicked);            
    }

    #endregion

    /// <summary>
    /// Hides the stars shown now, then pops in each gained star from scale zero with one second
    /// between them. The counter first shows the total without the gain, and each completion shows
    /// the total as of that star: total 10 with 2 gained shows 8, then 8 and 10, then 9 and 10.
    /// </summary>
    public void AnimateStars(SelectionScreen sender, int starsGained) {
        SkipRefresh = true;

        var lvl = SpotIt.GetLevel(m_Idx);

        sender.GuiSetGlobalProgress(SpotIt.GetTotalStars() - starsGained);

        for (int i = 0; i < StarsCompleted; i++)
        {
            m_StarsGo.transform.GetChild(i).gameObject.SetActive(false);
        }

        for (int i = 0; i < starsGained; i++)
        {
            Transform star = m_StarsGo.transform.GetChild(i);
            int starIdx = i;
            star.gameObject.SetActive(true);

            star.DOScale(0, 1).SetEase(Ease.OutBack).From().SetDelay(i * 1.0F).OnComplete(() =>
            {
                var formerTotal = SpotIt.GetTotalStars() - (starsGained - starIdx);

                StartCoroutine(DynMatAnimate(star.GetComponent<DynamicMaterialAnimator>(), 0.4f));
                star.GetChild(0).gameObject.SetActive(true);
                
                sender.GuiSetGlobalProgress(formerTotal);
                sender.GuiSetGlobalProgress(SpotIt.GetTotalStars());

                // Cleared as soon as any one star's tween completes.
                SkipRefresh = false;
            });
        }
    }

    /// <summary>
    /// Flashes the material animation by inverting its enabled state for the delay, then restoring
    /// it.
    /// </summary>
    IEnumerator DynMatAnimate(DynamicMaterialAnimator target, float delay) {
        var wasEnabled = target.enabled;

        yield return new WaitForSeconds(delay);
        target.enabled = !wasEnabled;
        yield return new WaitForSeconds(delay);
        target.enabled = wasEnabled;
    }

    private void SetFrame(bool golden) {
        m_GoldenFrameGo.SetActive(golden);
    }

    private void OnClicked() {
        m_FrontEnd.PlayButtonClicked();
        // Opens the level screen and starts this tile's level on it.
        var view = (LevelScreen)m_FrontEnd.OpenView(typeof(LevelScreen));
        view.SetLevel(m_Idx);
    }
}
