using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;

namespace Assets.Main.TicTacToeGlow.src.app.screens.popup
{
    // The promoted game (Popup/CrossPromoGamePopup, shown by CrossPromoMediator with the promo type drawn from the
    // server config): More games opens its store page, Back closes.
    public class CrossPromoGamePopupView : BasePopupScreen
    {
        private int m_type;

        public override void Init(object[] initParams)
        {
            base.Init(initParams);
            m_type = (int) initParams[0];
        }

        public void MoreGameClick()
        {
            CrossPromoMediator.Instance.MoreGameClick(m_type);
            ScreenHolder.Instance.CloseLastPopup();
        }
    }
}
