/*
 * Draws the line across a winning streak of symbols, colored for the symbol type, and drives its
 * animator to show or hide it. Endpoints are set first with SetLine. Show then refreshes the line
 * renderer before swapping sprites and setting animator parameters.
 */
using Assets.Main.Common.src.MonoBehaviours;
using Assets.Main.TicTacToeGlow.src.app.ui.Grid;
using Nordedor.Framework.Utils.Helpers;
using Nordedor.Framework.Utils.TimeManazment;
using UnityEngine;
using UnityEngine.UI;

public class StreakScript : MonoBehaviour
{

    public CustomLineRenderer _LineRender;
    public Animator _Animator;
    public SpriteChangesScript _SpriteChanges;
    public ParticleSystemAdvanced _ParticleSystemAdvanced;

    public Vector3 _Start
    {
        get { return _LineRender._StartPosition; }
    }

    public Vector3 _End
    {
        get { return _LineRender._EndPosition; }
    }

    public void SetLine(Transform start, Transform end)
    {
        _LineRender._StartPosition = start.position;
        _LineRender._EndPosition = end.position;
    }

    public void SetLine(Vector3 start, Vector3 end)
    {
        _LineRender._StartPosition = start;
        _LineRender._EndPosition = end;
    }

    public void Show(int type, bool animate,Vector3 addRotation = new Vector3())
    {
        _LineRender.Refresh(addRotation);
        _SpriteChanges.SetType(type);
        if (animate) {
            // An animated show sets Duration to 1 and fires ChangeState. A show without animation
            // just sets Visible.
            _Animator.SetFloat( "Duration" , 1f);
            _Animator.SetTrigger("ChangeState");
        }else
        {
            _Animator.SetBool("Visible", true);
        }
    }

    public void Hide(bool animate)
    {
        if(animate)
        {
            _Animator.SetFloat("Duration", 2.5f);
            // An animated hide keeps Visible true and fires ChangeState 0.1 seconds later with
            // Duration 2.5. The exit therefore runs through the state change, not through clearing
            // Visible.
            _Animator.SetBool("Visible", true);
            TimeoutSingleton.Add(0.1f, () => {

                _Animator.SetTrigger("ChangeState");
            });
        }else
        {
            _Animator.SetBool("Visible", false);
        }

    }

}
