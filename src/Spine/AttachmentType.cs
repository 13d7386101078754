/*
 * Attachment kinds numbered by position, from Region at zero to Clipping at six.
 */
namespace Spine {
	public enum AttachmentType {
		Region,
		Boundingbox,
		Mesh,
		Linkedmesh,
		Path,
		Point,
		Clipping
	}
}
