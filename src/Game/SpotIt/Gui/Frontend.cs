/*
 * Builds its view list once in Awake, starting every view closed, then opens and closes views by
 * type, keeping a stack of open ones. The last view opened is the top one and gets the Escape key.
 * On destroy it closes and deinitializes every view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.SpotIt
{
    // Holds the views (the View components among its children): opens and closes them by type,
    // routes the back key to the top open view and plays the GUI sounds.
    public class Frontend : MonoBehaviour
    {
        [SerializeField] private AudioSource m_AudioSource;
        [SerializeField] private AudioClip m_ButtonClickedSound;

        /// <summary>
        /// Filled once in Awake; views added to the hierarchy later are not found by GetView.
        /// </summary>
        private View[] m_Views;
        /// <summary>
        /// In opening order; the last entry is the top view.
        /// </summary>
        private readonly List<View> m_OpenViews = new List<View>();

        public View TopView
        {
            get { return m_OpenViews.Count > 0 ? m_OpenViews[m_OpenViews.Count - 1] : null; }
        }

        protected virtual void Awake()
        {
            if (m_AudioSource == null)
                m_AudioSource = gameObject.AddComponent<AudioSource>();

            // Passing true includes inactive children, so views disabled in the scene are still
            // found.
            m_Views = GetComponentsInChildren<View>(true);
            foreach (var view in m_Views)
            {
                view.gameObject.SetActive(false);
                view.Initialize(this);
            }
        }

        protected virtual void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
                Back();
        }

        protected virtual void OnDestroy()
        {
            foreach (var view in m_Views)
            {
                if (view == null)
                    continue;
                if (view.IsOpen)
                    view.Close();
                view.Deinitialize();
            }
            m_OpenViews.Clear();
        }

        public View GetView(Type type)
        {
            // Returns the first view in hierarchy order that is of the type or derives from it, or
            // null.
            return Array.Find(m_Views, view => type.IsInstanceOfType(view));
        }

        public View OpenView(Type type)
        {
            var view = GetView(type);
            if (view == null)
            {
                Debug.LogError("Frontend: no view of type " + type.Name);
                return null;
            }

            // Opening a view that is already open neither moves it up the stack nor calls Open
            // again, but the view is still returned.
            if (!view.IsOpen)
            {
                m_OpenViews.Add(view);
                // The last sibling draws in front of the other views under the same parent.
                view.transform.SetAsLastSibling();
                view.Open();
            }

            return view;
        }

        public void CloseView(Type type)
        {
            var view = GetView(type);
            if (view == null || !view.IsOpen)
                return;

            // Removes the view wherever it sits in the stack, not only when it is the top.
            m_OpenViews.Remove(view);
            view.Close();
        }

        public void Back()
        {
            var top = TopView;
            // With no open view the back key does nothing.
            if (top != null)
                top.OnBack();
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null)
                m_AudioSource.PlayOneShot(clip);
        }

        public void PlayButtonClicked()
        {
            PlayOneShot(m_ButtonClickedSound);
        }
    }
}
