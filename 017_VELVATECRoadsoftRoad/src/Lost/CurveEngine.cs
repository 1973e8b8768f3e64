using System.ComponentModel;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// How the curve engine counts rating years (the curve setting "RatingYear"). Stored as the description
    /// (the curve settings form lists "Calendar", "One Year", "Fiscal Year"); the description without its
    /// spaces is the member name, as the settings form parses it.
    /// </summary>
    public enum RatingYearSpecification
    {
        [Description("Calendar")]
        Calendar,
        [Description("One Year")]
        OneYear,
        [Description("Fiscal Year")]
        FiscalYear
    }
}

namespace VELVATEC.Roadsoft.Road.Curve
{
    /// <summary>
    /// The curve settings (GlobalSettings keys "Curve_Setting_" + the description without spaces). The
    /// descriptions stand in no file: chosen as the member names in words.
    /// </summary>
    public enum CurveSetting
    {
        [Description("Infer Treatments")]
        InferTreatments,
        [Description("Rating Year")]
        RatingYear,
        [Description("Use Rounding")]
        UseRounding,
        [Description("Initial Age")]
        InitialAge,
        [Description("Single Point Method")]
        SinglePointMethod
    }

    /// <summary>
    /// The captions the curve settings form shows under each setting. Their texts are lost: the form shows
    /// the member names.
    /// </summary>
    public enum CurveSettingCaption
    {
        InferTreatments,
        RatingYear,
        UseRounding,
        InitialAge,
        SinglePointMethod
    }

    /// <summary>
    /// The state of a segment's surface at the end of a curve section: its remaining service life
    /// (BRATETOR) and the year it was computed, the confidence and fit of the curve, the current rating and
    /// the section's label; for the ESL display also the fitted and default curves, the time shift and the
    /// model years.
    /// </summary>
    public class SurfaceCondition
    {
        public SurfaceCondition(int remainingServiceLife, int bratetorYear, int confidence, int curveFit, int currRating, string label)
        {
            RemainingServiceLife = remainingServiceLife;
            BRATETORYear = bratetorYear;
            Confidence = confidence;
            CurveFit = curveFit;
            CurrRating = currRating;
            Label = label;
        }

        public int RemainingServiceLife { get; set; }
        public int BRATETORYear { get; set; }
        public int Confidence { get; set; }
        public int CurveFit { get; set; }
        public int CurrRating { get; set; }
        public string Label { get; set; }
        public OM.Curve Curve { get; set; }
        public OM.Curve Default { get; set; }
        public double Shift { get; set; }
        public double[] ModelYear { get; set; }
    }

    /// <summary>
    /// One section of a segment's deterioration curve as the curve charts draw it: the rating points, the
    /// default (model) curve, the estimated ratings along it, the tail that joins it to the next section and
    /// the surface condition at its end.
    /// </summary>
    public class CurveDisplayData
    {
        public CurveDisplayData(double[] xyears, double[] ypoints, double[] defaultYears, double[] defaultRatings,
            double[] estimatedRatings, double[] tailYears, double[] tailRatings, SurfaceCondition ratingStuff,
            bool singleDayTreatment = false)
        {
            Xyears = xyears;
            Ypoints = ypoints;
            DefaultYears = defaultYears;
            DefaultRatings = defaultRatings;
            EstimatedRatings = estimatedRatings;
            TailYears = tailYears;
            TailRatings = tailRatings;
            RatingStuff = ratingStuff;
            SingleDayTreatment = singleDayTreatment;
        }

        public double[] Xyears { get; set; }
        public double[] Ypoints { get; set; }
        public double[] DefaultYears { get; set; }
        public double[] DefaultRatings { get; set; }
        public double[] EstimatedRatings { get; set; }
        public double[] TailYears { get; set; }
        public double[] TailRatings { get; set; }
        public SurfaceCondition RatingStuff { get; set; }

        /// <summary>Whether the section starts with a treatment entered on the same day as a rating.</summary>
        public bool SingleDayTreatment { get; set; }
    }
}
