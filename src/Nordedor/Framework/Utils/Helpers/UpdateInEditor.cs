using UnityEngine;

namespace Nordedor.Framework.Utils.Helpers
{
    // Base of the components that animate in the editor as well as in play mode: Update2 runs every frame.
    [ExecuteInEditMode]
    public abstract class UpdateInEditor : MonoBehaviour
    {
        protected Color? m_Inicialized;

        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void Update2()
        {
        }

        private void Update()
        {
            Update2();
        }

        protected float GetDeltaTime()
        {
            return Time.deltaTime;
        }
    }
}
