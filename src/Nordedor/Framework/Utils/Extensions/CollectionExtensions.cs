/*
 * Generic helpers for sequences, lists and arrays, plus a pop-in scale tween for a Transform; the
 * random pick goes through Randomizer and the tween through DOTween.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Nordedor.Framework.Utils.Extensions
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// Walks the sequence once and returns the zero-based position of the first item the
        /// predicate accepts, or -1 when none does or the sequence is empty.
        /// </summary>
        public static int IndexOf<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            int index = 0;
            foreach (var item in source)
            {
                if (predicate(item))
                    return index;
                index++;
            }

            return -1;
        }

        public static T SelectRandom<T>(this IEnumerable<T> source)
        {
            // Copies the sequence into a new list first, so any IEnumerable, including a lazy
            // query, can be handed to Randomizer.
            return Randomizer.RandomFromList(new List<T>(source));
        }

        public static void ForEachWithindex<T>(this IEnumerable<T> source, Action<T, int> action)
        {
            int index = 0;
            foreach (var item in source)
                action(item, index++);
        }

        public static void Swap<T>(this IList<T> list, int first, int second)
        {
            T item = list[first];
            list[first] = list[second];
            list[second] = item;
        }

        /// <summary>
        /// Returns a new array one element shorter and leaves the input array unchanged; an index
        /// outside the array throws from List.RemoveAt.
        /// </summary>
        public static T[] RemoveAt<T>(this T[] array, int index)
        {
            var list = new List<T>(array);
            list.RemoveAt(index);
            return list.ToArray();
        }

        public static Tween DOAnimateShow(this Transform transform, float duration)
        {
            // Starting from zero scale lets the OutBack ease grow the transform past 1 and then
            // settle back to it.
            transform.localScale = Vector3.zero;
            return transform.DOScale(1f, duration).SetEase(Ease.OutBack);
        }
    }
}
