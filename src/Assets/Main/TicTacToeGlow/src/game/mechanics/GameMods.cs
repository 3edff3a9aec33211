/*
 * GameMods is a MonoBehaviour that keeps a catalog of mod assets and a separate list of the mods
 * active for the current game. Add looks a mod up in the catalog by its GameModType and activates
 * it, optionally rewriting its conditions first. Init, Process and ResetMods forward the
 * controller, logic grid, view and AI to each active mod, and Process is the per-step call that
 * lets each mod check its own conditions. Clear resets every active mod and then empties the list.
 * The catalog entries are the same objects that become active, so changes made to their conditions
 * stay on those assets.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Main.TicTacToeGlow.src.game.mechanics.conditions;
using Assets.Main.TicTacToeGlow.src.game.mechanics.mods;
using Assets.Main.TicTacToeGlow.src.game.view;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.game.mechanics
{
    [System.Serializable]
    public class GameMods : MonoBehaviour
    {
        [SerializeField]
        public List<GameMod> _StaticGameMods = new List<GameMod>();

        /// <summary>
        /// Holds no duplicates and no null entries, because the private Add is its only insertion
        /// point.
        /// </summary>
        private List<GameMod> _ActiveMods = new List<GameMod>();


        private void Add(GameMod mod)
        {
            // A null result from a failed catalog lookup fails this test, so an unknown type is
            // ignored without error.
            if (mod && !_ActiveMods.Contains(mod))
            {
                _ActiveMods.Add(mod);
            }
        }

        public void Add(GameModType modType)
        {
            this.Add(_StaticGameMods.FirstOrDefault(x => x._Type == modType));
        }

        public GameMod GetMod(GameModType modType)
        {
            return _StaticGameMods.FirstOrDefault(x => x._Type == modType);
        }

        /// <summary>
        /// The conditions are written into the shared catalog instance before it is activated, so
        /// they also apply the next time the same type is added.
        /// </summary>
        public void Add(GameModType modType, Dictionary<ConditionType, object> conditions)
        {
            var mod = _StaticGameMods.FirstOrDefault(x => x._Type == modType);

            if (!mod) return;

            foreach (var c in conditions)
            {
                // The conditional expression has type float, so an int value is widened and the
                // float overload is always chosen. For example, 3 arrives as 3f and is later
                // parsed by integer conditions as "3". A boxed value that is neither int nor float
                // throws InvalidCastException.
                mod.ModifyCondition(c.Key, c.Value is int ? (int) c.Value : (float) c.Value);
            }

            Add(mod);
        }

        public void Remove(GameMod mod)
        {
            if (_ActiveMods.Contains(mod))
            {
                _ActiveMods.Remove(mod);
            }
        }

        public List<GameModType> GetActive()
        {
            return _ActiveMods.Select(x => x._Type).ToList();
        }

        public bool IsActive(GameMod mod)
        {
            return _ActiveMods.Contains(mod);
        }

        /// <summary>
        /// Reset runs before the list is cleared so that each mod can undo its per-game state while
        /// it is still reachable.
        /// </summary>
        public void Clear(GameControll gameControll, GameGrid logicGrid, GridSpaceView presentationGrid, Assets.Main.TicTacToeGlow.src.game.ai.IAIEngine ai)
        {
            _ActiveMods.ForEach(x => x.Reset(gameControll, logicGrid, presentationGrid, ai));
            _ActiveMods.Clear();
        }

        public void Init(GameControll gameControll, GameGrid logicGrid, GridSpaceView presentationGrid, Assets.Main.TicTacToeGlow.src.game.ai.IAIEngine ai)
        {
            _ActiveMods.ForEach(x => x.Init(gameControll, logicGrid, presentationGrid, ai));
        }


        /// <summary>
        /// Unlike Clear, this keeps the mods active, for example to restart them in the same game.
        /// </summary>
        public void ResetMods(GameControll gameControll, GameGrid logicGrid, GridSpaceView presentationGrid, Assets.Main.TicTacToeGlow.src.game.ai.IAIEngine ai)
        {
            _ActiveMods.ForEach(x => x.Reset(gameControll, logicGrid, presentationGrid, ai));
        }

        /// <summary>
        /// The list is enumerated with foreach, so a mod that adds or removes active mods from
        /// inside Apply would make the enumeration throw InvalidOperationException.
        /// </summary>
        public void Process(GameControll gameControll, GameGrid logicGrid, GridSpaceView presentationGrid, Assets.Main.TicTacToeGlow.src.game.ai.IAIEngine ai)
        {
            foreach (var m in _ActiveMods)
            {
                m.Apply(gameControll, logicGrid, presentationGrid, ai);
            }
        }
    }
}
