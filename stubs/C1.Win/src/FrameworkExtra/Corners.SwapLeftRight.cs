// Stand-in (C1.Framework element engine): corner radii mirrored for right-to-left drawing.
namespace C1.Framework
{
    public partial struct Corners
    {
        /// <summary>The corners mirrored left to right.</summary>
        public Corners SwapLeftRight() => new Corners(RightTop, LeftTop, LeftBottom, RightBottom);
    }
}
