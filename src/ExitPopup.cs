/*
 * Shows the exit confirmation dialog: its Yes button plays the click sound and quits the
 * application, and back navigation closes the dialog through Frontend.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Game.SpotIt;

public class ExitPopup : View
{
    [SerializeField]
    private Button m_YesButton;
    

    /// <summary>
    /// The listener added here is removed in OnDeinitialze, so the button never keeps a handler
    /// from an earlier initialization.
    /// </summary>
    protected override void OnInitialze()
    {
        this.m_YesButton.onClick.AddListener(OnYesButtonClicked);
    }

    protected override void OnEnabled()
    {
        
    }

    protected override void OnDisabled()
    {
        
    }

    protected override void OnDeinitialze()
    {
        this.m_YesButton.onClick.RemoveListener(OnYesButtonClicked);
    }

    public override void OnBack()
    {
        base.OnBack();

        Frontend.CloseView(this.GetType());
        
    }


    private void OnYesButtonClicked()
    {
        Frontend.PlayButtonClicked();

        // In the Unity editor this call does nothing, so the Yes button only shows an effect in a
        // built player.
        Application.Quit();
    }
}
