/*
 * Builds closed vertex outlines for point markers and computes offset points at a polyline corner.
 * Each marker builder scales its shape by r = _px * _siz around (_x, _y), writes every outline
 * point twice into the caller's array, at _z1 then _z2, repeats the first point to close the
 * outline, and returns the vertex count. Each builder also clears the markerLgth member and fills
 * it with the outline's planar perimeter, so the value holds only until the next builder call.
 * lineBufPnts is separate: it places left and right points at distance _dis around the middle of
 * three points, by crossing offset lines or by offsetting along the chord.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using static LorlaRel.RTL.__Global;
using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///  Abstract class for 3D rendering.
    /// </summary>
    public abstract partial class DRAROVEL_Renderer3DAbstract :
                          DRAROVEL_ObjectDisposable
    {
        /// <summary>
        ///  Make an description of a triangle.
        /// </summary>
        /// <param name="_x">
        ///  x coordinate
        /// </param>
        /// <param name="_y">
        ///  y coordinate
        /// </param>
        /// <param name="_z1">
        ///  z high coordinate
        /// </param>
        /// <param name="_z2">
        ///  z low coordinate
        /// </param>
        /// <param name="_px">
        ///  pixel size
        /// </param>
        /// <param name="_siz">
        ///  marker size
        /// </param>
        /// <param name="_po_color">
        ///  color
        /// </param>
        /// <param name="_pardata">
        ///  return data
        /// </param>
        /// <returns>
        ///  the length of an description
        /// </returns>
        # region makeTRg
        protected internal int makeTRg(double _x, double _y, double _z1, double _z2,
                                       double _px, double _siz, uint _po_color,
                                       ref DRAROVEL_Renderer3DVertex[] _pardata
                                       )
        {
            // Outlines a triangle with corners at the lower-left and upper-left of the square of
            // half-side r and an apex at the middle of its right edge. Four outline points, the
            // last equal to the first, give 8 vertices, so _pardata must hold at least 8 elements
            // or an IndexOutOfRangeException is thrown; the array is filled in place and not
            // replaced. Example: _x = 0, _y = 0, r = 6 gives (-6,-6), (-6,6), (6,0), (-6,-6), with
            // sides 12, about 13.42 and about 13.42, so markerLgth ends near 38.83 and the return
            // is 8.
            int i;
            double r ;
            // Half-width of the marker in drawing units: with _px = 0.5 and _siz = 8, r = 4, so
            // the shape spans 8 units across.
            r = _px * _siz;
            i = 0;
            // markerLgth is shared member state; it is cleared here so the perimeter summed below
            // belongs to this marker only, and any earlier value is lost.
            markerLgth = 0;
            // Each outline point is written as a pair: the even slot at _z1, the odd slot right
            // after it at _z2, with the same x, y and color.
            _pardata[i].P.X = (float)(_x - r);
            _pardata[i].P.Y = (float)(_y - r);
            _pardata[i].P.Z = (float)_z1;
            _pardata[i].Color = _po_color;

            i = i + 1;
            _pardata[i].P.X = (float) (_x - r);
            _pardata[i].P.Y = (float) (_y - r);
            _pardata[i].P.Z = (float) _z2;
            _pardata[i].Color = _po_color;

            i = i + 1;
            _pardata[i].P.X = (float) (_x - r);
            _pardata[i].P.Y = (float) (_y + r);
            _pardata[i].P.Z = (float) _z1;
            _pardata[i].Color = _po_color;
            // Steps back two slots so the new _z1 vertex is compared with the previous _z1 vertex,
            // not with its own _z2 twin, adding one side's planar length from Math.Sqrt over Sqr
            // of the x and y differences, with z ignored. The differences come from the stored
            // float values, so the sum carries float rounding.
            markerLgth = markerLgth + Math.Sqrt(Sqr(_pardata[i].P.X - _pardata[i - 2].P.X) +
                                 Sqr(_pardata[i].P.Y - _pardata[i - 2].P.Y));

            i = i + 1;
            _pardata[i].P.X = (float) (_x - r);
            _pardata[i].P.Y = (float) (_y + r);
            _pardata[i].P.Z = (float) _z2;
            _pardata[i].Color = _po_color;

            i = i + 1;
            // Apex of the triangle, r to the right of the centre at the centre's height.
            _pardata[i].P.X = (float) (_x + r);
            _pardata[i].P.Y = (float) _y;
            _pardata[i].P.Z = (float) _z1;
            _pardata[i].Color = _po_color;
            markerLgth = markerLgth + Math.Sqrt(Sqr(_pardata[i].P.X - _pardata[i - 2].P.X) +
                                 Sqr(_pardata[i].P.Y - _pardata[i - 2].P.Y));

            i = i + 1;
            _pardata[i].P.X = (float) (_x + r);
            _pardata[i].P.Y = (float) _y;
            _pardata[i].P.Z = (float) _z2;
            _pardata[i].Color = _po_color;

            i = i + 1;
            // Repeating the first point closes the outline, so the last side back to the start is
            // both stored and counted in markerLgth.
            _pardata[i].P.X = (float) (_x - r);
            _pardata[i].P.Y = (float) (_y - r);
            _pardata[i].P.Z = (float) _z1;
            _pardata[i].Color = _po_color;
            markerLgth = markerLgth + Math.Sqrt(Sqr(_pardata[i].P.X - _pardata[i - 2].P.X) +
                                  Sqr(_pardata[i].P.Y - _pardata[i - 2].P.Y));

            i = i + 1;
            _pardata[i].P.X = (float) (_x - r);
            _pardata[i].P.Y = (float) (_y - r);
            _pardata[i].P.Z = (float) _z2;
            _pardata[i].Color = _po_color;

            // After this step i is the number of vertices written, one past the last filled index,
            // and that count is what the method returns.
            i = i + 1;
            int makeTRg = i;
            return makeTRg;
        }
        #endregion makeTRg

        /// <summary>
        ///  Make an description of a cross.
        /// </summary>
        /// <param name="_x">
        ///  x coordinate
        /// </param>
        /// <param name="_y">
        ///  y coordinate
        /// </param>
        /// <param name="_z1">
        ///  z high coordinate
        /// </param>
        /// <param name="_z2">
        ///  z low coordinate
        /// </param>
        /// <param name="_px">
        ///  pixel size
        /// </param>
        /// <param name="_siz">
        ///  marker size
        /// </param>
        /// <param name="_po_color">
        ///  color
        /// </param>
        /// <param name="_pardata">
        ///  return data
        /// </param>
        /// <returns>
        ///  the length of an description
        /// </returns>
        # region makeCrs
        protected internal int makeCrs(double _x, double _y, double _z1, double _z2,
                                       double _px, double _siz, uint _po_color,
                                       ref DRAROVEL_Renderer3DVertex[] _pardata
                                       )
        {
            // Outlines a plus sign as one closed 12-sided polygon whose arms reach r from the
            // centre and are 0.5r wide, from -0.25r to +0.25r. Thirteen outline points, the last
            // repeating the first, give 26 vertices, so _pardata needs at least 26 elements. Four
            // sides are 0.5r (the arm ends) and eight are 0.75r, so markerLgth ends at 8r; with r
            // = 4 that is 32.
            int i = 0;
            markerLgth = 0;
            double r = _px * _siz;
            // Start at the lower end of the left arm's tip; the outline runs up that tip, then
            // around the top, right and bottom arms and back here.
            _pardata[i].P.X = (float)(_x - r);       //p1
            _pardata[i].P.Y = (float)(_y - 0.25 * r);
            _pardata[i].P.Z = (float) _z1;
            _pardata[i].Color = _po_color;

            // The loop body runs once and ends with break; it only groups the vertex writes.
            while (true)
            {
                i = i + 1;
                _pardata[i].P.X = (float)(_x - r);
                _pardata[i].P.Y = (float)(_y - 0.25 * r);
                _pardata[i].P.Z = (float) _z2;
                _pardata[i].Color = _po_color;

                i = i + 1;
                _pardata[i].P.X = (float)(_x - r);
                _pardata[i].P.Y = (float)(_y + 0.25 * r);
                _pardata[i].P.Z = (float) _z1;
                _pardata[i].Color = _po_color;

                // Adds the 0.5r side across the left arm's tip, measured between the two _z1
                // vertices two slots apart.
                markerLgth = markerLgth + Math.Sqrt(Sqr(_pardata[i].P.X - _pardata[i - 2].P.X) +
                                     Sqr(_pardata[i].P.Y - _pardata[i - 2].P.Y));

                i = i + 1;
                _pardata[i].P.X = (float)(_x - r);
                _pardata[i].P.Y = (float) (_y + 0.25 * r);
                _pardata[i].P.Z = (float) _z2;
                _pardata[i].Color = _po_color;

                i = i + 1;
                // Inner corner where the left arm meets the top arm; the side leading to it is
                // 0.75r long.
                _pardata[i].P.X = (float) (_x - 0.25 * r);
                _pardata[i].P.Y = (float) (_y + 0.25 * r);
                _pardata[i].P.Z = (float) _z1;
                _pardata[i].Color = _po_color;

                markerLgth = markerLgth + Math.Sqrt(Sqr(_pardata[i].P.X - _pardata[i - 2].P.X) +
                                     Sqr(_pardata[i].P.Y - _pardata[i - 2].P.Y));
                i = i + 1;
                _pardata[i].P.X = (float) (_x - 0.25 * r);
                _pardata[i].P.Y = (float) (_y + 0.25 * r);
                _pardata[i].P.Z = (float) _z2;
                _pardata[i].Color = _po_color;

                i = i + 1;
                _pardata[i].P.X = (float) (_x - 0.25 * r);
                _pardata[i].P.Y = (float) (_y + r);
                _pardata[i].P.Z = (float) _z1;
                _pardata[i].Color = _po_color;

                markerLgth = markerLgth + Math.Sqrt(Sqr(_pardata[i].P.X - _pardata[i - 2].P.X) +
                                     Sqr(_pardata[i].P.Y - _pardata[i - 2].P.Y));

                i = i + 1;
                _pardata[i].P.X = (float) (_x - 0.25 * r);
                _pardata[i].P.Y = (float) (_y + r);
                _pardata[i].P.Z = (float) _z2;
                _pardata[i].Color = _po_color;

                i = i + 1;
                _pardata[i].P.X = (float) (_x + 0.25 * r);
                _pardata[i].P.Y = (float) (_y + r);
                _pardata[i].P.Z = (float) _z1;
                _pardata[i].Color = _po_color;

                markerLgth = markerLgth + Math.Sqrt(Sqr(_pardata[i].P.X - _pardata[i - 2].P.X) +
                                     Sqr(_pardata[i].P.Y - _pardata[i - 2].P.Y));

                i = i + 1;
                _pardata[i].P.X = (float) (_x + 0.25 * r);
                _pardata[i].P.Y = (float) (_y + r);
                _pardata[i].P.Z = (float) _z2;
                _pardata[i].Color = _po_color;

                i = i + 1;
                _pardata[i].P.X = (float) (_x + 0.25 * r);
                _pardata[i].P.Y = (float) (_y + 0.25 * r);
                _pardata[i].P.Z = (float) _z1;
                _pardata[i].Color = _po_color;

                markerLgth = markerLgth + Math.Sqrt(Sqr(_pardata[i].P.X - _pardata[i - 2].P.X) +
                                     Sqr(_pardata[i].P.Y - _pardata[i - 2].P.Y));

                i = i + 1;
                _pardata[i].P.X = (float) (_x + 0.25 * r);
                _pardata[i].P.Y = (float) (_y + 0.25 * r);
                _pardata[i].P.Z = (float) _z2;
                _pardata[i].Color = _po_color;

                i = i + 1;
                _pardata[i].P.X = (float) (_x + r);
                _pardata[i].P.Y = (float) (_y + 0.25 * r);
                _pardata[i].P.Z = (float) _z1;
                _pardata[i].Color = _po_color;

                markerLgth = markerLgth + Math.Sqrt(Sqr(_pardata[i].P.X - _pardata[i - 2].P.X) +
                                     Sqr(_pardata[i].P.Y - _pardata[i - 2].P.Y));

                i = i + 1;
                _pardata[i].P.X = (float) (_x + r);
                _pardata[i].P.Y = (float) (_y + 0.25 * r);
                _pardata[i].P.Z = (float) _z2;
                _pardata[i].Color = _po_color;

                i = i + 1;
                _pardata[i].P.X = (float) (_x + r);
                _pardata[i].P.Y = (float) (_y - 0.25 * r);
                _pardata[i].P.Z = (float) _z1;
                _pardata[i].Color = _po_color;

                markerLgth = markerLgth + Math.Sqrt(Sqr(_pardata[i].P.X - _pardata[i - 2].P.X) +
                                     Sqr(_pardata[i].P.Y - _pardata[i - 2].P.Y));

                i = i + 1;
                _pardata[i].P.X = (float) (_x + r);
                _pardata[i].P.Y = (float) (_y - 0.25 * r);
                _pardata[i].P.Z = (float) _z2;
                _pardata[i].Color = _po_color;

                i = i + 1;
                _pardata[i].P.X = (float) (_x + 0.25 * r);
                _pardata[i].P.Y = (float) (_y - 0.25 * r);
                _pardata[i].P.Z = (float) _z1;
                _pardata[i].Color = _po_color;

                markerLgth = markerLgth + Math.Sqrt(Sqr(_pardata[i].P.X - _pardata[i - 2].P.X) +
                                     Sqr(_pardata[i].P.Y - _pardata[i - 2].P.Y));

                i = i + 1;
                _pardata[i].P.X = (float) (_x + 0.25 * r);
                _pardata[i].P.Y = (float) (_y - 0.25 * r);
                _pardata[i].P.Z = (float) _z2;
                _pardata[i].Color = _po_color;

                i = i + 1;
                _pardata[i].P.X = (float) (_x + 0.25 * r);
                _pardata[i].P.Y = (float) (_y - r);
                _pardata[i].P.Z = (float) _z1;
                _pardata[i].Color = _po_color;

                markerLgth = markerLgth + Math.Sqrt(Sqr(_pardata[i].P.X - _pardata[i - 2].P.X) +
                                     Sqr(_pardata[i].P.Y - _pardata[i - 2].P.Y));

                i = i + 1;
                _pardata[i].P.X = (float) (_x + 0.25 * r);
                _pardata[i].P.Y = (float) (_y - r);
                _pardata[i].P.Z = (float) _z2;
                _pardata[i].Color = _po_color;

                i = i + 1;
                _pardata[i].P.X = (float) (_x - 0.25 * r);
                _pardata[i].P.Y = (float) (_y - r);
                _pardata[i].P.Z = (float) _z1;
                _pardata[i].Color = _po_color;

                markerLgth = markerLgth + Math.Sqrt(Sqr(_pardata[i].P.X - _pardata[i - 2].P.X) +
                                     Sqr(_pardata[i].P.Y - _pardata[i - 2].P.Y));

                i = i + 1;
                _pardata[i].P.X = (float) (_x - 0.25 * r);
                _pardata[i].P.Y = (float) (_y - r);
                _pardata[i].P.Z = (float) _z2;
                _pardata[i].Color = _po_color;

                i = i + 1;
                _pardata[i].P.X = (float) (_x - 0.25 * r);
                _pardata[i].P.Y = (float) (_y - 0.25 * r);
                _pardata[i].P.Z = (float) _z1;
                _pardata[i].Color = _po_color;

                markerLgth = markerLgth + Math.Sqrt(Sqr(_pardata[i].P.X - _pardata[i - 2].P.X) +
                                     Sqr(_pardata[i].P.Y - _pardata[i - 2].P.Y));

                i = i + 1;
                _pardata[i].P.X = (float) (_x - 0.25 * r);
                _pardata[i].P.Y = (float) (_y - 0.25 * r);
                _pardata[i].P.Z = (float) _z2;
                _pardata[i].Color = _po_color;

                i = i + 1;
                // Back at the starting point, closing the outline so its final 0.75r side is
                // counted.
                _pardata[i].P.X = (float) (_x - r);
                _pardata[i].P.Y = (float) (_y - 0.25 * r);
                _pardata[i].P.Z = (float) _z1;
                _pardata[i].Color = _po_color;

                markerLgth = markerLgth + Math.Sqrt(Sqr(_pardata[i].P.X - _pardata[i - 2].P.X) +
                                     Sqr(_pardata[i].P.Y - _pardata[i - 2].P.Y));

                i = i + 1;
                _pardata[i].P.X = (float) (_x - r);
                _pardata[i].P.Y = (float) (_y - 0.25 * r);
                _pardata[i].P.Z = (float) _z2;
                _pardata[i].Color = _po_color;

                // This final increment makes i the vertex count, 26, rather than the last index,
                // 25.
                i = i + 1;
                break ;
            }

            int makeCrs = i;

            return makeCrs;
        }
        #endregion makeCrs

        /// <summary>
        ///  Make an description of a diagonal cross.
        /// </summary>
        /// <param name="_x">
        ///  x coordinate
        /// </param>
        /// <param name="_y">
        ///  y coordinate
        /// </param>
        /// <param name="_z1">
        ///  z high coordinate
        /// </param>
        /// <param name="_z2">
        ///  z low coordinate
        /// </param>
        /// <param name="_px">
        ///  pixel size
        /// </param>
        /// <param name="_siz">
        ///  marker size
        /// </param>
        /// <param name="_po_color">
        ///  color
        /// </param>
        /// <param name="_pardata">
        ///  return data
        /// </param>
        /// <returns>
        ///  the length of an description
        /// </returns>
        # region makeDcr
        protected internal int makeDcr(double _x, double _y, double _z1, double _z2,
                                       double _px, double _siz, uint _po_color,
                                       ref DRAROVEL_Renderer3DVertex[] _pardata
                                       )
        {
            // Outlines a diagonal cross as one closed 12-sided polygon whose arms run along the
            // diagonals out to the corners of the square of half-side r. Each of the 12 sides
            // moves 0.5r in x and 0.5r in y, so each is about 0.7071r long and markerLgth ends
            // near 8.485r; with r = 4 that is about 33.94. Thirteen outline points give 26
            // vertices, so _pardata needs at least 26 elements.
            int i = 0;
            markerLgth = 0;
            double r  = _px * _siz;
            // Start on the left edge below the upper-left arm; the outline then alternates between
            // arm-end points and the inner notch points, which lie 0.5r from the centre on one
            // axis and at the centre on the other.
            _pardata[i].P.X = (float)(_x - r);                 //p1
            _pardata[i].P.Y = (float)(_y - 0.5 * r);
            _pardata[i].P.Z = (float)_z1;
            _pardata[i].Color = _po_color;

            // Single pass, as in makeCrs; break ends it after the last vertex.
            while (true)
            {
                i = i + 1;
                _pardata[i].P.X = (float)(_x - r);
                _pardata[i].P.Y = (float)(_y - 0.5 * r);
                _pardata[i].P.Z = (float)_z2;
                _pardata[i].Color = _po_color;

                i = i + 1;
                _pardata[i].P.X = (float)(_x - 0.5 * r);
                _pardata[i].P.Y = (float)_y;
                _pardata[i].P.Z = (float)_z1;
                _pardata[i].Color = _po_color;

                // First side, from the start to the left notch at (x - 0.5r, y): 0.5r across and
                // 0.5r up, about 0.7071r.
                markerLgth = markerLgth + Math.Sqrt(Sqr(_pardata[i].P.X - _pardata[i - 2].P.X) +
                                     Sqr(_pardata[i].P.Y - _pardata[i - 2].P.Y));

                i = i + 1;
                _pardata[i].P.X = (float)(_x - 0.5 * r);
                _pardata[i].P.Y = (float)_y;
                _pardata[i].P.Z = (float)_z2;
                _pardata[i].Color = _po_color;

                i = i + 1;
                _pardata[i].P.X = (float)(_x - r);
                _pardata[i].P.Y = (float) (_y + 0.5 * r);
                _pardata[i].P.Z = (float)_z1;
                _pardata[i].Color = _po_color;

                markerLgth = markerLgth + Math.Sqrt(Sqr(_pardata[i].P.X - _pardata[i - 2].P.X) +
                                     Sqr(_pardata[i].P.Y - _pardata[i - 2].P.Y));

                i = i + 1;
                _pardata[i].P.X = (float) (_x - r);
                _pardata[i].P.Y = (float) (_y + 0.5 * r);
                _pardata[i].P.Z = (float)_z2;
                _pardata[i].Color = _po_color;

                i = i + 1;
                // Together with the previous point this forms the flat end of the upper-left arm.
                _pardata[i].P.X = (float) (_x - 0.5 * r);
                _pardata[i].P.Y = (float) (_y + r);
                _pardata[i].P.Z = (float)_z1;
                _pardata[i].Color = _po_color;

                markerLgth = markerLgth + Math.Sqrt(Sqr(_pardata[i].P.X - _pardata[i - 2].P.X) +
                                     Sqr((_pardata[i].P.Y - _pardata[i - 2].P.Y)));

                i = i + 1;
                _pardata[i].P.X = (float) (_x - 0.5 * r);
                _pardata[i].P.Y = (float) (_y + r);
                _pardata[i].P.Z = (float)_z2;
                _pardata[i].Color = _po_color;

                i = i + 1;
                _pardata[i].P.X = (float) _x;
                _pardata[i].P.Y = (float) (_y + 0.5 * r);
                _pardata[i].P.Z = (float)_z1;
                _pardata[i].Color = _po_color;

                markerLgth = markerLgth + Math.Sqrt(Sqr((_pardata[i].P.X - _pardata[i - 2].P.X)) +
                                                Sqr((_pardata[i].P.Y - _pardata[i - 2].P.Y)));

                i = i + 1;
                _pardata[i].P.X = (float) _x;
                _pardata[i].P.Y = (float) (_y + 0.5 * r);
                _pardata[i].P.Z = (float)_z2;
                _pardata[i].Color = _po_color;

                i = i + 1;
                _pardata[i].P.X = (float) (_x + 0.5 * r);
                _pardata[i].P.Y = (float) (_y + r);
                _pardata[i].P.Z = (float)_z1;
                _pardata[i].Color = _po_color;

                markerLgth = markerLgth + Math.Sqrt(Sqr((_pardata[i].P.X - _pardata[i - 2].P.X)) +
                                     Sqr((_pardata[i].P.Y - _pardata[i - 2].P.Y)));

                i = i + 1;
                _pardata[i].P.X = (float) (_x + 0.5 * r);
                _pardata[i].P.Y = (float) (_y + r);
                _pardata[i].P.Z = (float)_z2;
                _pardata[i].Color = _po_color;

                i = i + 1;
                _pardata[i].P.X = (float) (_x + r);
                _pardata[i].P.Y = (float) (_y + 0.5 * r);
                _pardata[i].P.Z = (float)_z1;
                _pardata[i].Color = _po_color;

                markerLgth = markerLgth + Math.Sqrt(Sqr((_pardata[i].P.X - _pardata[i - 2].P.X)) +
                                     Sqr((_pardata[i].P.Y - _pardata[i - 2].P.Y)));

                i = i + 1;
                _pardata[i].P.X = (float) (_x + r);
                _pardata[i].P.Y = (float) (_y + 0.5 * r);
                _pardata[i].P.Z = (float)_z2;
                _pardata[i].Color = _po_color;

                i = i + 1;
                _pardata[i].P.X = (float) (_x + 0.5 * r);
                _pardata[i].P.Y = (float)_y;
                _pardata[i].P.Z = (float)_z1;
                _pardata[i].Color = _po_color;

                markerLgth = markerLgth + Math.Sqrt(Sqr((_pardata[i].P.X - _pardata[i - 2].P.X)) +
                                     Sqr((_pardata[i].P.Y - _pardata[i - 2].P.Y)));

                i = i + 1;
                _pardata[i].P.X = (float) (_x + 0.5 * r);
                _pardata[i].P.Y = (float)_y;
                _pardata[i].P.Z = (float)_z2;
                _pardata[i].Color = _po_color;

                i = i + 1;
                _pardata[i].P.X = (float) (_x + r);
                _pardata[i].P.Y = (float) (_y - 0.5 * r);
                _pardata[i].P.Z = (float)_z1;
                _pardata[i].Color = _po_color;

                markerLgth = markerLgth + Math.Sqrt(Sqr((_pardata[i].P.X - _pardata[i - 2].P.X)) +
                                     Sqr(_pardata[i].P.Y - _pardata[i - 2].P.Y));

                i = i + 1;
                _pardata[i].P.X = (float) (_x + r);
                _pardata[i].P.Y = (float) (_y - 0.5 * r);
                _pardata[i].P.Z = (float)_z2;
                _pardata[i].Color = _po_color;

                i = i + 1;
                _pardata[i].P.X = (float) (_x + 0.5 * r);
                _pardata[i].P.Y = (float) (_y - r);
                _pardata[i].P.Z = (float)_z1;
                _pardata[i].Color = _po_color;

                markerLgth = markerLgth + Math.Sqrt(Sqr((_pardata[i].P.X - _pardata[i - 2].P.X)) +
                                     Sqr((_pardata[i].P.Y - _pardata[i - 2].P.Y)));

                i = i + 1;
                _pardata[i].P.X = (float) (_x + 0.5 * r);
                _pardata[i].P.Y = (float) (_y - r);
                _pardata[i].P.Z = (float)_z2;
                _pardata[i].Color = _po_color;

                i = i + 1;
                _pardata[i].P.X = (float) _x;
                _pardata[i].P.Y = (float) (_y - 0.5 * r);
                _pardata[i].P.Z = (float)_z1;
                _pardata[i].Color = _po_color;

                markerLgth = markerLgth + Math.Sqrt(Sqr((_pardata[i].P.X - _pardata[i - 2].P.X)) +
                                     Sqr((_pardata[i].P.Y - _pardata[i - 2].P.Y)));

                i = i + 1;
                _pardata[i].P.X = (float)_x;
                _pardata[i].P.Y = (float) (_y - 0.5 * r);
                _pardata[i].P.Z = (float)_z2;
                _pardata[i].Color = _po_color;

                i = i + 1;
                _pardata[i].P.X = (float) (_x - 0.5 * r);
                _pardata[i].P.Y = (float) (_y - r);
                _pardata[i].P.Z = (float)_z1;
                _pardata[i].Color = _po_color;

                markerLgth = markerLgth + Math.Sqrt(Sqr((_pardata[i].P.X - _pardata[i - 2].P.X)) +
                                     Sqr((_pardata[i].P.Y - _pardata[i - 2].P.Y)));

                i = i + 1;
                _pardata[i].P.X = (float) (_x - 0.5 * r);
                _pardata[i].P.Y = (float) (_y - r);
                _pardata[i].P.Z = (float)_z2;
                _pardata[i].Color = _po_color;

                i = i + 1;
                // Repeats the start point to close the outline, so the twelfth side is counted.
                _pardata[i].P.X = (float) (_x - r);
                _pardata[i].P.Y = (float) (_y - 0.5 * r);
                _pardata[i].P.Z = (float)_z1;
                _pardata[i].Color = _po_color;

                markerLgth = markerLgth + Math.Sqrt(Sqr((_pardata[i].P.X - _pardata[i - 2].P.X)) +
                                     Sqr((_pardata[i].P.Y - _pardata[i - 2].P.Y)));

                i = i + 1;
                _pardata[i].P.X = (float) (_x - r);
                _pardata[i].P.Y = (float) (_y - 0.5 * r);
                _pardata[i].P.Z = (float)_z2;
                _pardata[i].Color = _po_color;

                i = i + 1;
                break ;
            }
            // i is 26 here, the number of vertices written.
            int makeDcr = i;
            return makeDcr;
        }
        #endregion makeDcr

        /// <summary>
        ///  Make an description of a circle.
        /// </summary>
        /// <param name="_x">
        ///  x coordinate
        /// </param>
        /// <param name="_y">
        ///  y coordinate
        /// </param>
        /// <param name="_z1">
        ///  z high coordinate
        /// </param>
        /// <param name="_z2">
        ///  z low coordinate
        /// </param>
        /// <param name="_px">
        ///  pixel size
        /// </param>
        /// <param name="_siz">
        ///  marker size
        /// </param>
        /// <param name="_po_color">
        ///  color
        /// </param>
        /// <param name="_pardata">
        ///  return data
        /// </param>
        /// <returns>
        ///  the length of an description
        /// </returns>
        # region makeCir
        protected internal int makeCir(double _x, double _y, double _z1, double _z2,
                                       double _px, double _siz, uint _po_color,
                                       ref DRAROVEL_Renderer3DVertex[] _pardata
                                       )
        {
            // Approximates a circle of radius r by an octagon whose corners lie at about radius r,
            // using 0.707 for the diagonal corners. Nine outline points, the last repeating the
            // first, give 18 vertices, so _pardata needs at least 18 elements. Each side spans
            // 0.293r on one axis and 0.707r on the other, about 0.765r, so markerLgth ends near
            // 6.12r; with r = 4 that is about 24.49, a little under the true circumference of
            // about 25.13.
            int i = 0;
            markerLgth = 0;
            double r = _px * _siz;
            // Start at the leftmost point, then step through the corners over the top, right and
            // bottom and back.
            _pardata[i].P.X = (float) (_x - r);    //p1
            _pardata[i].P.Y = (float) _y;
            _pardata[i].P.Z = (float) _z1;
            _pardata[i].Color = _po_color;

            i = i + 1;
            _pardata[i].P.X = (float) (_x - r);
            _pardata[i].P.Y = (float) _y;
            _pardata[i].P.Z = (float) _z2;
            _pardata[i].Color = _po_color;

            i = i + 1;
            // The same 0.707 factor on both axes puts this corner at roughly 45 degrees on the
            // circle, since 0.707 squared times 2 is about 0.9997.
            _pardata[i].P.X = (float) (_x - 0.707 * r);
            _pardata[i].P.Y = (float) (_y + 0.707 * r);
            _pardata[i].P.Z = (float) _z1;
            _pardata[i].Color = _po_color;

            // Side length against the leftmost _z1 vertex two slots back: dx 0.293r and dy 0.707r
            // give about 0.765r.
            markerLgth = markerLgth + Math.Sqrt(Sqr(_pardata[i].P.X - _pardata[i - 2].P.X) +
                                 Sqr(_pardata[i].P.Y - _pardata[i - 2].P.Y));
            i = i + 1;
            _pardata[i].P.X = (float) (_x - 0.707 * r);
            _pardata[i].P.Y = (float) (_y + 0.707 * r);
            _pardata[i].P.Z = (float) _z2;
            _pardata[i].Color = _po_color;

            i = i + 1;
            _pardata[i].P.X = (float) _x;
            _pardata[i].P.Y = (float) (_y + r);
            _pardata[i].P.Z = (float) _z1;
            _pardata[i].Color = _po_color;

            markerLgth = markerLgth + Math.Sqrt(Sqr(_pardata[i].P.X - _pardata[i - 2].P.X) +
                                                                  Sqr(_pardata[i].P.Y - _pardata[i - 2].P.Y));

            i = i + 1;
            _pardata[i].P.X = (float) _x;
            _pardata[i].P.Y = (float) (_y + r);
            _pardata[i].P.Z = (float) _z2;
            _pardata[i].Color = _po_color;

            i = i + 1;
            _pardata[i].P.X = (float) (_x + 0.707 * r);
            _pardata[i].P.Y = (float) (_y + 0.707 * r);
            _pardata[i].P.Z = (float) _z1;
            _pardata[i].Color = _po_color;

            markerLgth = markerLgth + Math.Sqrt(Sqr(_pardata[i].P.X - _pardata[i - 2].P.X) +
                                                                 Sqr(_pardata[i].P.Y - _pardata[i - 2].P.Y));

            i = i + 1;
            _pardata[i].P.X = (float) (_x + 0.707 * r);
            _pardata[i].P.Y = (float) (_y + 0.707 * r);
            _pardata[i].P.Z = (float) _z2;
            _pardata[i].Color = _po_color;

            i = i + 1;
            _pardata[i].P.X = (float) (_x + r);
            _pardata[i].P.Y = (float) _y;
            _pardata[i].P.Z = (float) _z1;
            _pardata[i].Color = _po_color;

            markerLgth = markerLgth + Math.Sqrt(Sqr(_pardata[i].P.X - _pardata[i - 2].P.X) +
                                                                Sqr(_pardata[i].P.Y - _pardata[i - 2].P.Y));

            i = i + 1;
            _pardata[i].P.X = (float) (_x + r);
            _pardata[i].P.Y = (float) _y;
            _pardata[i].P.Z = (float) _z2;
            _pardata[i].Color = _po_color;

            i = i + 1;
            _pardata[i].P.X = (float) (_x + 0.707 * r);
            _pardata[i].P.Y = (float) (_y - 0.707 * r);
            _pardata[i].P.Z = (float) _z1;
            _pardata[i].Color = _po_color;

            markerLgth = markerLgth + Math.Sqrt(Sqr(_pardata[i].P.X - _pardata[i - 2].P.X) +
                                                                 Sqr(_pardata[i].P.Y - _pardata[i - 2].P.Y));

            i = i + 1;
            _pardata[i].P.X = (float) (_x + 0.707 * r);
            _pardata[i].P.Y = (float) (_y - 0.707 * r);
            _pardata[i].P.Z = (float) _z2;
            _pardata[i].Color = _po_color;

            i = i + 1;
            _pardata[i].P.X = (float) _x;
            _pardata[i].P.Y = (float) (_y - r);
            _pardata[i].P.Z = (float) _z1;
            _pardata[i].Color = _po_color;

            markerLgth = markerLgth + Math.Sqrt(Sqr(_pardata[i].P.X - _pardata[i - 2].P.X) +
                                                                 Sqr(_pardata[i].P.Y - _pardata[i - 2].P.Y));

            i = i + 1;
            _pardata[i].P.X = (float) _x;
            _pardata[i].P.Y = (float) (_y - r);
            _pardata[i].P.Z = (float) _z2;
            _pardata[i].Color = _po_color;

            i = i + 1;
            _pardata[i].P.X = (float) (_x - 0.707 * r);
            _pardata[i].P.Y = (float) (_y - 0.707 * r);
            _pardata[i].P.Z = (float) _z1;
            _pardata[i].Color = _po_color;

            markerLgth = markerLgth + Math.Sqrt(Sqr(_pardata[i].P.X - _pardata[i - 2].P.X) +
                                                                 Sqr(_pardata[i].P.Y - _pardata[i - 2].P.Y));
            i = i + 1;
            _pardata[i].P.X = (float) (_x - 0.707 * r);
            _pardata[i].P.Y = (float) (_y - 0.707 * r);
            _pardata[i].P.Z = (float) _z2;
            _pardata[i].Color = _po_color;

            i = i + 1;
            // Repeats the leftmost point so the octagon is closed and its eighth side counted.
            _pardata[i].P.X = (float) (_x - r);
            _pardata[i].P.Y = (float) _y;
            _pardata[i].P.Z = (float) _z1;
            _pardata[i].Color = _po_color;

            markerLgth = markerLgth + Math.Sqrt(Sqr(_pardata[i].P.X - _pardata[i - 2].P.X) +
                                                                Sqr(_pardata[i].P.Y - _pardata[i - 2].P.Y));

            i = i + 1;
            _pardata[i].P.X = (float) (_x - r);
            _pardata[i].P.Y = (float) _y;
            _pardata[i].P.Z = (float) _z2;
            _pardata[i].Color = _po_color;

            // i becomes 18, the vertex count returned.
            i = i + 1;
            int makeCir = i;
            return makeCir;
        }
        #endregion makeCir

        /// <summary>
        ///  Calculate linear displacement coordinates.
        /// </summary>
        /// <param name="_x1">
        ///  coordinate x1
        /// </param>
        /// <param name="_y1">
        ///  coordinate y1
        /// </param>
        /// <param name="_x2">
        ///  coordinate x2
        /// </param>
        /// <param name="_y2">
        ///  coordinate y2
        /// </param>
        /// <param name="_x3">
        ///  coordinate x3
        /// </param>
        /// <param name="_y3">
        ///  coordinate y3
        /// </param>
        /// <param name="_dis">
        ///  offset distance
        /// </param>
        /// <param name="_xl">
        ///  left  coordinate
        /// </param>
        /// <param name="_yl">
        ///  left  coordinate
        /// </param>
        /// <param name="_xr">
        ///  right coordinate
        /// </param>
        /// <param name="_yr">
        ///  right coordinate
        /// </param>
        # region lineBufPnts
        protected internal void lineBufPnts(double _x1, double _y1, double _x2, double _y2, double _x3,
                                            double _y3, double _dis, ref double _xl, ref double _yl, ref double _xr,
                                            ref double _yr)
        {
            // Finds, around the middle point P2 of the path P1, P2, P3, a left and a right point
            // at offset _dis, written to the ref outputs. For each segment it builds the two lines
            // parallel to it at distance _dis in slope-intercept form; when both segments suit
            // that form and are not nearly parallel, it returns the crossing of the two left lines
            // and of the two right lines. Otherwise it offsets P2 along the normal of the chord P1
            // to P3. Left is the side of the normal (-dy, dx) of the travel direction; a negative
            // _dis swaps the sides.
            double ang1, ang2, yl1, yr1, yl2, yr2, xp, yp, dis1, dx, dy;
            // lx1 and lx2 mark segments that are not used in slope-intercept form: 1 when the
            // segment is vertical or steeper than slope 10, which sends the result to the chord
            // fallback.
            int lx1 = 0 ;
            int lx2 = 0 ;
            // Slopes and intercepts start at zero so they are defined even for a vertical segment;
            // in that case the lx flag forces the fallback and these zeros never reach the
            // crossing formulas.
            ang1 = 0;
            ang2 = 0;
            yl1 = 0;
            yr1 = 0;
            yl2 = 0;
            yr2 = 0;
            // Segment P1 to P2. Because x1 differs from x2 in this branch, the length dis1 below
            // is never zero, so the normal divisions are defined.
            if (_x1 != _x2) {
      // first line coefficients
      ang1 = (_y2 - _y1) / (_x2 - _x1);
      // Midpoint of the segment; both parallel lines pass through it shifted a distance _dis along
      // the unit normal.
      dx  =  (_x1 + _x2) / 2;
      dy  =  (_y1 + _y2) / 2;
      dis1 = Math.Sqrt( (_x2 - _x1) * (_x2 - _x1) + (_y2 - _y1) * (_y2 - _y1));
      // Left offset point: the midpoint plus _dis times the unit normal (-(y2 - y1), x2 - x1) /
      // dis1. Example: P1 (0,0), P2 (10,0), _dis 1 gives midpoint (5,0) and left point (5,1).
      xp = dx - _dis * (_y2 - _y1) / dis1;
      yp = dy + _dis * (_x2 - _x1) / dis1;
      // Intercept b of the left parallel y = ang1 * x + b through that point; in the example b = 1
      // - 0 * 5 = 1.
      yl1 = yp - ang1 * xp;
      // Right offset point, the midpoint moved the same distance the other way: (5,-1) in the
      // example, giving yr1 = -1.
      xp = dx + _dis * (_y2 - _y1) / dis1;
      yp = dy - _dis * (_x2 - _x1) / dis1;
      yr1 = yp - ang1 * xp;
      // Above slope 10 the segment is treated as too steep, since its intercepts and the crossing
      // grow large and sensitive to rounding.
      if (Math.Abs(ang1) > 10)
        lx1 = 1 ;
            }
            else
              lx1 = 1 ;
            // Segment P2 to P3, handled the same way. Continuing the example with P3 (20,10): ang2
            // = 1, midpoint (15,5), dis1 about 14.142, left point about (14.293, 5.707) and right
            // point about (15.707, 4.293).
            if (_x2 != _x3) {
                      // second line coefficients
              ang2 = (_y3 - _y2) / (_x3 - _x2);
              dx  =  ( _x2 + _x3  )/ 2;
              dy  =  ( _y2 + _y3  )/ 2;
              dis1 = Math.Sqrt( (_x3 - _x2) * (_x3 - _x2) + (_y3 - _y2) * (_y3 - _y2));
              xp = dx - _dis * (_y3 - _y2) / dis1;
              yp = dy + _dis * (_x3 - _x2) / dis1;
              // Left intercept of segment two: 5.707 - 14.293, about -8.586 in the example.
              yl2 = yp - ang2 * xp;
              xp = dx + _dis * (_y3 - _y2) / dis1;
              yp = dy - _dis * (_x3 - _x2) / dis1;
              // Right intercept of segment two: 4.293 - 15.707, about -11.414 in the example.
              yr2 = yp - ang2 * xp;
              if (Math.Abs(ang2) > 10)
                lx2 = 1 ;
            }
            else
                lx2 = 1 ;
            // The crossing is used only when neither segment is flagged and the slopes differ by
            // more than 0.15; as ang2 - ang1 nears zero the crossing below moves off towards
            // infinity, and equal slopes would divide by zero.
            if ((lx1 == 0) && (lx2 == 0) && (Math.Abs(ang1 - ang2) > 0.15))
            {//left
                // Crossing of y = ang1 * x + yl1 with y = ang2 * x + yl2. Example: xl = (1 -
                // (-8.586)) / (1 - 0) = 9.586 and yl = 0 * 9.586 + 1 = 1, so the left point
                // (9.586, 1) lies inside this left-turning bend.
                _xl = (yl1 - yl2) / (ang2 - ang1);
                _yl = ang1 * _xl + yl1;
                //right
                _xr = (yr1 - yr2) / (ang2 - ang1);
                // Same crossing for the right lines: xr = (-1 - (-11.414)) / 1 = 10.414 and yr =
                // -1, the outer corner (10.414, -1).
                _yr = ang1 * _xr + yr1;
            }
            else
            {
                // Fallback: offset P2 along the unit normal of the chord P1 to P3. For the
                // straight path P1 (0,0), P2 (5,0), P3 (10,0) with _dis 1, both slopes are 0, so
                // this branch gives left (5,1) and right (5,-1).
                dis1 = Math.Sqrt((_x3 - _x1) * (_x3 - _x1) + (_y3 - _y1) * (_y3 - _y1));
                // When P1 and P3 coincide the chord has no direction; using 1 avoids dividing by
                // zero, and because the chord's differences are then zero, both outputs equal P2.
                if (dis1 == 0)
                    dis1 = 1;
                // Left is P2 plus _dis times the chord normal and right is P2 minus it, so the two
                // points lie 2 * |_dis| apart with P2 midway.
                _xl = _x2 - _dis * (_y3 - _y1) / dis1;
                _yl = _y2 + _dis * (_x3 - _x1) / dis1;
                _xr = _x2 + _dis * (_y3 - _y1) / dis1;
                _yr = _y2 - _dis * (_x3 - _x1) / dis1;
            }
        }
        #endregion lineBufPnts

    }
}
