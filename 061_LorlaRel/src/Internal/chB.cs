/*
 * Evaluates one Catmull–Rom spline segment through four 4D points (X, Y, Z, M) using the exponent
 * alpha to space the knots. ziYK stores the points and builds the knots, each step being the
 * distance between neighbouring points raised to alpha, and marks the segment invalid if any knot
 * gap is zero. piY0 then evaluates the curve by repeated linear interpolation, and returns the
 * origin while the segment is invalid. Knots are cached, so a changed Exponent only takes effect
 * on the next ziYK call.
 */
namespace Internal
{
    internal class chB
    {
        /// <summary>
        /// Parametrization exponent, held within 0..1 by xiYX; the constructor sets it to 0.5.
        /// </summary>
        private double FAlpha;

        /// <summary>
        /// Stays false until ziYK runs, and is cleared when any knot gap is zero, because piY0
        /// divides by those gaps.
        /// </summary>
        private bool FValid;

        private LorlaRel.RENNORIX.DRAROVEL_Point3D FP0;

        private LorlaRel.RENNORIX.DRAROVEL_Point3D FP1;

        private LorlaRel.RENNORIX.DRAROVEL_Point3D FP2;

        private LorlaRel.RENNORIX.DRAROVEL_Point3D FP3;

        private double FT0;

        private double FT1;

        private double FT2;

        private double FT3;

        /// <summary>
        /// Cached knot differences named by the indices they span (FT10 = FT1 - FT0), used as the
        /// interpolation denominators in piY0.
        /// </summary>
        private double FT10;

        private double FT21;

        private double FT32;

        private double FT20;

        private double FT31;

        internal double hiYe()
        {
            double result = FAlpha;
            return result;
        }

        internal void xiYX(double value)
        {
            // A value below 0 or above 1 is ignored without error, and the previous exponent
            // stays.
            if (!(value < 0d) ? value > 1d : true)
                return;
            FAlpha = value;
        }

        /// <summary>
        /// Returns the next knot: t plus the 4D distance from p1 to p2 raised to alpha, computed as
        /// the squared distance raised to alpha/2. For alpha 0.5 and points (0,0,0,0) and
        /// (3,4,0,0), the squared distance is 25 and 25^0.25 ≈ 2.236 is added to t.
        /// </summary>
        internal double DiY3(double t, LorlaRel.RENNORIX.DRAROVEL_Point3D p1, LorlaRel.RENNORIX.DRAROVEL_Point3D p2)
        {
            double dx;
            double dy;
            double dz;
            double dm;
            double distSquared;
            double result;
            // Alpha 0 gives a uniform step of 1 whatever the distance, so in that case no knot gap
            // can be zero.
            if (FAlpha == 0d)
            {
                result = 1d + t;
                return result;
            }
            dx = p2.X - p1.X;
            dy = p2.Y - p1.Y;
            dz = p2.Z - p1.Z;
            dm = p2.M - p1.M;
            distSquared = dx * dx + dy * dy + dz * dz + dm * dm;
            if (FAlpha == 1d)
            {
                result = LorlaRel.RTL.__Global.Sqrt(distSquared) + t;
                return result;
            }
            result = LorlaRel.RTL.__Global.Power(distSquared, 0.5 * FAlpha) + t;
            return result;
        }

        public chB()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
            mbd.rbKt();
            FAlpha = 0.5;
            FValid = false;
            FT0 = 0d;
            FT1 = 0d;
            FT2 = 0d;
            FT3 = 0d;
        }


        public void ziYK(LorlaRel.RENNORIX.DRAROVEL_Point3D p0, LorlaRel.RENNORIX.DRAROVEL_Point3D p1, LorlaRel.RENNORIX.DRAROVEL_Point3D p2, LorlaRel.RENNORIX.DRAROVEL_Point3D p3)
        {
            chB self = this;
            FValid = true;
            FP0 = p0;
            FP1 = p1;
            FP2 = p2;
            FP3 = p3;
            // Knots accumulate from 0, with each one built on the previous one, so they must be
            // computed in this order.
            FT0 = 0d;
            FT1 = self.DiY3(FT0, p0, p1);
            FT2 = self.DiY3(FT1, p1, p2);
            FT3 = self.DiY3(FT2, p2, p3);
            FT10 = FT1 - FT0;
            // When alpha is above 0, two coincident neighbouring points give a zero gap here.
            if (FT10 == 0d)
                FValid = false;
            FT21 = FT2 - FT1;
            if (FT21 == 0d)
                FValid = false;
            FT32 = FT3 - FT2;
            if (FT32 == 0d)
                FValid = false;
            FT20 = FT2 - FT0;
            if (FT20 == 0d)
                FValid = false;
            FT31 = FT3 - FT1;
            if (FT31 == 0d)
                FValid = false;
        }

        public LorlaRel.RENNORIX.DRAROVEL_Point3D piY0(double t)
        {
            chB self = this;
            LorlaRel.RENNORIX.DRAROVEL_Point3D c;
            LorlaRel.RENNORIX.DRAROVEL_Point3D a1;
            LorlaRel.RENNORIX.DRAROVEL_Point3D a2;
            LorlaRel.RENNORIX.DRAROVEL_Point3D a3;
            LorlaRel.RENNORIX.DRAROVEL_Point3D b1;
            LorlaRel.RENNORIX.DRAROVEL_Point3D b2;
            double w1;
            double w2;
            LorlaRel.RENNORIX.DRAROVEL_Point3D result;
            // An invalid segment may have zero denominators below, so the fixed origin point is
            // returned instead.
            if (!self.MiYy())
            {
                result = LorlaRel.RENNORIX.__Global.GisPoint3D(0d,  0d,  0d);
                return result;
            }
            // First level: linear interpolation on each of the three knot intervals; at t = FT1
            // both a1 and a2 equal FP1.
            w1 = (FT1 - t) / FT10;
            w2 = (t - FT0) / FT10;
            a1.X = w1 * FP0.X + w2 * FP1.X;
            a1.Y = w1 * FP0.Y + w2 * FP1.Y;
            a1.Z = w1 * FP0.Z + w2 * FP1.Z;
            a1.M = w1 * FP0.M + w2 * FP1.M;
            w1 = (FT2 - t) / FT21;
            w2 = (t - FT1) / FT21;
            a2.X = w1 * FP1.X + w2 * FP2.X;
            a2.Y = w1 * FP1.Y + w2 * FP2.Y;
            a2.Z = w1 * FP1.Z + w2 * FP2.Z;
            a2.M = w1 * FP1.M + w2 * FP2.M;
            w1 = (FT3 - t) / FT32;
            w2 = (t - FT2) / FT32;
            a3.X = w1 * FP2.X + w2 * FP3.X;
            a3.Y = w1 * FP2.Y + w2 * FP3.Y;
            a3.Z = w1 * FP2.Z + w2 * FP3.Z;
            a3.M = w1 * FP2.M + w2 * FP3.M;
            // Second level blends neighbouring first-level points over the wider spans FT0..FT2
            // and FT1..FT3.
            w1 = (FT2 - t) / FT20;
            w2 = (t - FT0) / FT20;
            b1.X = w1 * a1.X + w2 * a2.X;
            b1.Y = w1 * a1.Y + w2 * a2.Y;
            b1.Z = w1 * a1.Z + w2 * a2.Z;
            b1.M = w1 * a1.M + w2 * a2.M;
            w1 = (FT3 - t) / FT31;
            w2 = (t - FT1) / FT31;
            b2.X = w1 * a2.X + w2 * a3.X;
            b2.Y = w1 * a2.Y + w2 * a3.Y;
            b2.Z = w1 * a2.Z + w2 * a3.Z;
            b2.M = w1 * a2.M + w2 * a3.M;
            // The final blend over FT1..FT2 makes the curve pass through FP1 at t = FT1 and
            // through FP2 at t = FT2; a t outside that range extrapolates.
            w1 = (FT2 - t) / FT21;
            w2 = (t - FT1) / FT21;
            c.X = w1 * b1.X + w2 * b2.X;
            c.Y = w1 * b1.Y + w2 * b2.Y;
            c.Z = w1 * b1.Z + w2 * b2.Z;
            c.M = w1 * b1.M + w2 * b2.M;
            result = c;
            return result;
        }

        /// <summary>
        /// Public wrapper over hiYe and xiYX, so out-of-range assignments are ignored.
        /// </summary>
        public double Exponent
        {
            get
            {
                chB self = this;
                return self.hiYe();
            }
            set
            {
                chB self = this;
                self.xiYX(value);
            }
        }

        /// <summary>
        /// Read-only accessors for the four knots built by ziYK; all of them stay 0 until it runs.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public double GiYT()
        {
            return FT0;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public double TiYM()
        {
            return FT1;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public double riYH()
        {
            return FT2;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public double wiY7()
        {
            return FT3;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool MiYy()
        {
            return FValid;
        }
    }
}
