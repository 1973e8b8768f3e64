/*
 * Pulls nodes toward target X or Y coordinates. Initialize evaluates the target and strength
 * functions once per node and caches the results. Each Apply then adds (target - position) *
 * strength * alpha to the node's velocity, so setter changes take effect only at the next
 * Initialize. Defaults are target 0 and strength 0.1.
 */
using C1.Chart;
using System;
using System.Collections.Generic;

internal class ForceX : ILayout
{
    IList<Node> nodes;
    double[] strengths,
      xz;
    System.Func<Node, int, IList<Node>, double> _strength,
      _x;
    public ForceX(Func<Node, int, IList<Node>, double> _x = null)
    {

        this._x = _x ?? new Func<Node, int, IList<Node>, double>(
          (node, i, nodes) =>
          {
              return 0;
          });

        this._strength = new Func<Node, int, IList<Node>, double>(
          (node, i, nodes) =>
          {
              return 0.1;
          });
    }

    public void Apply(double alpha = 0)
    {
        for (int i = 0, n = nodes.Count; i < n; ++i)
        {
            var node = nodes[i];
            // With X at 50, target 0, strength 0.1 and alpha 1, Vx drops by 5.
            node.Vx += (xz[i] - node.X) * strengths[i] * alpha;
        }
    }

    public void Initialize(IList<Node> nodes)
    {
        this.nodes = nodes;
        if (nodes == null) return;
        int i,
          n = nodes.Count;

        strengths = new double[n];
        xz = new double[n];
        for (i = 0; i < n; ++i)
        {
            xz[i] = _x(nodes[i], i, nodes);
            // A NaN target gets strength 0, so the node is not pulled on this axis.
            strengths[i] = IsNaN(xz[i]) ? 0 : _strength(nodes[i], i, nodes);
        }
    }
    public ForceX SetStrength(Func<Node, int, IList<Node>, double> strength)
    {
        this._strength = strength;
        return this;
    }

    public ForceX SetX(Func<Node, int, IList<Node>, double> x)
    {
        this._x = x;
        return this;
    }

    bool IsNaN(double x)
    {
        return double.IsNaN(x);
    }

}

internal class ForceY : ILayout
{
    IList<Node> nodes;
    double[] strengths,
      yz;
    System.Func<Node, int, IList<Node>, double> _strength,
      y;
    public ForceY(Func<Node, int, IList<Node>, double> y = null)
    {
        this.y = y ?? new Func<Node, int, IList<Node>, double>(
          (node, i, nodes) =>
          {
              return 0;
          });

        this._strength = new Func<Node, int, IList<Node>, double>(
          (node, i, nodes) =>
          {
              return 0.1;
          });
    }

    public void Apply(double alpha = 0)
    {
        for (int i = 0, n = nodes.Count; i < n; ++i)
        {
            var node = nodes[i];
            node.Vy += (yz[i] - node.Y) * strengths[i] * alpha;
        }
    }

    public void Initialize(IList<Node> nodes)
    {
        this.nodes = nodes;
        if (nodes == null) return;
        int i,
          n = nodes.Count;

        strengths = new double[n];
        yz = new double[n];
        for (i = 0; i < n; ++i)
        {
            yz[i] = this.y(nodes[i], i, nodes);
            strengths[i] = IsNaN(yz[i]) ? 0 : _strength(nodes[i], i, nodes);
        }
    }
    public ForceY SetStrength(Func<Node, int, IList<Node>, double> strength)
    {
        this._strength = strength;
        return this;
    }

    public ForceY SetY(Func<Node, int, IList<Node>, double> y)
    {
        this.y = y;
        return this;
    }

    bool IsNaN(double x)
    {
        return double.IsNaN(x);
    }

}
