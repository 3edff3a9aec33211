/*
 * IGameModCondition is the abstract base for the conditions a GameMod checks, and it exposes a
 * type tag, a satisfaction test and a typed read and write of the condition's interval.
 */
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.game.mechanics
{
    public abstract class IGameModCondition : ScriptableObject
    {
        public abstract Assets.Main.TicTacToeGlow.src.game.mechanics.conditions.ConditionType _Type { get; }

        public abstract bool IsSatisfied(int turns, double secondsElapsed, int moves);

        public abstract T GetInterval<T>() where T : struct;

        public abstract void SetInterval(object interval);
    }
}
