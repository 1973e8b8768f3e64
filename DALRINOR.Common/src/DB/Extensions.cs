namespace DALRINOR.Common.DB.PCL.Extensions
{
    /// <summary>
    /// The namespace of the data-access extension methods that the DALs import; none of them is called yet.
    /// </summary>
    public static class DataAccessExtensions
    {
    }
}

namespace DALRINOR.Common.DB.PCL.Extensions.DataTable
{
    /// <summary>
    /// The namespace of the data-table extension methods that the DALs import; none of them is called yet.
    /// </summary>
    public static class DataTableExtensions
    {
    }
}
