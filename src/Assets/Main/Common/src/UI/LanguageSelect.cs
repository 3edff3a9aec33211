/*
 * Fills a dropdown with one entry per language in GameSettings._Languages, each with its localized
 * name and a flag sprite. At startup it selects the current I2 Localization language, and
 * Selectindex switches languages. Options are built in list order, so a dropdown index maps
 * straight back to the same list element.
 */
using System.Collections.Generic;
using System.Linq;
using ArabicSupport;
using Assets.Main.TicTacToeGlow.src.app;
using Assets.Main.TicTacToeGlow.src.game.def;
using I2.Loc;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


namespace Assets.Main.Common.src.UI
{
    public class LanguageSelect : MonoBehaviour
    {
        /// <summary>
        /// Flag sprites read by GetLanguageIcon. Slot 0 is the fallback for any code without a
        /// case, so the array must be at least as long as the highest slot used.
        /// </summary>
        public Sprite[] _LanguageIcons;
        public Dropdown _SelectDropdown;


        void Start()
        {
            var options = CreateOptions();
            _SelectDropdown.AddOptions(options);

            // Matches the current language by _Name, falling back to the first option when nothing
            // matches. _Index becomes the dropdown position, so it must equal that language's
            // place in the list.
            var language = GameSettings._Languages.FirstOrDefault(x => x._Name == LocalizationManager.CurrentLanguage);
            _SelectDropdown.value = language == null ? 0 : language._Index;
        }

        public List<Dropdown.OptionData> CreateOptions()
        {
            return GameSettings._Languages.Select(lang =>
                                                      new Dropdown.OptionData(lang._LocalizedName,
                                                                              GetLanguageIcon(lang._Code))).ToList();
        }

        /// <summary>
        /// Codes are compared exactly, so a code with different casing gets the slot 0 icon.
        /// </summary>
        public Sprite GetLanguageIcon(string code)
        {
            switch (code)
            {
                case "cs":
                    return _LanguageIcons[1];

                case "pt-BR":
                    return _LanguageIcons[2];

                case "ar":
                    return _LanguageIcons[3];

                case "es":
                    return _LanguageIcons[4];

                case "de":
                    return _LanguageIcons[5];

                case "pl":
                    return _LanguageIcons[6];

                case "ru":
                    return _LanguageIcons[7];

                case "th":
                    return _LanguageIcons[8];

                case "it":
                    return _LanguageIcons[9];

                case "fr":
                    return _LanguageIcons[10];

                case "hi":
                    return _LanguageIcons[11];

                case "es-la":
                    return _LanguageIcons[12];

                case "ms":
                    return _LanguageIcons[13];

                case "tr":
                    return _LanguageIcons[14];

                case "ro":
                    return _LanguageIcons[15];

                case "ja":
                    return _LanguageIcons[16];

                case "he":
                    return _LanguageIcons[17];

                default:
                    return _LanguageIcons[0];
            }
        }

        /// <summary>
        /// The list lookups in the message run before LogEvent, so an out-of-range index throws
        /// before anything is logged. On success the first name in the message is the language
        /// being left.
        /// </summary>
        public void Selectindex(int index)
        {
            AnalyticsHelper.LogEvent(
                "Language",
                "Change",
                string.Format("Change From {0} to {1}",
                              LocalizationManager.CurrentLanguage,
                              GameSettings._Languages[index]._Name));

            LocalizationManager.CurrentLanguage = GameSettings._Languages[index]._Name;
        }


    }

}
