/*
 * Declares the contract every Spine timeline meets: Apply writes keyed values into a skeleton for
 * a given time, and PropertyId gives an integer for the property it affects. TimelineType lists
 * the timeline kinds.
 */
namespace Spine {
	public interface Timeline {
        /// Applies this timeline to the skeleton.
        /// <param name="skeleton">The skeleton the timeline is being applied to.</param>
        /// <param name="lastTime">The last time this timeline was applied. Some timelines such as <see cref="EventTimeline"/> fire only at certain times.</param>
        /// <param name="time">The time within the animation. Most timelines find the key before and the key after this time so they can interpolate between the keys.</param>
        /// <param name="events">If any events are fired, they are added to this list. Can be null to ignore events.</param>
        /// <param name="alpha">1 means the timeline's property value will be set to the value for the specified animation time. Between 0 and 1, the timeline's property value will be between the setup value and the value for the specified animation time. Some timelines modify the alpha instead, such as <see cref="DrawOrderTimeline"/> or <see cref="AttachmentTimeline"/>.</param>
        /// <param name="pose">Determines how timeline properties are mixed into the pose.</param>
        /// <param name="direction">Indicates whether the timelines are mixing in or out.</param>
		void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> events, float alpha, MixPose pose, MixDirection direction);
		int PropertyId { get; }
	}

	/// <summary>
	/// Has no access modifier, so it is internal to this assembly; values follow position, Rotate 0
	/// through TwoColor 14, so inserting a member renumbers later ones.
	/// </summary>
	enum TimelineType {
		Rotate,
		Translate,
		Scale,
		Shear,
		Attachment,
		Color,
		Deform,
		Event,
		DrawOrder,
		IkConstraint,
		TransformConstraint,
		PathConstraintPosition,
		PathConstraintSpacing,
		PathConstraintMix,
		TwoColor
	}
}
