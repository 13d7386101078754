/*
 * Declares a parameterless Update method that every implementer provides.
 */
namespace Spine {
	public interface IUpdatable {
		void Update ();
	}
}
