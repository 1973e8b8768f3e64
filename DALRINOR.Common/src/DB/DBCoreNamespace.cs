namespace DALRINOR.Common.DB.PCL.Core
{
    /// <summary>
    /// The namespace of the core data-access types that the crash settings form imports; none of its members is called yet.
    /// </summary>
    public static class DBCoreNamespace
    {
    }
}
