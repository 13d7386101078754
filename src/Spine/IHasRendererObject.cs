/*
 * Exposes a RendererObject typed only as object; callers must cast it.
 */
namespace Spine {
	public interface IHasRendererObject {
		object RendererObject { get; }
	}
}
