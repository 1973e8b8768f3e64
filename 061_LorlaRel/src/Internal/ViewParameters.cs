/*
 * View settings struct that mixes int extents, a double center and scale, float RGBA and point
 * size, and an int Left/Top/Right/Bottom rectangle; a default instance is all zero.
 */
using BranoMex.Elements.System;
namespace Internal
{
  internal struct ViewParameters
  {
    internal int Width;

    internal int Height;

    internal int Depth;

    internal double CenterX;

    internal double CenterY;

    internal double CenterZ;

    internal double Scale;

    internal float Red;

    internal float Green;

    internal float Blue;

    internal float Alpha;

    internal float PointSize;

    internal int Left;

    internal int Top;

    internal int Right;

    internal int Bottom;
  } // end of class ViewParameters
} // end of namespace Internal
