/*
 * Loads a texture for an AtlasPage from a path; Unload takes an untyped object.
 */
namespace Spine
{
    public interface TextureLoader
    {
        void Load(AtlasPage page, string path);

        void Unload(object texture);
    }
}
