/*
 * Bundles the grid screen's shared UI panels as references assigned in the inspector and puts a
 * small facade over them. Each method forwards straight to one panel. Boost animations and effects
 * go to the effects script, boost button lookup goes to the boost panel, and win-length and
 * game-mode display go to the rules panel. The class keeps no state of its own beyond these
 * references.
 */
using System.Collections.Generic;
using Assets.Main.TicTacToeGlow.src.app.ui;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.Main.TicTacToeGlow.src.game.mechanics.mods;
using Assets.Main.TicTacToeGlow.src.game.view;
using strange.extensions.context.impl;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.Grid {
    public class SharedGridView : MonoBehaviour {
        public RulesPanelScript _RulesPanel;
        public PlayerThumbnailsScript _PlayerThumbnails;
        public SelectorSymbol _SelectorSymbol;

        public BoostPanelScript _BoostPanel;

        public WinScorePanelScript _WinScorePanelScript;

        public GameResultPanel _GameResultPanel;

        public BoostsEffectsScript _BoostsEffects;

        /// <summary>
        /// Options default to null and are passed on unchanged, so any defaulting happens inside
        /// the effects script.
        /// </summary>
        public void AnimateAffectedTiles(BoostType type,List<TileView> tiles,EffectOptions options = null)
        {
            _BoostsEffects.AnimateAffectedTiles(type,tiles,options);
        }

        public void PlayEffect(BoostType type, EffectOptions options = null)
        {
            _BoostsEffects.PlayEffect(type,options);
       }

        public BoostButtonScript GetBoostGraphic(BoostType boost)
        {
            return _BoostPanel.GetBoostGraphic(boost);
        }

        public void SetSymbolsToWin(int symbolstoWin)
        {
            _RulesPanel._SymbolsToWinPanel.SetSymbolsToWin(symbolstoWin);
        }

        /// <summary>
        /// This overload also passes the player's symbol value to the same symbols-to-win panel.
        /// </summary>
        public void SetSymbolsToWin(int symbolstoWin,int playerSymbol)
        {
            _RulesPanel._SymbolsToWinPanel.SetSymbolsToWin(symbolstoWin, playerSymbol);
        }

        public void ShowGameModes(List<GameModType> mods)
        {
            _RulesPanel.SetGameModes(mods);
        }
    }
}
