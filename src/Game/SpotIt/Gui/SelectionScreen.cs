using System.Collections.Generic;
using UnityEngine;

namespace Game.SpotIt
{
    // The picture list: a LevelSelector for each level and the player's total stars.
    // When the player comes back from a level, the stars gained there are animated on its selector.
    public class SelectionScreen : View
    {
        [SerializeField] private LevelSelector m_LevelSelectorPrefab;
        [SerializeField] private Transform m_LevelSelectorsParent;
        [SerializeField] private PlayerProgress m_PlayerProgress;

        private readonly List<LevelSelector> m_LevelSelectors = new List<LevelSelector>();
        private readonly Dictionary<string, int> m_GainedStars = new Dictionary<string, int>();
        private bool m_IsTop;

        protected override void OnInitialze()
        {
            Level.OnSucceed += OnLevelSucceed;
        }

        protected override void OnEnabled()
        {
            // levels are known once SpotIt has woken, so the selectors are made on the first opening
            if (m_LevelSelectors.Count == 0)
                CreateLevelSelectors();

            m_IsTop = true;
            RefreshLevelSelectors();
        }

        protected override void Update()
        {
            base.Update();

            bool isTop = Frontend.TopView == this;
            if (isTop && !m_IsTop)
            {
                RefreshLevelSelectors();
                AnimateGainedStars();
            }
            m_IsTop = isTop;
        }

        protected override void OnDeinitialze()
        {
            Level.OnSucceed -= OnLevelSucceed;
            foreach (var selector in m_LevelSelectors)
                selector.Deinit();
            m_LevelSelectors.Clear();
        }

        public override void OnBack()
        {
            base.OnBack();

            Frontend.PlayButtonClicked();
            Frontend.OpenView(typeof(ExitPopup));
        }

        public void GuiSetGlobalProgress(int stars)
        {
            m_PlayerProgress.Set(stars, SpotIt.GetLevelCount() * SpotIt.MAX_STARS_PER_LEVEL);
        }

        private void CreateLevelSelectors()
        {
            for (int i = 0; i < SpotIt.GetLevelCount(); i++)
            {
                var selector = Instantiate(m_LevelSelectorPrefab, m_LevelSelectorsParent);
                selector.gameObject.SetActive(true);
                selector.Init((GuiFrontend)Frontend, i);
                m_LevelSelectors.Add(selector);
            }
        }

        private void RefreshLevelSelectors()
        {
            foreach (var selector in m_LevelSelectors)
                selector.Refresh();
            GuiSetGlobalProgress(SpotIt.GetTotalStars());
        }

        private void AnimateGainedStars()
        {
            foreach (var gained in m_GainedStars)
            {
                int idx = SpotIt.GetLevelIndex(gained.Key);
                if (idx >= 0 && idx < m_LevelSelectors.Count && gained.Value > 0)
                    m_LevelSelectors[idx].AnimateStars(this, gained.Value);
            }
            m_GainedStars.Clear();
        }

        // starsGained counts from the start of the level's session, so the last one is the whole gain
        private void OnLevelSucceed(string ID, int starsGained)
        {
            m_GainedStars[ID] = starsGained;
        }
    }
}
