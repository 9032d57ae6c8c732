/*
 * Provides the built-in collectors. Each one is a singleton created the first time its Ins, ForMax
 * or ForMin property is read, and none of them holds per-collection state. Supply makes a fresh
 * container. Accumulate folds one item into that container and returns it. Finish hands the
 * container back, and here it does so unchanged. The mappers, classifier, comparison, identity and
 * accumulator are passed into every call rather than stored, so one instance can serve every
 * collection that uses the same type arguments. Accumulate always returns the container so the
 * caller can carry it on to the next item. This matters for the value-typed Optional and TResult
 * containers, which are replaced rather than changed in place.
 */
using System;
using System.Collections.Generic;

namespace CALTAVIA.Common.Stream {

    namespace Collector {

        #region DicCollector
        /// <summary>
        /// Builds a dictionary with keys from keyMapper and values from valueMapper. Dictionary.Add
        /// throws ArgumentException on a repeated key, so a stream whose items map to the same key
        /// twice fails partway through, as the stream tests expect.
        /// </summary>
        class DicCollector<T, TKey, TValue> : CollectorWith2Param<T, IDictionary<TKey, TValue>, IDictionary<TKey, TValue>,
            Func<T, TKey>, Func<T, TValue>> {
            private static DicCollector<T, TKey, TValue> ins;

            /// <summary>
            /// Created on the first read and reused afterward; each closed generic type, such as
            /// DicCollector&lt;int, int, string&gt;, has its own static field and so its own
            /// instance.
            /// </summary>
            public static DicCollector<T, TKey, TValue> Ins {
                get {
                    if (ins.IsNull()) {
                        ins = new DicCollector<T, TKey, TValue> ();
                    }
                    return ins;
                }
            }

            private DicCollector() {
            }

            public IDictionary<TKey, TValue> Supply (Func<T, TKey> keyMapper, Func<T, TValue> valueMapper)
            {
                // The mappers are not used here; a new empty dictionary for each collection keeps
                // the results of separate collections apart.
                return new Dictionary<TKey, TValue> ();
            }

            public IDictionary<TKey, TValue> Accumulate (IDictionary<TKey, TValue> container, T item, Func<T, TKey> keyMapper, Func<T, TValue> valueMapper)
            {
                var k = keyMapper.Invoke (item);
                var v = valueMapper.Invoke (item);
                container.Add (k, v);
                return container;
            }

            public IDictionary<TKey, TValue> Finish (IDictionary<TKey, TValue> container, Func<T, TKey> keyMapper, Func<T, TValue> valueMapper)
            {
                return container;
            }
        }
        #endregion
        #region GroupingCollector
        /// <summary>
        /// Groups items into lists by the classifier's key, keeping arrival order within each list:
        /// 2, 3, 4, 3 classified by evenness gives false -&gt; [3, 3] and true -&gt; [2, 4].
        /// </summary>
        class GroupingCollector<T, TKey> : CollectorWithParam<T, IDictionary<TKey, IList<T>>, IDictionary<TKey, IList<T>>, Func<T, TKey>> {
            private static GroupingCollector<T, TKey> ins;

            public static GroupingCollector<T, TKey> Ins {
                get {
                    if (ins.IsNull()) {
                        ins = new GroupingCollector<T, TKey> ();
                    }
                    return ins;
                }
            }

            private GroupingCollector() {
            }
            #region CollectorWithParam implementation
            public IDictionary<TKey, IList<T>> Accumulate (IDictionary<TKey, IList<T>> container, T item, Func<T, TKey> classifier)
            {
                var key = classifier.Invoke (item);
                IList<T> list;
                // The first item with an unseen key creates that key's list; later items with the
                // same key join it.
                if (!container.TryGetValue (key, out list)) {
                    list = new List<T> ();
                    container.Add (key, list);
                }
                list.Add (item);
                return container;
            }
            public IDictionary<TKey, IList<T>> Finish (IDictionary<TKey, IList<T>> container, Func<T, TKey> classifier)
            {
                return container;
            }
            #endregion
            public IDictionary<TKey, IList<T>> Supply (Func<T, TKey> classifier)
            {
                return new Dictionary<TKey, IList<T>> ();
            }
        }
        #endregion
        #region ListCollector
        /// <summary>
        /// Collects items into a List in arrival order, with duplicates kept.
        /// </summary>
        class ListCollector<T> : Collector<T, IList<T>, IList<T>> {
            private static ListCollector<T> ins;

            public static ListCollector<T> Ins {
                get {
                    if (ins.IsNull()) {
                        ins = new ListCollector<T> ();
                    }
                    return ins;
                }
            }

            private ListCollector() {
            }
            #region Collector implementation

            public IList<T> Accumulate(IList<T> container, T item) {
                container.Add (item);
                return container;
            }

			public IList<T> Finish (IList<T> container)
			{
				return container;
			}

            public IList<T> Supply() {
                return new List<T> ();
            }

            #endregion
        }
        #endregion
        #region MaxMinCollector
        /// <summary>
        /// Keeps the greatest item (ForMax) or the least item (ForMin) by the given comparison; an
        /// empty input leaves the Optional from Supply empty.
        /// </summary>
        class MaxMinCollector<T> : CollectorWithParam<T, Optional<T>, Optional<T>, Comparison<T>> {
            private static MaxMinCollector<T> insForMax;
            private static MaxMinCollector<T> insForMin;
            /// <summary>
            /// True only for the ForMax instance and fixed at construction, so the two singletons
            /// never swap modes.
            /// </summary>
            private bool mMax;

            public static MaxMinCollector<T> ForMax {
                get {
                    if (insForMax.IsNull()) {
                        insForMax = new MaxMinCollector<T> (true);
                    }
                    return insForMax;
                }
            }

            public static MaxMinCollector<T> ForMin {
                get {
                    if (insForMin.IsNull()) {
                        insForMin = new MaxMinCollector<T> (false);
                    }
                    return insForMin;
                }
            }

            private MaxMinCollector(bool max) {
                mMax = max;
            }
            #region CollectorWithParam implementation

            public Optional<T> Accumulate(Optional<T> container, T item, Comparison<T> comparison) {
                // The first item is taken without any comparison.
                if (!container.HasValue) {
                        container = item;
                } else {
                    // Only a strictly greater item (for max) or a strictly smaller item (for min)
                    // replaces the current one, so on ties the earliest item wins: by length, bb
                    // beats the later aa for max, and c beats d for min.
                    int cr = comparison (item, (T)container);
                    if (mMax) {
                        if (cr > 0) {
                            container = item;
                        }
                    } else {
                        if (cr < 0) {
                            container = item;
                        }      
                    }
                }
                return container;
            }

            public Optional<T> Finish(Optional<T> container, Comparison<T> comparison) {
                return container;
            }

            public Optional<T> Supply(Comparison<T> comparison) {
                // Starts empty so the first Accumulate can tell that no item has been seen yet.
                return Optional<T>.NULL;
            }


            #endregion
        }
        #endregion
        #region ReducingCollector

        /// <summary>
        /// Left-folds the items starting from a caller-given identity: with identity n:, items 2,
        /// 3, 4 and string concatenation, the running value goes n:, n:2, n:23, n:234.
        /// </summary>
        class ReducingWithIdentityCollector<T, TResult> : 
            CollectorWith2Param<T, TResult, TResult, TResult, Func<TResult,T,TResult>> {
            static ReducingWithIdentityCollector<T, TResult> ins;
            public static ReducingWithIdentityCollector<T, TResult> Ins {
                get {
                    if (ins.IsNull()) {
                        ins = new ReducingWithIdentityCollector<T, TResult> ();
                    }
                    return ins;
                }    
            }

            ReducingWithIdentityCollector() {
            }

            #region CollectorWith2Param implementation

            public TResult Accumulate (TResult container, T item, TResult identity, Func<TResult, T, TResult> accumulator)
            {
                // Returns the accumulator's result instead of changing the container, which works
                // for value types and immutable strings; identity is not used here.
                return accumulator.Invoke (container, item);
            }

            public TResult Finish (TResult container, TResult identity, Func<TResult, T, TResult> accumulator)
            {
                return container;
            }

            public TResult Supply (TResult identity, Func<TResult, T, TResult> accumulator)
            {
                // An empty stream therefore finishes with the identity itself.
                return identity;
            }

            #endregion
        }
        #endregion
    }
}
