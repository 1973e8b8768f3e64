namespace DALRINOR.Common.PCL.Logging
{
    /// <summary>
    /// The namespace of the logging helpers that ImportPhotosForm imports; none of its members is called yet.
    /// </summary>
    public static class LoggingHelpers
    {
    }
}
