/*
 * Decides when to show the rate prompt by combining a per-session countdown and counts with totals
 * saved in GameModel; callers report the answer through RateClicked, LaterClicked or NeverClicked.
 */
using UnityEngine;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.NordeDor.Unity.Framework.Screen.engine;

namespace Assets.Main.TicTacToeGlow.src.app
{
	public class RateUsMediator : MonoBehaviour 
	{

		
		public static RateUsMediator Instance;

        private int m_CurrentSessionShowCount; // показов диалога rate за сессию
        bool m_SessionRated = false;
        private float m_RrateSessionTime = 120;

        void Awake()
        {
            Instance = this;
            // Overrides the 120-second initializer, so the first prompt waits 150 seconds.
            m_RrateSessionTime = 2.5f *60f;
        }

        public void RateClicked()
        {
			m_SessionRated = true;
            GameModel.Instance._GameState.RateUsDialogRated++;
            GameModel.Instance.Save();
        }
        
        public void LaterClicked(){
            NeverClicked();
        }

		public void NeverClicked()
		{
			// Later and Never both count as a dismissal and push the next prompt 300 seconds away.
			m_CurrentSessionShowCount ++;
			m_RrateSessionTime = 5*60f; // 5 min
            
            GameModel.Instance._GameState.RateUsDialogShowCount++;
            GameModel.Instance.Save();
		}

		

		public bool CanRateUse()
		{
			// All must hold: the countdown is over, there is no rating this session, fewer than 2
			// saved ratings, fewer than 10 saved dismissals and fewer than 2 dismissals this
			// session.
			if(m_RrateSessionTime <= 0 && m_SessionRated == false && GameModel.Instance._GameState.RateUsDialogRated < 2  && GameModel.Instance._GameState.RateUsDialogShowCount < 10 && m_CurrentSessionShowCount <2)
			{ 
				return true;
			}
			else
			{
				return false;
			}
		}

		public bool TryShowRateDialog()
		{
			if(CanRateUse())
			{
				Log.Debug("Show rate us");
				ScreenHolder.Instance.ShowScreen(ScreenIds.RateUsPopUp);
				return true;
			}
			else
			{
				return false;
			}
		}
        
        void Update()
        {
            if(m_RrateSessionTime > 0)
            {
                // Unscaled time keeps the countdown running while the game's time scale is zero.
                m_RrateSessionTime -= Time.unscaledDeltaTime;
            }
        }
    }
}
