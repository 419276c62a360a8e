using System;

namespace CalvaRel
{
    /// <summary>
    /// Random.Shuffle came with .NET 8; the .NET Framework this program runs on lacks it.
    /// </summary>
    static class RandomExtensions
    {
        // Fisher-Yates: every order of the items is equally likely.
        public static void Shuffle<T>(this Random random, T[] values)
        {
            for (int i = values.Length - 1; i > 0; --i)
            {
                int j = random.Next(i + 1);
                T value = values[i];
                values[i] = values[j];
                values[j] = value;
            }
        }
    }
}
