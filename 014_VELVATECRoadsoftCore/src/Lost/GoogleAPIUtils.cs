using System;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Fits the Google map views to the map window.
    /// </summary>
    public static class GoogleAPIUtils
    {
        /// <summary>
        /// The Google Maps zoom level (0 to 21) that shows about as much ground across as the viewer does:
        /// at level z the 360 degrees of longitude span 256 * 2^z pixels.
        /// </summary>
        public static int CalculateZoomLevel(DRAROVEL_ViewerWnd viewer)
        {
            if (viewer == null) throw new ArgumentNullException("viewer");
            DRAROVEL_Extent extent = viewer.VisibleExtent;
            double middleY = (extent.YMin + extent.YMax) / 2;
            // ToWGS gives radians.
            DRAROVEL_Point west = viewer.CS.ToWGS(DRAROVEL_Utils.GisPoint(extent.XMin, middleY));
            DRAROVEL_Point east = viewer.CS.ToWGS(DRAROVEL_Utils.GisPoint(extent.XMax, middleY));
            double degrees = Math.Abs(east.X - west.X) * TatukUtils.RADIANS_TO_DEGREES;
            if (degrees <= 0 || viewer.Width <= 0)
            {
                return 0;
            }

            double zoom = Math.Floor(Math.Log(360.0 * viewer.Width / (256.0 * degrees), 2));
            return (int)Math.Max(0, Math.Min(21, zoom));
        }
    }
}
