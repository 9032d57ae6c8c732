/*
 * Collects items into a HashSet, and duplicate items are kept once.
 */
using System.Collections.Generic;

namespace CALTAVIA.Common.Stream.Collector{
	internal class SetCollector<T> : Collector<T, HashSet<T>, HashSet<T>>{
		private static SetCollector<T> ins = null;

		public static SetCollector<T> Ins{
			get{
				if(ins.IsNull()){
					ins = new SetCollector<T>();
				}

				return ins;
			}
		}

		/// <summary>
		/// Adds to the given set in place and returns that same set.
		/// </summary>
		public HashSet<T> Accumulate(HashSet<T> container, T item){
			container.Add(item);

			return container;
		}
		public HashSet<T> Finish(HashSet<T> container){
			return container;
		}
		/// <summary>
		/// A new set on every call keeps separate runs from sharing results through the shared
		/// instance.
		/// </summary>
		public HashSet<T> Supply(){
			return new HashSet<T>();
		}
	}
}
