using UnityEngine;

namespace Nordedor.Framework.Utils.Helpers
{
    // Particle system whose particles are drawn with _Texture; Refresh applies a new texture.
    public class ParticleSystemAdvanced : MonoBehaviour
    {
        public Texture _Texture;

        private void OnEnable()
        {
            Refresh();
        }

        public void Refresh()
        {
            var particleRenderer = GetComponent<Renderer>();
            if (particleRenderer != null && _Texture != null)
                particleRenderer.material.mainTexture = _Texture;
        }
    }
}
