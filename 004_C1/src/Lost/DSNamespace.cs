namespace C1.Win.FlexReport.DS
{
    /// <summary>
    /// The namespace of the report data sources that the sidewalk settings import; none of its members is called yet.
    /// </summary>
    public static class DSNamespace
    {
    }
}
