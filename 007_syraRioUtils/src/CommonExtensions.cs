/*
 * Returns, as a new list, the distinct items of one sequence that are not found in another.
 */
using System.Collections.Generic;
using System.Linq;

namespace syraRio.Utils
{
    public static class CommonExtensions
    {
        public static List<T> GetDifferencesFrom<T>(this IEnumerable<T> origin, IEnumerable<T> target)
        {
            return origin.Except(target).ToList();
        }
    }
}
