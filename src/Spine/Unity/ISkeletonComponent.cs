/*
 * Exposes both a SkeletonDataAsset and a Skeleton through read-only properties.
 */
using UnityEngine;

namespace Spine.Unity {
	public interface ISkeletonComponent
	{
		SkeletonDataAsset SkeletonDataAsset { get; }
		Skeleton Skeleton { get; }
	}
}
