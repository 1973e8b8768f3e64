namespace DALRINOR.BasicMath
{
    /// <summary>
    /// The namespace of the basic math helpers that the road project map settings import; none of its members is called yet.
    /// </summary>
    public static class BasicMathNamespace
    {
    }
}
