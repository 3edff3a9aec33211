/*
 * Runs one spot-the-difference level: it owns the level's DifferencePair children, starts and
 * stops them, and turns each reveal into star rewards and a progress bar value. Initialize must
 * run before StartLevel, because StartLevel relies on the cached pair array. Stars are earned in
 * tiers: the first costs DIFFERENCES_PER_STAR_INITIAL reveals, and each later tier costs
 * DIFFERENCES_PER_STAR_DROPDOWN fewer. OnSucceed reports the level ID with the stars gained since
 * StartLevel.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace Game.SpotIt
{
    public class Level : MonoBehaviour
    {
        public string ID { get { return m_ID; } }
        [SerializeField]
        private string m_ID;
        public Sprite Selection;
        public Sprite Left;
        public Sprite Right;

        /// <summary>
        /// Revealed is the reveal count at the last star award, not the live count;
        /// DifferenceRevealed compares against it.
        /// </summary>
        public int Revealed { get; set; }
        public int Stars { get; set; }

        public static Action<string, int> OnSucceed;
        public static Action OnRevealed;

        private DifferencePair[] m_DifferencePairs;
        private int sessionStars;

        public void Initialize()
        {
            m_DifferencePairs = GetComponentsInChildren<DifferencePair>(true);
            foreach (var pair in m_DifferencePairs)
                pair.Initialize();
            gameObject.SetActive(false);
        }

        public void StartLevel()
        {
            this.gameObject.SetActive(true);

            foreach (var pair in m_DifferencePairs)
                pair.LevelStarted(DifferenceRevealed);
            // Stars are snapshotted here so OnSucceed can report only the stars gained in this
            // play session.
            sessionStars = Stars;
        }

        public void FinishLevel()
        {
            foreach(var pair in m_DifferencePairs)
                pair.LevelFinished();
            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// Hints at most one pair per call: the first one that is neither revealed nor already
        /// hinted.
        /// </summary>
        public void RevealDifference()
        {
            foreach (var pair in m_DifferencePairs)
            {
                if (pair.IsRevealed)
                    continue;
                if (LevelScreen.Instance.IsPairHinted(pair))
                    continue;

                LevelScreen.Instance.HintAt(pair);
                break;
            }
        }

        public void DifferenceRevealed(Vector3 position)
        {
            if (OnRevealed != null)
                OnRevealed();
            int revealed = 0;
            int prevRevealed = Revealed;
            foreach (var pair in m_DifferencePairs)
                if (pair.IsRevealed)
                    ++revealed;

            // Awards a star only when the reveals since the last award reach the current tier's
            // cost. For example, with Stars at 1, PairsPerStar() needs INITIAL minus DROPDOWN new
            // reveals.
            if (revealed - prevRevealed >= PairsPerStar())
            {
                var rewardPos = LevelScreen.Instance.m_LevelProgress.transform.Find("Star").position;
                Revealed = revealed;
                Stars = RevealedToStars();
                OnSucceed(m_ID, Stars - sessionStars);

            }
            else if (m_DifferencePairs.Length == revealed)
            {
                OnSucceed(m_ID, Stars - sessionStars);
            }

            UpdateProgress(revealed);
        }

        /// <summary>
        /// This sums the cost of each tier below the star count, so 2 stars give INITIAL + (INITIAL
        /// - DROPDOWN). A value of -1 means the current Stars.
        /// </summary>
        public int StarsToRevealed(int stars = -1)
        {
            if (stars == -1)
                stars = Stars;

            int res = 0;
            for (int i = 0; i < stars; i++)
                res += PairsPerStar(i);

            return res;
        }
        public int RevealedToStars(int revealed = -1)
        {
            if (revealed == -1)
                revealed = Revealed;

            int res = 0;
            // Unlike PairsPerStar, these per-tier costs are not clamped at zero.
            var reveals = new int[SpotIt.MAX_STARS_PER_LEVEL];

            for (int i = 0; i < SpotIt.MAX_STARS_PER_LEVEL; i++)
                reveals[i] = SpotIt.DIFFERENCES_PER_STAR_INITIAL - i * SpotIt.DIFFERENCES_PER_STAR_DROPDOWN;
            
            for (int i = 0; i < SpotIt.MAX_STARS_PER_LEVEL; i++)
            {
                int sum = 0;
                for (int s = 0; s <= i; s++)
                    sum += reveals[s];

                // Total revealed from level
                if (revealed >= sum)
                    res++;
            }


            return res;
        }
        public int PairsPerStar(int stars = -1)
        {
            // Any negative value, not only the default -1, falls back to the current Stars.
            if (stars < 0)
                stars = Stars;
            int res = SpotIt.DIFFERENCES_PER_STAR_INITIAL;

            // Dropdown from level
            res = Mathf.Max(0, res - (stars * SpotIt.DIFFERENCES_PER_STAR_DROPDOWN));

            return res;
        }

        private void UpdateProgress(int revealedDiffs)
        {
            float progress = 0;

            // Each of the three tiers fills at most 0.33 of the bar, so a full bar reads 0.99. A
            // tier with zero cost skips its loop, which also avoids dividing by zero. Reveals
            // beyond the three tiers do not add progress.
            for (int i = 0; i < PairsPerStar(0); i++)
                if (revealedDiffs > 0)
                {
                    revealedDiffs--;
                    progress += 1f / PairsPerStar(0) * 0.33f;
                }

            for (int i = 0; i < PairsPerStar(1); i++)
                if (revealedDiffs > 0)
                {
                    revealedDiffs--;
                    progress += 1f / PairsPerStar(1) * 0.33f;
                }

            for (int i = 0; i < PairsPerStar(2); i++)
                if (revealedDiffs > 0)
                {
                    revealedDiffs--;
                    progress += 1f / PairsPerStar(2) * 0.33f;
                }

            LevelScreen.Instance.m_LevelProgress.Set(progress);
        }

    }
}
