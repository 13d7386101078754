/*
 * Passed to Timeline.Apply; In is zero and Out is one.
 */
namespace Spine {
	public enum MixDirection {
		In, Out
	};
}
