namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// A road segment of the object model, known by its database ID.
    /// </summary>
    public partial class Segment
    {
        public int ID { get; set; }
    }
}
