namespace DALRINOR.Common.DB.Extensions.PCL
{
    /// <summary>
    /// The namespace of the database extension methods that the manual-selection form imports; none of them is called yet.
    /// </summary>
    public static class DBExtensions
    {
    }
}
