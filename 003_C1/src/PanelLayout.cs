/*
 * Plain data holder pairing an active flag with a bounds rectangle.
 */
using C1.Win.Interop;

internal class PanelLayout
{
    public bool IsActive;
    public Rect Bounds;
}
