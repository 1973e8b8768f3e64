/*
 * Attribute that marks a member as one end, edge or node, of a graph link to another type; the
 * link count limit defaults to 2.
 */
using System;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public sealed class GraphEdgeNodeLinkAttribute : System.Attribute
    {
        public enum EdgeNodeType
        {
            Edge,
            Node,
        }

        public int Limit { get; set; } = 2;
        public Type LinkedToType { get; }
        public EdgeNodeType Type { get; }

        public GraphEdgeNodeLinkAttribute(Type linkedToType, EdgeNodeType attributeWithinTypeBelongsTo)
        {
            LinkedToType = linkedToType;
            Type = attributeWithinTypeBelongsTo;
        }
    }
}
