/*
 * Three rotate modes; Tangent is zero and the default value.
 */
namespace Spine {
	public enum RotateMode {
		Tangent, Chain, ChainScale
	}
}
