using System.Collections.Generic;

namespace VELVATEC.Roadsoft.Road.OM
{
    public partial class SurfaceSubtype
    {
        /// <summary>The road treatments of the subtype's surface type.</summary>
        public List<Treatment> Treatments
        {
            get { return DAL.OMDAL.Treatment.GetTreatmentsBySurfaceType(SurfTypeID); }
        }

        /// <summary>Whether the subtype is rated on the non-pavement PASER scale.</summary>
        public bool RALLANEXNonPaved
        {
            get { return RatingTypeValue == RatingType.NonPavement; }
        }
    }
}
