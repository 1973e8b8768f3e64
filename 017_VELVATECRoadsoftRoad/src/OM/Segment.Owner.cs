namespace VELVATEC.Roadsoft.Road.OM
{
    public partial class Segment
    {
        /// <summary>
        /// The agency that owns the segment, as the road filter reads it: the owning city/township of
        /// the framework segment when it has one, else the owning county. (The filter gives Act 51
        /// segments the code -1, which no file names; they show their owner like any other.)
        /// </summary>
        public string OwnerAgency
        {
            get
            {
                if (OwnerCityTwp != null && OwnerCityTwp.ID != 0)
                    return OwnerCityTwp.ToString();
                return OwnerCounty?.ToString() ?? string.Empty;
            }
        }
    }
}
