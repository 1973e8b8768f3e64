/*
 * Builds a list of colour range entries as text, each formatted from a from value, a to value, a
 * colour string and the from value once more. The constructor fixes a rounding step from the data
 * span through prepareStep. AddRamp splits an interval into steps of a minimum range and colours
 * each step along a gradient, while AddCustom adds a single entry in a caller's format. Both
 * routes pass values through roundValue and formatRange into FRanges, which Ranges exposes.
 * FNextLimit is kept across calls, so the order of AddRamp calls decides which entries get the
 * four-field form.
 */
namespace Internal
{
    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;
    using __Global = LorlaRel.RTL.__Global;

    #region .Internal

    internal class DRAROVEL_ColorScaleGenerator
    {
        #region .Declarations

        /// <summary>
        /// Formatted entries in the order they were added; nothing in this class removes entries.
        /// </summary>
        private LorlaRel.RTL.TStringList FRanges;
        private LorlaRel.RENNORIX.DRAROVEL_ColorInterpolationMode FMode;

        private double FDataMin;
        private double FDataMax;
        /// <summary>
        /// Tolerance passed to GisIsSameValue for the zero-span test and the end-value tests, and
        /// the margin by which AddRamp decides that q1 has reached FNextLimit.
        /// </summary>
        private double FInclusionRange;
    
        /// <summary>
        /// Starts at FDataMin and is raised by _extRange inside AddRamp; it carries over between
        /// AddRamp calls, so earlier ramps shift where later ones emit four-field entries.
        /// </summary>
        private double FNextLimit;

        /// <summary>
        /// Power of ten of the rounding step; its negation is the number of decimals formatRange
        /// writes.
        /// </summary>
        private int FPrecision;
        private double FStep;

        #endregion .Declarations

        /// <summary>
        /// Example: a span of 250 gives log10 ≈ 2.40, rounded to 2, then Min(0, -1) = -1, so FStep
        /// = 0.1 and values print with one decimal; a span of 5 gives 0.70, rounded to 1, then -2,
        /// so the step is 0.01. A span equal to zero within FInclusionRange gives precision 0 and
        /// step 1.
        /// </summary>
        internal void prepareStep( double _min , double _max )
        {
            double a;
            a = LorlaRel.RTL.__Global.Abs(_max - _min);
            if (LorlaRel.RENNORIX.__Global.GisIsSameValue(a, 0.0, FInclusionRange))
            {
                FPrecision = 0;
            }
            else {
                FPrecision = (int)LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.Log10(a));
                if (FPrecision > 18)
                {
                    FPrecision -= 18;
                }
                else if (FPrecision < -18)
                {
                    FPrecision += 18;
                }
                else {
                    // Within this band the step is at most 1 and otherwise three orders of
                    // magnitude finer than the span; a span near 10^5 gives Min(0, 2) = 0, so step
                    // 1.
                    FPrecision = LorlaRel.RTL.__Global.Min(0, FPrecision - 3);
                }
            }
            FStep = LorlaRel.RTL.__Global.RoundTo(LorlaRel.RTL.__Global.IntPower(10, FPrecision), FPrecision);
        }

        /// <summary>
        /// Truncates _val to a multiple of FStep, then moves _offset whole steps; with step 0.1,
        /// 3.27 gives 3.2, and with offset 1 it gives 3.3. Callers pass offset 1 to lift an upper
        /// bound that truncation has pulled below the real end.
        /// </summary>
        internal double roundValue(double _val , int _offset = 0 )
        {
            double result;
            result = (LorlaRel.RTL.__Global.TruncS(_val / FStep) + _offset) * FStep;
            return result;
        }

        /// <summary>
        /// The format always receives four arguments: from and to with -FPrecision decimals, the
        /// colour as ConstructParamColor text, and from again. A three-placeholder format leaves
        /// the fourth argument unused; a four-placeholder one appends from as a fourth field.
        /// </summary>
        internal string formatRange( string _range , double _from , double _to ,
                       LorlaRel.RENNORIX.DRAROVEL_Color _color )
        {
            string result;
            result = LorlaRel.RTL.__Global.Format(_range, new object[] {
                        LorlaRel.RTL.__Global.DotFloatToStrPrec(_from, -FPrecision),
                        LorlaRel.RTL.__Global.DotFloatToStrPrec(_to, -FPrecision),
                        LorlaRel.RENNORIX.__Global.ConstructParamColor(_color),
                        LorlaRel.RTL.__Global.DotFloatToStrPrec(_from, -FPrecision) });
            return result;
        }
    
        #region .Properties

        /// <summary>
        /// Returns the list object itself, so callers see later additions and can change it.
        /// </summary>
        public LorlaRel.RTL.TStringList Ranges()
        {
          return FRanges;
        }

        #endregion .Properties

        /// <summary>
        /// <para>
        /// Create a color scale generator.
        /// </para>
        /// </summary>
        /// <param name="_mode">
        /// color interpolation mode</param>
        /// <param name="_dataMin">
        /// data range minimum value</param>
        /// <param name="_dataMax">
        /// data range maximum value</param>
        /// <param name="_inclusionRange">
        /// inclusion range</param>
        public DRAROVEL_ColorScaleGenerator( LorlaRel.RENNORIX.DRAROVEL_ColorInterpolationMode _mode ,
                        double _dataMin ,
                        double _dataMax ,
                        double _inclusionRange )
        {
            FMode = _mode;
            FDataMin = _dataMin;
            FDataMax = _dataMax;
            FInclusionRange = _inclusionRange;
            FNextLimit = FDataMin;

            FRanges = new TStringList();

            // Must come after FInclusionRange is set, because prepareStep reads it for the
            // zero-span test.
            prepareStep(FDataMin, FDataMax);
        }

        /// <summary>
        /// <para>
        /// Create a color range definitions using the interpolation mode given at creation. 
        /// </para>
        /// </summary>
        /// <param name="_colorMin">
        /// minimum color</param>
        /// <param name="_colorMax">
        /// maximum color</param>
        /// <param name="_from">
        /// from value (included)</param>
        /// <param name="_to">
        /// to value (excluded)</param>
        /// <param name="_lastLegend">
        /// true if last legend</param>
        /// <param name="_minRange">
        /// minimum range for color ramp legend if _lastLegend is true</param>
        /// <param name="_extRange">
        /// extended range for color ramp legend if _lastLegend is true</param>
        public void AddRamp( LorlaRel.RENNORIX.DRAROVEL_Color _colorMin ,
                        LorlaRel.RENNORIX.DRAROVEL_Color _colorMax ,
                        double _from ,
                        double _to ,
                        bool _lastLegend ,
                        double _minRange ,
                        double _extRange)
        {
            double df;
            int cnt;
            double cto;
            bool last;
            double q1;
            double q2;
            string fr;
            string dfr;
            LorlaRel.RENNORIX.DRAROVEL_Color qClr1;
            int i;

            df = _to - _from;

            // cnt is the number of minRange steps needed to cover df; a non-last ramp whose span
            // is an exact multiple gets one more. Example: from 0 to 10 with minRange 2.5 gives 4,
            // or 5 when not last; from 0 to 9 gives 4 either way.
            cnt = (int)LorlaRel.RTL.__Global.CeilS(df / _minRange);
            if ((!_lastLegend) && (cnt == LorlaRel.RTL.__Global.FloorS(df / _minRange)))
                cnt++;

            // cto is the end of the colour gradient: _to for the last legend, otherwise the start
            // of the final step, which is 0 + 4·2.5 = 10 or 0 + 3·2.5 = 7.5 in the examples above.
            if (_lastLegend)
                cto = _to;
            else
                cto = _from + (cnt - 1) * _minRange;

            for (i = 0; i <= (cnt - 1); i++)
            {
                last = i == (cnt - 1);

                q1 = _from + i * _minRange;
                fr = "%s,%s,%s";
                // The four-field form is used when q1 has come within FInclusionRange of
                // FNextLimit or passed it, and this also moves the limit on by _extRange. The
                // first step of a ramp and the final step of a non-last ramp get it as well, but
                // of those only the first step of a last legend moves the limit.
                if (FNextLimit - q1 <= FInclusionRange) {
                    fr = "%s,%s,%s,%s";
                    FNextLimit += _extRange;
                }
                else if (i == 0) {
                    fr = "%s,%s,%s,%s";
                    if (_lastLegend)
                        FNextLimit += _extRange;
                }
                else if (last && (!_lastLegend)) {
                    fr = "%s,%s,%s,%s";
                }

                // The final step ends at _to even when df is not a whole number of steps, so it
                // can be shorter than minRange.
                if (last)
                    q2 = _to;
                else
                    q2 = _from + (i + 1) * _minRange;

                // The colour is sampled at the step's start q1 on the gradient running from _from
                // to cto.
                qClr1 = LorlaRel.RENNORIX.__Global.GradientColor(_colorMin, _colorMax,
                                                                _from, cto, q1,
                                                                FMode, 1.0);
                // The upper bound of the final step is rounded up one step when truncation would
                // land off _to; for example, _to = 7.33 with step 0.1 truncates to 7.3 and is
                // written as 7.4. All other bounds are truncated.
                dfr = formatRange(fr, roundValue(q1, 0),
                        last && (!LorlaRel.RENNORIX.__Global.GisIsSameValue(roundValue(q2, 0), _to, FInclusionRange)) ? roundValue(q2, 1) : roundValue(q2, 0),
                        qClr1);
                FRanges.Add(dfr);
        }
        }

        /// <summary>
        /// <para>
        /// Construct a color range legend as Custom. 
        /// </para>
        /// </summary>
        /// <param name="_legend">
        /// legend format</param>
        /// <param name="_from">
        /// from value (included)</param>
        /// <param name="_to">
        /// to value (excluded)</param>
        /// <param name="_clr1">
        /// given color</param>
        /// <param name="_last">
        /// true if last legend</param>
        public void AddCustom( string _legend ,
                        double _from ,
                        double _to ,
                        LorlaRel.RENNORIX.DRAROVEL_Color _clr1 ,
                        bool _last)
        {
            string dfr;
            // Same end rule as in AddRamp: a last entry whose _to is not on the step grid is
            // rounded up one step, any other _to is truncated, and _from is always truncated.
            if (_last && (!LorlaRel.RENNORIX.__Global.GisIsSameValue(roundValue(_to, 0), _to, FInclusionRange)))
                _to = roundValue(_to, 1);
            else
                _to = roundValue(_to, 0);

            dfr = formatRange(_legend, roundValue(_from, 0), _to, _clr1);
            FRanges.Add(dfr);
        }
        #endregion
    }
}
