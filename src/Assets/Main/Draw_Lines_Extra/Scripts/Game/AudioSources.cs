/*
 * Keeps the first AudioSources object alive across scene loads and destroys any later copy, so its
 * audio isn't duplicated.
 */
using UnityEngine;

namespace Assets.Main.Draw_Lines_Extra.Scripts.Game
{

    public class AudioSources : MonoBehaviour
    {
        private static AudioSources audioSourcesInstance;

        private void Awake()
        {
            if (audioSourcesInstance == null)
            {
                audioSourcesInstance = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
