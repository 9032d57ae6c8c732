/*
 * Contract for objects whose contents can be cleared.
 */
namespace CALTAVIA.Common{
	public interface Cleanable{
		void Clear();
	}
}
