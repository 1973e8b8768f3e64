using System.Collections.Generic;
using System.Data;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// A pavement deterioration curve: the user-supplied detail (years spent at each rating), the
    /// BRATETOR map built from it and the fitted model parameters.
    /// </summary>
    public class Curve
    {
        public Curve()
        {
            BRATETORRatingMap = new List<RatingBRATETORPair>();
            ModelCurves = new List<double[]>();
            ModelCurvePopt = new List<double[]>();
        }

        /// <summary>
        /// Loads the curve with the given ID through <see cref="DAL.OMDAL"/>.
        /// </summary>
        public Curve(short curveID)
            : this()
        {
            Curve loaded = DAL.OMDAL.Curve.Load(curveID);
            ID = loaded.ID;
            Description = loaded.Description;
            CriticalDistressPoint = loaded.CriticalDistressPoint;
            CurveModel = loaded.CurveModel;
            RatingScale = loaded.RatingScale;
            CurveDetail = loaded.CurveDetail;
            BRATETORRatingMap = loaded.BRATETORRatingMap;
            Alpha = loaded.Alpha;
            DSL = loaded.DSL;
            CriticalDistressPointPrime = loaded.CriticalDistressPointPrime;
        }

        public short ID { get; set; }
        public string Description { get; set; }
        public short CriticalDistressPoint { get; set; }
        /// <summary>1-based model number (see NLCurve.Model); 0 when none was chosen.</summary>
        public byte CurveModel { get; set; }
        public byte SuggestedModel { get; set; }
        public short RatingScale { get; set; }
        public CurveDetail CurveDetail { get; set; }
        public List<RatingBRATETORPair> BRATETORRatingMap { get; set; }
        public double Alpha { get; set; }
        public double DSL { get; set; }
        public double CriticalDistressPointPrime { get; set; }
        /// <summary>Entry k holds the modelled ratings of model k+1.</summary>
        public List<double[]> ModelCurves { get; set; }
        /// <summary>Entry k holds the fitted alpha, DSL and cDP' of model k+1.</summary>
        public List<double[]> ModelCurvePopt { get; set; }

        public static DataTable GetCurveList()
        {
            return DAL.OMDAL.Curve.GetCurveList();
        }
    }
}
