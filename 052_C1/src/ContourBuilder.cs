/*
 * Turns the four corner values of one grid cell into contour geometry using the marching-squares
 * scheme. The corners p0, p1, p2, p3 run around the cell, so its edges are p0–p1, p1–p2, p2–p3 and
 * p3–p0. TraceIsoline works with a single level: it sets one bit per corner at or above the level,
 * settles the two saddle patterns by the cell's mean, and returns crossing points plus polygons
 * covering the part at or above the level. LookupCellContours works with a band between a low and
 * a high level and returns 3D band polygons chosen by a four-character corner code. Both place
 * crossings through GetFraction, keep no state and can be called per cell in any order.
 */
using System.Drawing;
/// <summary>
/// Holds only static methods and no fields, so calls for different cells do not affect one another.
/// </summary>
internal class ContourBuilder
{
/// <summary>
/// Returns an empty set when all corners are below the level. Otherwise result.Points gets the
/// level crossings two by two, one pair per contour segment, and result.PointArrays gets one or two
/// polygons covering the area at or above the level. Corner i contributes bit 2^i to the case
/// index.
/// </summary>
public static ContourLineSet TraceIsoline(PointF p0, PointF p1, PointF p2, PointF p3, double v0, double v1, double v2, double v3, double level)
{
ContourLineSet result = new ContourLineSet();
// A corner exactly equal to the level counts as above, so a flat cell at the level yields case 15
// and no crossing points.
bool above0 = v0 >= level;
int bit1 = (v1 >= level) ? 2 : 0;
int bit2 = (v2 >= level) ? 4 : 0;
int bit3 = (v3 >= level) ? 8 : 0;
// Example: v0=8, v1=2, v2=7, v3=2 at level 5 gives 1|0|4|0 = 5, the saddle where the diagonal
// p0/p2 is above.
int caseIndex = above0 ? 1 : 0;
caseIndex |= bit1;
caseIndex |= bit2;
caseIndex |= bit3;
bool swapped = false;
// Cases 5 and 10 are the saddles, where diagonal corners sit on the same side. Corner signs alone
// cannot tell whether the two above-level corners connect through the middle of the cell.
if (caseIndex == 5 || caseIndex == 10)
{
// The mean of the four corners stands in for the value at the cell centre, and it settles the
// saddle.
double average = (v0 + v1 + v3 + v2) * 0.25;
// A low centre means the above corners do not connect through the middle. The index is moved to
// the opposite saddle, and swapped tells that case to draw two separate corner triangles instead
// of its hexagon. Example: v0=6, v1=0, v2=6, v3=0 at level 5 gives index 5 and mean 3, so the case
// becomes 10 with swapped set, and triangles are drawn around p2 and p0.
if (caseIndex == 5 && average < level)
{
caseIndex = 10;
swapped = true;
}
else
{
if (caseIndex == 10 && average < level)
{
caseIndex = 5;
swapped = true;
}
}
}
// In every drawing case below, each crossing is computed on an edge whose two corners lie on
// opposite sides of the level. This keeps GetFraction's denominator nonzero and puts the point
// between the corners, or on the above corner if it equals the level.
switch (caseIndex)
{
// All corners are below the level, so there is nothing to add.
case 0:
{
return result;
}
case 1:
{
// Only p0 is above the level, so the contour cuts off p0's corner. Example: v0=8, v3=2, level 5
// gives a fraction of 0.5, which puts crossA at the midpoint of p0–p3.
PointF crossA = ContourBuilder.InterpolatePoint(p0, p3, v0, v3, level);
PointF crossB = ContourBuilder.InterpolatePoint(p0, p1, v0, v1, level);
result.Points.Add(crossA);
result.Points.Add(crossB);
// The triangle closes back from the two crossings to p0, the single corner that is above the
// level.
result.PointArrays.Add(new PointF[]
{
crossA,
crossB,
p0
});
return result;
}

case 2:
{
// Only p1 is above the level, so the crossings lie on the two edges that meet at p1.
PointF crossA = ContourBuilder.InterpolatePoint(p0, p1, v0, v1, level);
PointF crossB = ContourBuilder.InterpolatePoint(p1, p2, v1, v2, level);
result.Points.Add(crossA);
result.Points.Add(crossB);
result.PointArrays.Add(new PointF[]
{
crossA,
crossB,
p1
});
return result;
}

case 3:
{
// p0 and p1 are above the level, so the contour runs across the cell from edge p3–p0 to edge
// p1–p2. The quad keeps the above half.
PointF crossA = ContourBuilder.InterpolatePoint(p0, p3, v0, v3, level);
PointF crossB = ContourBuilder.InterpolatePoint(p1, p2, v1, v2, level);
result.Points.Add(crossA);
result.Points.Add(crossB);
result.PointArrays.Add(new PointF[]
{
crossA,
crossB,
p1,
p0
});
return result;
}

case 4:
{
// Only p2 is above the level. The triangle lists crossB before crossA, so its vertices run p1–p2
// crossing, then p2–p3 crossing, then p2.
PointF crossA = ContourBuilder.InterpolatePoint(p3, p2, v3, v2, level);
PointF crossB = ContourBuilder.InterpolatePoint(p1, p2, v1, v2, level);
result.Points.Add(crossA);
result.Points.Add(crossB);
result.PointArrays.Add(new PointF[]
{
crossB,
crossA,
p2
});
return result;
}

case 5:
{
// p0 and p2 are above with a high centre, or p1 and p3 are above after the swap from case 10. Both
// layouts cross all four edges, so four points, forming two segments, are added.
PointF crossA = ContourBuilder.InterpolatePoint(p0, p3, v0, v3, level);
PointF crossB = ContourBuilder.InterpolatePoint(p3, p2, v3, v2, level);
result.Points.Add(crossA);
result.Points.Add(crossB);
PointF crossC = ContourBuilder.InterpolatePoint(p0, p1, v0, v1, level);
PointF crossD = ContourBuilder.InterpolatePoint(p1, p2, v1, v2, level);
result.Points.Add(crossC);
result.Points.Add(crossD);
if (!swapped)
{
// Without the swap, p0 and p2 join through the centre into one hexagon. The hexagon is bounded by
// the segments that cut off the below-level corners p3 and p1.
result.PointArrays.Add(new PointF[]
{
p0,
crossA,
crossB,
p2,
crossD,
crossC
});
}
else
{
// After the swap, p1 and p3 are the above corners, and each gets its own triangle, matching the
// two segments already stored in Points.
result.PointArrays.Add(new PointF[]
{
p3,
crossA,
crossB
});
result.PointArrays.Add(new PointF[]
{
p1,
crossD,
crossC
});
}
return result;
}

case 6:
{
// p1 and p2 are above, so the contour runs from edge p0–p1 to edge p2–p3 and the quad keeps the
// p1/p2 side.
PointF crossA = ContourBuilder.InterpolatePoint(p0, p1, v0, v1, level);
PointF crossB = ContourBuilder.InterpolatePoint(p3, p2, v3, v2, level);
result.Points.Add(crossA);
result.Points.Add(crossB);
result.PointArrays.Add(new PointF[]
{
crossA,
crossB,
p2,
p1
});
return result;
}

case 7:
{
// Only p3 is below the level, so the pentagon is the whole cell minus the triangle at p3.
PointF crossA = ContourBuilder.InterpolatePoint(p0, p3, v0, v3, level);
PointF crossB = ContourBuilder.InterpolatePoint(p3, p2, v3, v2, level);
result.Points.Add(crossA);
result.Points.Add(crossB);
result.PointArrays.Add(new PointF[]
{
crossB,
crossA,
p0,
p1,
p2
});
return result;
}

case 8:
{
// Only p3 is above the level, so the same two edges as in case 7 are cut, but only the triangle at
// p3 is kept.
PointF crossA = ContourBuilder.InterpolatePoint(p0, p3, v0, v3, level);
PointF crossB = ContourBuilder.InterpolatePoint(p3, p2, v3, v2, level);
result.Points.Add(crossA);
result.Points.Add(crossB);
result.PointArrays.Add(new PointF[]
{
crossA,
crossB,
p3
});
return result;
}

case 9:
{
// p0 and p3 are above, so the contour cuts edges p0–p1 and p2–p3 and the quad keeps the p0/p3
// side.
PointF crossA = ContourBuilder.InterpolatePoint(p0, p1, v0, v1, level);
PointF crossB = ContourBuilder.InterpolatePoint(p3, p2, v3, v2, level);
result.Points.Add(crossA);
result.Points.Add(crossB);
result.PointArrays.Add(new PointF[]
{
crossA,
crossB,
p3,
p0
});
return result;
}

case 10:
{
// p1 and p3 are above with a high centre, or p0 and p2 are above after the swap from case 5. The
// first pair of points cuts off p2 and the second pair cuts off p0.
PointF crossA = ContourBuilder.InterpolatePoint(p3, p2, v3, v2, level);
PointF crossB = ContourBuilder.InterpolatePoint(p1, p2, v1, v2, level);
result.Points.Add(crossA);
result.Points.Add(crossB);
PointF crossC = ContourBuilder.InterpolatePoint(p0, p3, v0, v3, level);
PointF crossD = ContourBuilder.InterpolatePoint(p0, p1, v0, v1, level);
result.Points.Add(crossC);
result.Points.Add(crossD);
if (!swapped)
{
// Without the swap, p1 and p3 join through the centre into one hexagon that leaves out the
// below-level corners p2 and p0.
result.PointArrays.Add(new PointF[]
{
p3,
crossA,
crossB,
p1,
crossD,
crossC
});
}
else
{
// After the swap, p0 and p2 are the above corners, and each gets a separate triangle.
result.PointArrays.Add(new PointF[]
{
p2,
crossA,
crossB
});
result.PointArrays.Add(new PointF[]
{
p0,
crossD,
crossC
});
}
return result;
}

case 11:
{
// Cases 11 to 14 end in break rather than return. The shared return after the switch gives the
// same result. Here only p2 is below, so the pentagon leaves out p2's corner.
PointF crossA = ContourBuilder.InterpolatePoint(p3, p2, v3, v2, level);
PointF crossB = ContourBuilder.InterpolatePoint(p1, p2, v1, v2, level);
result.Points.Add(crossA);
result.Points.Add(crossB);
result.PointArrays.Add(new PointF[]
{
crossB,
crossA,
p3,
p0,
p1
});
break;
}

case 12:
{
// p2 and p3 are above, so the contour crosses from edge p3–p0 to edge p1–p2 and the quad keeps the
// p2/p3 side.
PointF crossA = ContourBuilder.InterpolatePoint(p0, p3, v0, v3, level);
PointF crossB = ContourBuilder.InterpolatePoint(p1, p2, v1, v2, level);
result.Points.Add(crossA);
result.Points.Add(crossB);
result.PointArrays.Add(new PointF[]
{
crossA,
crossB,
p2,
p3
});
break;
}

case 13:
{
// Only p1 is below the level, so the pentagon is the cell minus the triangle at p1.
PointF crossA = ContourBuilder.InterpolatePoint(p0, p1, v0, v1, level);
PointF crossB = ContourBuilder.InterpolatePoint(p1, p2, v1, v2, level);
result.Points.Add(crossA);
result.Points.Add(crossB);
result.PointArrays.Add(new PointF[]
{
p0,
p3,
p2,
crossB,
crossA
});
break;
}

case 14:
{
// Only p0 is below the level, so the pentagon is the cell minus the triangle at p0.
PointF crossA = ContourBuilder.InterpolatePoint(p0, p3, v0, v3, level);
PointF crossB = ContourBuilder.InterpolatePoint(p0, p1, v0, v1, level);
result.Points.Add(crossA);
result.Points.Add(crossB);
result.PointArrays.Add(new PointF[]
{
crossA,
crossB,
p1,
p2,
p3
});
break;
}

case 15:
{
// Every corner is at or above the level. The whole cell is returned as one polygon, and Points
// stays empty because no contour crosses it.
result.PointArrays.Add(new PointF[]
{
p0,
p1,
p2,
p3
});
break;
}
}
// Reached from cases 11 to 15 and from any index without a case. The index is built from four
// bits, so it always falls in 0 to 15.
return result;
}

/// <summary>
/// Returns where level lies between from and to, as a fraction of the distance from from, so 0
/// means at from and 1 means at to. Both branches give the same value mathematically, but the first
/// one works from the smaller value. Example: from=10, to=0, level=4 is swapped to 0 and 10 and
/// gives 1 - 0.4 = 0.6, the same as (4-10)/(0-10). Equal from and to would divide by zero.
/// </summary>
private static double GetFraction(double from, double to, double level)
{
if (to < from)
{
double temp = from;
from = to;
to = temp;
return 1.0 - (level - from) / (to - from);
}
return (level - from) / (to - from);
}

/// <summary>
/// Linear interpolation in 2D. Example: start (0,0), end (10,0), values 0 and 10 at level 4 give a
/// fraction of 0.4, so the point is (4,0).
/// </summary>
private static PointF InterpolatePoint(PointF start, PointF end, double startValue, double endValue, double level)
{
double fraction = ContourBuilder.GetFraction(startValue, endValue, level);
// The coordinate differences are taken in float and the blend in double, and the result is
// narrowed back to float for PointF.
return new PointF((float)((double)start.X + fraction * (double)(end.X - start.X)), (float)((double)start.Y + fraction * (double)(end.Y - start.Y)));
}

/// <summary>
/// The 3D version of InterpolatePoint, done entirely in double. X, Y and Z all use the same
/// fraction, so a crossing between two corners of different height gets a proportionally blended Z.
/// </summary>
private static Vertex3D InterpolateVertex(Vertex3D start, Vertex3D end, double startValue, double endValue, double level)
{
double fraction = ContourBuilder.GetFraction(startValue, endValue, level);
return new Vertex3D(start.X + fraction * (end.X - start.X), start.Y + fraction * (end.Y - start.Y), start.Z + fraction * (end.Z - start.Z));
}

/// <summary>
/// Builds the polygons covering the part of the cell whose value lies between low and high, both
/// inclusive. The result is empty when no key matches, which includes "0000", all below low, and
/// "2222", all above high, since neither has a case. The method assumes low is not greater than
/// high, because it tests each corner against low first.
/// </summary>
public static ContourPolygonSet LookupCellContours(DepthPoint corner0, DepthPoint corner1, DepthPoint corner2, DepthPoint corner3, double v0, double v1, double v2, double v3, double low, double high)
{
// Code '0' means below low, '2' means above high and '1' means inside the band, ends included.
// Example: low=10, high=20 and values 5, 15, 25, 15 give codes 0, 1, 2, 1.
char code0 = (v0 < low) ? '0' : ((v0 > high) ? '2' : '1');
char code1 = (v1 < low) ? '0' : ((v1 > high) ? '2' : '1');
char code2 = (v2 < low) ? '0' : ((v2 > high) ? '2' : '1');
char code3 = (v3 < low) ? '0' : ((v3 > high) ? '2' : '1');
// The key lists the corner codes in corner order, such as "0121" for the example above. The switch
// has one case per pattern, and some cases share a body.
string key = string.Format("{0}{1}{2}{3}", new object[]
{
code0,
code1,
code2,
code3
});
// The corners are converted once to Vertex3D so that crossings can be interpolated in 3D and
// stored alongside untouched corners.
Vertex3D p0 = new Vertex3D(corner0);
Vertex3D p1 = new Vertex3D(corner1);
Vertex3D p2 = new Vertex3D(corner2);
Vertex3D p3 = new Vertex3D(corner3);
ContourPolygonSet result = new ContourPolygonSet();
// The mean stands in for the centre value and decides only the saddle patterns, where opposite
// corners share a code. The other cases ignore it.
double average = (v0 + v1 + v2 + v3) / 4.0;
char centerCode = (average < low) ? '0' : ((average > high) ? '2' : '1');
// Each ContourPolygon gets its vertices in order around the cell and an index array. In the cases
// traced here, the indices come two by two, and each pair names two crossings of the same level
// that bound the polygon along a contour rather than along a cell edge.
switch (key)
{
// p1 and p3 are in the band and p0 and p2 are below low. No corner exceeds high, so centerCode can
// only be '1' or '0' here.
case "0101":
{
Vertex3D abLow = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, low);
Vertex3D bcLow = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, low);
Vertex3D cdLow = ContourBuilder.InterpolateVertex(p2, p3, v2, v3, low);
Vertex3D adLow = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, low);
if (centerCode == '1')
{
// A centre inside the band joins p1 and p3 into one hexagon. Its low contour segments are (abLow,
// adLow), cutting off p0, and (bcLow, cdLow), cutting off p2.
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abLow, p1, bcLow, cdLow, p3, adLow }, new int[] { 0, 5, 2, 3 }));
}
else
{
// A centre below low separates the band into two triangles, one at p1 and one at p3, each with its
// own low segment.
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abLow, p1, bcLow }, new int[] { 0, 2 }));
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { cdLow, p3, adLow }, new int[] { 0, 2 }));
}
break;
}
case "1010":
{
// The mirror of "0101": p0 and p2 are in the band, and a centre that is not '1' (only '0' is
// possible) gives triangles at p0 and p2.
Vertex3D abLow = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, low);
Vertex3D bcLow = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, low);
Vertex3D cdLow = ContourBuilder.InterpolateVertex(p2, p3, v2, v3, low);
Vertex3D adLow = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, low);
if (centerCode == '1')
{
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { p0, abLow, bcLow, p2, cdLow, adLow }, new int[] { 1, 2, 4, 5 }));
}
else
{
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { p0, abLow, adLow }, new int[] { 1, 2 }));
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { bcLow, p2, cdLow }, new int[] { 0, 2 }));
}
break;
}
case "1212":
{
// The high-level version of "1010": p0 and p2 are in the band and p1 and p3 are above high. The
// else branch can only be reached with a centre above high.
Vertex3D abHigh = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, high);
Vertex3D bcHigh = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, high);
Vertex3D cdHigh = ContourBuilder.InterpolateVertex(p2, p3, v2, v3, high);
Vertex3D adHigh = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, high);
if (centerCode == '1')
{
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { p0, abHigh, bcHigh, p2, cdHigh, adHigh }, new int[] { 1, 2, 4, 5 }));
}
else
{
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { p0, abHigh, adHigh }, new int[] { 1, 2 }));
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { bcHigh, p2, cdHigh }, new int[] { 0, 2 }));
}
break;
}
case "2121":
{
// The high-level version of "0101": the band holds p1 and p3, and a centre above high splits it
// into triangles at those corners.
Vertex3D abHigh = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, high);
Vertex3D bcHigh = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, high);
Vertex3D cdHigh = ContourBuilder.InterpolateVertex(p2, p3, v2, v3, high);
Vertex3D adHigh = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, high);
if (centerCode == '1')
{
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abHigh, p1, bcHigh, cdHigh, p3, adHigh }, new int[] { 0, 5, 2, 3 }));
}
else
{
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abHigh, p1, bcHigh }, new int[] { 0, 2 }));
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { cdHigh, p3, adHigh }, new int[] { 0, 2 }));
}
break;
}
case "0202":
{
// Each edge passes through the whole band, so every edge has both a low and a high crossing. The
// eight crossings are arranged as four segments, one on each corner's side.
Vertex3D abLow = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, low);
Vertex3D abHigh = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, high);
Vertex3D cbHigh = ContourBuilder.InterpolateVertex(p2, p1, v2, v1, high);
Vertex3D cbLow = ContourBuilder.InterpolateVertex(p2, p1, v2, v1, low);
Vertex3D cdLow = ContourBuilder.InterpolateVertex(p2, p3, v2, v3, low);
Vertex3D cdHigh = ContourBuilder.InterpolateVertex(p2, p3, v2, v3, high);
Vertex3D adHigh = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, high);
Vertex3D adLow = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, low);
if (centerCode == '1')
{
// A centre inside the band gives one octagon. Its index pairs are (abLow, adLow) at p0, (abHigh,
// cbHigh) at p1, (cbLow, cdLow) at p2 and (cdHigh, adHigh) at p3.
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abLow, abHigh, cbHigh, cbLow, cdLow, cdHigh, adHigh, adLow }, new int[] { 0, 7, 1, 2, 3, 4, 5, 6 }));
}
else if (centerCode == '2')
{
// A centre above high links p1 and p3 through the middle, so the band becomes two strips wrapped
// around the low corners p0 and p2.
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abLow, abHigh, adHigh, adLow }, new int[] { 0, 3, 1, 2 }));
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { cbHigh, cbLow, cdLow, cdHigh }, new int[] { 0, 3, 1, 2 }));
}
else
{
// A centre below low links p0 and p2 instead, so the strips wrap around the high corners p1 and
// p3.
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abLow, abHigh, cbHigh, cbLow }, new int[] { 0, 3, 1, 2 }));
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { cdLow, cdHigh, adHigh, adLow }, new int[] { 0, 3, 1, 2 }));
}
break;
}
case "2020":
{
// The inverse of "0202". A centre below low puts strips around p0 and p2, and a centre above high
// puts them around p1 and p3.
Vertex3D abHigh = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, high);
Vertex3D abLow = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, low);
Vertex3D cbLow = ContourBuilder.InterpolateVertex(p2, p1, v2, v1, low);
Vertex3D cbHigh = ContourBuilder.InterpolateVertex(p2, p1, v2, v1, high);
Vertex3D cdHigh = ContourBuilder.InterpolateVertex(p2, p3, v2, v3, high);
Vertex3D cdLow = ContourBuilder.InterpolateVertex(p2, p3, v2, v3, low);
Vertex3D adLow = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, low);
Vertex3D adHigh = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, high);
if (centerCode == '1')
{
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abHigh, abLow, cbLow, cbHigh, cdHigh, cdLow, adLow, adHigh }, new int[] { 0, 7, 1, 2, 3, 4, 5, 6 }));
}
else if (centerCode == '0')
{
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abHigh, abLow, adLow, adHigh }, new int[] { 0, 3, 1, 2 }));
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { cbLow, cbHigh, cdHigh, cdLow }, new int[] { 0, 3, 1, 2 }));
}
else
{
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abHigh, abLow, cbLow, cbHigh }, new int[] { 0, 3, 1, 2 }));
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { cdHigh, cdLow, adLow, adHigh }, new int[] { 0, 3, 1, 2 }));
}
break;
}
case "2120":
{
// The two crossings named cbHigh and cbLow lie on edge p2–p3. A centre at or below the band joins
// p1's band region with the strip near p3 into one heptagon. A centre above high links p0 and p2
// and splits them into a triangle at p1 and a strip at p3.
Vertex3D abHigh = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, high);
Vertex3D bcHigh = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, high);
Vertex3D cbHigh = ContourBuilder.InterpolateVertex(p2, p3, v2, v3, high);
Vertex3D cbLow = ContourBuilder.InterpolateVertex(p2, p3, v2, v3, low);
Vertex3D adLow = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, low);
Vertex3D adHigh = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, high);
if (centerCode == '1' || centerCode == '0')
{
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abHigh, p1, bcHigh, cbHigh, cbLow, adLow, adHigh }, new int[] { 0, 6, 2, 3, 4, 5 }));
}
else
{
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abHigh, p1, bcHigh }, new int[] { 0, 2 }));
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { cbHigh, cbLow, adLow, adHigh }, new int[] { 0, 3, 1, 2 }));
}
break;
}
case "0102":
{
// The mirror of "2120" at the other level. A centre in or above the band gives one heptagon, and a
// centre below low links p0 and p2 and splits the band into a triangle at p1 and a strip at p3.
Vertex3D abLow = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, low);
Vertex3D bcLow = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, low);
Vertex3D cbLow = ContourBuilder.InterpolateVertex(p2, p3, v2, v3, low);
Vertex3D cbHigh = ContourBuilder.InterpolateVertex(p2, p3, v2, v3, high);
Vertex3D adHigh = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, high);
Vertex3D adLow = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, low);
if (centerCode == '1' || centerCode == '2')
{
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abLow, p1, bcLow, cbLow, cbHigh, adHigh, adLow }, new int[] { 0, 6, 2, 3, 4, 5 }));
}
else
{
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abLow, p1, bcLow }, new int[] { 0, 2 }));
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { cbLow, cbHigh, adHigh, adLow }, new int[] { 0, 3, 1, 2 }));
}
break;
}
case "2021":
{
// The saddle lies on the diagonal through p1 and p3, with p0 and p2 above high and p1 below low. A
// centre above high cuts the band into a strip near p1 and a triangle at p3. Otherwise it stays
// one heptagon.
Vertex3D abHigh = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, high);
Vertex3D abLow = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, low);
Vertex3D bcLow = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, low);
Vertex3D bcHigh = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, high);
Vertex3D cdHigh = ContourBuilder.InterpolateVertex(p2, p3, v2, v3, high);
Vertex3D adHigh = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, high);
if (centerCode == '1' || centerCode == '0')
{
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abHigh, abLow, bcLow, bcHigh, cdHigh, p3, adHigh }, new int[] { 0, 6, 1, 2, 3, 4 }));
}
else
{
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abHigh, abLow, bcLow, bcHigh }, new int[] { 0, 3, 1, 2 }));
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { cdHigh, p3, adHigh }, new int[] { 0, 2 }));
}
break;
}
case "0201":
{
// The mirror of "2021". A centre below low cuts the band into a strip near p1 and a triangle at
// p3.
Vertex3D abLow = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, low);
Vertex3D abHigh = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, high);
Vertex3D bcHigh = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, high);
Vertex3D bcLow = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, low);
Vertex3D cdLow = ContourBuilder.InterpolateVertex(p2, p3, v2, v3, low);
Vertex3D adLow = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, low);
if (centerCode == '1' || centerCode == '2')
{
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abLow, abHigh, bcHigh, bcLow, cdLow, p3, adLow }, new int[] { 0, 6, 1, 2, 3, 4 }));
}
else
{
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abLow, abHigh, bcHigh, bcLow }, new int[] { 0, 3, 1, 2 }));
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { cdLow, p3, adLow }, new int[] { 0, 2 }));
}
break;
}
case "1202":
{
// p1 and p3 are above high, p2 is below low and p0 is in the band. A centre above high splits off
// the triangle at p0 from the strip near p2.
Vertex3D abHigh = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, high);
Vertex3D bcHigh = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, high);
Vertex3D bcLow = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, low);
Vertex3D cdLow = ContourBuilder.InterpolateVertex(p2, p3, v2, v3, low);
Vertex3D cdHigh = ContourBuilder.InterpolateVertex(p2, p3, v2, v3, high);
Vertex3D adHigh = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, high);
if (centerCode == '1' || centerCode == '0')
{
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { p0, abHigh, bcHigh, bcLow, cdLow, cdHigh, adHigh }, new int[] { 1, 2, 3, 4, 5, 6 }));
}
else
{
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { p0, abHigh, adHigh }, new int[] { 1, 2 }));
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { bcHigh, bcLow, cdLow, cdHigh }, new int[] { 0, 3, 1, 2 }));
}
break;
}
case "1020":
{
// The mirror of "1202". A centre below low splits off the triangle at p0 from the strip near p2.
Vertex3D abLow = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, low);
Vertex3D bcLow = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, low);
Vertex3D bcHigh = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, high);
Vertex3D cdHigh = ContourBuilder.InterpolateVertex(p2, p3, v2, v3, high);
Vertex3D cdLow = ContourBuilder.InterpolateVertex(p2, p3, v2, v3, low);
Vertex3D adLow = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, low);
if (centerCode == '1' || centerCode == '2')
{
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { p0, abLow, bcLow, bcHigh, cdHigh, cdLow, adLow }, new int[] { 1, 2, 3, 4, 5, 6 }));
}
else
{
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { p0, abLow, adLow }, new int[] { 1, 2 }));
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { bcLow, bcHigh, cdHigh, cdLow }, new int[] { 0, 3, 1, 2 }));
}
break;
}
case "0212":
{
// p1 and p3 are above high, p0 is below low and p2 is in the band. A centre above high separates
// the strip near p0 from the triangle at p2.
Vertex3D abLow = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, low);
Vertex3D abHigh = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, high);
Vertex3D bcHigh = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, high);
Vertex3D cdHigh = ContourBuilder.InterpolateVertex(p2, p3, v2, v3, high);
Vertex3D adHigh = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, high);
Vertex3D adLow = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, low);
if (centerCode == '1' || centerCode == '0')
{
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abLow, abHigh, bcHigh, p2, cdHigh, adHigh, adLow }, new int[] { 0, 6, 1, 2, 4, 5 }));
}
else
{
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abLow, abHigh, adHigh, adLow }, new int[] { 0, 3, 1, 2 }));
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { bcHigh, p2, cdHigh }, new int[] { 0, 2 }));
}
break;
}
case "2010":
{
// The mirror of "0212". A centre below low separates the strip near p0 from the triangle at p2.
Vertex3D abHigh = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, high);
Vertex3D abLow = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, low);
Vertex3D bcLow = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, low);
Vertex3D cdLow = ContourBuilder.InterpolateVertex(p2, p3, v2, v3, low);
Vertex3D adLow = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, low);
Vertex3D adHigh = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, high);
if (centerCode == '1' || centerCode == '2')
{
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abHigh, abLow, bcLow, p2, cdLow, adLow, adHigh }, new int[] { 0, 6, 1, 2, 4, 5 }));
}
else
{
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abHigh, abLow, adLow, adHigh }, new int[] { 0, 3, 1, 2 }));
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { bcLow, p2, cdLow }, new int[] { 0, 2 }));
}
break;
}
case "1111":
{
// The whole cell lies in the band. An empty index array means no contour segment bounds this
// polygon.
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { p0, p1, p2, p3 }, new int[0]));
break;
}
// In the cases from here to "1000", one corner is in the band and the other three lie on the same
// side of it. The result is a triangle at that corner, with one segment joining its two crossings.
case "2221":
{
Vertex3D adHigh = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, high);
Vertex3D cdHigh = ContourBuilder.InterpolateVertex(p2, p3, v2, v3, high);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { adHigh, cdHigh, p3 }, new int[] { 0, 1 }));
break;
}
case "2212":
{
Vertex3D bcHigh = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, high);
Vertex3D dcHigh = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, high);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { bcHigh, p2, dcHigh }, new int[] { 0, 2 }));
break;
}
case "2122":
{
Vertex3D abHigh = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, high);
Vertex3D cbHigh = ContourBuilder.InterpolateVertex(p2, p1, v2, v1, high);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abHigh, p1, cbHigh }, new int[] { 0, 2 }));
break;
}
case "1222":
{
Vertex3D baHigh = ContourBuilder.InterpolateVertex(p1, p0, v1, v0, high);
Vertex3D daHigh = ContourBuilder.InterpolateVertex(p3, p0, v3, v0, high);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { p0, baHigh, daHigh }, new int[] { 1, 2 }));
break;
}
case "0001":
{
// As in "2221", but the other corners are below low, so the crossings use the low level.
Vertex3D adLow = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, low);
Vertex3D cdLow = ContourBuilder.InterpolateVertex(p2, p3, v2, v3, low);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { adLow, cdLow, p3 }, new int[] { 0, 1 }));
break;
}
case "0010":
{
Vertex3D bcLow = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, low);
Vertex3D dcLow = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, low);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { bcLow, p2, dcLow }, new int[] { 0, 2 }));
break;
}
case "0100":
{
Vertex3D abLow = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, low);
Vertex3D cbLow = ContourBuilder.InterpolateVertex(p2, p1, v2, v1, low);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abLow, p1, cbLow }, new int[] { 0, 2 }));
break;
}
case "1000":
{
Vertex3D baLow = ContourBuilder.InterpolateVertex(p1, p0, v1, v0, low);
Vertex3D daLow = ContourBuilder.InterpolateVertex(p3, p0, v3, v0, low);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { p0, baLow, daLow }, new int[] { 1, 2 }));
break;
}
// These two codes share a body because the same strip near p3 lies in the band whether p3 is below
// low and the rest above high, or the reverse. GetFraction handles either direction of an edge.
case "2220":
case "0002":
{
// Two segments, (adHigh, cdHigh) and (adLow, cdLow), bound a strip that runs across the corner at
// p3.
Vertex3D adHigh = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, high);
Vertex3D adLow = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, low);
Vertex3D cdLow = ContourBuilder.InterpolateVertex(p2, p3, v2, v3, low);
Vertex3D cdHigh = ContourBuilder.InterpolateVertex(p2, p3, v2, v3, high);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { adHigh, adLow, cdLow, cdHigh }, new int[] { 0, 3, 1, 2 }));
break;
}
case "2202":
case "0020":
{
// A strip that runs across the corner at p2, shared by the two codes that are mirror images in the
// same way.
Vertex3D bcLow = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, low);
Vertex3D bcHigh = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, high);
Vertex3D dcHigh = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, high);
Vertex3D dcLow = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, low);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { bcLow, bcHigh, dcHigh, dcLow }, new int[] { 0, 3, 1, 2 }));
break;
}
case "2022":
case "0200":
{
// A strip that runs across the corner at p1.
Vertex3D abLow = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, low);
Vertex3D abHigh = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, high);
Vertex3D cbHigh = ContourBuilder.InterpolateVertex(p2, p1, v2, v1, high);
Vertex3D cbLow = ContourBuilder.InterpolateVertex(p2, p1, v2, v1, low);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abLow, abHigh, cbHigh, cbLow }, new int[] { 0, 3, 1, 2 }));
break;
}
case "0222":
case "2000":
{
// A strip that runs across the corner at p0. Edges are interpolated from p1 and p3 toward p0, and
// the fraction comes out the same either way.
Vertex3D baLow = ContourBuilder.InterpolateVertex(p1, p0, v1, v0, low);
Vertex3D baHigh = ContourBuilder.InterpolateVertex(p1, p0, v1, v0, high);
Vertex3D daHigh = ContourBuilder.InterpolateVertex(p3, p0, v3, v0, high);
Vertex3D daLow = ContourBuilder.InterpolateVertex(p3, p0, v3, v0, low);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { baLow, baHigh, daHigh, daLow }, new int[] { 0, 3, 1, 2 }));
break;
}
case "0011":
{
// In the cases from here to "1221", two neighbouring corners are in the band and the other two are
// on one side. The quad keeps the band pair and is bounded by one segment across the cell.
Vertex3D adLow = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, low);
Vertex3D bcLow = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, low);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { adLow, bcLow, p2, p3 }, new int[] { 0, 1 }));
break;
}
case "0110":
{
Vertex3D abLow = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, low);
Vertex3D dcLow = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, low);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abLow, p1, p2, dcLow }, new int[] { 0, 3 }));
break;
}
case "1100":
{
Vertex3D bcLow = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, low);
Vertex3D adLow = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, low);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { p0, p1, bcLow, adLow }, new int[] { 2, 3 }));
break;
}
case "1001":
{
Vertex3D abLow = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, low);
Vertex3D dcLow = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, low);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { p0, abLow, dcLow, p3 }, new int[] { 1, 2 }));
break;
}
case "2211":
{
// The same shape as "0011", but the excluded corners p0 and p1 are above high, so the high level
// is used.
Vertex3D adHigh = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, high);
Vertex3D bcHigh = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, high);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { adHigh, bcHigh, p2, p3 }, new int[] { 0, 1 }));
break;
}
case "2112":
{
Vertex3D abHigh = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, high);
Vertex3D dcHigh = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, high);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abHigh, p1, p2, dcHigh }, new int[] { 0, 3 }));
break;
}
case "1122":
{
Vertex3D bcHigh = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, high);
Vertex3D adHigh = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, high);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { p0, p1, bcHigh, adHigh }, new int[] { 2, 3 }));
break;
}
case "1221":
{
Vertex3D abHigh = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, high);
Vertex3D dcHigh = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, high);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { p0, abHigh, dcHigh, p3 }, new int[] { 1, 2 }));
break;
}
case "2200":
{
// In these four cases, two neighbouring corners are above high and two are below low, so the band
// is a strip crossing the whole cell. The strip is bounded by one high segment and one low
// segment.
Vertex3D adHigh = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, high);
Vertex3D bcHigh = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, high);
Vertex3D bcLow = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, low);
Vertex3D adLow = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, low);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { adHigh, bcHigh, bcLow, adLow }, new int[] { 0, 1, 2, 3 }));
break;
}
case "2002":
{
Vertex3D abHigh = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, high);
Vertex3D abLow = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, low);
Vertex3D dcLow = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, low);
Vertex3D dcHigh = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, high);
// The strip runs from edge p0–p1 to edge p3–p2. It is bounded by (abHigh, dcHigh) and (abLow,
// dcLow).
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abHigh, abLow, dcLow, dcHigh }, new int[] { 0, 3, 1, 2 }));
break;
}
case "0022":
{
Vertex3D adLow = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, low);
Vertex3D bcLow = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, low);
Vertex3D bcHigh = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, high);
Vertex3D adHigh = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, high);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { adLow, bcLow, bcHigh, adHigh }, new int[] { 0, 1, 2, 3 }));
break;
}
case "0220":
{
Vertex3D abLow = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, low);
Vertex3D abHigh = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, high);
Vertex3D dcHigh = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, high);
Vertex3D dcLow = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, low);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abLow, abHigh, dcHigh, dcLow }, new int[] { 0, 3, 1, 2 }));
break;
}
case "0211":
{
// In the cases from here to "1210", two corners are in the band and the other two lie on opposite
// sides of it. This gives one hexagon with a low segment and a high segment, and no centre test is
// needed.
Vertex3D abLow = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, low);
Vertex3D abHigh = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, high);
Vertex3D bcHigh = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, high);
Vertex3D adLow = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, low);
// Pairs (abLow, adLow) and (abHigh, bcHigh) cut off the below-low p0 and the above-high p1.
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abLow, abHigh, bcHigh, p2, p3, adLow }, new int[] { 0, 5, 1, 2 }));
break;
}
case "2110":
{
Vertex3D abHigh = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, high);
Vertex3D dcLow = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, low);
Vertex3D adLow = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, low);
Vertex3D adHigh = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, high);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abHigh, p1, p2, dcLow, adLow, adHigh }, new int[] { 0, 5, 3, 4 }));
break;
}
case "1102":
{
Vertex3D bcLow = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, low);
Vertex3D dcLow = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, low);
Vertex3D dcHigh = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, high);
Vertex3D adHigh = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, high);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { p0, p1, bcLow, dcLow, dcHigh, adHigh }, new int[] { 2, 3, 4, 5 }));
break;
}
case "1021":
{
Vertex3D abLow = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, low);
Vertex3D bcLow = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, low);
Vertex3D bcHigh = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, high);
Vertex3D dcHigh = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, high);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { p0, abLow, bcLow, bcHigh, dcHigh, p3 }, new int[] { 1, 2, 3, 4 }));
break;
}
case "2011":
{
Vertex3D abHigh = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, high);
Vertex3D abLow = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, low);
Vertex3D bcLow = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, low);
Vertex3D adHigh = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, high);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abHigh, abLow, bcLow, p2, p3, adHigh }, new int[] { 0, 5, 1, 2 }));
break;
}
case "0112":
{
Vertex3D abLow = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, low);
Vertex3D dcHigh = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, high);
Vertex3D adHigh = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, high);
Vertex3D adLow = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, low);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abLow, p1, p2, dcHigh, adHigh, adLow }, new int[] { 0, 5, 3, 4 }));
break;
}
case "1120":
{
Vertex3D bcHigh = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, high);
Vertex3D dcHigh = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, high);
Vertex3D dcLow = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, low);
Vertex3D adLow = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, low);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { p0, p1, bcHigh, dcHigh, dcLow, adLow }, new int[] { 2, 3, 4, 5 }));
break;
}
case "1201":
{
Vertex3D abHigh = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, high);
Vertex3D bcHigh = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, high);
Vertex3D bcLow = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, low);
Vertex3D dcLow = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, low);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { p0, abHigh, bcHigh, bcLow, dcLow, p3 }, new int[] { 1, 2, 3, 4 }));
break;
}
case "2101":
{
Vertex3D abHigh = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, high);
Vertex3D bcLow = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, low);
Vertex3D dcLow = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, low);
Vertex3D adHigh = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, high);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abHigh, p1, bcLow, dcLow, p3, adHigh }, new int[] { 0, 5, 2, 3 }));
break;
}
case "0121":
{
Vertex3D abLow = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, low);
Vertex3D bcHigh = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, high);
Vertex3D dcHigh = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, high);
Vertex3D adLow = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, low);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abLow, p1, bcHigh, dcHigh, p3, adLow }, new int[] { 0, 5, 2, 3 }));
break;
}
case "1012":
{
Vertex3D abLow = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, low);
Vertex3D bcLow = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, low);
Vertex3D dcHigh = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, high);
Vertex3D adHigh = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, high);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { p0, abLow, bcLow, p2, dcHigh, adHigh }, new int[] { 1, 2, 4, 5 }));
break;
}
case "1210":
{
Vertex3D abHigh = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, high);
Vertex3D bcHigh = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, high);
Vertex3D dcLow = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, low);
Vertex3D adLow = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, low);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { p0, abHigh, bcHigh, p2, dcLow, adLow }, new int[] { 1, 2, 4, 5 }));
break;
}
case "1211":
{
// In the cases from here to "1101", three corners are in the band and one is outside, so a
// pentagon keeps the cell minus the triangle at the odd corner.
Vertex3D abHigh = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, high);
Vertex3D bcHigh = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, high);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { p0, abHigh, bcHigh, p2, p3 }, new int[] { 1, 2 }));
break;
}
case "2111":
{
Vertex3D abHigh = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, high);
Vertex3D adHigh = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, high);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abHigh, p1, p2, p3, adHigh }, new int[] { 0, 4 }));
break;
}
case "1112":
{
Vertex3D dcHigh = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, high);
Vertex3D adHigh = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, high);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { p0, p1, p2, dcHigh, adHigh }, new int[] { 3, 4 }));
break;
}
case "1121":
{
Vertex3D bcHigh = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, high);
Vertex3D dcHigh = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, high);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { p0, p1, bcHigh, dcHigh, p3 }, new int[] { 2, 3 }));
break;
}
case "1011":
{
Vertex3D abLow = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, low);
Vertex3D bcLow = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, low);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { p0, abLow, bcLow, p2, p3 }, new int[] { 1, 2 }));
break;
}
case "0111":
{
Vertex3D abLow = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, low);
Vertex3D adLow = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, low);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abLow, p1, p2, p3, adLow }, new int[] { 0, 4 }));
break;
}
case "1110":
{
Vertex3D dcLow = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, low);
Vertex3D adLow = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, low);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { p0, p1, p2, dcLow, adLow }, new int[] { 3, 4 }));
break;
}
case "1101":
{
Vertex3D bcLow = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, low);
Vertex3D dcLow = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, low);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { p0, p1, bcLow, dcLow, p3 }, new int[] { 2, 3 }));
break;
}
case "1200":
{
// The remaining cases mix one band corner with corners above high and below low, giving a pentagon
// bounded by one low segment and one high segment. Here the pair (abHigh, bcHigh) cuts off p1, and
// (bcLow, adLow) crosses the cell to cut off p2 and p3.
Vertex3D abHigh = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, high);
Vertex3D bcHigh = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, high);
Vertex3D bcLow = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, low);
Vertex3D adLow = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, low);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { p0, abHigh, bcHigh, bcLow, adLow }, new int[] { 1, 2, 3, 4 }));
break;
}
case "0120":
{
Vertex3D abLow = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, low);
Vertex3D bcHigh = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, high);
Vertex3D dcHigh = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, high);
Vertex3D dcLow = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, low);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abLow, p1, bcHigh, dcHigh, dcLow }, new int[] { 0, 4, 2, 3 }));
break;
}
case "0012":
{
Vertex3D adLow = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, low);
Vertex3D bcLow = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, low);
Vertex3D dcHigh = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, high);
Vertex3D adHigh = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, high);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { adLow, bcLow, p2, dcHigh, adHigh }, new int[] { 0, 1, 3, 4 }));
break;
}
case "2001":
{
Vertex3D abHigh = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, high);
Vertex3D abLow = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, low);
Vertex3D dcLow = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, low);
Vertex3D adHigh = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, high);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abHigh, abLow, dcLow, p3, adHigh }, new int[] { 0, 4, 1, 2 }));
break;
}
case "1022":
{
Vertex3D abLow = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, low);
Vertex3D bcLow = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, low);
Vertex3D bcHigh = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, high);
Vertex3D adHigh = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, high);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { p0, abLow, bcLow, bcHigh, adHigh }, new int[] { 1, 2, 3, 4 }));
break;
}
case "2102":
{
Vertex3D abHigh = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, high);
Vertex3D bcLow = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, low);
Vertex3D dcLow = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, low);
Vertex3D dcHigh = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, high);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abHigh, p1, bcLow, dcLow, dcHigh }, new int[] { 0, 4, 2, 3 }));
break;
}
case "2210":
{
Vertex3D adHigh = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, high);
Vertex3D bcHigh = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, high);
Vertex3D dcLow = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, low);
Vertex3D adLow = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, low);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { adHigh, bcHigh, p2, dcLow, adLow }, new int[] { 0, 1, 3, 4 }));
break;
}
case "0221":
{
Vertex3D abLow = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, low);
Vertex3D abHigh = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, high);
Vertex3D dcHigh = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, high);
Vertex3D adLow = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, low);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abLow, abHigh, dcHigh, p3, adLow }, new int[] { 0, 4, 1, 2 }));
break;
}
case "1002":
{
Vertex3D abLow = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, low);
Vertex3D dcLow = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, low);
Vertex3D dcHigh = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, high);
Vertex3D adHigh = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, high);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { p0, abLow, dcLow, dcHigh, adHigh }, new int[] { 1, 2, 3, 4 }));
break;
}
case "2100":
{
Vertex3D abHigh = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, high);
Vertex3D bcLow = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, low);
Vertex3D adLow = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, low);
Vertex3D adHigh = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, high);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abHigh, p1, bcLow, adLow, adHigh }, new int[] { 0, 4, 2, 3 }));
break;
}
case "0210":
{
Vertex3D abLow = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, low);
Vertex3D abHigh = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, high);
Vertex3D bcHigh = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, high);
Vertex3D dcLow = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, low);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abLow, abHigh, bcHigh, p2, dcLow }, new int[] { 0, 4, 1, 2 }));
break;
}
case "0021":
{
Vertex3D adLow = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, low);
Vertex3D bcLow = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, low);
Vertex3D bcHigh = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, high);
Vertex3D dcHigh = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, high);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { adLow, bcLow, bcHigh, dcHigh, p3 }, new int[] { 0, 1, 2, 3 }));
break;
}
case "1220":
{
Vertex3D abHigh = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, high);
Vertex3D dcHigh = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, high);
Vertex3D dcLow = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, low);
Vertex3D adLow = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, low);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { p0, abHigh, dcHigh, dcLow, adLow }, new int[] { 1, 2, 3, 4 }));
break;
}
case "0122":
{
Vertex3D abLow = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, low);
Vertex3D bcHigh = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, high);
Vertex3D adHigh = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, high);
Vertex3D adLow = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, low);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abLow, p1, bcHigh, adHigh, adLow }, new int[] { 0, 4, 2, 3 }));
break;
}
case "2012":
{
Vertex3D abHigh = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, high);
Vertex3D abLow = ContourBuilder.InterpolateVertex(p0, p1, v0, v1, low);
Vertex3D bcLow = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, low);
Vertex3D dcHigh = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, high);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { abHigh, abLow, bcLow, p2, dcHigh }, new int[] { 0, 4, 1, 2 }));
break;
}
case "2201":
{
Vertex3D adHigh = ContourBuilder.InterpolateVertex(p0, p3, v0, v3, high);
Vertex3D bcHigh = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, high);
Vertex3D bcLow = ContourBuilder.InterpolateVertex(p1, p2, v1, v2, low);
Vertex3D dcLow = ContourBuilder.InterpolateVertex(p3, p2, v3, v2, low);
result.Polygons.Add(new ContourPolygon(new Vertex3D[] { adHigh, bcHigh, bcLow, dcLow, p3 }, new int[] { 0, 1, 2, 3 }));
break;
}
}
// Unmatched keys, including "0000" and "2222", reach here with an empty polygon set.
return result;
}
}
