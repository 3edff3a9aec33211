/*
 * Fills a league achievement tile: the captions are localized, the background sprite follows the
 * unlocked flag, and a league image is chosen from the achievement id through LeaderboardHelper.
 * Locked tiles get a fixed tint on the league image and background. Unlocked tiles hand the
 * background material to the league image, which styles it for that league.
 */
using Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen.Achievments;
using Assets.Main.TicTacToeGlow.src.game.leaderboard;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;
using UnityEngine.UI;
using Assets.Main.src.app.components;

namespace Assets.Main.TicTacToeGlow.src.app.screens.popup.Statistics
{
    public class LeagueAchievmentScript : MonoBehaviour, IMonoAchievment
    {
        public Text _TitleText;
        public Text _MiddleText;

        protected Achievement m_achievement;
        public Achievement _Achievement { get { return m_achievement; } }

        public LeagueImageScript _LeagueImage;
        public DynamicMaterial _Background;
        public Sprite[] _Sprites;

        public void SetAchievement(Achievement achievement)
        {
            m_achievement = achievement;

            _TitleText.text = I2.Loc.ScriptLocalization.Get(achievement.BottomCaption);
            // The middle caption is always looked up as a localization key, even when it is made
            // only of digits.
            _MiddleText.text = I2.Loc.ScriptLocalization.Get(achievement.MiddleCaption);

            // Sprite 0 is used for locked and sprite 1 for unlocked.
            _Background.GetComponent<Image>().sprite = _Sprites[achievement.Unlocked ? 1 : 0];
            // The league shown comes from the achievement id, not from the caption.
            _LeagueImage.SetLeague(LeaderboardHelper.GetLeaderboarAchievmentLeague(achievement.Id));
            SetDynamicProperties(achievement.Unlocked);
        }

        /// <summary>
        /// The unlocked branch reads m_achievement, so SetAchievement has to have stored a record
        /// before this runs with true.
        /// </summary>
        public void SetDynamicProperties(bool unlocked)
        {
            var leagueImageMaterial = _LeagueImage.GetComponent<DynamicMaterial>();
            if (!unlocked)
            {
                leagueImageMaterial.SetColor(ColorHelper.HexToColor("#0F3157FF"));
                leagueImageMaterial.SetBrightness(0, true);
                leagueImageMaterial.SetContrast(1f);

                _Background.SetColor(Color.white);
                _Background.SetBrightness(0.0f,true);
                _Background.SetContrast(1f);
                _TitleText.color = ColorHelper.HexToColor("#0a101e");
                _MiddleText.color = ColorHelper.HexToColor("#0a101e");
                return;
            }
            // The league image receives the background material first, so that SetBackground can
            // tint it for the league.
            _LeagueImage._BackgroundMaterial = _Background;
            _LeagueImage.SetBackground(LeaderboardHelper.GetLeaderboarAchievmentLeague(m_achievement.Id));
            // Unlocked tiles use one title and middle text color for every league.
            _TitleText.color = ColorHelper.HexToColor("#18150EFF");
            _MiddleText.color = ColorHelper.HexToColor("#18150EFF");
        }
    }
}
