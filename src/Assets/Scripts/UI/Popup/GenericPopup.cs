/*
 * Configures one reusable popup prefab as an OK, Yes/No, Rate-us or two-action dialog through
 * chainable setters, and routes its buttons to replaceable callbacks. ScreenHolder calls Init each
 * time the popup opens, which clears all callbacks and reapplies the current type. Callers should
 * therefore configure the popup after ShowScreen returns, and call SetType before the caption,
 * action and close setters. GenericPopupSetup bundles such a configuration so it can be applied in
 * one call.
 */
using Assets.Scripts.UI.Popup;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using strange.extensions.signal.impl;
using Assets.Main.TicTacToeGlow.src.app;

public class GenericPopup : BasePopupScreen
{
    public GenericPopupType Type;

    public Text Caption;
    public Text Description;
    public Image Icon;

    public Text ConfirmButtonCaption;
    public Text Confirm2ButtonCaption;
    public Text YesButtonButtonCaption;
    public Text NoButtonButtonCaption;

    public Button YesButton;
    public Button NoButton;
    public Button ConfirmButton;
    public Button Confirm2Button;
    public Button RateUsButton;

    public Signal CONFIRM_ACTION = new Signal();
    public Signal CONFIRM_2_ACTION = new Signal();
    public Signal DECLINE_ACTION = new Signal();

    private bool m_confirmClose = true;

    protected void Start()
    {
        // The Yes and Confirm buttons both trigger the first confirm action.
        if (YesButton)
            YesButton.onClick.AddListener(Confirm1ActionClick);

        if (NoButton)
            NoButton.onClick.AddListener(DeclineActionClick);

        if (ConfirmButton)
            ConfirmButton.onClick.AddListener(Confirm1ActionClick);

        if (Confirm2Button)
            Confirm2Button.onClick.AddListener(Confirm2ActionClick);

        if (RateUsButton)
            RateUsButton.onClick.AddListener(RateUsClick);
    }

    /// <summary>
    /// Escape counts as declining: the decline callback runs and then the popup closes.
    /// </summary>
    public override void Back()
    {
        DECLINE_ACTION.Dispatch();
        ScreenHolder.Instance.CloseLastPopup();
    }

    public override void Init(params object[] initParams)
    {
        base.Init(initParams);
        // Callbacks from an earlier opening are dropped, so each use has to set its own.
        CONFIRM_ACTION.RemoveAllListeners();
        CONFIRM_2_ACTION.RemoveAllListeners();
        DECLINE_ACTION.RemoveAllListeners();
        SetType(Type);
    }

    public GenericPopup SetType(GenericPopupType type)
    {
        // Every optional element is hidden first, and only the elements of the chosen type are
        // shown again.
        if (Caption)
            Caption.gameObject.Deactivate();

        if (Description)
            Description.gameObject.Deactivate();

        if (Icon)
            Icon.gameObject.Deactivate();

        if (YesButton)
            YesButton.gameObject.Deactivate();

        if (NoButton)
            NoButton.gameObject.Deactivate();

        if (ConfirmButton)
            ConfirmButton.gameObject.Deactivate();

        if (Confirm2Button)
            Confirm2Button.gameObject.Deactivate();

        if (RateUsButton)
            RateUsButton.gameObject.Deactivate();

        Type = type;
        if (type == GenericPopupType.Ok)
        {
            if (ConfirmButton)
                ConfirmButton.gameObject.Activate();
        }
        else if(type == GenericPopupType.YesNo)
        {
            if (YesButton)
                YesButton.gameObject.Activate();
            if (YesButtonButtonCaption)
                YesButtonButtonCaption.text = "Yes";
            if (NoButton)
                NoButton.gameObject.Activate();
            if (NoButtonButtonCaption)
                NoButtonButtonCaption.text = "No";
        }
        else if (type == GenericPopupType.RateUs)
        {
            if (RateUsButton)
                RateUsButton.gameObject.Activate();
        }
        else if (type == GenericPopupType.TwoActions)
        {
            if (ConfirmButton)
                ConfirmButton.gameObject.Activate();
            if (Confirm2Button)
                Confirm2Button.gameObject.Activate();
        }

        // SetType restores close-on-confirm, so SetConfirmClose(false) has to be called after it.
        m_confirmClose = true;

        return this;
    }

    public GenericPopup SetCaption(string caption)
    {
        // Unlike the button setters, this does not check Caption, so the field must be assigned.
        Caption.gameObject.Activate();
        Caption.text = caption;
        return this;
    }

    public GenericPopup SetConfirmClose(bool close)
    {
        m_confirmClose = close;
        return this;
    }

    public GenericPopup SetDescription(string description)
    {
        Description.gameObject.Activate();
        Description.text = description;
        return this;
    }

    public GenericPopup SetConfirmButtonCaption(string caption)
    {
        // For Yes/No popups the confirm caption goes to the Yes button; for every other type it
        // goes to the Confirm button.
        if (ConfirmButtonCaption && Type != GenericPopupType.YesNo)
        {
            ConfirmButtonCaption.text = caption;
        }
        if (YesButtonButtonCaption && Type == GenericPopupType.YesNo)
        {
            YesButtonButtonCaption.text = caption;
        }
        return this;
    }

    public GenericPopup SetDeclineButtonCaption(string caption)
    {
        if (NoButtonButtonCaption)
            NoButtonButtonCaption.text = caption;
        return this;
    }

    public GenericPopup SetSecondConfirmButtonCaption(string caption)
    {
        Confirm2ButtonCaption.text = caption;
        return this;
    }

    public GenericPopup SetIcon(Sprite icon)
    {
        Icon.gameObject.Activate();
        Icon.sprite = icon;
        return this;
    }

    public GenericPopup SetConfirmAction(System.Action action)
    {
        // Each action setter replaces the earlier listener instead of adding another one.
        CONFIRM_ACTION.RemoveAllListeners();
        CONFIRM_ACTION.AddListener(action);
        return this;
    }

    public GenericPopup SetSecondConfirmAction(System.Action action)
    {
        CONFIRM_2_ACTION.RemoveAllListeners();
        CONFIRM_2_ACTION.AddListener(action);
        return this;
    }

    public GenericPopup SetDeclineAction(System.Action action)
    {
        DECLINE_ACTION.RemoveAllListeners();
        DECLINE_ACTION.AddListener(action);
        return this;
    }

    public void Confirm1ActionClick()
    {
        CONFIRM_ACTION.Dispatch();

        // When close-on-confirm is off, the popup stays open after the action runs.
        if (m_confirmClose)
            ScreenHolder.Instance.CloseLastPopup();
    }

    public void Confirm2ActionClick()
    {
        CONFIRM_2_ACTION.Dispatch();
        if (m_confirmClose)
            ScreenHolder.Instance.CloseLastPopup();
    }

    public void DeclineActionClick()
    {
        DECLINE_ACTION.Dispatch();
        // Declining always closes the popup, whatever close-on-confirm is set to.
        ScreenHolder.Instance.CloseLastPopup();
    }

    public void RateUsClick()
    {
        // Notifies the rate-us mediator, opens the store page for this app's identifier, and then
        // closes the popup.
        RateUsMediator.Instance.RateClicked();
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
        ScreenHolder.Instance.CloseLastPopup();
    }
}

namespace Assets.Scripts.UI.Popup
{
    public class GenericPopupSetup
    {
        public GenericPopupType Type;
        public string Caption;
        public string Description;
        public string ConfirmButtonCaption;
        public string Confirm2ButtonCaption;
        
        public Sprite icon;

        public GenericPopup Setup(GenericPopup popup)
        {
            // The type is applied first because SetType hides everything the later setters show;
            // empty or null strings and a null icon leave their elements hidden.
            popup.SetType(Type);

            if (!string.IsNullOrEmpty(Caption))
                popup.SetCaption(Caption);

            if (!string.IsNullOrEmpty(Description))
                popup.SetDescription(Description);

            if (!string.IsNullOrEmpty(ConfirmButtonCaption))
                popup.SetConfirmButtonCaption(ConfirmButtonCaption);

            if (!string.IsNullOrEmpty(Confirm2ButtonCaption))
                popup.SetSecondConfirmButtonCaption(Confirm2ButtonCaption);
            if(icon!=null)
                popup.SetIcon(icon);
            return popup;
        }
    }
}
