/*
 * Coroutine that loads a scene by name asynchronously and finishes only when the load is done; a
 * null or empty name ends it at once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Main.Draw_Lines_Extra.Scripts.Game
{
    public class SceneLoader
    {
        public static IEnumerator LoadSceneAsync(string sceneName)
        {
            if (!string.IsNullOrEmpty(sceneName))
            {
                AsyncOperation operation = SceneManager.LoadSceneAsync(sceneName);
                while (!operation.isDone)
                {
                    // Yields once per frame while polling the operation.
                    yield return 0;
                }
            }
        }
    }
}
