/*
 * Hands out increasing integer IDs per named group, starting at 1 in each group. Locking the
 * dictionary serializes callers, so concurrent requests within one group never share a value.
 */
using System.Collections.Generic;

namespace CALTAVIA.Common
{
    public static class IDs
    {
        private static readonly Dictionary<string, int> lastIDs = 
            new Dictionary<string, int> ();

        public static int NewID (string group = "global")
        {
            lock (lastIDs) {
                var lid = 0;
                if (lastIDs.ContainsKey (group)) {
                    lid = lastIDs [group];
                }
                lid++;
                lastIDs [group] = lid;
                return lid;
            }
        }
    }
}
