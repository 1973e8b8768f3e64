namespace DALRINOR.Common.PCL.Extensions
{
    /// <summary>
    /// The namespace of the portable extensions that the crash module's collision diagram form (032) imports; none of its members is called yet.
    /// </summary>
    public static class PCLExtensionsNamespace
    {
    }
}
