/*
 * A serializable Reward that also stores which boost type it grants.
 */
using System;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Nordedor.Framework.UnityComponents.Goals;

namespace Assets.Main.TicTacToeGlow.src.app.model
{
    [Serializable]
    public class BoostBonus : Reward
    {
        public BoostType _BoostBoostType;
    }
}
