namespace DALRINOR.Roadsoft.Culvert.Component.Managers.View
{
    /// <summary>
    /// The namespace of the culvert component's view managers that the attached documents panel imports; none of its members is called yet.
    /// </summary>
    public static class CulvertViewManagers
    {
    }
}
