namespace DALRINOR.Common.WinForms.Utils
{
    /// <summary>
    /// The namespace of the WinForms helpers that ModuleManagerBase and MapAnnotationForm import; none of its members is called yet.
    /// </summary>
    public static class WinFormsUtils
    {
    }
}
