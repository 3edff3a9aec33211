/*
 * Saved state for the bubble shooter mode and its promo. _DisplayPromo is computed from the saved
 * flags and, being XmlIgnore, is not written out. It is true when onboarding is forced, or when
 * the game is enabled, the promo is set to show and it has not been clicked.
 */
using System;
using System.Xml.Serialization;

namespace Assets.Main.TicTacToeGlow.src.app.model
{
    [Serializable]
    public class BubbleShhoterGameStateVO
    {        
        public bool _GameEnabled;
        public int _BubbleLevelCount = 120;
        
        public bool _ShowPromo;
        public bool _PromoClicked;
        public bool _ExitPromoDiplayed;
        public bool _ForceOnboarding;
        public int _PromoLaterClicked;

        [XmlIgnore]public bool _DisplayPromo { get { return _ForceOnboarding|| (_GameEnabled && _ShowPromo && !_PromoClicked); } }
    }
}
