/*
 * Evaluates a Catmull-Rom curve segment between the second and third of four points with X, Y, Z
 * and M, and adds two static helpers that pass 3D ground and basement types to a vector params
 * section. Prepare must run first: it stores the points, spaces the knots with knotDistance using
 * the current exponent, and caches the five knot differences that Interpolate divides by.
 * Interpolate blends the points in three levels of linear interpolation, and returns a fixed point
 * instead while any cached difference is zero. Changing Exponent after Prepare leaves the cached
 * knots as they are until Prepare is called again.
 */
using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace Internal {
    /// <summary>
    /// Catmull-Rom interpolation through four control points.
    /// </summary>
    internal class CatmullRomSpline {
        /// <summary>
        /// Exponent
        /// </summary>
        private double exponent;

        /// <summary>
        /// True if all knot intervals are non-zero
        /// </summary>
        private bool valid;

        /// <summary>
        /// P1
        /// </summary>
        private DRAROVEL_Point3D point1;

        /// <summary>
        /// P2
        /// </summary>
        private DRAROVEL_Point3D point2;

        /// <summary>
        /// P3
        /// </summary>
        private DRAROVEL_Point3D point3;

        /// <summary>
        /// P4
        /// </summary>
        private DRAROVEL_Point3D point4;

        /// <summary>
        /// Knot of P1
        /// </summary>
        private double knot1 = 0.0f;

        /// <summary>
        /// Knot of P2
        /// </summary>
        private double knot2 = 0.0f;

        /// <summary>
        /// Knot of P3
        /// </summary>
        private double knot3 = 0.0f;

        /// <summary>
        /// Knot of P4
        /// </summary>
        private double knot4 = 0.0f;

        /// <summary>
        /// Divisor between knots 1 and 2
        /// </summary>
        private double divisor12;

        /// <summary>
        /// Divisor between knots 2 and 3
        /// </summary>
        private double divisor23;

        /// <summary>
        /// Divisor between knots 3 and 4
        /// </summary>
        private double divisor34;

        /// <summary>
        /// Divisor between knots 1 and 3
        /// </summary>
        private double divisor13;

        /// <summary>
        /// Divisor between knots 2 and 4
        /// </summary>
        private double divisor24;

        /// <summary>
        /// Get/set object Exponent.
        /// </summary>
        internal double getExponent() {
            double result = exponent;
            return result;
        }

        /// <summary>
        /// Get/set object Exponent.
        /// </summary>
        internal void setExponent(double value) {
            // Values outside 0..1 are ignored without error, and so is NaN because both
            // comparisons fail, so the previous exponent stays.
            if ((value >= 0) && (value <= 1)) {
                exponent = value;
            }
            return;
        }

        /// <summary>
        /// Calculate distance l+space
        /// </summary>
        internal double knotDistance(double l,
                                             DRAROVEL_Point3D p1,
                                             DRAROVEL_Point3D p2) {
            double result;
            // With exponent 0 every knot step is 1, so the knots become 0, 1, 2 and 3 whatever the
            // points are, and no divisor can be zero.
            if (exponent == 0) {
                result = 1 + l;
                return result; 
            }

            double xDiff = p2.X - p1.X;
            double yDiff = p2.Y - p1.Y;
            double zDiff = p2.Z - p1.Z;
            double mDiff = p2.M - p1.M;
            // Squared distance over all four coordinates, M included; raising it to exponent/2
            // gives the distance to the power exponent without a separate square root.
            double dsq = xDiff * xDiff + yDiff * yDiff + zDiff * zDiff + mDiff * mDiff;

            // Common case
            if (exponent == 1)  {
                // Exponent 1 spaces knots by plain distance, and Math.Sqrt gives the same value as
                // Math.Pow(dsq, 0.5).
                result = Math.Sqrt(dsq) + l;
                return result;
            }

            // But this supports the general case
            result = Math.Pow(dsq, 0.5 * exponent) + l;
            return result;
        }

        /// <summary>
        /// Object constructor.
        /// </summary>
        public CatmullRomSpline() {
            cc6.VTki();
            // Default 0.5 is centripetal spacing; valid stays false, so Interpolate returns its
            // fallback point until Prepare has run.
            exponent = 0.5;
            valid = false;
        }

        /// <summary>
        /// Prepare data for interpolation
        /// </summary>
        public void Prepare(
          DRAROVEL_Point3D p1,
          DRAROVEL_Point3D p2,
          DRAROVEL_Point3D p3,
          DRAROVEL_Point3D p4) {
            // valid starts true and each zero knot difference below clears it; it is recomputed on
            // every call, so a later Prepare with distinct points makes the object usable again.
            valid = true;

            point1 = p1;
            point2 = p2;
            point3 = p3;
            point4 = p4;

            // Example with exponent 0.5 and points on the X axis at 0, 1, 5 and 14: distances 1, 4
            // and 9 give steps 1, 2 and 3, so the knots are 0, 1, 3 and 6, and divisors 12, 23,
            // 34, 13 and 24 are 1, 2, 3, 3 and 5.
            knot1 = 0.0f;
            knot2 = knotDistance(knot1, p1, p2);
            knot3 = knotDistance(knot2, p2, p3);
            knot4 = knotDistance(knot3, p3, p4);

            // A zero difference arises, for example, when exponent is above 0 and two neighbouring
            // points are equal in X, Y, Z and M.
            divisor12 = knot2 - knot1;
            if (divisor12 == 0.0f)
                valid = false;

            divisor23 = knot3 - knot2;
            if (divisor23 == 0.0f)
                valid = false;

            divisor34 = knot4 - knot3;
            if (divisor34 == 0.0f)
                valid = false;

            divisor13 = knot3 - knot1;
            if (divisor13 == 0.0f)
                valid = false;

            divisor24 = knot4 - knot2;
            if (divisor24 == 0.0f)
                valid = false;
        }

        public DRAROVEL_Point3D Interpolate(double lambda) {
            DRAROVEL_Point3D q;
            // Without a successful Prepare nothing is divided, and a point built from 0, 0, 0 is
            // returned.
            if (!IsValid()) {
                q = LorlaRel.RENNORIX.__Global.GisPoint3D(0, 0, 0);
                return q;
            }

            // First level of the deCasteljau algorithm
            double xi = (knot2 - lambda) / divisor12;
            // Each xi, yi pair sums to 1, so q12 is a blend of point1 and point2 placed by the
            // knots; lambda is not range-checked, and values outside the interval extrapolate.
            double yi = (lambda - knot1) / divisor12;
            DRAROVEL_Point3D q12;
            q12.X = xi * point1.X + yi * point2.X;
            q12.Y = xi * point1.Y + yi * point2.Y;
            q12.Z = xi * point1.Z + yi * point2.Z;
            q12.M = xi * point1.M + yi * point2.M;

            xi = (knot3 - lambda) / divisor23;
            yi = (lambda - knot2) / divisor23;
            DRAROVEL_Point3D q23;
            q23.X = xi * point2.X + yi * point3.X;
            q23.Y = xi * point2.Y + yi * point3.Y;
            q23.Z = xi * point2.Z + yi * point3.Z;
            q23.M = xi * point2.M + yi * point3.M;

            xi = (knot4 - lambda) / divisor34;
            yi = (lambda - knot3) / divisor34;
            DRAROVEL_Point3D q34;
            q34.X = xi * point3.X + yi * point4.X;
            q34.Y = xi * point3.Y + yi * point4.Y;
            q34.Z = xi * point3.Z + yi * point4.Z;
            q34.M = xi * point3.M + yi * point4.M;

            // Second level of the deCasteljau algorithm
            xi = (knot3 - lambda) / divisor13;
            // The second level spans two knot intervals, knot1..knot3 and knot2..knot4, which is
            // why divisor13 and divisor24 are cached.
            yi = (lambda - knot1) / divisor13;
            DRAROVEL_Point3D qq12;
            qq12.X = xi * q12.X + yi * q23.X;
            qq12.Y = xi * q12.Y + yi * q23.Y;
            qq12.Z = xi * q12.Z + yi * q23.Z;
            qq12.M = xi * q12.M + yi * q23.M;

            xi = (knot4 - lambda) / divisor24;
            yi = (lambda - knot2) / divisor24;
            DRAROVEL_Point3D qq23;
            qq23.X = xi * q23.X + yi * q34.X;
            qq23.Y = xi * q23.Y + yi * q34.Y;
            qq23.Z = xi * q23.Z + yi * q34.Z;
            qq23.M = xi * q23.M + yi * q34.M;

            // The final result
            xi = (knot3 - lambda) / divisor23;
            // The last level reuses divisor23, so the segment runs from knot2 to knot3: lambda
            // equal to knot2 yields exactly point2 and knot3 yields point3, so with the example
            // knots lambda 1 gives point2 and 3 gives point3.
            yi = (lambda - knot2) / divisor23;
            DRAROVEL_Point3D result;
            result.X = xi * qq12.X + yi * qq23.X;
            result.Y = xi * qq12.Y + yi * qq23.Y;
            result.Z = xi * qq12.Z + yi * qq23.Z;
            result.M = xi * qq12.M + yi * qq23.M;
            q = result;
            return q;
        }

        /// <summary>
        /// The setter goes through setExponent, so out-of-range values are dropped.
        /// </summary>
        public double Exponent {
            get {
               return getExponent();
            }
            set {
                setExponent(value);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public double GetKnot1() {
            // The knots are those of the last Prepare, and all are 0 before it.
            return knot1;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public double GetKnot2() {
            return knot2;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public double GetKnot3() {
            return knot3;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public double GetKnot4() {
            return knot4;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool IsValid() {
            return valid;
        }
    }

    /// <summary>
    /// Helpers assigning 3D parameters to a vector params section.
    /// </summary>
    internal class ParamsSection3DHelper {
        // Assign parameters to WKTParams2
        public static  void SetGround(
          DRAROVEL_ParamsSectionVector WKTParams2,
          DRAROVEL_3DGroundType GroundType) {
            // Forwards the ground type to the section's own setter without further checks.
            WKTParams2.
              fset_GroundIfNotDefault(GroundType);
        }

        // Assign parameters to WKTParams2
        public static void SetBasement(
          DRAROVEL_ParamsSectionVector WKTParams2,
          DRAROVEL_3DBasementType BasementType) {
            // Same forwarding for the basement type.
            WKTParams2.
              fset_BasementIfNotDefault(BasementType);
        }

        /// <summary>
        /// Object constructor.
        /// </summary>
        public ParamsSection3DHelper() {
            cc6.VTki();
        }
    }
}
