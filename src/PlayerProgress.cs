/*
 * Shows a finished/total count with a fill bar, and animates a star flying across the canvas that
 * ends by briefly turning on a shine animation. FlyStar_Coroutine moves a spawned star each frame,
 * then calls PlayStarShine(1), which schedules StopStarShine to switch the shine off after the
 * delay.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Nordedor.Framework.Utils;

public class PlayerProgress : MonoBehaviour
{
    const float DEFAULT_STAR_MOVE_SPEED = 400;

    [SerializeField]
    Text m_ProgressText;
    [SerializeField]
    Text m_TotalText;
    [SerializeField]
    Image m_Progress;
    [SerializeField]
    DynamicMaterialAnimator m_StarShine;
    [SerializeField]
    GameObject m_StarMovePrefab;

    Coroutine m_StopShineRoutine;

    void OnEnable()
    {
        m_StarShine.enabled = false;
    }

    public void Set(int finished, int total)
    {
        m_ProgressText.text = finished.ToString();
        m_TotalText.text = total.ToString();
        // For example, 3 of 12 gives a fill of 0.25.
        m_Progress.fillAmount = (float)finished / (float)total;
    }

    public void PlayStarShine(float duration = 0)
    {
        m_StarShine.enabled = true;
        // Cancelling the earlier timer stops it from turning the shine off partway through this
        // newer play.
        if(m_StopShineRoutine != null)
        {
            StopCoroutine(m_StopShineRoutine);
            m_StopShineRoutine = null;
        }
        // A duration of zero leaves the shine on with no timer.
        if(duration != 0)
        {
            m_StopShineRoutine = StartCoroutine(StopStarShine(duration));
        }
    }

    public IEnumerator FlyStar_Coroutine(Vector3 fromPos, Vector3 desiredPos, float moveSpeed = DEFAULT_STAR_MOVE_SPEED)
    {
        GameObject starGo = Instantiate(m_StarMovePrefab, transform);
        Transform starTransform = starGo.transform;
        Image starImg = starGo.GetComponent<Image>();
        var effect = starGo.GetComponentInChildren<ParticleSystem>().emission;

        while (Vector3.Distance(fromPos, desiredPos) > 0.1f)
        {
            // At the default speed and a canvas X scale of 1, a 0.016-second frame moves the star
            // 6.4 units.
            fromPos = Vector3.MoveTowards(fromPos, desiredPos, moveSpeed * Time.deltaTime * CanvasScalerCustom.Instance._CanvasScaleX);
            starTransform.position = fromPos;
            yield return null;
        }

        // The star is hidden and its emission stopped rather than destroyed at once, so particles
        // already emitted can finish during the two-second delayed destroy.
        starImg.enabled = false;
        effect.enabled = false;
        PlayStarShine(1);
        Destroy(starGo, 2);
    }

    IEnumerator StopStarShine(float delay)
    {
        yield return new WaitForSeconds(delay);
        m_StarShine.enabled = false;
    }
}
