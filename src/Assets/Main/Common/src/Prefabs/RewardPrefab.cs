/*
 * Builds one reward card in a reward list and later credits that reward to the player. SetReward
 * fills the name, the value text and the icon and hides the main panel until Callback shows it
 * again. The icon and the credit both branch on the reward's type: a specific boost, a random
 * boost, energy or score. A random boost picks one of the unlocked boost types at random, using
 * the shared game state. ClaimReward adds the value to the matching boost count, the campaign
 * energy or the experience.
 */
using Assets.Main.Common.src.GameModels.Enums;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using System.Linq;
using Nordedor.Framework.UnityComponents.EnergySystems;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;
using Assets.Main.Common.src.MonoBehaviours;
using Random = UnityEngine.Random;

namespace Assets.Main.Common.src.Prefabs
{
    public class RewardPrefab : MonoBehaviour, ICallbackReciever
    {
        /// <summary>
        /// Set by SetReward; ClaimReward reads it, so SetReward must be called first.
        /// </summary>
        private Reward _reward = null;

        public Text _RewardName;

        public Text _RewardValue;

        public Image _RewardIcon;

        public Transform _RewardPanel;

        public GameObject _MainPanel;

        public void SetReward(Reward reward)
        {
            // The card starts hidden; Callback is the matching step that activates the panel
            // again.
            _MainPanel.Deactivate();
            _reward = reward;
            _RewardName.text = reward.Name;
            // Prefixes a plus sign, so a value of 5 shows as "+5".
            _RewardValue.text = string.Format("+{0}", reward.Value);

            SetRewardIcon(_reward);
        }

        public void Callback()
        {
            _MainPanel.Activate();
        }

        /// <summary>
        /// The checks are separate ifs, not else-ifs, so order matters: once the RandomBoost branch
        /// rewrites the type to a specific boost, the later Energy and Score checks no longer
        /// match.
        /// </summary>
        public void SetRewardIcon(Reward reward)
        {
            if (reward.RewardType == RewardType.SpecificBoostRewind)
            {
                _RewardIcon.sprite =
                    DynamicSpritesHolder._Instance.GetBoostSprite(BoostType.Rewind);
            }

            if (reward.RewardType == RewardType.SpecificBoostBlackout)
            {
                _RewardIcon.sprite =
                    DynamicSpritesHolder._Instance.GetBoostSprite(BoostType.BlackOut);
            }

            if (reward.RewardType == RewardType.SpecificBoostInspector)
            {
                _RewardIcon.sprite =
                    DynamicSpritesHolder._Instance.GetBoostSprite(BoostType.Inspector);
            }

            if (reward.RewardType == RewardType.RandomBoost)
            {
                // Needs at least one unlocked boost type; with none, Random.Range(0, 0) returns 0
                // and index 0 is out of range.
                BoostType[] boostTypes =
                    GameModel.Instance._GameState._TicTacToeGameState._BoostTypesUnlocked.ToArray();
                // The integer Random.Range excludes its upper bound, so with 3 unlocked types the
                // index is 0, 1 or 2.
                BoostType selectedType = boostTypes[Random.Range(0, boostTypes.Length)];
                // Replaces the random type with the specific boost just picked, so the reward
                // object and the shown icon name the same boost.
                reward.RewardType = GetSpecificBoostRewardType(selectedType);
                _RewardIcon.sprite = 
                    DynamicSpritesHolder._Instance.GetBoostSprite(selectedType);
            }

            if (reward.RewardType == RewardType.Energy)
            {
                _RewardIcon.sprite = DynamicSpritesHolder._Instance.GetEnergyIcon();
            }

            if (reward.RewardType == RewardType.Score)
            {
                _RewardIcon.sprite = DynamicSpritesHolder._Instance.GetScorePoint();
            }
        }

        /// <summary>
        /// Maps the three known boosts to their reward types; any other boost type falls back to
        /// RandomBoost.
        /// </summary>
        RewardType GetSpecificBoostRewardType(BoostType type)
        {
            if (type == BoostType.Rewind)
            {
                return RewardType.SpecificBoostRewind;
            }

            if (type == BoostType.Inspector)
            {
                return RewardType.SpecificBoostInspector;
            }

            if (type == BoostType.BlackOut)
            {
                return RewardType.SpecificBoostBlackout;
            }

            return RewardType.RandomBoost;
        }

        public void ClaimReward()
        {
            if (_reward.RewardType == RewardType.SpecificBoostRewind)
            {
                GameModel.Instance._GameState._TicTacToeGameState._Boosts[BoostType.Rewind] += _reward.Value;
            }

            if (_reward.RewardType == RewardType.SpecificBoostBlackout)
            {
                GameModel.Instance._GameState._TicTacToeGameState._Boosts[BoostType.BlackOut] += _reward.Value;
            }

            if (_reward.RewardType == RewardType.SpecificBoostInspector)
            {
                GameModel.Instance._GameState._TicTacToeGameState._Boosts[BoostType.Inspector] += _reward.Value;
            }

            // This branch picks its own random boost type, independent of any pick made in
            // SetRewardIcon.
            if (_reward.RewardType == RewardType.RandomBoost)
            {
                BoostType[] boostTypes =
                    GameModel.Instance._GameState._TicTacToeGameState._BoostTypesUnlocked.ToArray();
                BoostType selectedType = boostTypes[Random.Range(0, boostTypes.Length)];
                GameModel.Instance._GameState._TicTacToeGameState._Boosts[selectedType] += _reward.Value;
            }

            if (_reward.RewardType == RewardType.Energy)
            {
                // The value is cast to int before it goes into the campaign energy pool.
                MonoEnegrySystem.AddEnergy(EnergySystemType.Campaing, (int)_reward.Value);
            }

            if (_reward.RewardType == RewardType.Score)
            {
                 GameModel.Instance._GameState.Experience += (int)_reward.Value;
            }
        }
    }
}
