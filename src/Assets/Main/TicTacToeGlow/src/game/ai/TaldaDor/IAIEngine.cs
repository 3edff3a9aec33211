/*
 * AI engine contract keyed by Vector2 positions, where Play records a Figure at a position.
 */
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor {
    public interface IAIEngine {
        Vector2 GetBestMove();

        Vector2 GetFirstBestMove();

        void Play(Vector2 position, Figure fig);

        InspectorHint GetInspector();
    }
}
