/*
 * Draws a column of debug buttons with Unity's immediate-mode GUI. AddButton stores a label, a
 * click callback and a rectangle placed below the buttons already added. OnGUI draws the buttons
 * in the order they were added and runs a button's callback on the event that clicks it.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Assets.External_Assets.Utils
{
    public class GuiLayerView : MonoBehaviour
    {

        float buttonWidth;
        float buttonHeight;
        List<ButtonGui> m_buttons = new List<ButtonGui>();

        Texture2D blackTexture;
        void Awake()
        {
            buttonWidth = 0.25f * Screen.width;
            buttonHeight = 0.05f * Screen.height;
            blackTexture = new Texture2D(1, 1);
            blackTexture.SetPixel(0, 0, Color.black);
            blackTexture.Apply();
        }
        public void OnGUI()
        {

            // These writes change the active GUI skin, so other OnGUI code that uses the same skin
            // gets this style too.
            GUI.skin.button.fontSize = (int)(0.035f * Screen.width);
            GUI.skin.button.normal.background = blackTexture;
            GUI.skin.button.fontSize = Screen.width / 35;
            for (int i = 0; i < m_buttons.Count; i++)
            {
                ButtonGui button = m_buttons[i];
                if (GUI.Button(button.rec, button.context))
                {
                    button.action();
                }
            }
        }
        public void AddButton(string text, System.Action action)
        {

            GUIContent context = new GUIContent();
            context.text = text;
            // Rows are 1.25 button heights apart, below a 10-pixel margin. On a screen 1920 pixels
            // high the button height is 96, so the button at index 2 starts at y = 250.
            m_buttons.Add(new ButtonGui(new Rect(10, (m_buttons.Count) * (buttonHeight * 1.25f) + 10, buttonWidth, buttonHeight), context, action));
        }

        internal class ButtonGui
        {
            public Rect rec;
            public GUIContent context;
            public System.Action action;

            public ButtonGui(Rect rec, GUIContent context, System.Action action)
            {
                this.rec = rec;
                this.context = context;
                this.action = action;
            }
        }
    }
}
