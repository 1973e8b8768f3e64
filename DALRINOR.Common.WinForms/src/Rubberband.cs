namespace DALRINOR.Common.WinForms.Rubberband
{
    /// <summary>
    /// The namespace of the rubber-band helpers that the core's ViewManager imports; none of its members is called yet.
    /// </summary>
    public static class RubberbandHelpers
    {
    }
}
