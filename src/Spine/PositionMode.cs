/*
 * Two position modes; Fixed is zero and the default value.
 */
namespace Spine {
	public enum PositionMode {
		Fixed, Percent
	}
}
