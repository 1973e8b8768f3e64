namespace DALRINOR.Common.DB.Utils
{
    /// <summary>
    /// The namespace of the database utilities that the traffic signal asset picker imports; none of its members is called yet.
    /// </summary>
    public static class DBUtils
    {
    }
}
