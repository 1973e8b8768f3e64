namespace VELVATEC.Roadsoft.Road.OM.Data
{
    /// <summary>
    /// The namespace of the road data that the planner's map form imports; none of its members is called yet.
    /// </summary>
    public static class DataNamespace
    {
    }
}
