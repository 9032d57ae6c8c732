/*
 * Checks SimpleLinkNode chains: appending, splicing one chain into another, removal, searching and
 * counting from a node, argument checks, and taking a whole chain apart. Chain builds a chain from
 * its arguments and Values reads it back from the first node, so every assertion sees the whole
 * chain whichever node it holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALTAVIA.Common;
using Xunit;

namespace CALTAVIA.Common.Tests
{
    public class LinkNodeTests
    {
        /// <summary>
        /// Needs at least one value; values[0] on an empty array throws IndexOutOfRangeException.
        /// </summary>
        private static SimpleLinkNode<int> Chain (params int[] values)
        {
            var head = new SimpleLinkNode<int> (values [0]);
            head.AppendValue (values.Skip (1));
            return head;
        }

        private static List<int> Values (SimpleLinkNode<int> node)
        {
            var values = new List<int> ();
            // Starts at FirstNode, so passing a middle node still yields every value.
            node.FirstNode.ForEachValue (values.Add);
            return values;
        }

        [Fact]
        public void AppendValueAddsAtTheEndInOrder ()
        {
            var head = Chain (1, 2);
            // Appending through the second node still lands at the end of the chain.
            head.NextNode.AppendValue (3);
            head.AppendValue (new [] { 4, 5 });
            Assert.Equal (new [] { 1, 2, 3, 4, 5 }, Values (head));
            // Enumerating a node yields the nodes from that node onward, not from the head.
            Assert.Equal (new [] { 2, 3, 4, 5 }, head.NextNode.Select (n => n.Value));
        }

        [Fact]
        public void InsertSplicesTheWholeChain ()
        {
            var head = Chain (1, 2);
            // Inserting the second node of 8, 9 brings its whole chain, 8 included, so the result
            // is 1, 8, 9, 2 whichever side the chain is inserted from.
            head.NextNode.InsertPrev (Chain (8, 9).NextNode);
            Assert.Equal (new [] { 1, 8, 9, 2 }, Values (head));

            head = Chain (1, 2);
            head.InsertNext (Chain (8, 9).NextNode);
            Assert.Equal (new [] { 1, 8, 9, 2 }, Values (head));
        }

        [Fact]
        public void RemoveReturnsTheHeadOfWhatRemains ()
        {
            var head = Chain (1, 2, 3);
            // Removing the head returns the new head, 2; the removed node ends up alone, both
            // first and last.
            var rest = head.Remove ();
            Assert.Equal (new [] { 2, 3 }, Values (rest));
            Assert.True (head.IsFirstNode && head.IsLastNode);

            head = Chain (1, 2, 3);
            var middle = head.NextNode;
            Assert.Same (head, middle.Remove ());
            Assert.Equal (new [] { 1, 3 }, Values (head));
            Assert.True (middle.IsFirstNode && middle.IsLastNode);

            head = Chain (1, 2, 3);
            Assert.Same (head, head.LastNode.Remove ());
            Assert.Equal (new [] { 1, 2 }, Values (head));

            // A lone node leaves nothing behind, so Remove returns null.
            Assert.Null (new SimpleLinkNode<int> (1).Remove ());
        }

        [Fact]
        public void FindIndexAndCountStartFromThisNode ()
        {
            var second = Chain (1, 2, 3).NextNode;
            // Find searches only from this node forward, so the earlier 1 is not found; Index
            // counts from the head (the second node is 1), and CountFromHere counts this node and
            // the ones after it (2).
            Assert.Null (second.Find (n => n.Value == 1));
            Assert.Equal (3, second.Find (n => n.Value == 3).Value);
            Assert.Equal (1, second.Index);
            Assert.Equal (2, second.CountFromHere);
        }

        [Fact]
        public void InsertingItselfOrNullThrows ()
        {
            var node = new SimpleLinkNode<int> (1);
            Assert.Throws<ArgumentException> (() => node.InsertNext (node));
            Assert.Throws<ArgumentException> (() => node.InsertPrev (node));
            Assert.Throws<ArgumentNullException> (() => node.InsertNext (null));
            Assert.Throws<ArgumentNullException> (() => node.InsertPrev (null));
        }

        [Fact]
        public void ExterminateAllUnlinksEveryNode ()
        {
            var head = Chain (1, 2, 3);
            var nodes = head.ToList ();
            // Called on a middle node, it clears every node of the chain; each is left unlinked
            // and holding the default value 0.
            nodes [1].ExterminateAll ();
            Assert.All (nodes, n => Assert.True (n.IsFirstNode && n.IsLastNode && n.Value == 0));
        }
    }
}
