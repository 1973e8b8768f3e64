namespace DALRINOR.Common.ExceptionHandling
{
    /// <summary>
    /// The namespace of the exception handling helpers that RSFileStoreViewModel imports; none of its members is called yet.
    /// </summary>
    public static class ExceptionHandlingNamespace
    {
    }
}
