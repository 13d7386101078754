/*
 * Gives access to an ISkeletonComponent through a read-only SkeletonComponent property.
 */
namespace Spine.Unity {
	public interface IHasSkeletonComponent {
		ISkeletonComponent SkeletonComponent { get; }
	}
}
