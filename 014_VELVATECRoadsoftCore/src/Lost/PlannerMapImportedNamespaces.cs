namespace VELVATEC.Roadsoft.Layers
{
    /// <summary>
    /// The namespace of the map layers that the road planner's map form imports; none of its members is called yet.
    /// </summary>
    public static class LayersNamespace
    {
    }
}

namespace VELVATEC.Roadsoft.Report.Dashboard
{
    /// <summary>
    /// The namespace of the dashboard reports that the road planner's map form imports; none of its members is called yet.
    /// </summary>
    public static class DashboardNamespace
    {
    }
}
