/*
 * Defines a link between two nodes and a spring force over such links. Initialize counts each
 * node's links, then derives each link's bias, strength and rest distance. Apply, once per
 * iteration, nudges both endpoints' velocities so each link's length moves toward its rest
 * distance, splitting the correction by bias. Node indices must already be set, as ForceSimulation
 * does when it takes its nodes.
 */
using System;
using System.Collections.Generic;

internal class Link : ILink
{
    private int _index;
    private Node _source;
    private Node _target;

    public Link()
    {
    }

    public int Index
    {
        get
        {
            return _index;
        }

        set
        {
            _index = value;
        }
    }
    public Node Source
    {
        get
        {
            return _source;
        }

        set
        {
            _source = value;
        }
    }
    public Node Target
    {
        get
        {
            return _target;
        }

        set
        {
            _target = value;
        }
    }
}

internal class LinkForceLayout : LayoutBase
{
    IList<ILink> links;
    int[] linksind;
    double[] distance,
      strength,
      bias;
    System.Func<ILink, int, IList<ILink>, double> _strength,
      _distance;

    public LinkForceLayout(IList<ILink> links = null)
    {
        _strength = new Func<ILink, int, IList<ILink>, double>(
          (link, i, links) =>
          {
              // Default strength is 1 over the smaller link count of the two ends: 1/2 for ends
              // with 2 and 5 links. It reads the counts filled in by Initialize.
              return 1.0 / Math.Min(linksind[link.Source.Index], linksind[link.Target.Index]);
          });

        _distance = new Func<ILink, int, IList<ILink>, double>(
          (link, i, links) =>
          {
              // Default rest distance of 30 for every link.
              return 30;
          });

        this.links = links;
    }

    public override void Apply(double alpha = 0)
    {
        double x, y, l;
        Node source, target;
        ILink link;
        double b;
        var linksLength = links.Count;
        for (var k = 0; k < Iterations; ++k)
        {
            for (int j = 0; j < linksLength; j++)
            {
                link = links[j];
                source = link.Source;
                target = link.Target;
                // Uses positions plus current velocities, where the nodes would land this tick. A
                // zero component is replaced by a tiny jitter, so the length below is never zero.
                x = target.X + target.Vx - source.X - source.Vx;
                if (x == 0) x = Jitter.NextJitter();
                y = target.Y + target.Vy - source.Y - source.Vy;
                if (y == 0) y = Jitter.NextJitter();
                l = Math.Sqrt(x * x + y * y);
                b = bias[j];
                // Fraction of the vector to correct. A length of 40 with rest 30, alpha 1 and
                // strength 0.5 gives (40 - 30) / 40 * 0.5 = 0.125. Links shorter than their rest
                // give negative values, which push the ends apart.
                l = (l - distance[j]) / l * alpha * strength[j];
                x *= l;
                y *= l;

                // The target takes the bias share of the correction and the source takes the rest,
                // with b reassigned to 1 - b inline.
                target.Vx -= x * b;
                target.Vy -= y * b;

                source.Vx += x * (b = 1 - b);
                source.Vy += y * b;
            }
        }
    }

    public override void Initialize(IList<Node> nodes)
    {
        this.nodes = nodes;
        if (nodes == null) return;

        int k;
        int nodeCount = nodes.Count;
        int linkCount = links.Count;
        ILink link;

        // Count the links of each node.
        linksind = new int[nodeCount];
        for (k = 0; k < linkCount; k++)
        {
            link = links[k];
            link.Index = k;
            linksind[link.Source.Index]++;
            linksind[link.Target.Index]++;
        }

        // Determine the bias of the links.
        bias = new double[linkCount];
        for (k = 0; k < linkCount; k++)
        {
            link = links[k];
            // Bias is the source's share of the two link counts. A source with 1 link and a target
            // with 3 give 0.25, so the busier target moves only a quarter of the correction.
            bias[k] = (double)linksind[link.Source.Index] / (double)(linksind[link.Source.Index] + linksind[link.Target.Index]);
        }

        // Determine the strength of the links.
        strength = new double[linkCount];
        // Strength is computed after the counts because the default strength function reads them.
        InitializeStrength();

        distance = new double[linkCount];
        InitializeDistance();
    }

    public Func<ILink, int, IList<ILink>, double> StrengthFunction
    {
        get
        {
            return _strength;
        }
    }

    public Func<ILink, int, IList<ILink>, double> DistanceFunction
    {
        get
        {
            return _distance;
        }
    }

    void InitializeStrength()
    {
        if (nodes == null) return;

        for (int i = 0, n = links.Count; i < n; ++i)
        {
            strength[i] = StrengthFunction(links[i], i, links);
        }
    }

    void InitializeDistance()
    {
        if (nodes == null) return;

        for (int i = 0, n = links.Count; i < n; ++i)
        {
            distance[i] = DistanceFunction(links[i], i, links);
        }
    }

    /// <summary>
    /// A new function is used only at the next Initialize.
    /// </summary>
    public LinkForceLayout SetDistanceFunction(Func<ILink, int, IList<ILink>, double> distance)
    {
        this._distance = distance;
        return this;
    }

    public LinkForceLayout SetStrengthFunction(Func<ILink, int, IList<ILink>, double> strength)
    {
        this._strength = strength;
        return this;
    }
}
