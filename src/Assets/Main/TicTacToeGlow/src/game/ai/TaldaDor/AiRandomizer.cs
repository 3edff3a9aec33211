/*
 * Static random helpers for the AI. The percentage roll and the 0–99 draw share one Random, while
 * the list and array pickers create a fresh Random per call. Instance lazily creates an object
 * that none of the static methods use.
 */
using System;
using System.Collections.Generic;

namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor
{
	public class AiRandomizer
	{
		private static AiRandomizer m_instance = null;
		private static readonly Random s_random = new Random();

		public AiRandomizer()
		{
		}

		public static AiRandomizer Instance()
		{

			if (m_instance == null)
			{
				m_instance = new AiRandomizer();
			}
			return m_instance;

		}

		/// <summary>
		/// n is a percentage: the result is true when a draw from 0–99 is at most n, so 30 gives 31
		/// of 100 and 100 always succeeds.
		/// </summary>
		public static bool Random(float n)
		{
			Random rnd = s_random;
			int result = rnd.Next(0, 100);
			return n >= result;
		}

        public static int RandomNumber()
        {
            Random rnd = s_random;
            return rnd.Next(100);
        }

		public static void RandomInsertList<T>(List<T> list, T element, int startIndex = 0)
		{
			Random rnd = new Random();
			// The draw plus startIndex is clamped to Count; with Count 4, startIndex 2 and draw 3
			// the index is 5, so the element is appended at 4. An empty list inserts at 0.
			int result = rnd.Next(0, list.Count);
			result = result + startIndex;
			if (result >= list.Count)
			{
				result = list.Count;
			}

			list.Insert(result, element);
		}

		public static T RandomObject<T>(params T[] args)
		{
			Random rnd = new Random();

			int randomIndex = rnd.Next(0, args.Length);

			return args[randomIndex];
		}

		public static T RandomFromArray<T>(T[] array)
		{
			Random rnd = new Random();

			int randomIndex = rnd.Next(0, array.Length);

			return array[randomIndex];
		}

		public static T RandomFromList<T>(List<T> array)
		{
			Random rnd = new Random();

			int randomIndex = rnd.Next(0, array.Count);

			if (randomIndex >= array.Count)
			{
				Console.WriteLine("ahoj");
			}
			return array[randomIndex];
		}
	}
}
