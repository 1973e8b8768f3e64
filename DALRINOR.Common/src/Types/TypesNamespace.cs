namespace DALRINOR.Types
{
    /// <summary>
    /// The namespace of the shared types that the traffic-count module settings import; none of its members is called yet.
    /// </summary>
    public static class TypesNamespace
    {
    }
}
