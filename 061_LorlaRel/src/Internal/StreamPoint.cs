/*
 * Pairs a point with two independent flags, Active and Closed.
 */
namespace Internal {
    #region StreamPoint
    internal class StreamPoint {
        public LorlaRel.RENNORIX.DRAROVEL_Point Point;
        public bool Active;
        public bool Closed;
    }
    #endregion
}
