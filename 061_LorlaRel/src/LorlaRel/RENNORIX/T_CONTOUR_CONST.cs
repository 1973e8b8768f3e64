/*
 * Holds fixed default settings for contour generation as compile-time constants, so the contour
 * code reads each value by name instead of repeating literals.
 */
namespace LorlaRel.RENNORIX
{
	/// <summary>
    /// Constants used by contour routine.
	/// </summary>
	internal class T_CONTOUR_CONST
	{
		public const double FUDGE_EXACT = 0.001 ;
		public const double JOIN_DIST = 0.0001 ;
		public const int RADIUS = 1 ;
		public const int NO_INTERVALS = 20 ;
		public const double CONTOUR_BASE = 0 ;
		public const double CONTOUR_INTERVAL = 100 ;
		public const bool CUSTOM_NODATA = false ;
		public const double NODATA_VALUE = -9999 ;
		public const double MIN_SIZE = 0 ;
		public const bool SMOOTHEN = false ;
		public const int SMOOTH_FACTOR = 5 ;
	}
}
