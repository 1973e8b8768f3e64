namespace DALRINOR.Common.Reports
{
    /// <summary>
    /// The namespace of the report helpers that the Interchange report engine imports; none of its members is called yet.
    /// </summary>
    public static class ReportsNamespace
    {
    }
}
