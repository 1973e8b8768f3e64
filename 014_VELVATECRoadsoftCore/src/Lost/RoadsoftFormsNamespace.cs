namespace VELVATEC.Roadsoft.Forms
{
    /// <summary>
    /// The namespace of the Roadsoft forms that the Interchange traffic-control editor imports; none of its members is called yet.
    /// </summary>
    public static class RoadsoftFormsNamespace
    {
    }
}

namespace VELVATEC.Roadsoft.Core.MapUtilities.Geometries
{
    /// <summary>
    /// The namespace of the map geometry helpers that the Interchange module manager imports; none of its members is called yet.
    /// </summary>
    public static class GeometriesNamespace
    {
    }
}
