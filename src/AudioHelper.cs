/*
 * Plays one-shot sound effects on temporary objects, builds persistent audio objects that an
 * attached animation can fade, and mutes or restores every audio source in the scene. One-shot
 * objects are destroyed after their clip length. Fade objects survive scene loads until
 * FadeAudioObject destroys them. DisableAllAudio stores each source's volume in the shared
 * audioVolumes list, and EnableAllAudio reads those volumes back by position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioHelper : MonoBehaviour {

    /// <summary>
    /// Volumes saved by DisableAllAudio, in the order FindObjectsOfType returned the sources; null
    /// until the first mute.
    /// </summary>
    public static List<float> audioVolumes;

    public static void CreatePlayAudioObject(AudioClip aClip) 
    {  
       CreatePlayAudioObject(aClip, 1);
   }

   public static void CreatePlayAudioObject(AudioClip aClip, float vol)
   {
     CreatePlayAudioObject(aClip, vol, "AudioPlayObject");
    }
   public static void CreatePlayAudioObject(AudioClip aClip, float vol, string objName)
   {
    GameObject newObject = new GameObject(objName);
    newObject.transform.position = Vector3.zero;    
    newObject.AddComponent<AudioSource>();
    AudioSource audioSource = newObject.GetComponent<AudioSource>();
    audioSource.playOnAwake = false;
    audioSource.rolloffMode = AudioRolloffMode.Linear;
    audioSource.loop = false;
    audioSource.clip = aClip;    
    audioSource.volume = vol;    
    audioSource.mute = !sfxEnabled;
    audioSource.Play();
    // The object is destroyed once the clip's length has passed, so aClip must not be null and no
    // object is left behind after playback.
    Destroy(newObject, aClip.length);    
}

/// <summary>
/// Coroutine to run with StartCoroutine. A positive fadeSpeed plays the fade animation forward from
/// its start. A negative one plays it backward from its end, waits until it stops, then destroys
/// the object. Without an Animation, a zero or negative speed destroys the object at once.
/// </summary>
public static IEnumerator FadeAudioObject(GameObject aObject, float fadeSpeed) 
{
    Animation apAnim = aObject.GetComponent<Animation>();
    AudioSource aSource = aObject.GetComponent<AudioSource>();
    if(apAnim == null) {
        if(fadeSpeed <= 0) {
            Destroy(aObject);
        }
        if(fadeSpeed > 0 && aSource != null) {
            aSource.Play();
        }
        yield return null;      
        yield break;
    }
    if(fadeSpeed < 0) {
        apAnim[apAnim.clip.name].time = apAnim[apAnim.clip.name].length;
    }else {
        apAnim[apAnim.clip.name].time = 0;
    }    
    apAnim[apAnim.clip.name].speed = fadeSpeed; 
    if(!aSource.isPlaying) {
        aSource.Play();
    }
    apAnim.Play();
    if(fadeSpeed < 0) {
        while(apAnim.isPlaying) {
            yield return new WaitForEndOfFrame();
        }
        Destroy(aObject);
    }
}

public static GameObject CreateGetFadeAudioObject(AudioClip aClip) 
{  
 return CreateGetFadeAudioObject(aClip, true);
}
public static GameObject CreateGetFadeAudioObject(AudioClip aClip, bool dLoop)
{
   return CreateGetFadeAudioObject(aClip, dLoop, null);
}    
public static GameObject CreateGetFadeAudioObject(AudioClip aClip, bool dLoop, AnimationClip fadeClip)
{
    return CreateGetFadeAudioObject(aClip, dLoop, fadeClip, "ReturnedAudioPlayObject");
}
public static GameObject CreateGetFadeAudioObject(AudioClip aClip, bool dLoop, AnimationClip fadeClip, string objName) 
{    
    GameObject newObject = new GameObject(objName);    
    newObject.transform.position = Vector3.zero;
    // Kept across scene loads, so the caller holds it until FadeAudioObject destroys it.
    DontDestroyOnLoad(newObject);
    newObject.AddComponent<AudioSource>();
    AudioSource audioSource = newObject.GetComponent<AudioSource>();
    audioSource.playOnAwake = false;
    audioSource.rolloffMode = AudioRolloffMode.Linear;
    audioSource.loop = dLoop;
    audioSource.clip = aClip;    
    audioSource.volume = 1;      
    if(fadeClip != null) {
        // The fade clip is registered but not played automatically; FadeAudioObject drives it by
        // setting its time and speed.
        Animation apAnim =  newObject.AddComponent<Animation>();
        apAnim.AddClip(fadeClip, fadeClip.name);
        apAnim.clip = fadeClip;
        apAnim.playAutomatically = false;
    }
    return newObject;
}

public static void SetAudioEnable(bool enable) 
{
    AudioListener.volume = enable ? 1 : 0;
}
private static bool sfxEnabled = true;
public static void SetAudioSfxEnable(bool enable) 
{
    sfxEnabled = enable;
}
public static void EnableAllAudio()
{
    int index = 0;
    foreach(AudioSource item in Object.FindObjectsOfType(typeof(AudioSource)) as AudioSource[]) 
    {
        // Sources missing from the saved list, or all sources when nothing was saved, get full
        // volume.
        item.volume = AudioHelper.audioVolumes != null && index < AudioHelper.audioVolumes.Count ? AudioHelper.audioVolumes[index] : 1;
        index++;
    }
}

public static void DisableAllAudio() 
{
    // The list is replaced on every call, so muting twice before restoring saves zeros.
    AudioHelper.audioVolumes = new List<float>();
    foreach(AudioSource item in Object.FindObjectsOfType(typeof(AudioSource)) as AudioSource[]) 
    {    
        AudioHelper.audioVolumes.Add(item.volume);
        item.volume = 0;
    }
}
}
