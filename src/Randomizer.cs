/*
 * Randomness helpers built on UnityEngine.Random: picking one or several list items, weighted
 * picks, in-place shuffles, random insertion and a point in a ring. There is also a cooldown gate
 * keyed by string. SanceInTime and its companion methods share the static m_Dictonary of last-fire
 * times in Time.time. An entry leaves it only through SanceInTimeRemove.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using Random = UnityEngine.Random;

public class Randomizer
{
    private static Dictionary<string, TimeObject> m_Dictonary = new Dictionary<string, TimeObject>();

    public static T RandomFromList<T>(List<T> array)
    {
        // Random.Range with ints excludes the upper bound, so every index is valid. An empty list
        // still gets index 0 and throws.
        int item = Random.Range(0, array.Count);
        return array[item];
    }

    public static List<T> RandomFromList<T>(List<T> array, int number)
    {
        List<T> newArray = new List<T>();
        List<int> indexs = new List<int>();

        if (array.Count <= 0)
        {
            return newArray;
        }

        // Distinct indices are picked by rerolling duplicates. If number exceeds Count, the method
        // returns once every index is taken. For example, 3 items with number 5 returns all 3 in
        // random order.
        for (int i = 0; i < number; i++)
        {
            int item = Random.Range(0, array.Count);

            while (indexs.Contains(item))
            {
                item = Random.Range(0, array.Count);

                if (indexs.Count >= array.Count)
                {
                    return newArray;
                }
            }
                
            newArray.Add(array[item]);
            indexs.Add(item);
        }

        return newArray;
    }

    /// <summary>
    /// Check this id if is ready in time and his expiration time
    /// </summary>
    /// <param name="id">id</param>
    /// <param name="maxTime">max expiration time</param>
    /// <param name="sance">Sance to exec in current moment</param>
    /// <returns>if is ready to call</returns>
    public static bool SanceInTime(string id, float maxTime, float sance = 1.0f,bool onlyView = false)
    {
        float time = Time.time;

        if (!m_Dictonary.ContainsKey(id))
        {
            TimeObject temp = new TimeObject();
            // A new id starts as if it last fired maxTime + 0.01 seconds ago. Its first call
            // therefore passes the maxTime check and fires with chance sance, unless maxTime is
            // 0.01 or less, in which case it fires outright.
            temp._time = time - maxTime - 0.01f;
            m_Dictonary[id] = temp;
        }

        TimeObject to = m_Dictonary[id];
 
        // After twice maxTime without firing, the gate opens unconditionally. Example: with
        // maxTime 10 and a last fire at 100, calls before 110 are false. Between 110 and 120 each
        // call fires with chance sance, and from 120 on every call fires.
        if (time >= to._time + maxTime * 2.0f)
        {
            if (!onlyView)
            {
                to._time = time;
            }
            return true;
        }

        if (time >= to._time + maxTime)
        {
            // A sance of 1 always passes. Otherwise it is compared with Random.value, so 0.3
            // passes about 30% of calls. With onlyView set, the result is reported without
            // recording a new fire time, but the roll still happens, so a peek that returns true
            // doesn't promise the next real call will.
            if (Mathf.Approximately(sance, 1) || sance > Random.value)
            {
                if (!onlyView)
                {
                    to._time = time;
                }
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Set id Expirationtime or init with expiration. 
    /// After this setting SanceInTime return false
    /// </summary>
    /// <param name="id">ID</param>
    public static void SanceInTimeSetExpired(string id)
    {
        float time = Time.time;

        if (!m_Dictonary.ContainsKey(id))
        {
            // The entry's time is set to now just below, so the id starts a full cooldown.
            // SanceInTime then returns false until maxTime has passed.
            TimeObject temp = new TimeObject();
            m_Dictonary[id] = temp;
        }

        TimeObject to = m_Dictonary[id];
        to._time = time;
    }
        
    /// <summary>
    /// Checking is id in SanceInTime
    /// </summary>
    /// <param name="id">ID</param>
    public static bool IsExistSanceInTime(string id)
    {
        return m_Dictonary.ContainsKey(id);
    }

    /// <summary>
    /// Remove this id from SanceInTime
    /// </summary>
    /// <param name="id">ID</param>
    public static void SanceInTimeRemove(string id)
    {
        if (m_Dictonary.ContainsKey(id))
        {
            m_Dictonary.Remove(id);
        }
    }

    // Check if sum of probabilities are equal to 1
    public static ProbabilityItem<T> RandomWithProbability<T>(params ProbabilityItem<T>[] items)
    {
        // The sum is rounded to two decimals before comparing, so 0.333 × 3 passes but 0.33 × 3
        // throws. An empty argument list sums to 0 and throws.
        var sum = Math.Round(items.Sum(x => x.Probability), 2);
        if (sum != 1.0)
            throw new ArgumentException("Sum of Probabilities isn`t 1 != " + sum);

        var rnd = Random.value;
        double accumulatedProbability = 0;
        foreach (var item in items)
        {
            // Walks the cumulative bands. Example: with weights 0.2, 0.5 and 0.3 and rnd 0.6, the
            // first check fails (0.6 > 0.2), then 0.4 ≤ 0.5 picks the second item.
            if (rnd - accumulatedProbability <= item.Probability)
                return item;
            accumulatedProbability += item.Probability;
        }

        // This is reached only when rnd lies beyond the summed weights, which rounding allows. An
        // item is then chosen uniformly by sorting on random keys.
        return items.OrderBy(x => Random.value).First();
    }

    public static void ShuffleArray<T>(T[] array)
    {
        int n = array.Length;

        for (int i = 0; i < n; i++)
        {
            // Fisher–Yates-style pass: element i is swapped with one drawn from position i onward,
            // in place.
            int r = Random.Range(i, n);
            T t = array[r];
            array[r] = array[i];
            array[i] = t;
        }
    }

    public static void ShuffleList<T>(List<T> list)
    {
        int n = list.Count;

        for (int i = 0; i < n; i++)
        {
            int r = Random.Range(i, n);
            T t = list[r];
            list[r] = list[i];
            list[i] = t;
        }
    }

    public static void RandomInsertList<T>(List<T> list, T element, int startIndex = 0)
    {
        // The roll covers 0..Count-1, is shifted by startIndex and is capped at Count. Example:
        // with Count 5, startIndex 3 and a roll of 4, the index becomes 7, then 5, so the element
        // is appended. With startIndex 0 the element is never appended at the end.
        int randomIndex = Random.Range(0, list.Count);
        randomIndex += startIndex;
        if (randomIndex >= list.Count)
        {
            randomIndex = list.Count;
        }
        list.Insert(randomIndex, element);
    }

    public static T RandomObject<T>(params T[] args) 
    {
        int randomIndex = Random.Range(0, args.Length);
        return args[randomIndex];
    }

    public static T RandomFromArray<T>(T[] array)
    {
        int item = Random.Range(0, array.Length);
        return array[item];
    }

    public static Vector2 OutsideCirclePos(float CircleRadius, float MaxDistance)
    {
        // The normalized random direction is scaled by a distance between CircleRadius and
        // MaxDistance, so the point lies in that ring around the origin.
        return Random.insideUnitCircle.normalized * Random.Range(CircleRadius, MaxDistance);
    }
}

/// <summary>
/// This is a reference holder, so SanceInTime can update _time through the dictionary entry without
/// writing the entry back.
/// </summary>
internal class TimeObject
{
    public float _time;
}

public struct ProbabilityItem<T>
{
    /// <summary>
    /// Chaining this() zero-initializes the struct, which lets the auto-property setters run in the
    /// constructor.
    /// </summary>
    public ProbabilityItem(double probability, T value) : this()
    {
        Probability = probability;
        Value = value;
    }

    public T Value { get; set; }
    public double Probability { get; set; }
}
