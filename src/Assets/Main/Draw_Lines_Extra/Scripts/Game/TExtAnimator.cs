/*
 * Typewriter effect that takes the text already held by the Text component (or, mid-run, the whole
 * text being typed), clears it, and has one coroutine append it back one character at a time. It
 * runs on Start when runOnStart is set, or whenever ShowText is called.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.Draw_Lines_Extra.Scripts.Game
{
    public class TextAnimator : MonoBehaviour
    {
        public Text textComponent;

        [Range(0, 1)]
        public float delayTime = 0.01f;

        public bool runOnStart = true;

        private Coroutine showTextRoutine;
        private string fullText;

        private void Start()
        {
            if (runOnStart)
            {
                ShowText();
            }
        }

        public void ShowText()
        {
            if (textComponent == null)
            {
                return;
            }

            var text = showTextRoutine != null && fullText.StartsWith(textComponent.text) ? fullText : textComponent.text;
            if (showTextRoutine != null)
            {
                StopCoroutine(showTextRoutine);
                showTextRoutine = null;
            }
            // The text is cleared before the empty check, so null or empty text still leaves the
            // component blank and starts no coroutine.
            textComponent.text = string.Empty;
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            fullText = text;
            showTextRoutine = StartCoroutine(ShowText(text));
        }

        IEnumerator ShowText(string text)
        {
            var textLength = text.Length;
            for (var i = 0; i < textLength; i++)
            {
                textComponent.text += text[i];
                // With the default 0.01 s, a 50-character text takes about 0.5 s, since a wait
                // follows every character, including the last.
                yield return new WaitForSeconds(delayTime);
            }
            showTextRoutine = null;
        }
    }
}
