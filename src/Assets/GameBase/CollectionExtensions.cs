using System.Collections.Generic;
using System.Linq;

namespace Assets.GameBase
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// One element drawn with UnityEngine.Random; the default value for an empty list.
        /// </summary>
        public static T PickRandom<T>(this IList<T> list)
        {
            if (list == null || list.Count == 0)
                return default(T);
            return list[UnityEngine.Random.Range(0, list.Count)];
        }

        public static T PickRandom<T>(this IEnumerable<T> source)
        {
            return source == null ? default(T) : source.ToList().PickRandom();
        }

        /// <summary>
        /// Shuffles the list in place (Fisher-Yates).
        /// </summary>
        public static void Shuffle<T>(this IList<T> list)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                int j = UnityEngine.Random.Range(0, i + 1);
                T tmp = list[i];
                list[i] = list[j];
                list[j] = tmp;
            }
        }
    }
}
