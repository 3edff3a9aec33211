/*
 * Fills one achievement tile from an Achievement record and restyles it depending on whether it is
 * unlocked. SetAchievement is the entry point: it stores the record, writes the localized
 * captions, picks background and icon sprites from _Sprites, then calls SetDynamicProperties to
 * tint the icon, background and both texts. GetFlareColor and GetFillColor are separate lookups
 * that return colors for a category and do not change the tile.
 */
using System.Linq;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen.Achievments;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;
using UnityEngine.UI;
using Assets.Main.src.app.components;

namespace Assets.Main.TicTacToeGlow.src.app.screens.popup.Statistics
{
    public class AchievementScript : MonoBehaviour, IMonoAchievment
    {
        public int _Id;
        public DynamicMaterial _Background;
        public DynamicMaterial _Icon;
        public Text _TitleText;
        public Text _MiddleText;

        protected Achievement m_achievement;
        public Achievement _Achievement { get { return m_achievement; } }

        /// <summary>
        /// Expected layout: index 0 is the locked background and index 1 the unlocked one; from
        /// index 2 on, icons come in pairs per category value, locked first and then unlocked.
        /// </summary>
        public Sprite[] _Sprites;

        public void SetAchievement(Achievement achievement)
        {
            // Kept so _Achievement can return the record that is currently shown.
            m_achievement = achievement;

            _TitleText.text = I2.Loc.ScriptLocalization.Get(achievement.BottomCaption);
            // A caption made only of digits, such as a target count of 100, is shown as it is; any
            // other caption is treated as a localization key.
            _MiddleText.text = achievement.MiddleCaption.All(char.IsDigit) ? achievement.MiddleCaption : I2.Loc.ScriptLocalization.Get(achievement.MiddleCaption);

            // The unlocked flag picks the background: 0 when locked, 1 when unlocked.
            _Background.GetComponent<Image>().sprite = _Sprites[achievement.Unlocked ? 1 : 0];
            // Only these four categories swap the icon sprite; Unlock and LeagueProgress keep
            // whatever sprite the icon image already has.
            if (achievement.Category == Category.SinglePlayerWins
                || achievement.Category == Category.MultiplayerWins
                || achievement.Category == Category.WinStreak
                || achievement.Category == Category.Score
                )
            {
                // The index skips the two background sprites, then steps two per category value.
                // For a category whose enum value is 1 and an unlocked achievement, the index is 2
                // + 2*1 + 1 = 5.
                _Icon.GetComponent<Image>().sprite = _Sprites[2 + 2*((int) achievement.Category) + (achievement.Unlocked ? 1 : 0)];
            }
            // Styling runs after the sprites are assigned and follows the same unlocked flag.
            SetDynamicProperties(achievement.Category,achievement.Unlocked);
        }

        /// <summary>
        /// Locked tiles get one shared tint whatever their category and return early. Unlocked
        /// tiles are styled per category; Score has no case, so an unlocked Score tile keeps the
        /// tint, brightness, contrast and text colors it already had.
        /// </summary>
        public void SetDynamicProperties(Category achievementCategory, bool unlocked)
        {
            if (!unlocked)
            {
                _Icon.SetColor(ColorHelper.HexToColor("#0F3157FF"));
                _Icon.SetBrightness(0, true);
                _Icon.SetContrast(1f);
                _Background.SetColor(Color.white);
                _Background.SetBrightness(0,true);
                _Background.SetContrast(1f);
                _TitleText.color = ColorHelper.HexToColor("#0a101e");
                _MiddleText.color = ColorHelper.HexToColor("#0a101e");
                return;
            }

            switch (achievementCategory)
            {
                case Category.SinglePlayerWins:
                {
                    _Icon.SetColor(ColorHelper.HexToColor("#DB7A2CFF"));
                    _Icon.SetBrightness(0.1f, true);
                    _Icon.SetContrast(1.2f);
                    _Background.SetColor(ColorHelper.HexToColor("#DB7A2CFF"));
                    _Background.SetBrightness(0.1f, true);
                    _Background.SetContrast(1.2f);
                    _TitleText.color = ColorHelper.HexToColor("#792800");
                    _MiddleText.color = ColorHelper.HexToColor("#792800");
                    break;
                }
                case Category.MultiplayerWins:
                {
                    _Icon.SetColor(Color.white);
                    _Icon.SetBrightness(0, true);
                    _Icon.SetContrast(1f);
                    _Background.SetColor(Color.white);
                    _Background.SetBrightness(0, true);
                    _Background.SetContrast(1f);
                    _TitleText.color = ColorHelper.HexToColor("#5d5957");
                    _MiddleText.color = ColorHelper.HexToColor("#5d5957");
                    break;
                }
                case Category.WinStreak:
                {
                    _Icon.SetColor(ColorHelper.HexToColor("#FFCC00FF"));
                    _Icon.SetBrightness(0.06f, true);
                    _Icon.SetContrast(1.2f);
                    _Background.SetColor(ColorHelper.HexToColor("#FFCC00FF"));
                    _Background.SetBrightness(0.06f, true);
                    _Background.SetContrast(1.2f);
                    _TitleText.color = ColorHelper.HexToColor("#792800");
                    _MiddleText.color = ColorHelper.HexToColor("#792800");
                    break;
                }
                case Category.Unlock:
                    case Category.LeagueProgress:
                {
                    _Icon.SetColor(Color.white);
                    _Icon.SetBrightness(0, true);
                    _Icon.SetContrast(1f);
                    _Background.SetColor(Color.white);
                    _Background.SetBrightness(0, true);
                    _Background.SetContrast(1f);
                    _TitleText.color = ColorHelper.HexToColor("#5d5957");
                    _MiddleText.color = ColorHelper.HexToColor("#5d5957");
                    break;
                }
            }
            // The mask is switched off and then on again, after the unlocked styling only; the
            // locked branch returns before reaching this.
            _Icon.SetMaskGui(false);
            _Icon.SetMaskGui(true);
        }

        /// <summary>
        /// Only the category decides the flare color; LeagueProgress, Score and any other category
        /// fall to white.
        /// </summary>
        public Color GetFlareColor(Category achievementCategory)
        {
            switch (achievementCategory)
            {
                case Category.SinglePlayerWins:
                    return Color.cyan;
                
                case Category.MultiplayerWins:
                    return Color.magenta;

                case Category.WinStreak:
                    return Color.yellow;

                case Category.Unlock:
                    return Color.green;
                
                default:
                        return Color.white;
            }
        }

        public Color GetFillColor(Category achievementCategory, bool unlocked)
        {
            // The category argument is not read: locked gives white and unlocked gives one fixed
            // tint.
            if (!unlocked) return Color.white;

            return ColorHelper.HexToColor("#0F3157FF");
        }
    }
}
