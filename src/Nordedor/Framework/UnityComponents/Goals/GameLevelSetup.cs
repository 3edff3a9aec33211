/*
 * Setup for starting a level: the mission, whether AI plays, and a typed level definition.
 */
using Assets.Main.Common.src.GameModels;

namespace Nordedor.Framework.UnityComponents.Goals {
	public class GameLevelSetup<T> where  T: LevelDefBaseVo
	{

		public bool _AiPlay;

		public int _Mission;

		public T _LevelDefinition;

	}
}
