/*
 * Calls ShowAd when the scene starts; ShowAd and OnDestroy have empty bodies, so nothing else
 * happens.
 */
using UnityEngine;


namespace Assets.Main.Draw_Lines_Extra.Scripts.Game
{
    public class SceneStartup : MonoBehaviour
    {
        private void Start()
        {
            ShowAd();
        }

        public void ShowAd()
        {

        }

        private void OnDestroy()
        {

        }
    }
}
