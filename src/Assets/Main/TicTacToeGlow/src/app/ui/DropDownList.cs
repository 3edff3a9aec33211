/*
 * Builds a dropdown of localized text items from a template. DropDownItem turns its button click
 * into a CLICK signal that carries itself. DropDownList creates one item per _Items entry under
 * Body, tracks which item is marked, and dispatches CHANGE_INDEX with the selected index after a
 * click. The head button toggles the body open and shut, and any mouse release more than 0.2 s
 * after opening closes it.
 */
using System.Linq;
using DG.Tweening;
using I2.Loc;
using strange.extensions.signal.impl;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.ui
{
    public class DropDownItem : MonoBehaviour
    {
        public Signal<DropDownItem> CLICK = new Signal<DropDownItem>();

        public GameObject _Mark;
        public Text _Text;
        public Button _DropButton;

        private void Awake()
        {
            _DropButton.onClick.AddListener(() => CLICK.Dispatch(this));
        }

        public void Select(bool select)
        {
            _Mark.SetActive(select);
        }
    }

    public class DropDownList : MonoBehaviour
    {
        public Signal<int> CHANGE_INDEX = new Signal<int>();

        public string[] _Items;
        public DropDownItem _ItemTemplate;

        public Text _Tittle;
        public Button _HeadButton;

        public GameObject Body;

        private DropDownItem m_LastSelected;
        private bool m_Opened;
        private float m_OpenTime;
        public int _DefaultIndex;
        public int _IndexSelected;
        private DropDownItem[] m_dropItems;
        private bool m_initialised;

        /// <summary>
        /// Negative indexes are ignored and indexes that are too large clamp to the last item; for
        /// example, 7 with three items selects 2. The title copies the chosen item's text.
        /// </summary>
        public void SelectIndex(int index)
        {
            if (index < 0)
            {
                return;
            }

            if (m_LastSelected != null)
            {
                m_LastSelected.Select(false);
            }

            if (index >=_Items.Length)
            {
                index = _Items.Length - 1;
            }
            // Lets SelectIndex run before Awake by building the items on demand.
            if (!m_initialised)
            {
                Init();
            }
            m_dropItems[index].Select(true);
            _Tittle.text = m_dropItems[index]._Text.text;
            m_LastSelected = m_dropItems[index];
            _IndexSelected = index;
        }

        public void Open()
        {
            if (m_Opened)
            {
                Close();
                return;
            }

            // The body starts squashed to 10% height and tweens to full height over 0.2 s.
            Body.transform.localScale = new Vector3(1, 0.1f);
            Body.transform.DOScaleY(1, 0.2f);
            Body.SetActive(true);
            m_Opened = true;
        }

        public void Close()
        {
            Body.SetActive(false);
            m_Opened = false;
        }

        public void Hideitem(int index)
        {
            // Indexes past the end are ignored.
            if (index < m_dropItems.Length)
            {
                m_dropItems[index].gameObject.Deactivate();
            }
        }
        public void ShowItem(int index)
        {
            if (index < m_dropItems.Length)
            {
                m_dropItems[index].gameObject.Activate();
            }
        }

        void Awake()
        {
            Init();
        }

        void Init()
        {
            m_dropItems = new DropDownItem[_Items.Length];

            for (int i = 0; i < _Items.Length; i++)
            {
                DropDownItem item = Instantiate(_ItemTemplate, Body.transform);
                // Uses the localized text when the lookup returns something, otherwise the raw
                // key.
                item._Text.text = !string.IsNullOrEmpty(ScriptLocalization.Get(_Items[i])) ? ScriptLocalization.Get(_Items[i]) : _Items[i];
                item.CLICK.AddListener(ClickOnItem);
                item.Select(false);
                m_dropItems[i] = item;
                ShowItem(i);
            }

            // Recording the open time lets Update ignore the release of the same click that opened
            // the list.
            _HeadButton.onClick.AddListener(() => { m_OpenTime = Time.unscaledTime; Open(); });

            Close();
            m_initialised = true;
            // Starts closed with the default item marked, and no CHANGE_INDEX is sent for it.
            SelectIndex(_DefaultIndex);
        }

        void ClickOnItem(DropDownItem drop)
        {
            // If the item is not found, GetIndex gives -1, SelectIndex ignores it and the previous
            // index is dispatched.
            SelectIndex(GetIndex(drop));
            Close();

            CHANGE_INDEX.Dispatch(_IndexSelected);
            // Plays the head button's sound only when it has one.
            var sound = _HeadButton.GetComponent<SoundEffect>();

            if (sound)
            {
                sound.Play();
            }
        }

        int GetIndex(DropDownItem drop)
        {
            for (int i = 0; i < _Items.Length; i++)
            {
                if (m_dropItems[i] == drop)
                {
                    return i;
                }
            }

            return -1;
        }

        void Update()
        {
            // Unscaled time keeps the 0.2 s grace period working even when the time scale is 0.
            if (Time.unscaledTime - m_OpenTime > 0.2f && m_Opened && Input.GetMouseButtonUp(0))
            {
                Close();
            }
        }
    }
}
