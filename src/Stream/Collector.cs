/*
 * Folds items in three steps: create a container, accumulate each item, then finish into a result.
 */
namespace CALTAVIA.Common.Stream{
	public interface Collector<TItem, TContainer, TResult>{
		TContainer Supply();
		TContainer Accumulate(TContainer container, TItem item);
		TResult Finish(TContainer container);
	}
}
