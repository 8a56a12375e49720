// Stand-in for Spine (spine-csharp): AtlasPage, one texture page of an atlas.
namespace Spine
{
    /// <summary>A page's name and the texture a TextureLoader loaded for it (rendererObject).</summary>
    public class AtlasPage
    {
        public string name;
        public object rendererObject;
        public int width, height;
    }
}
