/*
 * Normal is zero, so an unset blend mode reads as Normal.
 */
namespace Spine {
	/// <summary>
	/// Determines how images are blended with existing pixels when drawn.</summary>
	public enum BlendMode {
		Normal,
		Additive,
		Multiply,
		Screen
	}
}
