/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor
{
	class TimeObject
	{
		public TimeObject()
		{
		}
	}
}
