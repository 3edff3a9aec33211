/*
 * Static helpers for percent rolls and random picks from lists and arrays. All calls share one static
 * System.Random. The singleton instance holds no state, and the static methods never use it.
 */
using System;
using System.Collections.Generic;

namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor
{
    public class Randomizer
    {
        private static Randomizer m_instance = null;
        private static readonly Random s_random = new Random();

        public Randomizer()
        {

        }

        public static Randomizer Instance()
        {
            if (m_instance == null)
            {
                m_instance = new Randomizer();
            }

            return m_instance;
        }

        
        /// <summary>
        /// Draws i from 0 to 99 and returns n &gt;= i. So n 13 succeeds for i from 0 to 13, 14
        /// chances in 100; n 0 still succeeds when i is 0, and n 99 or more always succeeds.
        /// </summary>
        public static bool Random(float n)
        {
            Random r = s_random;
            int i = r.Next(0, 100);
            return n >= i;
        }

        public static int RandomNumber()
        {
            Random r = s_random;
            return r.Next(100);
        }

        /// <summary>
        /// The index is drawn from 0 to Count-1, shifted by startIndex and clamped to Count. An
        /// empty list gets the element at 0, and large shifts append it.
        /// </summary>
        public static void RandomInsertList<T>(List<T> list, T element, int startIndex = 0)
        {
            Random r = s_random;
            int index = r.Next(0, list.Count);
            index += startIndex;

            if (index >= list.Count)
            {
                index = list.Count;
            }

            list.Insert(index, element);
        }

        public static T RandomObject<T>(params T[] args)
        {
            Random r = s_random;
            int index = r.Next(0, args.Length);

            return args[index];
        }

        public static T RandomFromArray<T>(T[] array)
        {
            Random r = s_random;
            int index = r.Next(0, array.Length);

            return array[index];
        }

        public static T RandomFromList<T>(List<T> array)
        {
            Random r = s_random;
            int index = r.Next(0, array.Count);
            if (index >= array.Count)
            {
                Console.WriteLine("ahoj");
            }
            return array[index];
        }
    }
}
