/*
 * Checks the Stream pipeline: the intermediate steps filter, map, skip, limit, distinct, sort and
 * flat map; the laziness of GetFirst; the terminal matches, counts and collects; and the built-in
 * collectors. Several tests reuse one stream for more than one terminal call. Each such call is
 * expected to start again from the source items.
 */
using System;
using System.Collections.Generic;
using CALTAVIA.Common;
using CALTAVIA.Common.Stream;
using Xunit;

namespace CALTAVIA.Common.Tests
{
    public class StreamTests
    {
        [Fact]
        public void StepsRunInOrder ()
        {
            // The odd numbers 1, 3, 5, 7 become 10, 30, 50, 70; skipping one and taking two leaves
            // 30, 50.
            var result = Stream<int>.Of (1, 2, 3, 4, 5, 6, 7)
                .Filter (x => x % 2 == 1)
                .Map (x => x * 10)
                .Skip (1)
                .Limit (2)
                .Collect (Collectors.ToList<int> ());
            Assert.Equal (new [] { 30, 50 }, result);
            Assert.Empty (Stream<int>.Of (1, 2).Limit (0));
        }

        [Fact]
        public void DistinctSortAndFlatMap ()
        {
            // Distinct keeps the first occurrence of each value, in its original order.
            Assert.Equal (new [] { 3, 1, 2 }, Stream<int>.Of (3, 1, 3, 2, 1).Distinct ());
            Assert.Equal (new [] { 1, 2, 3 }, Stream<int>.Of (3, 1, 2).Sort ());
            // The comparison b - a reverses the order.
            Assert.Equal (new [] { 3, 2, 1 }, Stream<int>.Of (3, 1, 2).Sort ((a, b) => b - a));
            Assert.Equal (new [] { 1, 1, 2, 2 }, Stream<int>.Of (1, 2).FlatMap (x => Stream<int>.Of (x, x)));
        }

        [Fact]
        public void GetFirstPullsOneItem ()
        {
            var seen = new List<int> ();
            // Peek records each item pulled through it; only 4 is seen, so GetFirst is expected to
            // stop after the first item instead of reading the whole stream.
            var first = Stream<int>.Of (4, 5, 6).Peek (seen.Add).GetFirst ();
            Assert.Equal (4, first.Value);
            Assert.Equal (new [] { 4 }, seen);
        }

        [Fact]
        public void TerminalCalls ()
        {
            var empty = Stream<int>.Of ();
            // On an empty stream, MatchAll is true and MatchAny is false whatever the predicate,
            // and MatchNone is true.
            Assert.True (empty.MatchAll (x => false));
            Assert.False (empty.MatchAny (x => true));
            Assert.True (empty.MatchNone (x => true));
            Assert.Equal (3, Stream<int>.Of (1, 2, 3).Count ());
            Assert.Equal ("abc", Stream<string>.Of ("a", "b", "c").Collect (() => "", (s, x) => s + x));
            // A null sequence is expected to give an empty stream rather than throw.
            Assert.Equal (0, ((IEnumerable<int>)null).Stream ().Count ());
        }

        [Fact]
        public void ReversalStreamAndConcat ()
        {
            Assert.Equal (new [] { 3, 2, 1 }, new List<int> { 1, 2, 3 }.ReversalStream ());
            Assert.Empty (new List<int> ().ReversalStream ());
            Assert.Equal (new [] { 1, 2, 3, 4 }, Stream<int>.Of (1, 2).Concat (Stream<int>.Of (3, 4)));
        }

        [Fact]
        public void CollectorsGatherItems ()
        {
            var items = Stream<int>.Of (2, 3, 4, 3);
            Assert.Equal (new [] { 2, 3, 4, 3 }, items.Collect (Collectors.ToList<int> ()));
            Assert.Equal (new HashSet<int> { 2, 3, 4 }, items.Collect (Collectors.ToSet<int> ()));
            var dic = items.Distinct ().Collect (Collectors.ToDic<int, int, string> (), x => x, x => "v" + x);
            Assert.Equal ("v4", dic [4]);
            // Without Distinct, the repeated 3 becomes a duplicate key and the dictionary
            // collector throws.
            Assert.Throws<ArgumentException> (() => items.Collect (Collectors.ToDic<int, int, int> (), x => x, x => x));
            var groups = items.Collect (Collectors.GroupBy<int, bool> (), x => x % 2 == 0);
            Assert.Equal (new [] { 3, 3 }, groups [false]);
        }

        [Fact]
        public void ReducingAndMaxMin ()
        {
            Func<int, int, int> add = (a, b) => a + b;
            Assert.Equal (9, Stream<int>.Of (2, 3, 4).Collect (Collectors.Reducing<int> (), add).Value);
            // Reducing with no identity is expected to give an empty Optional for an empty stream,
            // and 2 + 3 + 4 = 9 otherwise.
            Assert.False (Stream<int>.Of ().Collect (Collectors.Reducing<int> (), add).HasValue);
            Assert.Equal ("n:234", Stream<int>.Of (2, 3, 4).Collect (Collectors.Reducing<int, string> (), "n:", (s, x) => s + x));
            Comparison<string> byLength = (a, b) => a.Length - b.Length;
            var words = Stream<string>.Of ("bb", "aa", "c", "d");
            // Ties on length keep the earlier item: bb beats aa for max, and c beats d for min.
            Assert.Equal ("bb", words.Collect (Collectors.Max<string> (), byLength).Value);
            Assert.Equal ("c", words.Collect (Collectors.Min<string> (), byLength).Value);
        }
    }
}
