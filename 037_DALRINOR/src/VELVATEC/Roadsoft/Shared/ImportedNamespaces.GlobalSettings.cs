namespace VELVATEC.Roadsoft.Shared.DB.GlobalSettings
{
    /// <summary>
    /// The namespace of the shared global settings that the linear marking module manager (011) imports; none of its members is called yet.
    /// </summary>
    public static class GlobalSettingsNamespace
    {
    }
}
