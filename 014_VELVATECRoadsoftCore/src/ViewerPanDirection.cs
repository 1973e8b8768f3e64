/*
 * The four directions the viewer can pan, numbered 0 to 3.
 */
namespace VELVATEC.Roadsoft.Core
{
    public enum ViewerPanDirection
    {
        Up,
        Down,
        Left,
        Right
    }
}
