/*
 * Outlines a tile with a new particle trail that runs around its four world corners. Speed, size
 * and trail length are scaled by the canvas's vertical scale. Each call creates another emitter
 * and keeps it in a list, so several tiles can be outlined at once. CleanUp destroys all of them
 * and empties the list.
 */
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.Main.TicTacToeGlow.src.game.view;
using Assets.NordeDor.Unity.Framework.UI;
using Assets.NordeDor.Unity.Framework.UI.ParticleEffects;
using Assets.DORDELIX;
using System.Collections.Generic;
using System.Linq;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;
using Assets.External_Assets.Utils;

namespace Assets.Main.TicTacToeGlow.src.app.ui.Effects
{
    public class OutlineParticleTileEffect : TileEffect
    {
        readonly List<ParticlesTrailEffectScript> m_InspectorHelpHighlightParticles = new List<ParticlesTrailEffectScript>();

        public override void PlayTileEffect(TileView tile, EffectOptions options)
        {

            var emiter = EffectLayer.Instance.PointsMovePathParticles();
            emiter.Stop();

            Vector3[] lines = new Vector3[4];

            tile.GetComponent<RectTransform>().GetWorldCorners(lines);

            PointsMove move = emiter.GetComponent<PointsMove>();
            foreach (Vector3 position in lines)
                move.AddPosition(position);

            // At a canvas scale of 2 the speed becomes 500, so the trail keeps pace with screen
            // size.
            move._Speed = 250 * ScreenSizeHelper.GetCanvasScale().y;

            move.Reset();
            emiter.AdjustSize(10 * ScreenSizeHelper.GetCanvasScale().y);
            emiter.AdjustLenght(2 * ScreenSizeHelper.GetCanvasScale().y);
            emiter.SetRenderOrder(20);
            emiter.Play();
            emiter.EnableNoiseTrail(false);

            // Without options, the emitter keeps whatever color it was created with.
            if(options != null)
                emiter.SetColor(options._Color);

            m_InspectorHelpHighlightParticles.Add(emiter);
        }

        public override void CleanUp()
        {
            base.CleanUp();

            if (m_InspectorHelpHighlightParticles != null && m_InspectorHelpHighlightParticles.Any())
            {
                m_InspectorHelpHighlightParticles.ForEach(x => GameObject.Destroy(x.gameObject));
                m_InspectorHelpHighlightParticles.Clear();
            }
        }
    }
}
