namespace VELVATEC.Roadsoft.Configuration
{
    /// <summary>
    /// The namespace of the program's configuration that the intersection data access imports; none of its members is called yet.
    /// </summary>
    public static class RoadsoftConfiguration
    {
    }
}
