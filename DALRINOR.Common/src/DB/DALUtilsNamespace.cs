namespace DALRINOR.Common.DB.DALUtils
{
    /// <summary>
    /// The namespace of the data-access helpers that the module data managers and filter builders import;
    /// none of its members is called yet (they call DALRINOR.Common.DB.PCL.DALUtils).
    /// </summary>
    public static class DALUtilsNamespace
    {
    }
}
