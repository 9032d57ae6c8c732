/*
 * Base for doubly linked nodes, in which each node holds typed links to its neighbours and any
 * node stands for the list it belongs to. Navigation such as Index, FirstNode and LastNode follows
 * the links recursively, so its cost grows with list length. InsertPrev and InsertNext splice a
 * node's entire chain into place, and Append does the same at the tail. Remove detaches one node
 * and returns a node from what remains. Enumeration and Find run forward from the node they are
 * called on.
 */
using System;
using System.Collections.Generic;

namespace CALTAVIA.Common
{
    /// <summary>
    /// Subclasses must pass themselves as T (class N : LinkNode&lt;N&gt;); the (T)this casts
    /// throughout rely on that and throw otherwise.
    /// </summary>
    public abstract class LinkNode<T> :
        IDisposable,
        IEnumerable<T>
        where T : LinkNode<T>
    {
        private T prevNode;
        private T nextNode;

        public T PrevNode {
            get {
                return prevNode;
            }
        }

        public T NextNode {
            get {
                return nextNode;
            }
        }

        public bool HasPrevNode {
            get {
                return prevNode != null;
            }
        }

        public bool HasNextNode {
            get {
                return nextNode != null;
            }
        }

        public bool IsLastNode {
            get {
                return nextNode == null;
            }
        }

        public bool IsFirstNode {
            get {
                return prevNode == null;
            }
        }

        public int Index {
            get {
                if (IsFirstNode) {
                    return 0;
                } else {
                    // Recurses to the head and counts the hops, so the second node of a list has
                    // Index 1.
                    return PrevNode.Index + 1;
                }
            }
        }

        public int CountFromHere {
            get {
                if (IsLastNode) {
                    return 1;
                } else {
                    // Counts this node and all nodes after it. On the second of three nodes this
                    // gives 2, so it is the list length only when called on the head.
                    return NextNode.CountFromHere + 1;
                }
            }
        }

        public T FirstNode {
            get {
                if (IsFirstNode) {
                    return (T)this;
                }
                return PrevNode.FirstNode;
            }
        }

        public T LastNode {
            get {
                if (IsLastNode) {
                    return (T)this;
                }
                return NextNode.LastNode;
            }
        }

        public LinkNode ()
        {
        }

        public T Find (Func<T, bool> func)
        {
            // Tests this node and then only later ones; nodes before it are never checked, and
            // null means no match from here on.
            if (func.Invoke ((T)this)) {
                return (T)this;
            }
            if (HasNextNode) {
                return NextNode.Find (func);
            }
            return null;
        }

        public void InsertPrev (T node)
        {
            if (node == null) {
                throw new ArgumentNullException ("node");
            }
            if (node == (T)this) {
                throw new ArgumentException ("node:不能添加自己!");
            }
            // The whole chain containing node is inserted, not just node: with list A-B and a
            // separate chain X-Y, B.InsertPrev(Y) gives A-X-Y-B.
            T nodeFirst = node.FirstNode;
            T nodeLast = node.LastNode;
            // When this node was the head, nodeFirst keeps its null prevNode and becomes the new
            // head.
            if (HasPrevNode) {
                prevNode.nextNode = nodeFirst;
                nodeFirst.prevNode = prevNode;
            }
            nodeLast.nextNode = (T)this;
            prevNode = nodeLast;
        }

        public void InsertNext (T node)
        {
            if (node == null) {
                throw new ArgumentNullException ("node");
            }
            if (node == (T)this) {
                throw new ArgumentException ("node:不能添加自己!");
            }
            // Mirror of InsertPrev: with list A-B and chain X-Y, A.InsertNext(X) gives A-X-Y-B.
            var nodeFirst = node.FirstNode;
            var nodeLast = node.LastNode;
            if (HasNextNode) {
                nextNode.prevNode = nodeLast;
                nodeLast.nextNode = nextNode;
            }
            nodeFirst.prevNode = (T)this;
            nextNode = nodeFirst;
        }

        public void Append (T node)
        {
            // Moves to the tail of this node's list first, so the result is the same whichever
            // node Append is called on.
            LastNode.InsertNext (node);
        }

        public void Append (IEnumerable<T> nodes)
        {
            foreach (var n in nodes) {
                // Each item brings its own chain along, as with InsertNext.
                Append (n);
            }
        }

        /// <summary>
        /// 移除此节点
        /// </summary>
        /// <returns>返回剩余node</returns>
        public T Remove ()
        {
            // A lone node returns null, since nothing remains. Otherwise the result is a node of
            // the remaining list: the old next node when the head is removed, and the head in
            // every other case. The removed node ends with both links null.
            if (IsFirstNode && IsLastNode) {
                return null;
            }
            T re = null;
            if (IsFirstNode) {
                re = nextNode;
                nextNode.prevNode = null;
                nextNode = null;
            } else if (IsLastNode) {
                re = FirstNode;
                prevNode.nextNode = null;
                prevNode = null;
            } else {
                re = FirstNode;
                // Removing B from A-B-C joins A to C and returns A.
                prevNode.nextNode = nextNode;
                nextNode.prevNode = prevNode;
                prevNode = null;
                nextNode = null;
            }
            return re;
        }

        public void ExterminateAll ()
        {
            // Starts from the head, so every node of the list is disposed whichever node this is
            // called on.
            if (IsFirstNode) {
                DoExterminate ();
            } else {
                FirstNode.DoExterminate ();
            }
        }

        private void DoExterminate ()
        {
            // Recursion reaches the tail before any Dispose runs, so the links are still intact on
            // the way down and nodes are disposed from last to first.
            if (HasNextNode) {
                nextNode.DoExterminate ();
            }
            Dispose ();
        }

        public virtual void Dispose ()
        {
            // Only this node's links are cleared; neighbours still linking to it are not updated,
            // so Remove it first to detach a single node. Overrides must call base to clear the
            // links.
            prevNode = null;
            nextNode = null;
        }

        #region IEnumerable implementation
        public IEnumerator<T> GetEnumerator ()
        {
            // Starts at this node, not the head, and reads NextNode only when advancing, so links
            // changed during enumeration change what follows.
            var currNode = (T)this;
            yield return currNode;
            while (currNode.HasNextNode) {
                currNode = currNode.NextNode;
                yield return currNode;
            }
        }
        #endregion
        #region IEnumerable implementation
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator ()
        {
            return GetEnumerator ();
        }
        #endregion
    }
}
