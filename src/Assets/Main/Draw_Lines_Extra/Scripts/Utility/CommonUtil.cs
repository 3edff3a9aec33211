using UnityEngine;

namespace Assets.Main.Draw_Lines_Extra.Scripts.Utility
{
	public static class CommonUtil
	{
		// Plays the clip once at the position from a temporary object that removes itself when the clip ends.
		public static AudioSource PlayOneShotClipAt(AudioClip clip, Vector3 position)
		{
			var holder = new GameObject("OneShotAudio");
			holder.transform.position = position;
			var source = holder.AddComponent<AudioSource>();
			source.clip = clip;
			source.Play();
			Object.Destroy(holder, clip != null ? clip.length : 0f);
			return source;
		}

		public static string IntToString(int value)
		{
			return value.ToString();
		}
	}
}
