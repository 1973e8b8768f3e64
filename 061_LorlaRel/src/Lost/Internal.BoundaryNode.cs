namespace Internal
{
    using LorlaRel.RENNORIX;

    /// <summary>
    ///   Node of an outer boundary built by DRAROVEL_TriangleUtils: the point, and whether it
    ///   lies on the upper (CtE9) and on the lower (StEM) chain of the boundary.
    /// </summary>
    internal class BoundaryNode
    {
        public DRAROVEL_Point utET;
        public bool CtE9;
        public bool StEM;
    }

    /// <summary>
    ///   Edge of an outer boundary built by DRAROVEL_TriangleUtils: indices of its start (HtEH)
    ///   and end (etEp) nodes in the node list, and its length (GtE7).
    /// </summary>
    internal class BoundaryEdge
    {
        public int HtEH;
        public int etEp;
        public double GtE7;
    }
}
