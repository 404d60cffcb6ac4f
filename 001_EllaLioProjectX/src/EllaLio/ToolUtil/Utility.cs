/*
 * Static helpers for picking random items from lists and arrays, rounding a float into an integer
 * range, choosing one random list element, and converting a UTC time to local time.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EllaLio.ToolUtil
{
    public static class RandomTools
    {

        /// <summary>
        /// Shared by both PickRandom overloads and created on first use.
        /// </summary>
        private static Random Rand = null;

        /// <summary>
        /// Picks num_values distinct positions by a partial Fisher–Yates shuffle of an index array,
        /// leaving values unmodified. When num_values is at least the count, the same list object
        /// is returned, not a copy. Example: with 5 items and num_values 2, step 0 swaps indices[0]
        /// with a random slot in 0..4 and takes it, step 1 does the same over 1..4.
        /// </summary>
        public static List<T> PickRandom<T>(this List<T> values, int num_values)
        {
            if (num_values >= values.Count)
                return values;

            if (Rand == null)
                Rand = new Random();

            int[] indices = Enumerable.Range(0, values.Count).ToArray();
            List<T> result = new List<T>();
            for (int i = 0; i < num_values; i++)
            {
                int rand_ind = Rand.Next(i, values.Count);
                int temp = indices[i];
                indices[i] = indices[rand_ind];
                indices[rand_ind] = temp;
                result.Add(values[indices[i]]);
            }
            return result;
        }

        public static T[] PickRandom<T>(this T[] values, int num_values)
        {
            if (num_values >= values.Length)
                return values;

            if (Rand == null)
                Rand = new Random();

            int[] indices = Enumerable.Range(0, values.Length).ToArray();
            T[] result = new T[num_values];
            for (int i = 0; i < num_values; i++)
            {
                int rand_ind = Rand.Next(i, values.Length);
                int temp = indices[i];
                indices[i] = indices[rand_ind];
                indices[rand_ind] = temp;
                result[i] = values[indices[i]];
            }
            return result;
        }
    }

    public static class Utility
    {
        public static class Math
        {
            // 正整数，标准化浮点数到整数空间
            public static int NormalizeFloat2IntSpace(float p1, int maxInt)
            {
                // Adding 0.5 before the int cast, which truncates toward zero, rounds to nearest
                // only for non-negative products. Example: p1 0.376 and maxInt 100 give 37.6 + 0.5
                // = 38.1, so 38.
                return (int)(p1 * maxInt + 0.5f);
            }
        }

        public static class Misc
        {
            public static T GetRandomInList<T>(List<T> list, Random random)
            {
                if (list == null || list.Count == 0)
                {
                    return default(T);
                }
                else
                {
                    // Random.Next(count) returns an index from 0 to count - 1.
                    return list[random.Next(list.Count)];
                }
            }

            public static DateTime ConvertUtcTime2LocalTime(DateTime utcTime)
            {
                // The input's Kind decides the result: Unspecified values are taken as UTC, and
                // Local values come back unshifted.
                if (utcTime.Kind == DateTimeKind.Unspecified)
                    utcTime = DateTime.SpecifyKind(utcTime, DateTimeKind.Utc);
                return TimeZoneInfo.ConvertTime(utcTime, TimeZoneInfo.Local);
            }
        }
    }
}
