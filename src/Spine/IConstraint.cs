/*
 * Extends IUpdatable with an integer Order read from each constraint.
 */
namespace Spine {
	public interface IConstraint : IUpdatable {
		int Order { get; }
	}
}
