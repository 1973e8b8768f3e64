/*
 * Shared base for forces. It keeps the node list given to Initialize, an iteration count (default
 * 1) and a strength (default 1.0). The setters return LayoutBase, so subclass setters must come
 * first in a chain.
 */
using System.Collections.Generic;

internal abstract class LayoutBase : ILayout
{
    protected IList<Node> nodes;
    protected int iterationCount = 1;
    protected double strength = 1.0;

    protected LayoutBase()
    {
    }

    public abstract void Apply(double alpha = 0);

    public int Iterations
    {
        get
        {
            return iterationCount;
        }
    }

    public LayoutBase SetIterations(int iterations)
    {
        iterationCount = iterations;
        return this;
    }

    public LayoutBase SetStrength(double strength)
    {
        this.strength = strength;
        return this;
    }

    public virtual void Initialize(IList<Node> nodes)
    {
        this.nodes = nodes;
    }
}
