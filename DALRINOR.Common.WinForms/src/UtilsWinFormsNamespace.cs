namespace DALRINOR.Common.Utils.WinForms
{
    /// <summary>
    /// The namespace of the WinForms utilities that the strategy design window imports; none of its members is called yet.
    /// </summary>
    public static class UtilsWinFormsNamespace
    {
    }
}
