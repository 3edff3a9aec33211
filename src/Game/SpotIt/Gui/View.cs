using UnityEngine;

namespace Game.SpotIt
{
    // A screen or popup of a Frontend: initialized once, enabled when the Frontend opens it, disabled when it closes it.
    public class View : MonoBehaviour
    {
        public Frontend Frontend { get; private set; }
        public bool IsOpen { get; private set; }

        internal void Initialize(Frontend frontend)
        {
            Frontend = frontend;
            OnInitialze();
        }

        internal void Open()
        {
            IsOpen = true;
            gameObject.SetActive(true);
            OnEnabled();
        }

        internal void Close()
        {
            IsOpen = false;
            OnDisabled();
            gameObject.SetActive(false);
        }

        internal void Deinitialize()
        {
            OnDeinitialze();
        }

        protected virtual void OnInitialze()
        {
        }

        protected virtual void OnEnabled()
        {
        }

        protected virtual void OnDisabled()
        {
        }

        protected virtual void OnDeinitialze()
        {
        }

        // The back key, when this view is the top one.
        public virtual void OnBack()
        {
        }

        protected virtual void Update()
        {
        }
    }
}
