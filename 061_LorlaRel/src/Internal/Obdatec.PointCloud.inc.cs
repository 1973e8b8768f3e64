/*
 * Names string keys for the source, source extent, source field, target and target extent, along
 * with default flag, numeric and window-size values.
 */
namespace Internal
{
    class PointCloudToGridConsts
    {
        public const string
            PARAM_SRC =
              "_src",
            PARAM_SRCEXT =
              "_srcext",
            PARAM_SRCFLD =
              "_srcfld",
            PARAM_DST =
              "_dst",
            PARAM_DSTEXT =
              "_dstext";
        public const bool
            DEFAULT_FLAG =
              false;
        public const double
            DEFAULT_ZERO =
              0.0,
            DEFAULT_EXPONENT =
              2.0,
            DEFAULT_TOLERANCE =
              0.01,
            DEFAULT_ONE =
              1.0;
        /// <summary>
        /// The window size of 3 and exponent of 2.0 match the fallbacks that the point-cloud grid
        /// component applies in its constructor and setters.
        /// </summary>
        public const int
            DEFAULT_WINDOW_SIZE =
              3;
        public PointCloudToGridConsts() { }
    }
}
