using UnityEngine;
using UnityEngine.UI;

namespace Game.SpotIt
{
    // The level's progress bar: a fill for the differences found in this session and the stars of the level
    // (those it had, and those the fill has reached). Its child "Star" marks where a gained star is shown.
    public class PlayerProgressStars : MonoBehaviour
    {
        private const string STAR_CHILD = "Star";
        private const float PROGRESS_PER_STAR = 0.33f;

        [SerializeField] private Image m_Fill;
        [SerializeField] private GameObject[] m_StarIcons;

        private int m_Stars;
        private float m_Progress;

        void Awake()
        {
            if (transform.Find(STAR_CHILD) == null)
                new GameObject(STAR_CHILD).transform.SetParent(transform, false);
        }

        public void Set(float progress)
        {
            m_Progress = progress;
            m_Fill.fillAmount = progress;
            RefreshStars();
        }

        public void SetStars(int stars)
        {
            m_Stars = stars;
            Set(0);
        }

        private void RefreshStars()
        {
            int lit = Mathf.Max(m_Stars, Mathf.FloorToInt(m_Progress / PROGRESS_PER_STAR + 0.001f));
            for (int i = 0; i < m_StarIcons.Length; i++)
                m_StarIcons[i].SetActive(i < lit);
        }
    }
}
