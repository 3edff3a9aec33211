/*
 * Shows a tutorial overlay only on levels 1 to 3 of mission 1, firing one Animator trigger per
 * level, and hides itself on the first mouse-down reported by the SaveMouseDown component.
 */
using UnityEngine;
using Assets.Main.Draw_Lines_Extra.Scripts.Game;
using Nordedor.Framework.Utils.Extensions;
using Assets.Main.src.app.utils;

public class LinesTutorialScript : MonoBehaviour
{
    public Animator _Animator;
    public SaveMouseDown _MouseDown;

	// Use this for initialization
	void Start ()
    {
        Refresh();
	}

    public void Refresh()
    {
        int missionNumber = Mission.selectedMission.ID;
        int levelNumber = TableLevel.selectedLevel.ID;

        // Click is subscribed before the mission and level checks, so it is registered even when
        // the overlay ends up hidden.
        _MouseDown.DOWN.AddListener(Click);

        if(missionNumber == 1)
        {
            switch (levelNumber)
            {
                case 1:
                    gameObject.Activate();
                    _Animator.SetTrigger("step01");
                    break;
                case 2:
                    gameObject.Activate();
                    _Animator.SetTrigger("step02");
                    break;
                case 3:
                    gameObject.Activate();
                    _Animator.SetTrigger("step03");
                    break;
                // Any other level of mission 1 fires the "none" trigger before hiding, while other
                // missions only deactivate.
                default:
                    _Animator.SetTrigger("none");
                    gameObject.Deactivate();
                    break;
            }
        }
        else
        {
            gameObject.Deactivate();
        }
    }
	
    /// <summary>
    /// Dismisses the overlay by firing "none" so the animator leaves its tutorial step, then
    /// deactivating the object.
    /// </summary>
    private void Click()
    {        
        _Animator.SetTrigger("none");
        gameObject.Deactivate();

        
    }
}
