namespace VELVATEC.Roadsoft.Road.Properties
{
    /// <summary>
    /// Strings the planner reads from the module's resources by name, as the generated members are: the resource
    /// file holds each key as its own text (their wording is in no file).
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
