namespace DALRINOR.Common.DB.HelperUtilities
{
    /// <summary>
    /// The namespace of the database helper utilities that the Sign module's type defaults form imports; none of its members is called yet.
    /// </summary>
    public static class HelperUtilitiesNamespace
    {
    }
}
