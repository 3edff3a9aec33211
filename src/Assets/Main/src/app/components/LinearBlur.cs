/*
 * Blurs a Texture2D with separable box passes; every pass writes into a new texture, so the input
 * texture is never changed.
 */
using System;
using UnityEngine;

namespace Assets.Main.src.app.components {
    // Box blur of a texture: each pass averages every pixel with its neighbours within radius, first along rows, then along columns.
    public class LinearBlur : IDisposable {
        /// <summary>
        /// With iterations of 0 or less the input texture itself comes back; otherwise the result
        /// is the texture made by the last column pass.
        /// </summary>
        public Texture2D Blur(Texture2D image, int radius, int iterations) {
            Texture2D blurred = image;
            for (int i = 0; i < iterations; i++) {
                blurred = BlurPass(blurred, radius, true);
                blurred = BlurPass(blurred, radius, false);
            }

            return blurred;
        }

        private static Texture2D BlurPass(Texture2D image, int radius, bool horizontal) {
            int width = image.width;
            int height = image.height;
            var blurred = new Texture2D(width, height);

            for (int y = 0; y < height; y++) {
                for (int x = 0; x < width; x++) {
                    Color sum = new Color(0, 0, 0, 0);
                    int count = 0;
                    // Samples outside the texture are skipped and not counted, so edge pixels
                    // average fewer neighbours: with radius 2 the pixel at x = 0 averages 3
                    // pixels. With radius 0 each pixel is copied unchanged.
                    for (int d = -radius; d <= radius; d++) {
                        int sx = horizontal ? x + d : x;
                        int sy = horizontal ? y : y + d;
                        if (sx < 0 || sy < 0 || sx >= width || sy >= height)
                            continue;
                        sum += image.GetPixel(sx, sy);
                        count++;
                    }

                    blurred.SetPixel(x, y, sum / count);
                }
            }

            // Apply uploads the SetPixel changes to the GPU; without it the texture would not show
            // the blurred pixels when rendered.
            blurred.Apply();
            return blurred;
        }

        public void Dispose() {
        }
    }
}
