namespace VELVATEC.Roadsoft.Road.OM.Data
{
    /// <summary>
    /// The namespace of the road data that the planner's map form imports; none of its members is called yet.
    /// </summary>
    public static class DataNamespace
    {
    }
}

namespace VELVATEC.Roadsoft.Road.Report
{
    /// <summary>
    /// The namespace of the road reports that the project map settings import; none of its members is called yet.
    /// </summary>
    public static class ReportNamespace
    {
    }
}
