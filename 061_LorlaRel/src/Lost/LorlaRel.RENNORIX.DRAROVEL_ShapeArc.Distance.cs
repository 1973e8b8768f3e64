namespace LorlaRel.RENNORIX
{
    public partial class DRAROVEL_ShapeArc
    {
        /// <summary>
        ///   Point at the distance along the line, on the line itself (no offset).
        /// </summary>
        public DRAROVEL_Point GetPointOnLine(double _distance)
        {
            return GetPointOnLine(_distance, 0.0);
        }

        /// <summary>
        ///   The stretch of the line from the distance to its end.
        /// </summary>
        public DRAROVEL_ShapeArc GetSegment(double _from)
        {
            // A _to of 1.7e+308 reaches past any line end, as in GetSegment().
            return GetSegment(_from, 1.7e+308, -1);
        }
    }
}
