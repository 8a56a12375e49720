/*
 * Attachment kinds region, boundingbox, mesh and skinnedmesh, numbered 0 to 3.
 */
namespace Spine
{
    public enum AttachmentType
    {
        region,
        boundingbox,
        mesh,
        skinnedmesh
    }
}
