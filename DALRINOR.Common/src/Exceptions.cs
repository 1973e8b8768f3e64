namespace DALRINOR.Common.Exceptions
{
    /// <summary>
    /// The namespace of the exception types that the core's ViewManager imports; none of its members is called yet.
    /// </summary>
    public static class CommonExceptions
    {
    }
}
