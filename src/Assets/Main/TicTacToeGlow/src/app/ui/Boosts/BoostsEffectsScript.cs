/*
 * Maps each boost type to the effect component found among this object's children and forwards
 * play and tile-highlight requests to it. Start builds the map, so PlayEffect and
 * AnimateAffectedTiles only work once Start has run, and requests for a type with no mapped effect
 * are ignored. Disabling the object cleans up every mapped effect.
 */
using System.Collections.Generic;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.Main.TicTacToeGlow.src.game.view;
using DG.Tweening;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.ui.Boosts
{
    public class BoostsEffectsScript : MonoBehaviour
    {
        /// <summary>
        /// Filled once in Init with one entry per boost type, so two child effects that resolve to
        /// the same type make Add throw.
        /// </summary>
        public Dictionary<BoostType, BoostEffect> _Efects;

        private void Start()
        {
            Init();
        }

        void Init()
        {
            _Efects = new Dictionary<BoostType, BoostEffect>();

            // Without arguments this returns only components on active objects, including any on
            // this object itself.
            var array = transform.GetComponentsInChildren<BoostEffect>();
            foreach (var effectScript in array)
            {
                BoostType type;
                if (TryAndgetGetBoostType(effectScript,out type))
                {
                    _Efects.Add(type, effectScript);
                }
            }
        }

        void OnDisable()
        {
            if (_Efects != null)
            {
                // Destroyed effects compare equal to null in Unity, so they are skipped.
                foreach (var effect in _Efects.Values)
                {
                    if (effect != null)
                    {
                        effect.Cleanup();
                    }
                }

            }
        }

        /// <summary>
        /// Checks Rewind, then Inspector, then BlackOut, and matches when that class is assignable
        /// to the child's runtime type. An unmatched child returns false, with Rewind as a
        /// placeholder out value.
        /// </summary>
        private bool TryAndgetGetBoostType(BoostEffect effect, out BoostType type)
        {
            if(effect.GetType().IsAssignableFrom(typeof(RewindEffect)))
            {   
                type = BoostType.Rewind;
                return true;
            } 

            if(effect.GetType().IsAssignableFrom(typeof(InspectorEffect)))
            {   
                type = BoostType.Inspector;
                return true;
            }

            if(effect.GetType().IsAssignableFrom(typeof(BlackOutEffect)))
            {   
                type = BoostType.BlackOut;
                return true;
            }

            type = BoostType.Rewind;
            return false;
        }

        public void PlayEffect(BoostType type,EffectOptions options=null)
        {
            if (_Efects.ContainsKey(type))
            {
                _Efects[type].Play(options);
            }
        }

        public void AnimateAffectedTiles(BoostType type,List<TileView> tiles,EffectOptions options=null)
        {
            if (_Efects.ContainsKey(type))
            {
                _Efects[type].AffectTiles(tiles,options);
            }
        }
    }
}
