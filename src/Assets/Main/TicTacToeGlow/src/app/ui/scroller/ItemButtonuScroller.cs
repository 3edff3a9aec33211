/*
 * Scrolls a level-list panel vertically to bring a chosen level into view, using a fixed row
 * height of 155.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.ui.scroller
{
    public class ItemButtonuScroller : MonoBehaviour
    {
        public RectTransform panel;
        public int MAX_ITEMS = 12;
        public List<LevelItemButton> _LevelItems = new List<LevelItemButton>();
        public int playerLevel = 1;

        public float _OffsetY;

        float m_startingPosition;
        bool m_startingPositionSet;
        private void Start()
        {
        }

        public void SelectItem(int level)
        {
            // Levels at or past MAX_ITEMS are clamped to the last index, 11 by default.
            if (level >= MAX_ITEMS)
            {
                level = MAX_ITEMS - 1;
            }

            // The panel's first y position is captured once and used as the base for every later
            // selection, so positions don't add up across calls.
            if(!m_startingPositionSet)
            {
                m_startingPosition = panel.anchoredPosition.y;
                m_startingPositionSet = true;
            }

            // For level 3 with an offset of 0, the panel sits 465 above the base.
            var targetPosition = new Vector2(panel.anchoredPosition.x, m_startingPosition + (level * GetHeight(level) + _OffsetY));
            panel.anchoredPosition = targetPosition;
        }

        Vector2 GetPositionByLevel(int level)
        {
            var levelRow = _LevelItems[level].gameObject;
            return new Vector2(-levelRow.transform.localPosition.x, -levelRow.transform.localPosition.y);
        }

        int GetHeight(int level)
        {
            return 155;
        }
    }
}
