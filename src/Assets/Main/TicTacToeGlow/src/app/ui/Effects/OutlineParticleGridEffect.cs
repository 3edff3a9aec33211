/*
 * Sends a particle trail along a short curve to the grid's bottom-left corner and then around the
 * grid's outline. One emitter is created on first use and kept in a field. Each later call stops
 * it and kills its tweens, so repeated calls restart the same trail rather than adding new ones.
 * When the two-second DOTween path ends, PointsMove takes over. The emitter's facing then follows
 * each direction change.
 */
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.Main.TicTacToeGlow.src.game.view;
using Assets.NordeDor.Unity.Framework.UI;
using Assets.NordeDor.Unity.Framework.UI.ParticleEffects;
using Assets.DORDELIX;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;
using DG.Tweening;
using System;
using Nordedor.Framework.Utils.TimeManazment;
using Assets.External_Assets.Utils;

namespace Assets.Main.TicTacToeGlow.src.app.ui.Effects
{
    public class OutlineParticleGridEffect : GridEffect
    {
        ParticlesTrailEffectScript m_InspectorHighlightParticles;

        public override void PlayGridEffect(GridSpaceView grid)
        {
            PlayGridEffect(grid, null);
        }

        public override void PlayGridEffect(GridSpaceView grid, EffectOptions options)
        {
            m_InspectorHighlightParticles = m_InspectorHighlightParticles ?? EffectLayer.Instance.PointsMovePathParticles();

            m_InspectorHighlightParticles.Stop();

            // Killing tweens first stops an earlier call's path from completing and running its
            // callback on top of this one.
            m_InspectorHighlightParticles.transform.DOKill();

            m_InspectorHighlightParticles.transform.position = options == null ? grid.transform.position : options._StartPosition;
            m_InspectorHighlightParticles.Play();
            m_InspectorHighlightParticles.EnableBaseTrail(false).SetRenderOrder(19).NoiseTrailEmmision(5);

            Vector3[] lines = new Vector3[4];

            // Unity returns the corners in the order bottom-left, top-left, top-right,
            // bottom-right, and the trail visits them in that order.
            grid.GetComponent<RectTransform>().GetWorldCorners(lines);

            // This is the horizontal gap between the emitter and the bottom-left corner. It sets
            // how far right of that corner the curve begins.
            float offset = Mathf.Abs(lines[0].x - m_InspectorHighlightParticles.transform.position.x);


            PointsMove move = m_InspectorHighlightParticles.GetComponent<PointsMove>();
            foreach (Vector3 position in lines)
                move.AddPosition(position);

            Vector3[] curvePoints = new Vector3[6];

            curvePoints[0] = lines[0] + new Vector3(offset, -10);

            // Five curve points fill slots 1 to 5 and end at the bottom-left corner, so the path
            // meets the outline where PointsMove starts.
            Array.Copy(MathHelper.CurvePointsBetween(lines[0] + new Vector3(offset * 0.8f, -10), lines[0], new Vector2(5, 25), 3), 0, curvePoints, 1, 5);

            m_InspectorHighlightParticles.transform.DOPath(curvePoints, 2, PathType.CatmullRom, PathMode.Ignore, 5).SetEase(Ease.Linear).OnComplete(() =>
            {

                move._Speed = 100 * ScreenSizeHelper.GetCanvasScale().y;

                // The first leg runs from bottom-left to top-left, so the emitter faces up before
                // moving.
                m_InspectorHighlightParticles.SetLookingDirection(lines[1] - lines[0]);

                move.Reset();

                // Removing old listeners keeps repeated calls from stacking duplicate direction
                // handlers.
                move.DIRECTION_CHANGE.RemoveAllListeners();
                move.DIRECTION_CHANGE.AddListener(x => m_InspectorHighlightParticles.SetLookingDirection(x));
            });
        }

        public override void CleanUp()
        {
            base.CleanUp();

            if(m_InspectorHighlightParticles != null)
            {
                GameObject.Destroy(m_InspectorHighlightParticles.gameObject);
                m_InspectorHighlightParticles = null;
            }
        }
    }
}
