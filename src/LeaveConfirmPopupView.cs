/*
 * Confirmation popup that holds a leave callback and a cancel callback, which its creator supplies
 * through the setters before the user answers. Leave runs its callback and destroys the popup at
 * once. Cancel first plays a shrink animation and runs its callback and destroys the popup only
 * when that animation ends. Both paths clear IndependentPopupHandler's _ConfirmDialogVisible flag,
 * and OnDestroy removes the object from the handler's list of live popups.
 */
using DG.Tweening;
using Nordedor.Framework.UnityComponents.Goals;
using UnityEngine;
using UnityEngine.UI;
using Assets.Main.Common.src.MonoBehaviours;

public class LeaveConfirmPopupView : MonoBehaviour
{
    public Text _Description;

    private System.Action m_leaveAction;
    private System.Action m_CancelAction;

    void Start()
    {
        // Starts at zero scale, so the popup stays invisible until Show grows it.
        transform.localScale = Vector3.zero;    
    }

    public void SetDescription(string desc)
    {
        _Description.text = desc;
    }

    public void SetLeaveAction(System.Action leaveAction)
    {
        m_leaveAction = leaveAction;
    }

    public void SetCancelAction(System.Action cancelAction)
    {
        m_CancelAction = cancelAction;
    }

    public void Show()
    {
        var sq = DOTween.Sequence();
        // Overshoots to 1.1 over 0.3 s, then settles back to 1 in 0.05 s.
        sq.Append(transform.DOScale(new Vector3(1.1f,1.1f),0.3f))
            .Append(transform.DOScale(new Vector3(1,1), 0.05f));
        sq.Play();
    }

    public void Hide()
    {
        // A destroyed Unity object tests false here, so no tween is built on a popup that is
        // already gone.
        if (gameObject)
        {
            var sq = DOTween.Sequence();
            sq.Append(transform.DOScale(new Vector3(1.1f,1.1f),0.05f))
                .Append(transform.DOScale(new Vector3(0,0),0.2f))
                .AppendCallback(() =>
                {
                    // The cancel callback runs only after the roughly 0.25 s shrink has finished,
                    // not when Cancel is called.
                    m_CancelAction();
                    Destroy(gameObject);
                    IndependentPopupHandler._Instance._ConfirmDialogVisible = false;
                });
            sq.Play();
        }
       

    }

    public void Leave()
    {
        // Unlike Cancel, Leave plays no animation, and the callback runs before the object is
        // destroyed.
        m_leaveAction();
        Destroy(gameObject);
        IndependentPopupHandler._Instance._ConfirmDialogVisible = false;
    }

    public void Cancel()
    {
        Hide();
    }

    void OnDestroy()
    {
        if (IndependentPopupHandler._Instance)
        {
            IndependentPopupHandler._Instance._AliveIndependentPopups.Remove(gameObject);
        }
    }
}
