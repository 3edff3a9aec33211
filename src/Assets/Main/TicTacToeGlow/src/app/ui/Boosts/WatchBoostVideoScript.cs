/*
 * Grants boosts for watching a rewarded video. A button click shows the ad if one is ready;
 * otherwise it logs the missing fill and shows a localized message. The ad callback only raises a
 * flag, and Update grants the reward on a later frame. The reward adds 2 or 3 of a randomly chosen
 * boost, uses up one remaining video and saves the model. It then starts a cooldown timer when no
 * videos remain and opens the watched-video popup.
 */
using System;
using System.Linq;
using Assets.Main.Common.src.GameModels.Enums;
using Assets.Main.src.app.components;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.ui.Boosts
{
    public class WatchBoostVideoScript : MonoBehaviour
    {
        public Text _RewardText;
        public RewardType _BoostRewardType;

        /// <summary>
        /// Set by the ad callback and cleared in Update before the reward is granted, so each
        /// successful view pays out once.
        /// </summary>
        private bool adSucceed;
        public void WatchButtonClick()
        {

            if (!AdsHelper.Instance.RewardedVideo.IsReady())
            {
                AnalyticsHelper.LogEvent("99_RewardedVideo", "Watch video click with no fill", " videos reaminig_"+ GameModel.Instance._GameState._TicTacToeGameState._BoostVideosRemaining);
                _RewardText.text = I2.Loc.ScriptLocalization.Get("Sorry no videos avaliable now") + ".";
                return;
            }
            
            AdsHelper.Instance.RewardedVideo.Show(success =>
            {
                adSucceed = success;
            }
            );

            AnalyticsHelper.LogEvent("99_RewardedVideo", "Watch video click", " videos reaminig_"+ GameModel.Instance._GameState._TicTacToeGameState._BoostVideosRemaining);
        }

        void Update()
        {
            if (adSucceed)
            {
                adSucceed = false;

                AnalyticsHelper.LogEvent("VideoAdd", "VideoViewed", string.Empty);

                var array = GetBoosArray();
                // Random.Range with ints excludes the upper bound, so Value is 2 or 3 and the
                // index stays inside the array.
                var reward = new BoostBonus()
                {
                    _BoostBoostType = array[UnityEngine.Random.Range(0,array.Length)],
                    Value = UnityEngine.Random.Range(2,4)
                };

                // The += needs the chosen type to already be a key of _Boosts.
                GameModel.Instance._GameState._TicTacToeGameState._Boosts[reward._BoostBoostType] += reward.Value;
                GameModel.Instance._GameState._TicTacToeGameState._BoostVideosRemaining--;

                GameModel.Instance.Save();



                // Reaching zero starts the cooldown timer under the bonus-video key.
                if (GameModel.Instance._GameState._TicTacToeGameState._BoostVideosRemaining <= 0)
                {
                    global::Nordedor.Framework.Utils.TimeManazment.TimeManager.Instance.CreateTimer(GameConstants.BONUS_VIDEO_TIMER_KEY, GameConstants.BONUS_VIDEO_TIMER_VALUE);
                }
                //popup
                ScreenHolder.Instance.ShowScreen(ScreenIds.VideoWatchedPopup, reward);
           }
        }

        /// <summary>
        /// The three specific reward types each give one fixed boost; any other reward type draws
        /// from all unlocked boosts.
        /// </summary>
        BoostType[] GetBoosArray()
        {
            if (_BoostRewardType == RewardType.SpecificBoostBlackout)
            {
                return new BoostType[] {BoostType.BlackOut};
            }

            if (_BoostRewardType == RewardType.SpecificBoostInspector)
            {
                return new BoostType[] {BoostType.Inspector};
            }

            if (_BoostRewardType == RewardType.SpecificBoostRewind)
            {
                return new BoostType[] {BoostType.Rewind};
            }
            return GameModel.Instance._GameState._TicTacToeGameState._BoostTypesUnlocked.ToArray();
        }
    }
}
