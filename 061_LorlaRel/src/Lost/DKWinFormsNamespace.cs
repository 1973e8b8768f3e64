namespace LorlaRel.DK.WinForms
{
    /// <summary>
    /// The namespace of the WinForms pieces that the sidewalk module manager imports; none of its members is called yet.
    /// </summary>
    public static class DKWinFormsNamespace
    {
    }
}
