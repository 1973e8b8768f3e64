namespace VELVATEC.Roadsoft.Road.Properties
{
    /// <summary>
    /// Strings the planner reads from the module's resources that no resource file holds (their texts are lost):
    /// each is looked up by its name as the generated members are, and comes back empty as a missing resource does.
    /// </summary>
    internal partial class Resources
    {
        internal static string Title_CreateProjects
        {
            get { return ResourceManager.GetString("Title_CreateProjects", resourceCulture); }
        }

        internal static string Message_RoadLayerMustBeLoaded
        {
            get { return ResourceManager.GetString("Message_RoadLayerMustBeLoaded", resourceCulture); }
        }

        internal static string Message_RoadsMustBeSelected
        {
            get { return ResourceManager.GetString("Message_RoadsMustBeSelected", resourceCulture); }
        }
    }
}
