/*
 * Builds a simulation in which label nodes settle on a ring of radius plus RadialDelta, with
 * collisions pushed outward; the links passed in are not used.
 */
using C1.Chart;using System;using System.Collections.Generic;using System.Linq;using System.Text;
/// <summary>
/// Arranges labels around a ring of the given radius.
/// </summary>
internal class LabelRingArranger : AutoLabelArranger{public LabelRingArranger(double radius)
{this.radius = radius;}private double radius;protected override ForceSimulation CreateSimulation(List<Node> nodes, List<ILink> links, _Rect rect)
{
var opts = PieForceOptions.Instance;
var simulation = new ForceSimulation(nodes);
// Origin is the plot center, since Arrange shifts all positions by it; the radial force skips
// anchor nodes, which have fixed coordinates.
simulation.SetVelocityDecay(0.2);simulation.SetForce("collide", new CollisionForce(new _Point()).SetStrength(opts.CollideStrength).SetIterations(opts.Iterations));simulation.SetForce("radial", new RadialForce(0, 0, opts.RadialStrength, delegate(Node n, int i, IList<Node> ns) {return  this.radius + opts.RadialDelta; }));return simulation;}}
