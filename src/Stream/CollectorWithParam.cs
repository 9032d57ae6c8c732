/*
 * Collector contract whose three steps each receive one extra value, such as a reducing function.
 */
namespace CALTAVIA.Common.Stream{
	public interface CollectorWithParam<TItem, TContainer, TResult, TEXParam>{
		TContainer Supply(TEXParam exParam);
		TContainer Accumulate(TContainer container, TItem item, TEXParam exParam);
		TResult Finish(TContainer container, TEXParam exParam);
	}
}
