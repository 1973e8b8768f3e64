namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// One direction a signal faces (SIGNAL_DirectionFaces).
    /// </summary>
    public class DirectionFaces
    {
        public int ID { get; set; }
        public DirFacesLookupValue DirFaces { get; set; }
    }
}
