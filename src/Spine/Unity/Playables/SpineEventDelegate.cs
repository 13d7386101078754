/*
 * Event here resolves to Spine.Event through the enclosing namespaces.
 */
namespace Spine.Unity.Playables {
	public delegate void SpineEventDelegate (Event e);
}
