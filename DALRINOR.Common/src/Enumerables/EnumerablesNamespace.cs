namespace DALRINOR.Common.Enumerables
{
    /// <summary>
    /// The namespace of the enumerable helpers that the road planner's data manager imports; none of its members is called yet.
    /// </summary>
    public static class EnumerablesNamespace
    {
    }
}
