/*
 * A row for one level in the level list. It shows board size, win rule, reward, difficulty and win
 * count, and switches between locked and unlocked layouts. Clicks from its mouse-down helper are
 * re-sent as its own CLICK signal carrying this row. Each frame it checks itself against the
 * viewport set by SetVisibleViewport and enables its collider only while visible, so offscreen
 * rows can't be clicked.
 */
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.Main.src.app.utils;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.ui.scroller
{
    public class LevelItemButton : MonoBehaviour
    {
        public GameObject _Locked;
        public GameObject _Layout;

        public RectTransform _RectTransform;
        public bool _Visible;

        public Text _Size;
        public Text _Win;
        public Text _Reward;
        public Text _Dificulty;

        public LevelDefVO _LevelDef;

        public BoxCollider2D _Collider;
        Rect m_MyrectTransform = new Rect();
        Rect m_viewportRect = new Rect();

        public int _LevelId;

        public SaveMouseDown _SaveMouseDown;

        public bool _Lock;

        public strange.extensions.signal.impl.Signal<LevelItemButton> CLICK = new strange.extensions.signal.impl.Signal<LevelItemButton>();

        private void Awake()
        {
            _SaveMouseDown.CLICK.AddListener(() =>
            {
                CLICK.Dispatch(this);
            });
        }

        private void Update()
        {
            _Visible = IsVisible();
            _Collider.enabled = IsVisible();
        }

        private void OnEnable()
        {
            // Reward and caption texts are re-read from localization on every enable, but the size
            // text is not.
            if(_LevelDef != null)
            {
                _Dificulty.text = I2.Loc.ScriptLocalization.Get(_LevelDef._Caption);
                _Reward.text = _LevelDef._RewardForWin + "<size=26>/" + I2.Loc.ScriptLocalization.Get("per win") + "</size>";
            }

        }

        public void SetVisibleViewport(RectTransform viewport)
        {
            // The world rect is stored once. If the viewport moves, this must be called again.
            m_viewportRect = viewport.GetWorldRect();
        }

        public void SetStats(LevelDefVO def,bool locked)
        {
            _LevelDef = def;
            SetLocked(locked);
            // For a 3 by 4 board needing 3 symbols this shows 3x4(3), with the count in smaller
            // text.
            _Size.text = def._BoardDimension.X() + "x" + def._BoardDimension.Y() + "<size=26>(" + def._SymbolsToWin + ")</size>";
            _Reward.text = def._RewardForWin + "<size=26>/" + I2.Loc.ScriptLocalization.Get("per win") + "</size>";
            _Dificulty.text = I2.Loc.ScriptLocalization.Get(def._Caption);
        }

        public void SetWins(int wins,int winReq)
        {
            // Once the requirement is met, only the count shows, in white. Below it the text reads
            // wins/required and the color is left unchanged.
            if(wins >= winReq)
            {
                _Win.text = wins.ToString();
                _Win.color = Color.white;
            }else
            {
                _Win.text = wins + "/" + winReq;
            }
        }

        public void SetLocked(bool loc)
        {
            if(loc)
            {
                _Layout.SetActive(false);
                _Locked.SetActive(true);
            }else
            {
                _Layout.SetActive(true);
                _Locked.SetActive(false);
            }

            _Lock = loc; 
        }

        public bool IsVisible()
        {
            m_MyrectTransform = _RectTransform.GetWorldRect();

            // The row is visible when its top edge, lowered by 30% of the collider height, is
            // below the viewport top and the top edge is above the viewport bottom. Until
            // SetVisibleViewport runs, the viewport rect is empty.
            bool yFlag = (m_MyrectTransform.yMax - _Collider.size.y * 0.3) < m_viewportRect.yMax && m_MyrectTransform.yMax > m_viewportRect.yMin;

            return yFlag;
        }
    }
}
