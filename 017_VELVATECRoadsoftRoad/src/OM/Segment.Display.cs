using System;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Road.OM
{
    public partial class Segment
    {
        private int? _YearLastResurfaced;

        /// <summary>The counties on the left and right of the segment, as the inventory grid shows them ("L | R").</summary>
        public string CountyString
        {
            get { return string.Format("{0} | {1}", CountyL, CountyR); }
        }

        /// <summary>The cities/townships on the left and right of the segment ("L | R").</summary>
        public string CityTwpString
        {
            get { return string.Format("{0} | {1}", CityTwpL, CityTwpR); }
        }

        /// <summary>The year the segment was last resurfaced (dbo.ROAD_YearLastResurfaced_VIEW); 0 when it never was.</summary>
        public int YearLastResurfaced
        {
            get
            {
                if (_YearLastResurfaced == null)
                {
                    object ylr = DALUtils.Inline.GetScalar(DAL.OMDAL.ConnectionProvider,
                        "SELECT YLR FROM dbo.ROAD_YearLastResurfaced_VIEW WHERE SegmentID=@SegmentID", "@SegmentID", ID);
                    _YearLastResurfaced = ylr == null || ylr == DBNull.Value ? 0 : Convert.ToInt32(ylr);
                }
                return _YearLastResurfaced.Value;
            }
        }
    }
}
