/*
 * Converts colors between 0–255 sRGB, CIE Lab and polar HCL using static helpers that share no
 * state. rbgToLab decodes each channel with gc, mixes the linear values into X, Y and Z, and
 * applies fXYZ to derive L, a and b. labToRgb runs those steps in reverse through invfXYZ, the
 * inverse matrix and invgc. labToHcl and hclToLab switch between a/b and hue angle plus chroma,
 * using createLab and labFromLightness to fill the Lab struct.
 */
namespace Internal
{
    using Prj = LorlaRel.RENNORIX;
    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;

    /// <summary>
    ///   For private use only.
    /// </summary>
    internal class LabColorConversion
    {
        const    int   D65_DEGREE  = 18;
        /// <summary>
        /// White-reference scale factors: rbgToLab divides the X and Z sums by these before fXYZ,
        /// and labToRgb multiplies them back, so both directions must keep the same values.
        /// </summary>
        const    double D65_X       = 0.96422 ;
        const    int   D65_Y        = 1 ;
        const    double D65_Z       = 0.82521 ;
        /// <summary>
        /// Breakpoint and linear-segment constants shared by fXYZ and invfXYZ; changing one
        /// function's use without the other breaks Lab round trips.
        /// </summary>
        const    double t0          = 0.13793103448275862 ;
        const    double t1          = 0.20689655172413793 ;
        const    double t2          = 0.12841854934601665 ;
        const    double t3          = 0.008856451679035631 ;

        public static double fXYZ(
            double _f
        )
        {
            double result;
            // Above t3 the cube root is used; below it a straight line replaces the cube root,
            // whose slope grows without bound near zero.
            if (_f > t3 )
                result = LorlaRel.RTL.__Global.Power(_f, 1.0 / 3.0);
            else
                result = _f / t2 + t0;
            return result;
        }

        public static double invfXYZ(
            double _f
        )
        {
            double result;
            // Mirrors fXYZ piece by piece: cubing undoes the cube root, and the linear piece is
            // solved backwards for its input.
            if (_f > t1)
                result = LorlaRel.RTL.__Global.Power(_f, 3.0);
            else
                result = t2 * ( _f - t0 );
            return result;
        }

        public static double invgc(
            double _t
        )
        {
            double result;
            // Standard sRGB encoding of a linear 0..1 value, then scaling to 0..255; nothing
            // clamps the result, so out-of-gamut input can give fractional values below 0 or above
            // 255.
            if (_t <= 0.0031308)
                result = 12.92 * _t;
            else
                result = 1.055 * LorlaRel.RTL.__Global.Power(_t, ( 1.0 / 2.4 )) - 0.055;

            result = 255 * result;
            return result;
        }

        public static double gc(
            double _t
        )
        {
            double t ;
            double result;
            // Expects a 0..255 channel and returns linear 0..1; for example gc(0) = 0 and gc(255)
            // = ((1 + 0.055) / 1.055)^2.4 = 1.
            t = _t / (255.0) ;
            if ( t <= 0.04045)
                result = t / 12.92 ;
            else
                result = LorlaRel.RTL.__Global.Power( ( t + 0.055 ) / 1.055, 2.4 ) ;
            return result;
        }

        public static TColorLab rbgToLab(
            TColorRGB _in
        )
        {
            double rG;
            double gG;
            double bG;
            double luminance_Y;
            double value_X;
            double value_Z;
            double value_L;
            double value_a;
            double value_b;

            TColorLab result;

            rG = gc( _in.R ) ;
            gG = gc( _in.G ) ;
            bG = gc( _in.B ) ;

            // The three weights sum to 1.0, so white (all gc values 1) gives Y = fXYZ(1) = 1 and L
            // = 116 - 16 = 100.
            luminance_Y = fXYZ( ( 0.2225045 * rG + 0.7168786 * gG + 0.0606169 * bG ) / (D65_Y) ) ;

            // For grays, X and Z are copied from Y, so a and b come out as exactly zero rather
            // than rounding residues from the matrix sums.
            if ((LorlaRel.RTL.__Global.SameValue(rG, gG)) && (LorlaRel.RTL.__Global.SameValue(gG, bG)))
            {
                value_X = luminance_Y;
                value_Z = luminance_Y;
            }
            else
            {
                value_X = fXYZ((0.4360747 * rG + 0.3850649 * gG + 0.1430804 * bG) / (D65_X));
                value_Z = fXYZ((0.0139322 * rG + 0.0971045 * gG + 0.7141733 * bG) / (D65_Z));
            }

            // out
            value_L = (116 * luminance_Y) - 16;
            value_a = 500 * (value_X - luminance_Y);
            value_b = 200 * (luminance_Y - value_Z);

            result.L = value_L;
            result.A = value_a;
            result.B = value_b;
            result.Alpha = 1.0;
            return result;
        }

        public static TColorLab labFromLightness(
            double _l,
            double _alpha
        )
        {
            TColorLab result;

            result.L = _l;
            result.A = 0;
            result.B = 0;
            result.Alpha = _alpha;
            return result;
        }

        public static TColorLab createLab(
            double _l,
            double _a,
            double _b,
            double _alpha
        )
        {
            TColorLab result;

            result.L = _l;
            result.A = _a;
            result.B = _b;
            result.Alpha = _alpha;
            return result;
        }

        public static TColorLab hclToLab(
            TColorHCL _in
        )
        {
            double h;
            TColorLab result;

            // A NaN hue marks an achromatic color, which becomes a gray with a and b set to zero.
            if (LorlaRel.RTL.__Global.IsNan(_in.H))
                result = labFromLightness(_in.L, _in.Alpha);
            else
            {
                h = LorlaRel.RTL.__Global.DegToRad(_in.H);
                result = createLab(
                    _in.L,
                    LorlaRel.RTL.__Global.Cos(h) * _in.C,
                    LorlaRel.RTL.__Global.Sin(h) * _in.C,
                    _in.Alpha
                );
            }
            return result;
        }

        public static TColorRGB labToRgb(
            TColorLab _in
        )
        {
            double value_X;double value_Y;double value_Z;
            double rG;
            double gG;
            double bG;
            double fx;
            double fy;
            double fz;
            TColorRGB result;

            // Example: L = 100, a = b = 0 gives fx = fy = fz = 1, so XYZ equals the white
            // constants; each matrix row then sums to about 1, and invgc returns 255 for R, G and
            // B.
            fy = ( _in.L + 16.0) / 116.0;
            fx = fy + _in.A/500.0;
            fz = fy - _in.B/200.0;

            // To XYZ
            value_X = D65_X * invfXYZ( fx );
            value_Y = 1 * invfXYZ( fy );
            value_Z = D65_Z * invfXYZ( fz );


            rG =  invgc(  3.1338561 * value_X - 1.6168667 * value_Y - 0.4906146 * value_Z ) ;
            gG =  invgc( -0.9787684 * value_X + 1.9161415 * value_Y + 0.0334540 * value_Z ) ;
            bG =  invgc(  0.0719453 * value_X - 0.2289914 * value_Y + 1.4052427 * value_Z ) ;

            result.R = rG;
            result.G = gG;
            result.B = bG;
            return result;
        }

        public static TColorHCL labToHcl(
            TColorLab _in
        )
        {
            TColorHCL result = default;
            // ArcTan2 yields -180..180 degrees, and negatives are shifted up; for example, a = 0
            // and b = -10 gives -90, then H = 270 and C = 10.
            result.H = LorlaRel.RTL.__Global.RadToDeg(LorlaRel.RTL.__Global.ArcTan2(_in.B,_in.A));
            if (result.H < 0)
                result.H = result.H + 360;

            result.C = LorlaRel.RTL.__Global.Sqrt(LorlaRel.RTL.__Global.Sqr(_in.A) + LorlaRel.RTL.__Global.Sqr(_in.B));
            result.L = _in.L;
            result.Alpha = _in.Alpha;
            return result;
        }
    }
}
