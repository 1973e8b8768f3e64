namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Which road task the project map form opens for.
    /// </summary>
    public enum ProjectMapFormMode
    {
        RoadProject,
        RoadRoutineMaintenance,
        RoadPlanner
    }
}
