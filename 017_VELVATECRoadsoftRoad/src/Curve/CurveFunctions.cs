using NRoad = VELVATEC.Roadsoft.Road.OM;
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;

namespace VELVATEC.Roadsoft.Road.Curve
{
    /// <summary>
    /// Static library of functions used to manipulate objects and properties related to curve fitting and calibration
    /// </summary>
    public static class CurveFunctions
    {
        /// <summary>
        /// Defines set of years over which we want to model the curve.
        /// </summary>
        /// <remarks>
        /// YEARS_AT_RATING_RANGE is hardcoded to years from 0 through 99.
        /// </remarks>
        public static readonly System.Collections.Generic.IEnumerable<int> YEARS_AT_RATING_RANGE = Enumerable.Range(0, 100);

        /// <summary>
        /// Builds a set of curve fit coefficients for each model that fit the model to the user-supplied
        /// degradation curve data. Updates the Curve object with the suggested model and the modelled curves.
        /// </summary>
        /// <param name="curve">curve object describing user-supplied degradation data</param>
        /// <returns>NLCurve object containing the curve fit coefficients</returns>
        public static NLCurve BuildFittedCurve(ref NRoad.Curve curve)
        {
            // X holds sample positions 0..m-1, not the BRATETOR values, so the curves are fitted
            // against position in the map, which is ordered by descending BRATETOR.
            double[] X = Enumerable.Range(0, curve.BRATETORRatingMap.Count()).Select(x => (double)(x)).ToArray();
            double[] Y = curve.BRATETORRatingMap.Select(pair => (double)pair.Rating).ToArray();
            // The curve's current alpha, DSL and critical distress point seed the search and are
            // clamped by the PL/PU bounds in the same order.
            double[] PI = new double[]{ curve.Alpha, curve.DSL, curve.CriticalDistressPointPrime };
            double[] PU = new double[] { 1.9, 100, 9.9 };    //upper bound on parameters alpha, DSL, and cDP
            double[] PL = new double[] { 0.1, 0, 0 };       //lower bound on parameters alpha, DSL, and cDP
            NLCurve NLCurve = new NLCurve();
            NLCurve.N = PI.Count();
            NLCurve.m = curve.BRATETORRatingMap.Count();
            NLCurve.X = X;
            NLCurve.Y = Y;
            NLCurve.PI = PI;    //seed value to path algorithm
            NLCurve.PU = PU;
            NLCurve.PL = PL;
            // b is the highest observed rating. FitFunction lowers it by one before evaluating any
            // model.
            NLCurve.b = curve.BRATETORRatingMap.Select(pair => pair.Rating).Max();
            double[] YHAT = null, POPT = null;
            List<double[]> modelCurves = new List<double[]>();
            List<double[]> modelPopts = new List<double[]>();
            // The enum is assumed to hold one entry that is not a model, so the remaining count
            // gives models numbered 1 through Capacity, matching the cases in FitFunction.
            modelCurves.Capacity = Enum.GetNames(typeof(NLCurve.Model)).Length - 1;
            modelPopts.Capacity = Enum.GetNames(typeof(NLCurve.Model)).Length - 1;
            double minLSFit = double.MaxValue;
            // The loop runs on Capacity, so the number of models tried follows the enum size.
            for (int i = 1; i <= modelCurves.Capacity; i++)
            {
                NLCurve.mModel = i;
                NLCurve.FitCurve();
                POPT = NLCurve.POPT;
                // A strict comparison means that on a tie the lower-numbered model stays
                // suggested.
                if (NLCurve.leastSquaresFit < minLSFit)
                {
                    minLSFit = NLCurve.leastSquaresFit;
                    curve.SuggestedModel = (byte)NLCurve.mModel;
                }
                // A fresh array is needed for each model, because the list keeps a reference to
                // every one.
                YHAT = new double[curve.BRATETORRatingMap.Count()];
                for (int j = 0; j < curve.BRATETORRatingMap.Count(); j++)
                {
                    NLCurve.USERFUNC(j, Enumerable.Range(0, curve.BRATETORRatingMap.Count()).Select(x => (double)(x)).ToArray(), POPT, ref YHAT[j]);
                }
                // Indices run in order, so this appends; entry k holds the results of model k+1.
                modelCurves.Insert(i - 1, YHAT);
                modelPopts.Insert(i - 1, POPT);
            }
            curve.ModelCurves = modelCurves;
            curve.ModelCurvePopt = modelPopts;
            return NLCurve;
        }

        /// <summary>
        /// Builds a list of BRATETORRatingPairs using the supplied deterioration curve data
        /// </summary>
        /// <param name="curveDetail">source deteroriation curve data</param>
        /// <param name="criticalDistressPoint">critical distress point for the data</param>
        /// <returns>list of BRATETOR / Rating pairs</returns>
        public static List<NRoad.RatingBRATETORPair> BuildBRATETORRatingMap(NRoad.CurveDetail curveDetail, short criticalDistressPoint)
        {
            List<NRoad.RatingBRATETORPair> bratetor_ratingMap = new List<NRoad.RatingBRATETORPair>();
            DataTable viewTable = curveDetail.AsDataTable();
            // SkipWhile below drops only a leading run, so both queries must stay sorted by rating
            // for the split at the critical distress point to hold.
            var rowsBelowCriticalDistress = from rate in viewTable.AsEnumerable()
                                            orderby rate.Field<byte>("Rating") ascending
                                            select rate;
            var rowsBelowCriticalDistress1 = from rate in viewTable.AsEnumerable()
                                             orderby rate.Field<byte>("Rating") descending
                                             select rate;
            // Ratings at or above the critical point, lowest first, take BRATETOR 1, 2, 3 and so on.
            var filteredRows = rowsBelowCriticalDistress.SkipWhile(row => row.Field<byte>("Rating") < criticalDistressPoint);
            int count = 0;
            foreach (DataRow row in filteredRows)
            {
                byte i = 1;
                // The do-while adds at least one pair per row, even when Years is 0.
                do
                {
                    // Example with criticalDistressPoint 5 and rows (rating 7, 2 years), (5, 1),
                    // (3, 2): this loop adds (1,5), (2,7) and (3,7).
                    bratetor_ratingMap.Add(new NRoad.RatingBRATETORPair(count += 1, (byte)row["Rating"]));
                    i++;
                } while (i <= (byte)row["Years"]);
            }
            // Ratings below the critical point, highest first, take BRATETOR 0, -1, -2 and so on. In
            // the example, rating 3 gives (0,3) and (-1,3).
            var filteredRows1 = rowsBelowCriticalDistress1.SkipWhile(row => row.Field<byte>("Rating") >= criticalDistressPoint);
            count = 1;
            foreach (DataRow row in filteredRows1)
            {
                byte i = 1;
                do
                {
                    bratetor_ratingMap.Add(new NRoad.RatingBRATETORPair(count -= 1, (byte)row["Rating"]));
                    i++;
                } while (i <= (byte)row["Years"]);
            }
            // Sorted output for the example: BRATETOR 3, 2, 1, 0, -1 with ratings 7, 7, 5, 3, 3.
            return bratetor_ratingMap.OrderByDescending(pair => pair.BRATETOR).ToList();
        }

        /// <summary>
        /// Same mapping as BuildBRATETORRatingMap, except that a row with Years 0 adds no pairs.
        /// </summary>
        public static List<NRoad.RatingBRATETORPair> BuildBRATETORRatingMapHistory(NRoad.CurveDetail curveDetail, short criticalDistressPoint)
        {
            List<NRoad.RatingBRATETORPair> bratetor_ratingMap = new List<NRoad.RatingBRATETORPair>();
            DataTable viewTable = curveDetail.AsDataTable();
            var rowsBelowCriticalDistress = from rate in viewTable.AsEnumerable()
                                            orderby rate.Field<byte>("Rating") ascending
                                            select rate;
            var rowsBelowCriticalDistress1 = from rate in viewTable.AsEnumerable()
                                             orderby rate.Field<byte>("Rating") descending
                                             select rate;
            var filteredRows = rowsBelowCriticalDistress.SkipWhile(row => row.Field<byte>("Rating") < criticalDistressPoint);
            int count = 0;
            foreach (DataRow row in filteredRows)
            {
                // Runs Years times, so the row count equals the sum of Years over the kept rows.
                for (byte i = 0; i < (byte)row["Years"];)
                {
                    bratetor_ratingMap.Add(new NRoad.RatingBRATETORPair(count += 1, (byte)row["Rating"]));
                    i++;
                }
            }
            var filteredRows1 = rowsBelowCriticalDistress1.SkipWhile(row => row.Field<byte>("Rating") >= criticalDistressPoint);
            count = 1;
            foreach (DataRow row in filteredRows1)
            {
                for (byte i = 0; i < (byte)row["Years"];)
                {
                    bratetor_ratingMap.Add(new NRoad.RatingBRATETORPair(count -= 1, (byte)row["Rating"]));
                    i++;
                }
            }
            return bratetor_ratingMap.OrderByDescending(pair => pair.BRATETOR).ToList();
        }
        ///<summary>
        ///Evaluates the given model at time 't'.
        /// </summary>
        /// <param name="t">t - current time being evaluated [0..m]</param>
        /// <param name="a">alpha</param>
        /// <param name="DSL">difference between Computer and Actual DSL, where Actual DSL is given</param>
        /// <param name="cDP">critical distress point, set to size of sensitivity analysis</param>
        /// <param name="b">b coefficient modified by Model.</param>
        /// <param name="model">model type</param>
        /// <returns>model rating at time 't', or 0 for an unknown model</returns>
        public static double FitFunction(double t, double a, double DSL, double cDP, double b, int model)
        {
            // Each model adds 1 back, so the curves are built on a scale shifted down by one and
            // returned on the original rating scale.
            b -= 1;
            switch (model)
            {
                case 1: return LogisticForced(t, a, DSL, cDP, b);
                case 2: return LogisticUnForced(t, a, DSL, cDP, b);
                case 3: return GompertzForced(t, a, DSL, cDP, b);
                case 4: return GompertzUnForced(t, a, DSL, cDP, b);
                case 5: return SCurve(t, a, DSL, cDP, b);
                // Unknown model numbers give a rating of 0 rather than an exception.
                default: return 0;
            }
        }

        /// <summary>
        /// The Logistic Forced Model Equation.
        /// </summary>
        /// <param name="t">t - current time being evaluated [0..m]</param>
        /// <param name="a">alpha</param>
        /// <param name="DSL">difference between Computer and Actual DSL, where Actual DSL is given</param>
        /// <param name="cDP">critical distress point, set to size of sensitivity analysis</param>
        /// <param name="b">b coefficient modified by Model.</param>
        /// <returns>Logistic Forced Model rating at time 't'</returns>
        private static double LogisticForced(double t, double a, double DSL, double cDP, double b)
        {
            // c is chosen so that the rating equals cDP+1 when t = DSL.
            double c = -(Math.Log(a * (b - cDP) / (b * (a + cDP))) / DSL);
            // At t = 0 this is 1 + b(a+b)/(b+a) = 1 + b, the starting rating before the shift.
            return 1 + ((b * (a + b)) / (b + a * Math.Exp(t * c)));
        }

        /// <summary>
        /// The Logistic UnForced Model Equation.
        /// </summary>
        /// <param name="t">t - current time being evaluated [0..m]</param>
        /// <param name="a">alpha</param>
        /// <param name="DSL">difference between Computer and Actual DSL, where Actual DSL is given</param>
        /// <param name="cDP">critical distress point, set to size of sensitivity analysis</param>
        /// <param name="b">b coefficient modified by Model.</param>
        /// <returns>Logistic UnForced Model rating at time 't'</returns>
        private static double LogisticUnForced(double t, double a, double DSL, double cDP, double b)
        {
            // This requires b > a and cDP > 0, or the logarithm and the divisor fail and give NaN
            // or infinity.
            double c = -(Math.Log(a * ((b / cDP) - 1) / (b - a)) / DSL);
            // At t = 0 the exponential term is zero, giving 1 + b - a. The start sits a below the
            // top rating.
            return 1 + ((b * (b - a)) / (b + a * (Math.Exp(t * c) - 1)));
        }

        /// <summary>
        /// The Gompertz Forced Model Equation.
        /// </summary>
        /// <param name="t">t - current time being evaluated [0..m]</param>
        /// <param name="a">alpha</param>
        /// <param name="DSL">difference between Computer and Actual DSL, where Actual DSL is given</param>
        /// <param name="cDP">critical distress point, set to size of sensitivity analysis</param>
        /// <param name="b">b coefficient modified by Model.</param>
        /// <returns>Gompertz Forced Model rating at time 't'</returns>
        private static double GompertzForced(double t, double a, double DSL, double cDP, double b)
        {
            // tau is set so that at t = DSL the rating falls to cDP+1.
            double denom = Math.Log(((a + cDP) / (a + b)));
            double numer = Math.Log((a / (a + b)));
            double tau = -(Math.Log(denom / numer) / DSL);
            // At t = 0 the power is a/(a+b), so the rating is 1 + (b - a + a) = 1 + b.
            return 1 + (b - (Math.Pow((a / (a + b)), Math.Exp(-t * (tau)))) * (a + b) + a);
        }

        /// <summary>
        /// The Gompertz UnForced Model Equation.
        /// </summary>
        /// <param name="t">t - current time being evaluated [0..m]</param>
        /// <param name="a">alpha</param>
        /// <param name="DSL">difference between Computer and Actual DSL, where Actual DSL is given</param>
        /// <param name="cDP">critical distress point, set to size of sensitivity analysis</param>
        /// <param name="b">b coefficient modified by Model.</param>
        /// <returns>Gompertz UnForced Model rating at time 't'</returns>
        private static double GompertzUnForced(double t, double a, double DSL, double cDP, double b)
        {
            // This requires 0 < a < b and 0 < cDP < b so that both logarithms are finite and their
            // ratio is positive.
            double t3 = Math.Log((cDP / b));
            double t2 = Math.Log((a / b));
            double tau = -(Math.Log(t3 / t2) / DSL);
            // At t = 0 this gives 1 + b - a, matching the unforced logistic start.
            return 1 + (b - (Math.Pow((a / b), Math.Exp(-t * (tau)))) * (b));
        }

        /// <summary>
        /// The SCurve Model Equation.
        /// </summary>
        /// <param name="t">t - current time being evaluated [0..m]</param>
        /// <param name="a">alpha</param>
        /// <param name="DSL">difference between Computer and Actual DSL, where Actual DSL is given</param>
        /// <param name="cDP">critical distress point, set to size of sensitivity analysis</param>
        /// <param name="b">b coefficient modified by Model.</param>
        /// <returns>SCurve Model rating at time 't'</returns>
        private static double SCurve(double t, double a, double DSL, double cDP, double b)
        {
            // keep t positive for the logarithm
            if (t < 0.00001) t = 0.00001;
            // This is ln(b*DSL/t), which is positive only while t < b*DSL.
            double log_t = ((Math.Log(b * DSL)) - (Math.Log(t)));
            // keep the divisor positive to avoid division by zero
            if (log_t < 0.00001) log_t = 0.00001;
            // The result is on a scale from 100 divided by 10, and it does not add the 1 that the
            // other models add.
            return (100 - ((b * cDP / log_t) * (1 / a))) / 10;
        }
    }
}
