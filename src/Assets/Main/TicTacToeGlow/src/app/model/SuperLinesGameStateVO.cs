/*
 * Serializable flags that decide whether a promo is shown, combined by the _DisplayPromo property.
 */
using System;
using System.Xml.Serialization;

namespace Assets.Main.TicTacToeGlow.src.app.model
{
    [Serializable]
    public class SuperLinesGameStateVO
    {
        public bool _GameEnabled;
        public bool _ShowPromo;
        public bool _PromoClicked;
        public bool _ExitPromoDiplayed;
        public bool _ForceOnboarding;
        public int _PromoLaterClicked;

        [NonSerialized]
        public int _LinesLevelCount = 1040;

        [XmlIgnore]
        public bool _DisplayPromo
        {
            get
            {
                // Forced onboarding always shows the promo. Otherwise the game must be enabled,
                // the promo switched on, and the promo not yet clicked.
                return _ForceOnboarding || (_GameEnabled && _ShowPromo && !_PromoClicked);
            }
        }
    }
}
