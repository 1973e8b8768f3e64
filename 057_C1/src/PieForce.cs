using System;using System.Collections.Generic;using System.Diagnostics;using System.Diagnostics.CodeAnalysis;using System.Linq;using C1.Chart;
/// <summary>
/// Pulls free nodes toward a target radius from (x, y) and turns them toward their pie slice's
/// angle.
/// </summary>
internal class RadialForce : LayoutBase{public RadialForce(double x, double y, double strength, Func<Node, int, IList<Node>, double> radius = null)
{
this.centerX = x;this.centerY = y;this.radiusFunction = radius;this.strength = strength;}private double centerX;private double centerY;private double[] radii;private double[] strengths;private Func<Node, int, IList<Node>, double> radiusFunction;
/// <summary>
/// Moves the free nodes towards their radius and angle.
/// </summary>
/// <param name="alpha">The alpha.</param>
public override void Apply(double alpha=0)
{for (var i = 0; i < this.nodes.Count; i++){var node = this.nodes[i];if (!double.IsNaN(node.FixedX) || !double.IsNaN(node.FixedY) || double.IsNaN(this.radii[i])){continue;}
// A zero offset is replaced by 1E-06 so that r is never 0 in the division. Outward pushes are cut
// to a tenth: with target 100, r = 80, strength 5 and alpha 1, k = 1.25 becomes 0.125.
var center = this.GetCenter(node);var dx = center.X - this.centerX == 0 ? 1E-06 : center.X - this.centerX;var dy = center.Y - this.centerY == 0 ? 1E-06 : center.Y - this.centerY;var r = Math.Sqrt(((dx * dx) + (dy * dy)));var k = (this.radii[i] - r) * this.strengths[i] * alpha / r;if (k > 0){k *= 0.1;}
// node.Data must be a PieDataPoint, otherwise the cast throws. Its Angle is in degrees. The
// tangential push grows with both the angle gap and the radius.
node.Vx += dx * k;node.Vy += dy * k;var targetAngle =((PieDataPoint)node.Data).Angle * 0.017453292519943295;var nangle = Math.Atan2(center.Y, center.X);var gangle = -(nangle - targetAngle) * r * 0.9;node.Vx += -gangle * Math.Cos((Math.PI / 2) - nangle);node.Vy += gangle * Math.Sin((Math.PI / 2) - nangle);}}
/// <summary>
/// Gets the reference point of the node.
/// </summary>
/// <param name="node">The node.</param>
/// <returns>The reference point.</returns>
private _Point GetCenter(Node node)
{var sx = node.HalfWidth;var sy = node.HalfHeight;
// Negating the angle flips the sine, so the returned point lies toward the origin.
var angle = -Math.Atan2(node.Y, node.X);var sqrt2 = Math.Sqrt(2);
// For a node at (100, 0) with HalfWidth 10, the reference point is about (85.9, 0).
return new _Point(node.X - sqrt2 * sx * Math.Cos(angle),node.Y + sqrt2 * sy * Math.Sin(angle));}/// <summary>
/// Initializes the radii and strengths of the nodes.
/// </summary>
/// <param name="nodes">The nodes.</param>
public override void Initialize(IList<Node> nodes)
{base.Initialize(nodes);if (nodes == null || nodes.Count == 0){return;}
// radii is indexed like nodes, so Apply must see the same list. Without a radius function the
// target is 0, and a NaN radius disables the force for that node.
int i;int len = nodes.Count;this.strengths= new double[len];this.radii = new double[len];for (i = 0; i < len; i++){this.radii[i]= this.radiusFunction != null ? this.radiusFunction(nodes[i], i, nodes) : 0;this.strengths[i]= double.IsNaN(this.radii[i]) ? 0 : this.strength;}}}/// <summary>
/// Pushes overlapping nodes apart, away from the center.
/// </summary>
internal class CollisionForce : LayoutBase, ILayout{private _Point center;public CollisionForce(_Point center)
{iterationCount = 2;
// Defaults of two passes and strength 0.5 apply until changed.
strength = 0.5;this.center=center;}[SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]public override void Apply(double alpha=0)
{var len = nodes.Count;const int num = 4;int i_loop;int j;Node first;Node second;double dx;double dy;double ox;double oy;
// Only pairs where both nodes are free are tested, using positions after the current velocity,
// with a padding of 4. Overlaps are resolved along the axis of larger separation. For dx = 10, ox
// = 20 and strength 0.5, the left node gets -5 and the right node +5.
for (i_loop = 0; i_loop < this.Iterations; i_loop++){for (var i = 0; i < len; i++){j = i + 1;first = nodes[i];for (; j < len; j++){second = nodes[j];if (!first.IsFixed && !second.IsFixed){dx = Math.Abs((first.X + first.Vx) - (second.X + second.Vx));dy = Math.Abs((first.Y + first.Vy) - (second.Y + second.Vy));ox = first.HalfWidth + second.HalfWidth + num;oy = first.HalfHeight + second.HalfHeight + num;if (dx < ox && dy < oy){if (dx> dy){dx = (dx- ox) * ((first.X + first.Vx) - (second.X + second.Vx) < 0 ? -strength : strength);this.PushX(first, -dx);this.PushX(second, dx);}else{dy = (dy- oy) * ((first.Y + first.Vy) - (second.Y + second.Vy) < 0 ? -strength : strength);this.PushY(first, -dy);this.PushY(second, dy);}}}}}}}/// <summary>
/// Moves the node horizontally if the move points away from the center.
/// </summary>
/// <param name="n">The node.</param>
/// <param name="dx">The horizontal shift.</param>
private void PushX(Node n,double dx)
{var radialAngle = Math.Atan2(n.Y - this.center.Y, n.X - this.center.X);if (dx * Math.Cos(radialAngle) > 0){n.Vx += dx;}}/// <summary>
/// Moves the node vertically if the move points away from the center.
/// </summary>
/// <param name="n">The node.</param>
/// <param name="dy">The vertical shift.</param>
private void PushY(Node n, double dy)
{
// The angle is measured from the center passed to the constructor.
var radialAngle = Math.Atan2(n.Y - this.center.Y, n.X - this.center.X);
// The push is kept only if it points away from the centre. A node level with the centre has a sine
// of 0 and ignores vertical pushes.
if (dy * Math.Sin(radialAngle) > 0){n.Vy += dy;}}}
