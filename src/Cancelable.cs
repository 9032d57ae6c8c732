/*
 * Contract for an operation that can be cancelled and queried afterward.
 */
namespace CALTAVIA.Common{
	public interface Cancelable{
		bool Canceled{ get; }

		void Cancel();
	}
}
