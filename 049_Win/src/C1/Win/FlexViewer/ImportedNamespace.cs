namespace C1.Win.C1FlexViewer
{
    /// <summary>
    /// The namespace of the older viewer classes that the crash module's report engine (032) imports; none of its members is called yet.
    /// </summary>
    public static class C1FlexViewerNamespace
    {
    }
}
