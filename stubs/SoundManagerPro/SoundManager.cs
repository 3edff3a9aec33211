// Stand-in for Sound Manager Pro (audio asset): keeps the mute flags, the SFX volume and the music connection
// (playlist) that is playing; plays nothing. Compiled into the game's assembly, as it takes the project's
// SoundDuckingSetting enum.
using System;
using UnityEngine;

public static class SoundManager
{
    public static bool IsSFXMuted { get; private set; }
    public static bool IsMusicMuted { get; private set; }
    public static float VolumeSFX { get; private set; } = 1f;
    public static string CurrentConnection { get; private set; }

    public static AudioSource PlaySFX(string clipName, bool looping = false, float delay = 0f, float volume = float.MaxValue,
        float pitch = float.MaxValue, Vector3 location = default(Vector3), Action<AudioSource> runOnEndFunction = null,
        SoundDuckingSetting duckingSetting = SoundDuckingSetting.DoNotDuck, float duckVolume = 0f, float duckPitch = 1f)
    {
        return null;
    }

    public static AudioSource PlaySFX(AudioClip clip, bool looping = false, float delay = 0f, float volume = float.MaxValue,
        float pitch = float.MaxValue, Vector3 location = default(Vector3), Action<AudioSource> runOnEndFunction = null,
        SoundDuckingSetting duckingSetting = SoundDuckingSetting.DoNotDuck, float duckVolume = 0f, float duckPitch = 1f)
    {
        return null;
    }

    public static AudioClip LoadFromGroup(string group)
    {
        return Resources.Load<AudioClip>(group);
    }

    public static void MuteSFX(bool mute)
    {
        IsSFXMuted = mute;
    }

    public static void MuteMusic(bool mute)
    {
        IsMusicMuted = mute;
    }

    public static void SetVolumeSFX(float volume)
    {
        VolumeSFX = volume;
    }

    public static void PlayConnection(string connectionName, bool forceRestart = false)
    {
        CurrentConnection = connectionName;
    }
}
