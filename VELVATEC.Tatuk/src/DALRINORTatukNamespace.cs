namespace DALRINOR.Tatuk
{
    /// <summary>
    /// The namespace of the Tatuk map helpers that the road module form imports; none of its members is called yet.
    /// </summary>
    public static class DALRINORTatukNamespace
    {
    }
}
