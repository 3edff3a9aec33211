using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.game.view
{
    /// <summary>
    /// Plays the grid's animation clips in time, as the grid animator's controller asset would: the
    /// animation events of the "drop" and "away" clips (LoadGrid while the board is out of sight, then
    /// AnimationFinished) and of each "reset" loop (SetupHistoryGrid). Sits beside the GridSpaceView.
    /// </summary>
    public class GridAnimationClips : MonoBehaviour
    {
        public float _LoadTime = 0.3f;
        public float _ClipTime = 0.8f;
        public float _ResetLoopTime = 1f;

        private GridSpaceView m_grid;
        private string m_clip;
        private float m_time;
        private bool m_loaded;

        private void Awake()
        {
            m_grid = GetComponent<GridSpaceView>();
        }

        private void Update()
        {
            if (m_clip == null)
            {
                if (!m_grid._IsAnimating || m_grid._Ready)
                {
                    return;
                }

                if (m_grid._AnimationTrihgger == "reset" && m_grid._GridAnimator.GetInteger("repeat") < 1)
                {
                    return;
                }

                m_clip = m_grid._AnimationTrihgger;
                m_time = 0;
                m_loaded = false;
            }

            m_time += Time.deltaTime;

            if (m_clip == "reset")
            {
                if (m_time >= _ResetLoopTime)
                {
                    m_clip = null;
                    m_grid.SetupHistoryGrid();
                }
                return;
            }

            if (!m_loaded && m_time >= _LoadTime)
            {
                m_loaded = true;
                m_grid.LoadGrid();
            }

            if (m_time >= _ClipTime)
            {
                m_clip = null;
                m_grid.AnimationFinished();
            }
        }
    }
}
