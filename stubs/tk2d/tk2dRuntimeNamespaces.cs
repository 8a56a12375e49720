// Stand-in for 2D Toolkit (tk2d): the tk2dRuntime.TileMap and tk2dRuntime.Util namespaces.
// The game only imports them; each holds one empty marker type so the namespaces exist for
// `using` from another assembly.
namespace tk2dRuntime.TileMap
{
    /// <summary>Marks the namespace; tile maps are not part of the stand-in.</summary>
    public static class TileMapNamespaceMarker { }
}

namespace tk2dRuntime.Util
{
    /// <summary>Marks the namespace; nothing of tk2d's utilities is used.</summary>
    public static class UtilNamespaceMarker { }
}
