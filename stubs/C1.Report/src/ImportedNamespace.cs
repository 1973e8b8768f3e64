// Stand-in for C1.Report: a namespace name that a caller imports.
namespace C1.C1Report
{
    /// <summary>
    /// The namespace of the older report classes that the crash module's report engine (032) imports; none of its members is called yet.
    /// </summary>
    public static class C1ReportNamespace
    {
    }
}
