namespace DALRINOR.Common.Logging
{
    /// <summary>
    /// The namespace of the logging helpers that the find form's shape-set extensions and the map annotation manager import; none of its members is called yet.
    /// </summary>
    public static class LoggingHelpers
    {
    }
}
