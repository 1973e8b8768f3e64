namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Which road task the project map form opens for.
    /// </summary>
    public enum ProjectMapFormMode
    {
        RoadProject,
        RoadRoutineMaintenance,
        RoadPlanner,
        ProjectMapView = RoadProject, RoutineMaintenanceMapView = RoadRoutineMaintenance, PlannerMapView = RoadPlanner, DrillDown, Select // the names the road forms use; DrillDown and Select: chosen
    }
}
