/*
 * Draws debug buttons on screen with immediate-mode GUI. GuiButtonManager lazily creates a
 * "~DynamicDebug" GameObject carrying a GuiLayerView and forwards AddButton to it. The view stacks
 * buttons down the top-left corner and invokes a button's action when it is clicked. If that view
 * is destroyed, the next AddButton builds a new one, and earlier buttons are not carried over.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.External_Assets.Utils.components {
    public class GuiButtonManager {
        private static GuiButtonManager m_Insance = null;
        private GuiLayerView m_GuiLayerView;

        public GuiButtonManager() {
            var gameObject = new GameObject("~DynamicDebug");
            m_GuiLayerView = gameObject.AddComponent<GuiLayerView>();
        }

        public static GuiButtonManager Init() {
            // A destroyed view compares equal to null in Unity, which triggers creation of a fresh
            // holder.
            if (m_Insance == null || m_Insance.m_GuiLayerView == null) {
                m_Insance = new GuiButtonManager();
            }

            return m_Insance;
        }

        public static void AddButton(string text, Action action) {
            Init().m_GuiLayerView.AddButton(text, action);
        }
    }

    public class GuiLayerView : MonoBehaviour {
        internal class ButtonGui {
            public Rect rec;
            public GUIContent context;
            public Action action;

            public ButtonGui(Rect rec, GUIContent context, Action action) {
                this.rec = rec;
                this.context = context;
                this.action = action;
            }
        }

        private Texture2D blackTexture;

        private void Awake() {
            // Sizes are read once in Awake, so buttons keep the size that matched the screen at
            // creation.
            buttonWidth = 0.25f * Screen.width;
            buttonHeight = 0.05f * Screen.height;
            blackTexture = new Texture2D(1, 1);
            blackTexture.SetPixel(0, 0, Color.black);
            blackTexture.Apply();
        }

        public void OnGUI() {
            // The later fontSize assignment replaces this one. Screen.width / 35 uses integer
            // division, so a width of 1080 gives 30.
            GUI.skin.button.fontSize = (int) (0.035f * Screen.width);
            // This changes the shared skin, so other GUI buttons drawn after it in the same frame
            // also get the black background.
            GUI.skin.button.normal.background = blackTexture;
            GUI.skin.button.fontSize = Screen.width / 35;
            for (int i = 0; i < m_buttons.Count; i++) {
                ButtonGui buttonGui = m_buttons[i];
                if (GUI.Button(buttonGui.rec, buttonGui.context)) {
                    buttonGui.action.Invoke();
                }
            }
        }

        private float buttonWidth;
        private float buttonHeight;

        private List<ButtonGui> m_buttons = new List<ButtonGui>();

        public void AddButton(string text, Action action) {
            GUIContent guiContent = new GUIContent();
            guiContent.text = text;

            // Each button sits 1.25 button heights below the previous one, starting 10 pixels from
            // the top-left corner. With a height of 50, the third button (index 2) lands at y =
            // 135.
            m_buttons.Add(
                new ButtonGui(new Rect(10, m_buttons.Count * (buttonHeight * 1.25f) + 10, buttonWidth, buttonHeight),
                    guiContent, action
                ));
        }
    }
}
