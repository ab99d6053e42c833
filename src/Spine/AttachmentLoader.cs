/*
 * Spine factory for attachments of each kind; AttachmentType names the same four kinds, and
 * bounding boxes take no path.
 */
namespace Spine
{
	public interface AttachmentLoader
	{
		RegionAttachment NewRegionAttachment(Skin skin, string name, string path);
		MeshAttachment NewMeshAttachment(Skin skin, string name, string path);
		SkinnedMeshAttachment NewSkinnedMeshAttachment(Skin skin, string name, string path);
		BoundingBoxAttachment NewBoundingBoxAttachment(Skin skin, string name);
	}

	public enum AttachmentType
	{
		region, boundingbox, mesh, skinnedmesh
	}
}
