namespace DALRINOR.Roadsoft.Shared.TSQL.PCL.DataAccess
{
    /// <summary>
    /// The namespace of the T-SQL data access that the Map program's Utils imports; none of its members is called yet.
    /// </summary>
    public static class DataAccessNamespace
    {
    }
}
