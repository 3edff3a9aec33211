/*
 * Plays a star-rating animation. SetStars records a pending count, and the next Update starts the
 * FadeStars coroutine once and resets the count to -1. FadeStars waits 0.5 s, then for each star
 * plays the star sound and fires that star's animator Running trigger, 0.5 s apart, so three stars
 * finish 1.5 s after the start.
 */
using System.Collections;
using UnityEngine;

public class StarsPanel : MonoBehaviour {

    public Animator _FirstStar;
    public Animator _SecodnStar;
    public Animator _ThirdStar;

    public AudioClip _starSoundEfect;

    /// <summary>
    /// -1 means nothing is pending; Update acts only on values above zero.
    /// </summary>
    private int m_stars = -1;

    public void SetStars(int stars)
    {
        m_stars = stars;
    }
    public IEnumerator FadeStars(int stars)
    {
        float delay = 0.5f;
        yield return new WaitForSeconds(delay);

        // Counts above 3 still start the coroutine, but only the initial wait runs.
        if (stars == 1)
        {
            Assets.Main.Draw_Lines_Extra.Scripts.Utility.CommonUtil.PlayOneShotClipAt(_starSoundEfect, Vector3.zero);            _FirstStar.SetTrigger("Running");
        }
        else if (stars == 2)
        {
            Assets.Main.Draw_Lines_Extra.Scripts.Utility.CommonUtil.PlayOneShotClipAt(_starSoundEfect, Vector3.zero);            _FirstStar.SetTrigger("Running");
            yield return new WaitForSeconds(delay);
            Assets.Main.Draw_Lines_Extra.Scripts.Utility.CommonUtil.PlayOneShotClipAt(_starSoundEfect, Vector3.zero);
            _SecodnStar.SetTrigger("Running");
        }
        else if (stars == 3)
        {
            Assets.Main.Draw_Lines_Extra.Scripts.Utility.CommonUtil.PlayOneShotClipAt(_starSoundEfect, Vector3.zero);            _FirstStar.SetTrigger("Running");
            yield return new WaitForSeconds(delay);
            Assets.Main.Draw_Lines_Extra.Scripts.Utility.CommonUtil.PlayOneShotClipAt(_starSoundEfect, Vector3.zero);
            _SecodnStar.SetTrigger("Running");
            yield return new WaitForSeconds(delay);
            Assets.Main.Draw_Lines_Extra.Scripts.Utility.CommonUtil.PlayOneShotClipAt(_starSoundEfect, Vector3.zero);
            _ThirdStar.SetTrigger("Running");
        }

        yield return 0;
    }

    void Update()
    {
        if (m_stars > 0)
        {
            StartCoroutine(FadeStars(m_stars));
            m_stars = -1;
        }
    }
}
