/*
 * Exposes the SkeletonDataAsset a component holds, through a read-only property.
 */
namespace Spine.Unity {
	public interface IHasSkeletonDataAsset {
		SkeletonDataAsset SkeletonDataAsset { get; }
	}
}
