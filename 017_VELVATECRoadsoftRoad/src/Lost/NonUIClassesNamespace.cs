namespace VELVATEC.Roadsoft.Road.Classes.NonUIClasses
{
    /// <summary>
    /// The namespace of the road module's non-UI classes that RoadModuleSettings imports; none of its members is called yet.
    /// </summary>
    public static class NonUIClassesNamespace
    {
    }
}
