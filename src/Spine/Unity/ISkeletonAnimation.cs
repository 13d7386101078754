/*
 * Exposes a Skeleton and three bone-update events, each handing subscribers an ISkeletonAnimation.
 */
using UnityEngine;

namespace Spine.Unity {
	public interface ISkeletonAnimation {

		Skeleton Skeleton { get; }

		event UpdateBonesDelegate UpdateLocal;
		event UpdateBonesDelegate UpdateWorld;
		event UpdateBonesDelegate UpdateComplete;

	}
}
