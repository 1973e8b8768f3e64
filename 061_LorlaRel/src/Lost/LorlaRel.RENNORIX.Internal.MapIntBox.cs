namespace LorlaRel.RENNORIX.Internal
{
    /// <summary>
    ///   Box in the integer coordinates of a MapInfo file: XMin and YMin are the lower corner
    ///   (X, Y), XMax and YMax the upper corner (east, north). __Global.gVy builds one and
    ///   __Global.EVW gives its area.
    /// </summary>
    internal struct MapIntBox
    {
        public int XMin ;
        public int YMin ;
        public int XMax ;
        public int YMax ;
    }
}
