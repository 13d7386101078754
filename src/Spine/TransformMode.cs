/*
 * Bit flags: NoRotationOrReflection is 1, NoScaleOrReflection 6, and OnlyTranslation 7.
 */
using System;

namespace Spine {
	[Flags]
	public enum TransformMode {
		Normal = 0,
		OnlyTranslation = 1 | (1 << 1) | (1 << 2),
		NoRotationOrReflection = 1,
		NoScale = 1 << 1,
		NoScaleOrReflection = (1 << 1) | (1 << 2),
	}
}
