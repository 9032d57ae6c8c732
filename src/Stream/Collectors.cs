/*
 * Factory methods that return ready-made collectors for Stream.Collect. Each returns the Ins,
 * ForMax or ForMin member of a collector class. Collectors that need parameters get them through
 * the Collect overloads, which pass them into Supply, Accumulate and Finish on every call. No
 * argument is available to infer the type arguments from, so they must be written out, e.g.
 * Collectors.ToList<int>().
 */
using System;
using System.Collections.Generic;
using CALTAVIA.Common.Stream.Collector;

namespace CALTAVIA.Common.Stream
{
    public static class Collectors
    {

        /// <summary>
        /// 放到列表
        /// </summary>
        /// <returns>The collector.</returns>
        public static Collector<T, IList<T>, IList<T>> ToList<T>() {
            return ListCollector<T>.Ins;
        }

        /// <summary>
        /// 放到Set中
        /// </summary>
        /// <returns>The collector.</returns>
        public static Collector<T, HashSet<T>, HashSet<T>> ToSet<T>() {
            return SetCollector<T>.Ins;
        }

        /// <summary>
        /// 放到Dir中
        /// </summary>
        /// <returns>The collector.</returns>
        public static CollectorWith2Param<T, IDictionary<TKey, TValue>, IDictionary<TKey, TValue>,
            Func<T, TKey>, Func<T, TValue>> ToDic<T, TKey, TValue>() {
            // Used with the two-parameter Collect: the first extra argument selects the key and
            // the second the value, e.g. Collect(Collectors.ToDic<Item, int, string>(), i => i.Id,
            // i => i.Name).
            return DicCollector<T, TKey, TValue>.Ins;
        }

        /// <summary>
        /// 规约
        /// </summary>
        /// <returns>The collector.</returns>
        public static CollectorWithParam<T, Optional<T>, Optional<T>, Func<T, T, T>> Reducing<T>() {
            // Takes a Func<T,T,T> combining function as Collect's extra argument. It yields an
            // Optional<T> because, unlike the overload below, no starting value is supplied.
            return ReducingCollector<T>.Ins;
        }

        /// <summary>
        /// 规约
        /// </summary>
        /// <returns>The collector.</returns>
        public static CollectorWith2Param<T, TResult, TResult, TResult, Func<TResult, T, TResult>> Reducing<T, TResult>() {
            // The first extra argument is the starting value and the second folds each item into
            // it, e.g. Collect(Collectors.Reducing<int, int>(), 0, (sum, x) => sum + x).
            return ReducingWithIdentityCollector<T, TResult>.Ins;
        }

        /// <summary>
        /// 最大值
        /// </summary>
        /// <returns>The max.</returns>
        public static CollectorWithParam<T, Optional<T>, Optional<T>, Comparison<T>> Max<T>() {
            // The Comparison is passed as Collect's extra argument; Max and Min come from two
            // members of the same collector class.
            return MaxMinCollector<T>.ForMax;
        }

        /// <summary>
        /// 最小值
        /// </summary>
        /// <returns>The min.</returns>
        public static CollectorWithParam<T, Optional<T>, Optional<T>, Comparison<T>> Min<T>() {
            return MaxMinCollector<T>.ForMin;
        }

        /// <summary>
        /// 分类
        /// </summary>
        /// <returns>The by.</returns>
        public static CollectorWithParam<T, IDictionary<TKey, IList<T>>, IDictionary<TKey, IList<T>>, 
            Func<T, TKey>> GroupBy<T, TKey>() {
            // Takes a key selector as Collect's extra argument and produces a list of items for
            // each key.
            return GroupingCollector<T, TKey>.Ins;
        }
    }
    
}
