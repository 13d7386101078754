/*
 * Pose options for Timeline.Apply; Setup is pinned at zero, then Current and CurrentLayered.
 */
namespace Spine {
	public enum MixPose {
		Setup = 0,
		Current,
		CurrentLayered,
	}
}
