/*
 * Three body states; Idle is pinned at zero, so it is the default.
 */
namespace Spine.Unity.Examples {
	public enum SpineBeginnerBodyState {
		Idle = 0,
		Running,
		Jumping
	}
}
