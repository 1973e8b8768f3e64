namespace LorlaRel.RENNORIX.Internal
{
    /// <summary>
    ///   Box in the integer coordinates of a MapInfo file: SVqv and tVqs are the lower corner
    ///   (X, Y), eVqg and OVqU the upper corner (east, north). __Global.gVy builds one and
    ///   __Global.EVW gives its area.
    /// </summary>
    internal struct MapIntBox
    {
        public int SVqv ;
        public int tVqs ;
        public int eVqg ;
        public int OVqU ;
    }
}
