/*
 * Marks a component exposing a Spine AnimationState through a read-only property.
 */
namespace Spine.Unity {
	public interface IAnimationStateComponent {
		AnimationState AnimationState { get; }
	}
}
