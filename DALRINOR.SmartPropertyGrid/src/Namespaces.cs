namespace SmartPropertyGrid
{
    /// <summary>
    /// The namespace of the property grid helpers that the core's View imports; none of its members is called yet.
    /// </summary>
    public static class PropertyGridHelpers
    {
    }
}

namespace SmartPropertyGrid.PropertySpecs
{
    /// <summary>
    /// The namespace of the property specifications that the core's View imports; none of its members is called yet.
    /// </summary>
    public static class PropertySpecHelpers
    {
    }
}
