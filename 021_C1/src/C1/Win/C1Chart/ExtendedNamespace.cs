namespace C1.Win.C1Chart.Extended
{
    /// <summary>
    /// The namespace of the chart extensions that the road module's strategy report engine imports; none of its members is called yet.
    /// </summary>
    public static class ExtendedNamespace
    {
    }
}
