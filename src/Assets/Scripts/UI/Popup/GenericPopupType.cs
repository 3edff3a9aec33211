/*
 * Layouts a generic popup can take, from confirm dialogs to toasts.
 */
namespace Assets.Scripts.UI.Popup {
    public enum GenericPopupType {
        Confirm,

        Toast,

        Ok,

        RateUs,

        TwoActions,

        YesNo
    }
}
