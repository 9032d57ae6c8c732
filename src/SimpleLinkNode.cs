/*
 * A concrete linked node carrying one value, with helpers that append values directly and visit
 * the values from this node to the tail. Dispose also resets the value, so ExterminateAll on a
 * list of these clears both links and values.
 */
using System;
using System.Collections.Generic;

namespace CALTAVIA.Common
{
    /// <summary>
    /// 简单值节点
    /// </summary>
    public sealed class SimpleLinkNode<T> : LinkNode<SimpleLinkNode<T>>
    {
        private T value;

        public T Value {
            get {
                return value;
            }
        }

        public SimpleLinkNode (T value = default(T))
        {
            this.value = value;
        }

        public void AppendValue(T value) {
            var n = new SimpleLinkNode<T>(value);
            Append (n);
        }

        public void AppendValue(IEnumerable<T> values) {
            foreach (T v in values) {
                AppendValue(v);
            }
        }

        public void ForEachValue(Action<T> func) {
            // Recurses along NextNode, so only this node and the ones after it are visited.
            func.Invoke (value);    
            if (HasNextNode) {
                NextNode.ForEachValue (func);
            }
        }

        public override void Dispose ()
        {
            base.Dispose ();
            value = default(T);
        }
    }
}
