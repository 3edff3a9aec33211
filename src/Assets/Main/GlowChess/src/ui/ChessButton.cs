using GameDataEditor;
using UnityEngine;

namespace Assets.Main.GlowChess.src.ui
{
    public class ChessButton : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
            
        }
    
        // Update is called once per frame
        void Update()
        {
        
        }

        public void Click()
        {

        }
    }
}
