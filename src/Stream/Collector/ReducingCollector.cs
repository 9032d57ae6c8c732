/*
 * Folds items into one value with a caller-supplied function, starting from an empty Optional. A
 * single shared instance serves every run because it keeps no state between calls.
 */
using System;

namespace CALTAVIA.Common.Stream.Collector{
	internal class ReducingCollector<T> :
		CollectorWithParam<T, Optional<T>, Optional<T>, Func<T, T, T>>{
		private static ReducingCollector<T> ins = null;

		public static ReducingCollector<T> Ins{
			get{
				if(ins.IsNull()){
					ins = new ReducingCollector<T>();
				}

				return ins;
			}
		}

		private ReducingCollector() {}

		public Optional<T> Accumulate(Optional<T> container, T item, Func<T, T, T> accumulator){
			// The first item is stored as-is, and each later one is combined with the running
			// value. With items 1, 2, 3 and addition, the value goes 1, 3, 6.
			if(!container.HasValue){
				container = item;
			} else {
				container = accumulator(container.Value, item);
			}

			return container;
		}
		/// <summary>
		/// With no input, the empty Optional from Supply comes back unchanged.
		/// </summary>
		public Optional<T> Finish(Optional<T> container, Func<T, T, T> accumulator){
			return container;
		}
		public Optional<T> Supply(Func<T, T, T> accumulator){
			return Optional<T>.NULL;
		}
	}
}
