using System;

namespace VELVATEC.Roadsoft.Road.OM
{
    public partial class IBR
    {
        /// <summary>
        /// The IBR number of the three ratings: 0 while any of them is Undefined, else their sum (3, all
        /// Poor, to 9, all Good). How the three combine stands in no file: their sum is chosen.
        /// </summary>
        public int IBRNumber
        {
            get
            {
                if (WidthRating == IBRRatings.Undefined || DrainageRating == IBRRatings.Undefined || StructureRating == IBRRatings.Undefined)
                    return 0;
                return (int)WidthRating + (int)DrainageRating + (int)StructureRating;
            }
        }

        /// <summary>The region crew that entered the rating (shown when given).</summary>
        public string RegionCrew { get; set; }

        /// <summary>The JALLETEC crew that entered the rating (shown when given).</summary>
        public string JALLETECCrew { get; set; }
    }
}
