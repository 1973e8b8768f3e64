namespace VELVATEC.Tatuk.Core.OpenGIS13.SFS12.Geometries
{
    /// <summary>
    /// The namespace of the OpenGIS simple-feature geometries that the intersection module's manager (010) imports; none of its members is called yet.
    /// </summary>
    public static class SFSGeometries
    {
    }
}

namespace VELVATEC.Tatuk.Core.StorageManager
{
    /// <summary>
    /// The namespace of the layer storage manager that the intersection module's manager (010) imports; none of its members is called yet.
    /// </summary>
    public static class StorageManagerHelpers
    {
    }
}

namespace VELVATEC.Tatuk.Converters
{
    /// <summary>
    /// The namespace of the map converters that the crash module's CollisionDiagramForm (032) imports; none of its members is called yet.
    /// </summary>
    public static class TatukConverters
    {
    }
}

namespace VELVATEC.Tatuk.DragDrop
{
    /// <summary>
    /// The namespace of the map drag-and-drop helpers that the map program's MapViewerForm (027) imports; none of its members is called yet.
    /// </summary>
    public static class TatukDragDrop
    {
    }
}
