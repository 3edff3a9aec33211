using Assets.NordeDor.Unity.Framework.Screen.engine;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.GlowChess.src.ui
{
    public class GlowChessInitScene : MonoBehaviour
    {
       
        // Start is called before the first frame update
        void Start()
        {
           ScreenHolder.Instance.ShowScreen(ScreenIds.GlowChess.ChessMainMenuScreen);
        }

        // Update is called once per frame
        void Update()
        {
 
          
            
        }
    }
}
