namespace VELVATEC.Roadsoft.Sign.DB.SQLServer
{
    /// <summary>
    /// The namespace of the module's SQL Server classes that the work order list imports; none of its members is called yet.
    /// </summary>
    internal static class SignSQLServerNamespace
    {
    }
}
