/*
 * Exposes a SkeletonRenderer through a read-only property on implementing components.
 */
namespace Spine.Unity {
	public interface IHasSkeletonRenderer {
		SkeletonRenderer SkeletonRenderer { get; }
	}
}
