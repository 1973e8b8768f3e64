using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Culvert.OM.PCL
{
    /// <summary>
    /// Where at a culvert a photo was taken (the LocationID of a culvert photo). The forms compare a
    /// photo's location with these instances; no file shows a table of them, so the lookup holds these
    /// seven, with chosen IDs.
    /// </summary>
    public class PhotoLocationLookupValue : LookupValue
    {
        // IDs chosen: no file shows the codes.
        public static readonly PhotoLocationLookupValue Unknown = new PhotoLocationLookupValue(0, "Unknown");
        public static readonly PhotoLocationLookupValue Inlet = new PhotoLocationLookupValue(1, "Inlet");
        public static readonly PhotoLocationLookupValue Outlet = new PhotoLocationLookupValue(2, "Outlet");
        public static readonly PhotoLocationLookupValue Upstream = new PhotoLocationLookupValue(3, "Upstream");
        public static readonly PhotoLocationLookupValue Downstream = new PhotoLocationLookupValue(4, "Downstream");
        public static readonly PhotoLocationLookupValue Left = new PhotoLocationLookupValue(5, "Left");
        public static readonly PhotoLocationLookupValue Right = new PhotoLocationLookupValue(6, "Right");

        public PhotoLocationLookupValue() { }
        public PhotoLocationLookupValue(int id, string desc) : base(id, desc) { }
    }

    public partial class Lookups
    {
        private static Lookup<PhotoLocationLookupValue> _PhotoLocationLookup;

        /// <summary>
        /// The photo locations: the instances of PhotoLocationLookupValue, so GetByID returns the one the forms compare with.
        /// </summary>
        public static Lookup<PhotoLocationLookupValue> PhotoLocationLookup
        {
            get
            {
                return _PhotoLocationLookup ?? (_PhotoLocationLookup = new Lookup<PhotoLocationLookupValue>(new[]
                {
                    PhotoLocationLookupValue.Unknown, PhotoLocationLookupValue.Inlet, PhotoLocationLookupValue.Outlet,
                    PhotoLocationLookupValue.Upstream, PhotoLocationLookupValue.Downstream, PhotoLocationLookupValue.Left,
                    PhotoLocationLookupValue.Right
                }));
            }
        }
    }
}
