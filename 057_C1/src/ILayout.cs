using System.Collections.Generic;

/// <summary>
/// A force of the label simulation: Initialize hands it the nodes, then each tick calls Apply with
/// the current alpha.
/// </summary>
internal interface ILayout
{
    void Initialize(IList<Node> nodes);

    void Apply(double alpha = 0);
}

/// <summary>
/// Edge of the label simulation between two nodes; Index is the link's place in its list.
/// </summary>
internal interface ILink
{
    int Index { get; set; }

    Node Source { get; set; }

    Node Target { get; set; }
}

/// <summary>
/// Base of the simulation's nodes.
/// </summary>
internal abstract class NodeBase
{
}
