/*
 * Three spacing modes; Length is zero and the default value.
 */
namespace Spine {
	public enum SpacingMode {
		Length, Fixed, Percent
	}
}
