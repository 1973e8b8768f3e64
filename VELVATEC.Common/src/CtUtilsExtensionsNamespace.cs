namespace VELVATEC.CtUtils.Extensions
{
    /// <summary>
    /// The namespace of the extensions that the strategy PASER chart imports; none of its members is called yet.
    /// </summary>
    public static class CtUtilsExtensionsNamespace
    {
    }
}
