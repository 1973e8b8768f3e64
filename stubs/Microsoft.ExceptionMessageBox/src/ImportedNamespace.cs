// Stand-in for Microsoft.ExceptionMessageBox: a namespace name that a caller imports.
namespace Microsoft.ExceptionMessageBox
{
    /// <summary>
    /// The namespace of the message box under its assembly's name that the crash module's report engine (032) imports; none of its members is called yet.
    /// </summary>
    public static class ExceptionMessageBoxNamespace
    {
    }
}
