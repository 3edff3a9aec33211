/*
 * Plays a tile-removal animation in which the tile's graphic spins and spirals inward while
 * shrinking, then clears the tile from the grid and restores the graphic. The work starts 0.3
 * seconds after the call. Two components are added to the graphic for the animation and destroyed
 * when it completes.
 */
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.Main.TicTacToeGlow.src.game.view;
using Assets.NordeDor.Unity.Framework.UI;
using DG.Tweening;
using Nordedor.Framework.Utils.Extensions;
using Nordedor.Framework.Utils.TimeManazment;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.ui.Effects
{
    public class CircleToCenterTileEffect : TileEffect
    {

        public override void PlayTileEffect(TileView tile, EffectOptions options)
        {

            // Set before the delay so the tile can't be clicked during the 0.3-second wait or the
            // spiral. Only the completion callback turns clicks back on.
            tile._DisableClick = true;

            TimeoutSingleton.Add(0.3f, () => {

                var tileGraphicTransform = tile.GetGraphic();

                var startPos = tile.GetGraphic().transform.position;
                var startScale = tile.GetGraphic().transform.localScale;

                var rotation = tile.GetGraphic().gameObject.AddComponent<ScaleComponent>();  
                var circleComponent = tile.GetGraphic().gameObject.AddComponent<NordeDor.Unity.Framework.UI.CirclingComponent>();

                rotation.animateRotation = true;
                rotation._rotationSpeed = 0.5f;
                tile._RevealEfect._UnderGlow.gameObject.Deactivate();

                var toTarget = Vector3.zero - startPos;

                // Heading from the graphic toward the world origin, in degrees. For a start
                // position of (3, 4) the vector is (-3, -4) and the angle is about -126.9.
                float angle = Mathf.Atan2(toTarget.y, toTarget.x) * Mathf.Rad2Deg;

                circleComponent._Baskwards = true;
                circleComponent._rotationSpeed = 9;
                // The radius starts at the distance to the world origin, 5 for (3, 4), and the
                // tween below shrinks it to 0.
                circleComponent._Radius = Vector3.Distance(Vector3.zero, startPos);
                circleComponent.SetAngleOffset(angle);
                circleComponent.SetTargert(tile.transform.parent.parent);

                tileGraphicTransform.DOScale(Vector3.zero, 1.2f);

                // The scale tween above also lasts 1.2 seconds, so the shrink and the spiral
                // finish together.
                DG.Tweening.DOTween.To(() => circleComponent._Radius, x => circleComponent._Radius = x, 0, 1.2f)
                .OnComplete(() =>
                {
                    game.InGameCore.Instace._GridSpaceView.SetType(tile._X, tile._Y, game.Tile.TYPE_NONE, false);
                    Object.Destroy(rotation);
                    Object.Destroy(circleComponent);
                    // Restores the values captured before the animation, so the same graphic
                    // object shows correctly when the tile is used again.
                    tileGraphicTransform.transform.position = startPos;
                    tileGraphicTransform.transform.localScale = startScale;
                    tileGraphicTransform.transform.localEulerAngles = Vector3.zero;
                    tile._DisableClick = false;
                });
            });
        }
    }
}
