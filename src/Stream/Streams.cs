/*
 * Implements a lazy, chainable sequence pipeline on top of IEnumerable<T>. Each intermediate
 * operation on Stream<T> wraps the current stream in a small subclass whose GetEnumerator pulls
 * items from its source only as they are requested. No work happens until a terminal method such
 * as ForEach, Count, a Match method, Collect or GetFirst enumerates the chain. Every terminal call
 * enumerates the whole chain again from the original source, so mapper, filter and Peek delegates
 * run again each time. Sort alone reads its entire source before yielding anything.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CALTAVIA.Common.Stream
{
    #region Stream
    /// <summary>
    /// 流的抽象表示
    /// </summary>
    public abstract class Stream<T> : IEnumerable<T>
    {

        #region IEnumerable
        /// <summary>
        /// 迭代此流中的数据
        /// </summary>
        /// <returns>The enumerator.</returns>
        public abstract IEnumerator<T> GetEnumerator ();
        #endregion

        #region Create
        /// <summary>
        /// 创建流
        /// </summary>
        /// <param name="items">List of items.</param>
        public static Stream<T> Of(params T[] items) {
            // The params array is wrapped as it is, not copied. Of() with no arguments gives an
            // empty stream, and later writes to a passed array show up in later enumerations.
            return items.Stream ();
        }
        #endregion

        #region Behavior
        #region Map
        public Stream<TNew> Map<TNew> (Func<T, TNew> mapper) {
            // Returns a new stream and leaves this one unchanged and usable on its own. The mapper
            // runs once per item each time the result is enumerated.
            return new StreamForMap<T, TNew> (this, mapper);
        }
        #endregion

        #region FlatMap
        public Stream<TNew> FlatMap<TNew> (Func<T, Stream<TNew>> mapper) {
            // Each item's sub-stream is drained completely before the next source item is read.
            return new StreamForFlatMap<T, TNew> (this, mapper);
        }
        #endregion

        #region Filter
        public Stream<T> Filter (Func<T, bool> predicate) {
            // The predicate runs for every item pulled from the source, on every enumeration.
            return new StreamForFilter<T> (this, predicate);
        }
        #endregion

        #region Limit
        /// <summary>
        /// 前count个
        /// </summary>
        /// <param name="maxCount">Max count.</param>
        public Stream<T> Limit (long maxCount) {
            // Stops asking the source for items once maxCount have been produced, so it can cap an
            // endless source. A limit of 0 yields nothing without touching the source.
            return new StreamForLimit<T> (this, maxCount);
        }
        #endregion

        #region Skip
        /// <summary>
        /// 跳过前n个
        /// </summary>
        /// <param name="n">The index position.</param>
        public Stream<T> Skip (long n) {
            // Skipped items are still pulled from the source, so any Peek or Map before this still
            // runs for them. An n of zero or less skips nothing.
            return new StreamForSkip<T> (this, n);
        }
        #endregion

        #region Distinct
        /// <summary>
        /// 去重
        /// </summary>
        public Stream<T> Distinct () {
            // Uses HashSet<T> with the default equality comparer and keeps the first occurrence of
            // each value in source order.
            return new StreamForDistinct<T> (this);
        }
        #endregion

        #region Peek
        /// <summary>
        /// 观察每个值
        /// </summary>
        /// <param name="func">Func.</param>
        public Stream<T> Peek (Action<T> func) {
            // The action runs just before an item moves on, and only for items actually pulled:
            // with Peek(f).Limit(2), f runs twice.
            return new StreamForPeek<T> (this, func);
        }
        #endregion

        #region Sort
        /// <summary>
        /// Uses List&lt;T&gt;.Sort with the default comparer, which throws
        /// InvalidOperationException when T has no default ordering. That sort is not stable, so
        /// equal items may change order.
        /// </summary>
        public Stream<T> Sort () {
            return new StreamForSort<T> (this);
        }

        public Stream<T> Sort (Comparison<T> comparison) {
            // A null comparison falls back to the default comparer, as in Sort().
            return new StreamForSort<T> (this, comparison);
        }
        #endregion

        #region Concat
        /// <summary>
        /// All of this stream, then all of other.
        /// </summary>
        public Stream<T> Concat (Stream<T> other)
        {
            // other is not enumerated until this stream is exhausted.
            return new StreamForConcat<T> (this, other);
        }
        #endregion

        #region collect
        /// <summary>
        /// 获取长度
        /// </summary>
        /// <returns>The count.</returns>
        public int Count () {
            // Enumerates the whole chain on each call, running every delegate in it; on an endless
            // source it never returns.
            int len = 0;
            using (var enumerator = GetEnumerator ()) {
                while (enumerator.MoveNext ()) {
                    ++len;
                }
            }         
            return len;
        }

        /// <summary>
        /// 获取长度64位
        /// </summary>
        /// <returns>The count.</returns>
        public long CountLong () {
            // Same count held in a long, for streams longer than an int can hold.
            long len = 0;
            using (var enumerator = GetEnumerator ()) {
                while (enumerator.MoveNext ()) {
                    ++len;
                }
            }         
            return len;
        }

        /// <summary>
        /// 遍历
        /// </summary>
        /// <param name="func">Func.</param>
        public void ForEach (Action<T> func) {
            // The using block disposes the enumerator even when func throws.
            using (var enumerator = GetEnumerator ()) {
                while (enumerator.MoveNext()) {
                    func.Invoke (enumerator.Current);
                }
            }
        }

        public bool MatchAll (Func<T, bool> func) {
            // Stops at the first item that fails func; an empty stream gives true.
            using (var enumerator = GetEnumerator ()) {
                while (enumerator.MoveNext()) {
                    if (!func.Invoke (enumerator.Current)) {
                        return false;
                    }
                }
            }
            return true;
        }

        public bool MatchAny (Func<T, bool> func) {
            // Stops at the first match; an empty stream gives false.
            using (var enumerator = GetEnumerator ()) {
                while (enumerator.MoveNext()) {
                    if (func.Invoke (enumerator.Current)) {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool MatchNone (Func<T, bool> func) {
            // Stops at the first match; an empty stream gives true.
            using (var enumerator = GetEnumerator ()) {
                while (enumerator.MoveNext()) {
                    if (func.Invoke (enumerator.Current)) {
                        return false;
                    }
                }
            }
            return true;
        }

        public TResult Collect<TResult> (Func<TResult> supplier, Func<TResult,T,TResult> accumulator) {
            // The accumulator returns the new state instead of changing it in place, so value
            // types work. Supplier () => 0 and accumulator (s, x) => s + x over 1, 2, 3 give 6.
            TResult ct = supplier.Invoke ();
            using (var enumerator = GetEnumerator ()) {
                while (enumerator.MoveNext()) {
                    ct = accumulator.Invoke (ct, enumerator.Current);
                }
            }
            return ct;
        }

        /// <summary>
        /// 生成指定结果,无参
        /// </summary>
        /// <returns>The collect.</returns>
        /// <param name="collector">Collector.</param>
        public TResult Collect<TResult, TContainer> (Collector<T, TContainer, TResult> collector) {
            TContainer ct = collector.Supply ();
            // TResult and TContainer are inferred from the collector, so
            // Collect(Collectors.ToList<int>()) needs no further type arguments.
            using (var enumerator = GetEnumerator ()) {
                while (enumerator.MoveNext()) {
                    ct = collector.Accumulate (ct, enumerator.Current);
                }
            }
            return collector.Finish (ct);
        }


        /// <summary>
        /// 生成指定结果包含一个参数
        /// </summary>
        /// <returns>The collect.</returns>
        /// <param name="collector">Collector.</param>
        /// <param name="exParam">Ex parameter.</param>
        public TResult Collect<TResult, TContainer, TEXParam> (CollectorWithParam<T, TContainer, TResult, TEXParam> collector, TEXParam exParam) {
            // The same exParam is handed to Supply, to Accumulate for every item, and to Finish.
            TContainer ct = collector.Supply (exParam);
            using (var enumerator = GetEnumerator ()) {
                while (enumerator.MoveNext()) {
                    ct = collector.Accumulate (ct, enumerator.Current, exParam);
                }
            }
            return collector.Finish (ct, exParam);
        }


        /// <summary>
        /// 生成指定结果,包含2个参数
        /// </summary>
        /// <returns>The collect.</returns>
        /// <param name="collector">Collector.</param>
        /// <param name="exParam1">Ex parameter.</param>
        /// <param name="exParam2">Ref parameter.</param>
        public TResult Collect<TResult, TContainer, TEXParam1, TEXParam2> (CollectorWith2Param<T, TContainer, TResult, TEXParam1, TEXParam2> collector, TEXParam1 exParam1, TEXParam2 exParam2) {
            // As above with two extra arguments, passed in the same order to all three steps.
            TContainer ct = collector.Supply (exParam1, exParam2);
            using (var enumerator = GetEnumerator ()) {
                while (enumerator.MoveNext()) {
                    ct = collector.Accumulate (ct, enumerator.Current, exParam1, exParam2);
                }
            }
            return collector.Finish (ct, exParam1, exParam2);
        }

        /// <summary>
        /// 获取第一个元素
        /// </summary>
        /// <returns>The first.</returns>
        public Optional<T> GetFirst () {
            using (var enumerator = GetEnumerator ()) {
                    // Only one item is pulled, so earlier stages do no more work than that. The
                    // item converts implicitly to Optional<T>, so a first item that fails
                    // IsNotNull comes back empty, just like an empty stream.
                    if (enumerator.MoveNext()) {
                            return enumerator.Current;
                    }
            }
            return Optional<T>.NULL;
        }

        #endregion
        #endregion

        #region IEnumerable implementation
        IEnumerator IEnumerable.GetEnumerator () {
            // Non-generic form required by IEnumerable; forwards to the typed enumerator.
            return GetEnumerator ();
        }
        #endregion
    }

    #region Streams
    /// <summary>
    /// Extension methods that start a stream from a collection.
    /// </summary>
    public static class Streams
    {
        /// <summary>
        /// A null source streams as empty.
        /// </summary>
        public static Stream<T> Stream<T> (this IEnumerable<T> enumerable)
        {
            return new EnumerableStream<T> (enumerable);
        }

        /// <summary>
        /// The list is read from its last item to its first.
        /// </summary>
        public static Stream<T> ReversalStream<T> (this IList<T> list)
        {
            // The list is not copied; it is read by index during each enumeration.
            return new ListReversalStream<T> (list);
        }
    }
    #endregion

    #region EnumerableStream
    /// <summary>
    /// Wraps a collection without copying it. Each enumeration asks the collection for a fresh
    /// enumerator, so the stream sees the collection's contents at that moment.
    /// </summary>
    class EnumerableStream<T> : Stream<T> {
        private IEnumerable<T> mEnumerable;

        public EnumerableStream(IEnumerable<T> enumerable) {
            this.mEnumerable = enumerable;
        }

        #region IEnumerable implementation

        public override IEnumerator<T> GetEnumerator ()
        {
            if (mEnumerable.IsNull()) {
                return new InnerEnumerator ();
            } else {
                return mEnumerable.GetEnumerator ();
            }
        }
            
        #endregion
        /// <summary>
        /// Enumerator over nothing: MoveNext is always false and Current is default(T).
        /// </summary>
        class InnerEnumerator : IEnumerator<T>
        {
            #region IEnumerator implementation
            public bool MoveNext() {
                return false;
            }

            public void Reset() {
            }

            public T Current {
                get {
                    return default(T);
                }
            }

            object IEnumerator.Current {
                get {
                    return Current;
                }
            }
            #endregion

            #region IDisposable implementation
            public void Dispose ()
            {
            }
            #endregion
        }
    }
    #endregion
    #region ListReversalStream

    class ListReversalStream<T> : Stream<T> {
        private IList<T> mList;

        public ListReversalStream(IList<T> list) {
            this.mList = list;
        }

        #region IEnumerable implementation

        public override IEnumerator<T> GetEnumerator ()
        {
            // Being an iterator, this reads Count on the first MoveNext and then indexes downward:
            // three items are read at 2, 1, 0.
            for (int i = mList.Count - 1; i >= 0;--i) {
                yield return mList [i];
            }    
        }
            
        #endregion


    }
    #endregion
    #region StreamForPeek

    class StreamForPeek<T> : Stream<T>
    {
        private Stream<T> mSource;
        private Action<T> mFunc;

        public StreamForPeek(Stream<T> source, Action<T> func) {
            this.mSource = source;
            this.mFunc = func;
        }

        #region IEnumerable implementation

        public override IEnumerator<T> GetEnumerator ()
        {
            foreach (var i in mSource) {
                mFunc (i);
                yield return i;
            }
        }
            
        #endregion
    }
    #endregion
    #region StreamForSkip

    class StreamForSkip<T> : Stream<T>
    {
        private Stream<T> mSource;
        private long mSkip;

        public StreamForSkip(Stream<T> source, long skip) {
            this.mSource = source;
            this.mSkip = skip;
        }

        #region IEnumerable implementation

        public override IEnumerator<T> GetEnumerator ()
        {
            long count = 0;
            foreach (var i in mSource) {
                // count includes the current item. With mSkip 2 over a, b, c, d, the counts 1 and
                // 2 are dropped and c and d pass.
                if (++count > mSkip) {
                    yield return i;
                }
            }
        }
            
        #endregion
    }
    #endregion
    #region StreamForMap

    class StreamForMap<TSource, TTarget> : Stream<TTarget> {
        private Func<TSource, TTarget> mMapper;
        private Stream<TSource> mSourceStream;

        public StreamForMap(Stream<TSource> sourceStream, Func<TSource, TTarget> mapper) {
            this.mSourceStream = sourceStream;
            this.mMapper = mapper;
        }

        #region IEnumerable implementation

        public override IEnumerator<TTarget> GetEnumerator ()
        {
            foreach (var i in mSourceStream) {
                yield return mMapper (i);
            }
        }

        #endregion
    }
    #endregion
    #region StreamFlatMap

    class StreamForFlatMap<TSource, TTarget> : Stream<TTarget> {
        private Func<TSource, Stream<TTarget>> mMapper;
        private Stream<TSource> mSourceStream;

        public StreamForFlatMap(Stream<TSource> sourceStream, Func<TSource, Stream<TTarget>> mapper) {
            this.mSourceStream = sourceStream;
            this.mMapper = mapper;
        }

        #region IEnumerable implementation

        public override IEnumerator<TTarget> GetEnumerator ()
        {
            foreach (var i in mSourceStream) {
                foreach (var ii in mMapper (i)) {
                    yield return ii;
                }
            }
        }

        #endregion
    }
    #endregion
    #region StreamForFilter

    class StreamForFilter<T> : Stream<T> {
        private Func<T, bool> mPredicate;
        private Stream<T> mSource;


        public StreamForFilter(Stream<T> source, Func<T, bool> predicate) {
            this.mSource = source;
            this.mPredicate = predicate;
        }

        #region IEnumerable implementation

        public override IEnumerator<T> GetEnumerator ()
        {
			foreach (var i in mSource) {
				if (mPredicate (i)) {
					yield return i;
				}
			}
        }
        #endregion
    }
    #endregion
    #region StreamForLimit

    class StreamForLimit<T> : Stream<T> {
        private long mLimit;
        private Stream<T> mSource;

        public StreamForLimit(Stream<T> source, long limit) {
            this.mSource = source;
            this.mLimit = limit;
        }

        #region IEnumerable implementation

        public override IEnumerator<T> GetEnumerator ()
        {
            long count = 0;
            // Checked before the loop, so a zero limit never starts enumerating the source.
            if (mLimit == 0) yield break;
			foreach (var i in mSource) {
				yield return i;
                // Counting after the yield lets the loop break before the source is asked for
                // another item, so a limit of 2 pulls exactly 2.
                if(++count == mLimit) break;
			}
        }
        #endregion
    }
    #endregion
    #region StreamForDistinct

    class StreamForDistinct<T> : Stream<T>
    {
        private Stream<T> mSource;

        public StreamForDistinct(Stream<T> source) {
            this.mSource = source;
        }

        #region IEnumerable implementation

        public override IEnumerator<T> GetEnumerator ()
        {
            // A fresh set for each enumeration, so separate enumerations do not share the values
            // they have seen.
            var set = new HashSet<T> ();
            foreach (var i in mSource) {
                if (set.Add (i)) {
                    yield return i;
                }
            }
            // Runs only if the caller reads to the end; an enumeration left early leaves the set
            // for the garbage collector.
            set.Clear ();
        }
            
        #endregion
    }
    #endregion
    #region StreamForSort

    class StreamForSort<T> : Stream<T> {
        private Stream<T> mSource;
        private Comparison<T> mComparison;

        public StreamForSort(Stream<T> source, Comparison<T> comparison = null) {
            this.mSource = source;
            this.mComparison = comparison;
        }

        #region IEnumerable implementation

        /// <summary>
        /// Not an iterator method, so the whole source is read and sorted as soon as GetEnumerator
        /// is called, before the first MoveNext, and again for every enumeration.
        /// </summary>
        public override IEnumerator<T> GetEnumerator ()
        {
            List<T> list = new List<T> ();
            foreach (var i in mSource) {
                list.Add (i);
            }
            //x < y → IComparer<T>.Compare (x, y) < 0 
            //x > y → IComparer<T>.Compare (x, y) > 0 
            //x = y → IComparer<T>.Compare (x, y) = 0 
            if (mComparison.IsNotNull ()) {
                list.Sort (mComparison);   
            } else {
                list.Sort ();    
            }
            // The sorted list belongs to this enumeration alone, so later changes to the source do
            // not affect the items being returned.
            return list.GetEnumerator ();
        }
            
        #endregion
    }
    #endregion
    #region StreamForConcat

    class StreamForConcat<T> : Stream<T>
    {
        private Stream<T> mS1;
        private Stream<T> mS2;

        public StreamForConcat(Stream<T> s1, Stream<T> s2) {
            this.mS1 = s1;
            this.mS2 = s2;
        }

        #region IEnumerable implementation

        public override IEnumerator<T> GetEnumerator ()
        {
            // mS2 is not enumerated until mS1 is exhausted, so an endless first stream never
            // reaches the second.
            foreach (var i in mS1) {
                yield return i;
            }
            foreach (var i in mS2) {
                yield return i;
            }
        }

        #endregion
    }
    #endregion
}
#endregion
