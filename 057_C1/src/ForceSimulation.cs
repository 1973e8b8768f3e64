/*
 * Runs a force-directed layout over a list of nodes. Nodes without a position are placed on a
 * spiral, and named forces are initialized with the node list. Each tick moves alpha toward its
 * target, lets every force add to node velocities, then damps the velocities and adds them to
 * positions, pinning fixed nodes. Run ticks until alpha drops below its minimum, calling the
 * optional tick and end callbacks; setters return the simulation for chaining.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal class ForceSimulation
{
    IList<Node> nodes;
    /// <summary>
    /// Current alpha passed to every force. It starts at 1 and scales the forces' pushes down as
    /// the layout cools.
    /// </summary>
    double constantTemp;

    /// <summary>
    /// With target 0, alpha is multiplied by 1 - alphaDecay each tick, so it falls from 1 to
    /// alphaMin (0.001) in 300 ticks.
    /// </summary>
    double alphaDecay; // 1 - pow(tol, 1 / 300), where tol = 1e-3;
    double alphaMin = 0.001;
    /// <summary>
    /// Fraction of velocity kept each tick; 0.6 keeps 60%.
    /// </summary>
    double velocityDecay = 0.6;
    System.Action tickAct, endAct;

    double _alphaTargetCS;

    Dictionary<string, ILayout> forces = new Dictionary<string, ILayout>();
    /// <summary>
    /// Spiral spacing and the golden angle, pi * (3 - sqrt(5)), about 2.4 rad, used to place nodes
    /// that have no position.
    /// </summary>
    double initialRadius = 10, initialAngle = Math.PI * (3 - Math.Sqrt(5));
    public ForceSimulation(List<Node> newnodes = null)
    {
        nodes = newnodes;
        constantTemp = 1;
        alphaMin = 0.001;
        alphaDecay = 1 - Math.Pow(alphaMin, 1.0 / 300.0);
        InitializeNodes();
    }

    bool tick()
    {
        StepClusters();

        if (tickAct != null)
        {
            tickAct();
        }

        // On the final tick both callbacks run, and returning false ends Run.
        if (constantTemp < alphaMin)
        {
            if (endAct != null)
            {
                endAct();
            }
            return false;
        }

        return true;
    }

    // advance the simulation by one step
    void StepClusters()
    {
        if (Nodes == null)
            return;
        int i,
          n = Nodes.Count;
        // Alpha moves a fraction alphaDecay of the way toward the target. From 1 toward 0 with
        // decay about 0.0228, the next value is about 0.977.
        constantTemp += (_alphaTargetCS - constantTemp) * alphaDecay;

        forces.Values
          .ToList()
          .ForEach(force =>
          {
              force.Apply(constantTemp);
              return;
          });

        for (i = 0; i < n; ++i)
        {
            var node = Nodes[i];
            // A NaN fixed coordinate means the axis is free: velocity is damped and added to
            // position. Otherwise the node is pinned on that axis and its velocity cleared.
            if (RunnerNAN(node.FixedX))
                node.X += node.Vx *= velocityDecay;
            else
            {
                node.X = node.FixedX;
                node.Vx = 0;
            }
            if (RunnerNAN(node.FixedY))
                node.Y += node.Vy *= velocityDecay;
            else
            {
                node.Y = node.FixedY;
                node.Vy = 0;
            }
        }
    }

    // remember the index of each node and place nodes without a position
    void InitializeNodes()
    {
        if (Nodes == null)
            return;
        for (int i = 0, n = Nodes.Count; i < n; ++i)
        {
            var node = Nodes[i];
            // Index is written before forces initialize, since the link layout uses it to look up
            // per-node link counts.
            node.Index = i;
            if (RunnerNAN(node.X) || RunnerNAN(node.Y))
            {
                // Node i goes to radius 10 * sqrt(i) at angle i times the golden angle. Node 4
                // lands at radius 20, and node 0 at the origin.
                double radius = initialRadius * Math.Sqrt(i),
                  angle = i * initialAngle;
                node.X = radius * Math.Cos(angle);
                node.Y = radius * Math.Sin(angle);
            }
            if (RunnerNAN(node.Vx) || RunnerNAN(node.Vy))
            {
                node.Vx = node.Vy = 0;
            }
        }
    }

    ILayout initializeForce(ILayout force)
    {
        if (force != null)
            force.Initialize(Nodes);
        return force;
    }

    // pass the nodes to every force
    void InitializeForce()
    {
        forces.Values
          .ToList()
          .ForEach(force =>
          {
              initializeForce(force);
              return;
          });
    }

    bool RunnerNAN(double num)
    {
        return double.IsNaN(num);
    }

    public IList<Node> Nodes
    {
        get { return nodes; }
    }

    /// <summary>
    /// Nodes are indexed and placed before the forces are reinitialized, so every force sees the
    /// final indices.
    /// </summary>
    public ForceSimulation SetNodes(IList<Node> nodes)
    {
        this.nodes = nodes;
        InitializeNodes();
        InitializeForce();
        return this;
    }

    // alpha
    public ForceSimulation SetAlpha(double alpha)
    {
        constantTemp = alpha;
        return this;
    }

    // alpha min
    public ForceSimulation SetAlphaMin(double alphaMin)
    {
        this.alphaMin = alphaMin;
        return this;
    }

    // alpha decay
    public ForceSimulation SetAlphaDecay(double alphaDecay)
    {
        this.alphaDecay = alphaDecay;
        return this;
    }

    // alpha target
    public ForceSimulation SetAlphaTarget(double alpha)
    {
        this._alphaTargetCS = alpha;
        return this;
    }

    // velocity decay
    public ForceSimulation SetVelocityDecay(double velocityDecay)
    {
        this.velocityDecay = velocityDecay;
        return this;
    }

    // force
    public ForceSimulation SetForce(string name, ILayout _force)
    {
        // A null force removes the name. Otherwise the force replaces any force of that name and
        // is initialized with the current nodes at once.
        if (_force == null)
        {
            if (forces.ContainsKey(name))
            {
                forces.Remove(name);
            }
        }
        else
        {
            forces[name] = _force;
            initializeForce(_force);
        }
        return this;
    }


    public Node FindNearest(double x, double y, double radius)
    {
        int kdindex = 0;
        int length = Nodes.Count;

        Node closest = null;
        double r2, dx, dy;

        // The squared radius is compared with squared distances. An infinite radius stays infinite
        // and accepts any node.
        if (!double.IsInfinity(radius))
        {
            radius *= radius;
        }

        for (kdindex = 0; kdindex < length; ++kdindex)
        {
            var node = Nodes[kdindex];
            dx = x - node.X;
            dy = y - node.Y;
            r2 = dx * dx + dy * dy;
            if (r2 < radius)
            {
                closest = node;
                // Each hit shrinks the radius, so the closest node wins. Null means no node was
                // within the radius.
                radius = r2;
            }
        }

        return closest;
    }

    public ForceSimulation Run()
    {
        // At least one tick runs. The loop ends only once alpha is below alphaMin, so the alpha
        // target must stay below alphaMin for Run to return.
        do
        {

        } while (tick());

        return this;
    }

    public ForceSimulation Stop()
    {

        return this;
    }

    // on
    public ForceSimulation On(string type, System.Action lis)
    {
        // Only "tick" and "end" are recognized. Each holds one listener, and a later call replaces
        // it.
        if (type == "tick")
        {
            tickAct = lis;
        }
        else if (type == "end")
        {
            endAct = lis;
        }
        return this;
    }
}
