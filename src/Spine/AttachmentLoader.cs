/*
 * Factory contract with one method per attachment kind, each given a skin and a name; only region
 * and mesh attachments also receive a path.
 */
namespace Spine {
	public interface AttachmentLoader {
		RegionAttachment NewRegionAttachment (Skin skin, string name, string path);

		MeshAttachment NewMeshAttachment (Skin skin, string name, string path);

		BoundingBoxAttachment NewBoundingBoxAttachment (Skin skin, string name);

		PathAttachment NewPathAttachment (Skin skin, string name);

		PointAttachment NewPointAttachment (Skin skin, string name);

		ClippingAttachment NewClippingAttachment (Skin skin, string name);
	}
}
