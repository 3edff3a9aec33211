/*
 * Shows the end-of-game result popup and its list of offers. ShowResult locks board clicks and
 * sets the text, star, glow and button icon for the result. It then runs a scale-in tween that
 * reveals the blur, plays particles and sound, and marks the panel visible. Hide reverses this or
 * cuts a still-running show short, and in both of those cases it re-enables clicks. MainClick
 * notifies listeners and then hides the panel. ShowResult clears the shop items at its end, so
 * SetShopItems must be called after it for the items to stay.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.External_Assets.Utils;
using Assets.Main.Common.src.GameModels.Enums;
using Assets.Main.TicTacToeGlow.src.game;
using Assets.Main.TicTacToeGlow.src.game.mechanics.mods;
using DG.Tweening;
using I2.Loc;
using strange.extensions.signal.impl;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;
using Assets.Main.Common.src.MonoBehaviours;

public partial class GameResultPanel : MonoBehaviour {

    /// <summary>
    /// Raised by MainClick before the panel starts hiding; it carries no arguments.
    /// </summary>
    public Signal MAIN_CLICK= new Signal();

    
    public Text _GameResultText;
    public Image _ResultStar;
    public Image _ResultGlow;
    /// <summary>
    /// ShowResult indexes this by result: 0 for draw, 1 for lose and 2 for win, so it needs at
    /// least three entries.
    /// </summary>
    public Color[] _EndGlowColor = new Color[3];
    
    public Image _Background;

    public Image _MainClickIcon;
    public Text _StagesLeftLabel;
    /// <summary>
    /// ShowResult indexes this by result: 1 for draw, 0 for lose and 2 for win.
    /// </summary>
    public Sprite[] _EndGameStarsSprites;
    public ResultParticles _ResultParticles;

    /// <summary>
    /// Indexed by the numeric value of the GameResult passed to ShowResult, so it needs an entry
    /// for every result value that reaches it.
    /// </summary>
    public SoundEffect[] _SoundEffects;


    public bool _Visible {
        get {
            return m_visible;
        }
    }
    /// <summary>
    /// Set only when the show tween finishes and cleared as soon as Hide starts, so it is false
    /// during both animations.
    /// </summary>
    bool m_visible;

    public BlurImage _BlurImage;
    /// <summary>
    /// Holds the show tween while it runs. Its final callback sets it to null, which lets Hide tell
    /// a half-finished show apart from a panel that was never shown.
    /// </summary>
    Sequence showSequence;
    public void ShowResult(GameResult result,int stagesLeft=0)
    {
        // Tells the later blur reveal whether a screen capture was taken here; it stays false when
        // no blur image is assigned.
        bool captured = false;
        if (_BlurImage)
        {
            _BlurImage.CaptureScreen();
            captured = true;
        }

        InGameCore.Instace.SetClickable(false);
        
        switch (result)
        {
            case GameResult.Draw:
                _StagesLeftLabel.gameObject.Deactivate();
                _Background.transform.localPosition = new Vector3(0, 30, 0);
                _GameResultText.text = ScriptLocalization.GameResult.DRAW;
                _ResultStar.sprite = _EndGameStarsSprites[1];
                _ResultGlow.color = _EndGlowColor[0];
                _MainClickIcon.sprite = DynamicSpritesHolder._Instance.GetButtonIcon(ButtonIcons.Replay);
                break;

            case GameResult.Lose:
                _StagesLeftLabel.gameObject.Deactivate();
                _Background.transform.localPosition = new Vector3(0, 30, 0);
                _GameResultText.text = ScriptLocalization.GameResult.LOSE;
                _ResultStar.gameObject.Activate();
                _ResultStar.sprite = _EndGameStarsSprites[0];
                _ResultGlow.color = _EndGlowColor[1];
                _MainClickIcon.sprite = DynamicSpritesHolder._Instance.GetButtonIcon(ButtonIcons.Replay);
                break;

            case GameResult.Win:
                _StagesLeftLabel.gameObject.Activate();
                // For example, stagesLeft 3 gives "3 stages left", with the phrase localized.
                _StagesLeftLabel.text = stagesLeft + " " + ScriptLocalization.Get("stages left");
                // A win places the background at y 15; every other case uses y 30.
                _Background.transform.localPosition = new Vector3(0, 15, 0);
                _GameResultText.text = ScriptLocalization.Get("KEEP IT UP");
                _ResultStar.gameObject.Activate();
                _ResultStar.sprite = _EndGameStarsSprites[2];
                _ResultGlow.color = _EndGlowColor[2];
                _MainClickIcon.sprite = DynamicSpritesHolder._Instance.GetButtonIcon(ButtonIcons.Play);
                break;
            
            // Any other result only moves the background and leaves the text, sprites and icon
            // from the previous showing.
            default:
                _Background.transform.localPosition = new Vector3(0, 30, 0);
                break;
        }

        // Takes 0.6 s in total: 0.5 s to grow to 1.1, which then starts a 0.4 s blur fade-in, then
        // 0.1 s to settle to 1. Only after that does the panel count as visible and play its
        // particles and sound.
        showSequence = DOTween.Sequence().Append(transform.DOScale(new Vector3(1.1f, 1.1f), 0.5f)).AppendCallback(()=> {
            if (_BlurImage)
            {
                _BlurImage.Show(0.4f,captured);
            }
        }).Append(transform.DOScale(new Vector3(1, 1), 0.1f)).AppendCallback(() => {
            m_visible = true;
            if (result == GameResult.Win)
            {
                _ResultParticles.PlayWin();
            }
            if (result == GameResult.Lose)
            {
                _ResultParticles.PlayLose();
            }
            _SoundEffects[(int)result].Play();
            showSequence = null;
        }).Play();
        // Runs at once rather than when the tween ends, so items have to be added after
        // ShowResult.
        ClearShopItems();
    }


    public void SetShopItems(List<ShopItem> items)
    {
        foreach (var item in items)
        {
            // Each prefab copy is parented to the items panel, and its scale is then forced to one
            // whatever instantiation under the panel produced.
            GenericShopItem gitem = Instantiate(_ShopItemPrefab, _ShopItemsPanel).GetComponent<GenericShopItem>();
            gitem.transform.localScale = Vector3.one;
            gitem.Init(item);
        }

        // The ad-removal text appears only when there is at least one item and the purchaser
        // reports that ads are not removed; an empty list hides it.
        if (items.Any() && !Purchaser.Instance.IsAdsFree())
        {
            _AdddsRemoveText.gameObject.Activate();
        }
        else
        {
            _AdddsRemoveText.gameObject.Deactivate();
        }
        
        // Rebuilds the layout immediately so the panel's size reflects the new children in this
        // frame.
        LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());
    }

    public void ClearShopItems()
    {
        // Destroy is deferred to the end of the frame, so destroying children while enumerating
        // the panel does not skip any.
        foreach (Transform trans in _ShopItemsPanel)
        {
            Destroy(trans.gameObject);
        }
        _AdddsRemoveText.gameObject.Deactivate();
        
        LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());
    }

    public void Hide()
    {
        // For a visible panel: a quick 0.1 s grow to 1.1, then the blur hides and clicks are
        // re-enabled, then the panel shrinks to zero over 0.5 s. The flag drops at once, so a
        // second Hide during this tween finds no visible panel and no running show, and does
        // nothing.
        if (m_visible)
        {
            DOTween.Sequence().Append(transform.DOScale(new Vector3(1.1f, 1.1f), 0.1f)).AppendCallback(() =>
            {
                if (_BlurImage)
                {
                    _BlurImage.Hide(0.4f);
                }

                InGameCore.Instace.SetClickable(true);
            }).Append(transform.DOScale(new Vector3(0, 0), 0.5f)).Play();
            m_visible = false;
        }
        else
        {
            // If the panel is not yet visible but still showing, the show tween is killed without
            // completing, so its final callback never runs and the blur, clicks and scale are
            // reset directly. If neither case holds, nothing changes.
            if (showSequence != null)
            {
                showSequence.Kill(false);
                if (_BlurImage)
                {
                    _BlurImage.Hide(0);
                }

                InGameCore.Instace.SetClickable(true);
                transform.localScale = Vector3.zero;
            }
        }
        
    }

    public void MainClick()
    {
        // Listeners run before Hide, while the panel still reports itself as visible.
        MAIN_CLICK.Dispatch();
        Hide();
    }

    public GameObject _ShopItemPrefab;

    public Transform _ShopItemsPanel;


    public Transform _AdddsRemoveText;
}
