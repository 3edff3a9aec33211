/*
 * Shows a tutorial overlay that frames a target area with a description. Show with a Transform
 * follows that RectTransform each frame in Update, while Show with a Rect sets a fixed rectangle
 * and stops following. A click on the view port hides the guide after _HideDelay and runs the
 * caller's action. Clear removes the listeners and hides the guide at once.
 */
using System;
using Nordedor.Framework.Utils.TimeManazment;
using UnityEngine;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using UnityEngine.UI;
using Assets.Main.Common.src.MonoBehaviours;

public class TutorialGuideScript : MonoBehaviour
{

    public FocusedRectView _TutorialView;
    public Text _Description;
    public bool _ShowOnFirstSession;
    public bool _Clicked;
    public float _HideDelay;
    
     RectTransform m_Target;

    public void Show(Transform target, string description, Action click)
    {
        Init(description, click);
        m_Target = target.GetComponent<RectTransform>();
    }

    private void Init(string description, Action click)
    {
        _Description.text = description;
        SetVisible(true);
        // Earlier listeners are removed so that a new Show does not also run the previous step's
        // action.
        _TutorialView.VIEW_PORT_CLICK.RemoveAllListeners();
        _TutorialView.VIEW_PORT_CLICK.AddListener(Hide);
        _TutorialView.VIEW_PORT_CLICK.AddListener(click);
    }

    public void Show(Rect target, string description, Action click)
    {
        Init(description, click);
        m_Target = null;
        _TutorialView.SetRectangle(target);
    }

    void OnEnable()
    {

        if (_ShowOnFirstSession)
        {
            // With _ShowOnFirstSession set, the guide shows only in the first session and only
            // until it has been clicked.
            SetVisible(!_Clicked && GameModel.Instance._GameState.SessionCounter <= 1);
            _TutorialView.VIEW_PORT_CLICK.AddListener(Hide);
            
        }
    }

    public void SetVisible(bool active)
    {
        // Only child objects are toggled, so this component stays active and its Update keeps
        // running while hidden.
        foreach (Transform guideChild in transform)
        {
            guideChild.gameObject.SetActive(active);
        }
    }

    public void Hide()
    {
        TimeoutSingleton.Add(_HideDelay, () => SetVisible(false));
        _Clicked = true;
    }

    public void Clear()
    {
        _TutorialView.VIEW_PORT_CLICK.RemoveAllListeners();
        SetVisible(false);
    }

    void Update()
    {
        if (m_Target)
        {
            // The target's world position is converted into the view's local space and paired with
            // the target's sizeDelta to form the highlighted rectangle.
            var localPosition = _TutorialView.transform.InverseTransformPoint(m_Target.position);
            var target = new Rect(localPosition.x, localPosition.y,
                m_Target.sizeDelta.x, m_Target.sizeDelta.y);
            _TutorialView.SetRectangle(target);
        }
    }
}
