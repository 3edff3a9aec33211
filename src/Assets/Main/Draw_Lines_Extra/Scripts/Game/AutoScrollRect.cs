/*
 * Moves a ScrollRect's content upward every frame while isRunning is set and no pointer is held,
 * wrapping between the two ends of scrollRange so the list loops. OnPointerDown and OnPointerUp
 * pause and resume it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using System;

namespace Assets.Main.Draw_Lines_Extra.Scripts.Game
{
    public partial class AutoScrollRect : MonoBehaviour
    {

        public ScrollRect scrollRect;

        bool isPointerDown;

        /// <summary>
        /// speed of scroll in internal unit, you may change this value to see different speed
        /// </summary>
        [Range(0, 500)]
        public float autoScrollSpeed = 50;
        public bool isRunning = true;

        public Vector2 scrollRange;

        Vector2 scrollRectContentAPostion;

        // Use this for initialization
        void Start()
        {
            //init the position
            if (scrollRect != null)
            {
                Vector2 pos = scrollRect.content.anchoredPosition;
                // scrollRange.x is the start position and scrollRange.y the end; scrolling begins
                // at the start.
                pos.y = scrollRange.x;
                scrollRect.content.anchoredPosition = pos;
            }
        }

        // Update is called once per frame
        void Update()
        {
            if (!isRunning || scrollRect == null) return;
            if (!isPointerDown && scrollRect.content != null)
            {
                AutoScroll();
            }
        }

        void AutoScroll()
        {
            scrollRectContentAPostion = scrollRect.content.anchoredPosition;
            // Example: at speed 50 and a smoothed frame time of 0.02 seconds, the content moves 1
            // unit per frame.
            scrollRectContentAPostion.y += autoScrollSpeed * Time.smoothDeltaTime;
            if (scrollRectContentAPostion.y >= scrollRange.y)
            {
                scrollRectContentAPostion.y = scrollRange.x;
            }
            else if (scrollRectContentAPostion.y <= scrollRange.x)
            {
                scrollRectContentAPostion.y = scrollRange.y;
            }
            scrollRect.content.anchoredPosition = scrollRectContentAPostion;
        }

        public void OnPointerDown()
        {
            isPointerDown = true;
        }

        public void OnPointerUp()
        {
            isPointerDown = false;
        }
    }
}
