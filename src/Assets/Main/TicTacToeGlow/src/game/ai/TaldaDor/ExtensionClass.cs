using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor
{
	/// <summary>
	/// Extender for generic List. Some useful functions
	/// </summary>
	public static class ExtensionClass
	{
		private static readonly Random s_random = new Random();

		/// <summary>
		/// Return random element from list
		/// </summary>
		/// <param name="myList">List</param>
		/// <remarks>
		/// Just another aproach for getting random item from list
		/// </remarks>

		public static T Random<T>(this IList<T> myList)
		{
			if (myList == null || myList.Count < 1)
			{
				return default(T);
			}
			int index = s_random.Next(0, myList.Count);
			return myList[index];
		}

	}
}
