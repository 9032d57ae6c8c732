/*
 * Checks the core value types and helpers through their public behaviour: grouped ID counters, Pos
 * arithmetic and text, layer chunking over an area away from the origin, Optional equality, and
 * the TimeScale setter. TimeScaleTests change static state, so they share the "static state"
 * collection with the logging tests. xUnit does not run tests of one collection in parallel.
 */
using System.Collections.Generic;
using CALTAVIA.Common;
using CALTAVIA.Common.Stream;
using Xunit;

namespace CALTAVIA.Common.Tests
{
    public class CoreTests
    {
        [Fact]
        public void NewIDCountsEachGroupFromOne ()
        {
            // Group names used nowhere else in these tests keep other tests' counts out of the
            // expected 1, 2, 1.
            Assert.Equal (1, IDs.NewID ("core-a"));
            Assert.Equal (2, IDs.NewID ("core-a"));
            Assert.Equal (1, IDs.NewID ("core-b"));
        }

        [Fact]
        public void PosArithmeticEqualityHashAndText ()
        {
            var p = Pos.Create (2, 3);
            Assert.Equal (Pos.Create (6, 8), p + Pos.Create (4, 5));
            Assert.Equal (Pos.Create (-2, -2), p - Pos.Create (4, 5));
            Assert.Equal (Pos.Create (8, 15), p * Pos.Create (4, 5));
            // Division works per component: 7 / 2 truncates to 3, and a zero divisor is expected
            // to give 0 rather than throw, so 9 / 0 gives 0 here and p / 0 gives P0 below.
            Assert.Equal (Pos.Create (3, 0), Pos.Create (7, 9) / Pos.Create (2, 0));
            Assert.Equal (Pos.P0, p / 0);
            Assert.True (Pos.Create (2, 3) == p);
            Assert.True (Pos.Create (3, 2) != p);
            Assert.Equal (Pos.Create (2, 3).GetHashCode (), p.GetHashCode ());
            Assert.NotEqual (Pos.Create (1, 2).GetHashCode (), Pos.Create (2, 1).GetHashCode ());
            Assert.Equal ("Pos[col:2, row:3]", p.ToString ());
        }

        [Fact]
        public void LayerChunksAnAreaAwayFromOrigin ()
        {
            var area = Area.Create (Pos.Create (10, 20), 10, 6);
            var layer = Layer.Create (area, Pos.Create (4, 4));
            // Columns 10 to 19 and rows 20 to 25 are cut into 4 by 4 chunks counted from (10, 20),
            // so (19, 21) lies in the chunk at (10 + 2*4, 20 + 0*4) = (18, 20).
            Assert.Equal (Pos.Create (18, 20), layer.GetChunkPos (Pos.Create (19, 21)));
            Assert.Null (layer.GetChunkPos (Pos.Create (9, 21)));
            // Column 20 is one past MaxCol 19, so the position lies outside the area and gets no
            // chunk.
            Assert.Null (layer.GetChunkArea (Pos.Create (20, 21)));
            Assert.Equal (Area.Create (Pos.Create (10, 20), 4, 4), layer.GetChunkArea (Pos.Create (11, 21)));
            // The last chunk is clipped to the area as 2 by 2; with true as the third Create
            // argument the test expects the full 4 by 4 chunk instead.
            Assert.Equal (Area.Create (Pos.Create (18, 24), 2, 2), layer.GetChunkArea (Pos.Create (19, 25)));
            var over = Layer.Create (area, Pos.Create (4, 4), true);
            Assert.Equal (Area.Create (Pos.Create (18, 24), 4, 4), over.GetChunkArea (Pos.Create (19, 25)));
        }

        [Fact]
        public void OptionalHoldsOnlyNonNullValues ()
        {
            var empty = new Optional<string> (null);
            Assert.False (empty.HasValue);
            Assert.Null (empty.GetValueOrDefault ());
            Assert.Equal ("d", empty.GetValueOrDefault ("d"));
            Optional<int> five = 5;
            Assert.True (five.Equals (5));
            Assert.True (five.Equals (new Optional<int> (5)));
            Assert.False (five.Equals (Optional<int>.NULL));
            // An empty Optional is expected to equal null.
            Assert.True (empty.Equals (null));
        }

        [Fact]
        public void EmptyOptionalsAreEqual ()
        {
            Assert.True (Optional<int>.NULL.Equals (Optional<int>.NULL));
            Assert.True (Stream<string>.Of ().GetFirst ().Equals (Optional<string>.NULL));
            // Empty Optionals are expected to be equal and to hash alike, so the set keeps one of
            // them and Distinct reduces NULL, NULL, 3 to two items.
            var set = new HashSet<Optional<int>> { Optional<int>.NULL, Optional<int>.NULL };
            Assert.Single (set);
            Assert.Equal (2, Stream<Optional<int>>.Of (Optional<int>.NULL, Optional<int>.NULL, 3).Distinct ().Count ());
        }
    }

    [Collection ("static state")]
    public class TimeScaleTests
    {
        [Fact]
        public void ValueIgnoresNegativeScales ()
        {
            TimeScale.Value = 2.5f;
            Assert.Equal (2.5f, TimeScale.Value);
            // A negative scale is expected to be ignored, leaving 2.5, while 0 is accepted.
            TimeScale.Value = -1f;
            Assert.Equal (2.5f, TimeScale.Value);
            TimeScale.Value = 0f;
            Assert.Equal (0f, TimeScale.Value);
            // Puts the scale back to 1 so later readers of the static value are not affected by
            // this test.
            TimeScale.Value = 1f;
        }
    }
}
