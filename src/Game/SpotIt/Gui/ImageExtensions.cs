using UnityEngine.UI;

namespace Nordedor.Framework.Utils.Extensions
{
    public static class ImageExtensions
    {
        // Sets only the alpha of the image's colour.
        public static void SetAlfa(this Image image, float alfa)
        {
            var color = image.color;
            color.a = alfa;
            image.color = color;
        }
    }
}
