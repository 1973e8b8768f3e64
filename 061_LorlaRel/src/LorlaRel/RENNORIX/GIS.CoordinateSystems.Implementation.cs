/*
 * Implements a space-oblique cylindrical projection tied to a satellite ground track chosen by two
 * parameters, land (1 to 5) and path, plus an abstract base for grid systems that convert points
 * to and from text. datumChanged validates those parameters and fills the shared Q_ fields, with
 * addSeriesTerms building cosine-weighted coefficients by Simpson's rule over 0 to 90 degrees. The
 * constructor calls datumChanged so those fields are ready before any projection. Project3D_Ref
 * and Unproject3D_Ref read the fields and solve their angles by fixed-point iteration, with
 * 1.7e308 in both coordinates marking a point or setup that could not be projected. Each class
 * exposes a singleton MetaClass that reports its type and creates instances from an EPSG code and
 * WKT text.
 */
namespace LorlaRel.RENNORIX
{
    using System;

    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;

    using RTLGlobal = LorlaRel.RTL.__Global;


    /// <summary>
    ///   Supports projection types.
    /// </summary>
    public class DRAROVEL_CSProjLandsat : DRAROVEL_CSProjAbstract
    {
        /************************ special compute variables */
        public Double Q_a2;   // 0
        /// <summary>
        /// Q_a2, Q_a4, Q_b, Q_c1 and Q_c3 are the series coefficients: datumChanged zeroes them,
        /// addSeriesTerms adds weighted samples into them, and datumChanged then divides each by
        /// its own factor.
        /// </summary>
        public Double Q_a4;   // 0
        public Double Q_b;    // 0 
        public Double Q_c1;   // 0
        public Double Q_c3;   // 0
        /// <summary>
        /// Q_q, Q_t, Q_u, Q_w and Q_xj depend only on the ellipsoid eccentricity and the fixed
        /// angle lsat; Q_p22 is a period scaled to a 1440-minute day; Q_sa and Q_ca are the sine
        /// and cosine of lsat.
        /// </summary>
        public Double Q_q;
        public Double Q_t;
        public Double Q_u;
        public Double Q_w;
        public Double Q_p22;
        public Double Q_sa;
        public Double Q_ca;
        public Double Q_xj;
        /// <summary>
        /// Q_rlm and Q_rlm2 = Q_rlm + 2π bound the open window that Project3D_Ref accepts for its
        /// solved angle lamtp.
        /// </summary>
        public Double Q_rlm;
        public Double Q_rlm2;

        /// <summary>
        /// Recomputes every series coefficient from the Custom1 and Custom2 parameters; on an
        /// out-of-range value it sets FError to 101, clears FIsValid and leaves the Q_ fields as they
        /// were, so Project3D_Ref then returns the 1.7e308 sentinel.
        /// </summary>
        internal override protected void datumChanged()
        {
            base.datumChanged();

            // Both parameters are rounded to integers, so a land value of 2.4 counts as 2; land
            // must then lie from 1 to 5.
            int land = (int)RTLGlobal.RoundS(FParameters.Custom1);
            int path = (int)RTLGlobal.RoundS(FParameters.Custom2);
            if (( land <= 0 ) || ( land > 5 ))
            {
                FError = 101;
                FIsValid = false;
                return;
            }

            // Groups 1 to 3 allow paths 1 to 251 and groups 4 and 5 allow paths 1 to 233, so path
            // 240 is rejected for land 4.
            int pmax;
            if (land <= 3)
                pmax = 251;
            else
                pmax = 233;

            if (( path <= 0 ) || ( path > pmax ))
            {
                FError = 101;
                FIsValid = false;
                return;
            }
            Double lsat;
            if (land <= 3)
            {
                // FLon0 falls linearly with the path number; for path 150 in the first group it is
                // 2.2492058 - 0.0250326 * 150, about -1.505.
                FLon0 = 2.2492058070450924 - 0.025032610785576042 * path;
                Q_p22 = 103.2669323;
                lsat = 1.729481662386221;
            }
            else
            {
                // Second group: path 150 gives 2.2567107 - 0.0269665 * 150, about -1.788.
                FLon0 = 2.2567107228286685 - 0.026966460545835135 * path;
                Q_p22 = 98.8841202;
                lsat = 1.7139133254584316;
            }
            // Q_p22 becomes a fraction of 1440 minutes; for the first group 103.2669323 / 1440 is
            // about 0.0717.
            Q_p22 = Q_p22 / 1440.0;
            RTLGlobal.SinCos(lsat, ref Q_sa, ref Q_ca);

            // A near-zero cosine is replaced by a small positive value, so later terms built from
            // Q_ca never use an exact zero.
            if (RTLGlobal.Abs(Q_ca) < 1.0E-10)
                Q_ca = 1.0E-10;

            Double ct, ct2sp;
            ct = FEccentricitySq * Q_ca * Q_ca;
            ct2sp = FEccentricitySq * Q_sa * Q_sa;

            // These are the ellipsoid factors inside the square root that addSeriesTerms and both
            // projection methods evaluate; with FEccentricitySq at 0, Q_q, Q_t and Q_u are all 0.
            Q_w = ( 1.0 - ct ) * FRecipOneEs;
            Q_w = Q_w * Q_w - 1.0;
            Q_q = ct2sp * FRecipOneEs;
            Q_t = ct2sp * ( 2.0 - FEccentricitySq ) * FRecipOneEs * FRecipOneEs;
            Q_u = ct * FRecipOneEs;
            Q_xj = FOneEs * FOneEs * FOneEs;
            Q_rlm = 1.6341348883592068;
            Q_rlm2 = Q_rlm + 2.0 * Math.PI;

            // The five sums must start at zero because addSeriesTerms only adds to them; otherwise
            // a second datumChanged call would add onto the previous coefficients.
            Q_c3 = 0;
            Q_c1 = Q_c3;
            Q_b = Q_c3;
            Q_a4 = Q_c3;
            Q_a2 = Q_c3;

            // Simpson's rule over 0 to 90 degrees in 9-degree steps: the endpoints get weight 1,
            // the odd samples 9, 27, 45, 63 and 81 get weight 4, and the even samples 18, 36, 54
            // and 72 get weight 2.
            addSeriesTerms(0, 1);

            Double f = 9.0;
            do
            {
                addSeriesTerms(f, 4);
                f = f + 18.0;
            } while (!(f > 81.0001));

            f = 18.0;
            do
            {
                addSeriesTerms(f, 2);
                f = f + 18.0;
            } while (!(f > 72.0001));
            addSeriesTerms(90.0, 1);

            // The weights add to 1 + 20 + 8 + 1 = 30, so dividing by 30 turns Q_b into the mean of
            // its sampled expression over the quarter turn; the other sums use 30, 60, 15 and 45
            // as divisors.
            Q_a2 = Q_a2 / 30.0;
            Q_a4 = Q_a4 / 60.0;
            Q_b = Q_b / 30.0;
            Q_c1 = Q_c1 / 15.0;
            Q_c3 = Q_c3 / 45.0;

            set_Validity( FParameters.CentralMeridian, 
                            3.141418120664594,    
                            0.0, 
                            1.570621793869697);
        }

        /// <summary>
        ///   Create a new object using epsg and wkt. Do not call directly. 
        ///   Use CSSystems factory. One of epsg, wkt must be set.
        /// </summary>
        /// <param name="_epsg">
        ///   epsg number of the system
        /// </param>
        /// <param name="_wkt">
        ///   wkt text of the system
        /// </param>
        public DRAROVEL_CSProjLandsat(int _epsg, string _wkt)
            : base(_epsg, _wkt)
        {
            FSubtype = DRAROVEL_CSProjType.CylindricalOblique;
            FParametersSet = 1572879;

            FIsPureCylindrical = false;
            FIsRevertible = true;
            FIsEllipsoid = true;
            FIsSpheroid = false;

            FDescription = "Space oblique for LANDSAT";
            FParameters.Custom1Name = "land";
            FParameters.Custom2Name = "path";
            // Defaults of land 1 and path 150 are set before datumChanged, so a freshly built
            // object passes validation and has its Q_ fields filled.
            FParameters.Custom1 = 1.0;
            FParameters.Custom2 = 150.0;
            datumChanged();
        }

        /// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract CreateCopy()
        {
            // The copy is rebuilt from EPSG and WKT through the constructor, which recomputes all
            // derived fields.
            return new DRAROVEL_CSProjLandsat( this.EPSG, this.WKT );
        }

        /// <inheritdoc/>
        public override void Project3D_Ref(ref DRAROVEL_Point3D _coords)
        {
            int i;
            int iter;
            Double az = 0; Double p, s, t, mc, at, x2, x = 0, y = 0, xy, q;
            Double lam = 0;
            Double lamt;
            Double lamtp = 0;
            Double sav;
            Double p22;
            Double sax;
            Double sqqs;
            Double temp1;
            Double temp2;
            Double c;

            // y is treated as a latitude in radians below and is clamped to ±π/2 before use.
            projectPre(_coords, ref x, ref y);

            p22 = Q_p22;
            c = Q_sa;
            // An invalid land or path leaves FIsValid false, and every input then maps to the
            // sentinel pair.
            if (!FIsValid)
            { // one of the input parameter is wrong 
                projectPost(ref _coords, 1.7e308, 1.7e308);

                return;
            }

            if (y > (Math.PI / 2.0))
                y = Math.PI / 2.0;
            else if (y < (-Math.PI / 2.0))
                y = -(Math.PI / 2.0);

            // The starting guess for the iterated angle is π/2 for y of 0 or above and 3π/2 for
            // negative y.
            if (y >= 0)
                q = Math.PI / 2.0;
            else
                q = (1.5 * Math.PI);

            sax = RTLGlobal.Tan(y);
            i = 0;
            do
            {
                lamt = q;
                temp1 = x + p22 * q;
                temp2 = RTLGlobal.Cos(temp1);

                // sav picks the ArcTan branch: with q = π/2, sqqs = π/2 - sav is 0 when cos(x +
                // p22·π/2) is 0 or more and π otherwise; with q = 3π/2 it is π or 2π.
                if (temp2 < 0)
                    sav = -Math.PI / 2.0;
                else
                    sav = Math.PI / 2.0;

                sqqs = q - RTLGlobal.Sin(q) * sav;

                // Fixed-point iteration counting iter down from 50: each pass shifts the longitude
                // by p22 times the current angle, solves for a new angle, and stops once the
                // magnitudes of two successive angles differ by less than 1e-7.
                for (iter = 50; iter >= 0; iter--)
                {
                    lam = x + p22 * lamt;
                    temp1 = RTLGlobal.Cos(lam);
                    // Nudging lam keeps the division by its cosine away from zero.
                    if (RTLGlobal.Abs(temp1) < 1.0E-7)
                        lam = lam - 1.0E-7;
                    temp2 = ((FOneEs * sax) * c + RTLGlobal.Sin(lam) * Q_ca) / temp1;
                    lamtp = RTLGlobal.ArcTan(temp2) + sqqs;
                    if (RTLGlobal.Abs(RTLGlobal.Abs(lamt) - RTLGlobal.Abs(lamtp)) < 1.0E-7)
                        break;
                    lamt = lamtp;
                }
                i = i + 1;
                // The outer loop gives up after three attempts or when iter is 0; otherwise an
                // angle outside (Q_rlm, Q_rlm2) restarts it a full turn higher from 5π/2 if too
                // small, or from π/2 if too large.
                if (( iter == 0 ) || ( i >= 3 ) || (lamtp > Q_rlm && lamtp < Q_rlm2))
                    break;
                if (lamtp <= Q_rlm)
                    q = Math.PI * (5.0 / 2.0);
                else if (lamtp >= Q_rlm2)
                    q = Math.PI / 2.0;
            } while (true);

            if (iter != 0)
            {
                // t = ln tan(π/4 + at/2) is 0 when at is 0 and grows without bound as at nears
                // π/2; Unproject3D_Ref inverts this step.
                s = RTLGlobal.Sin(y);
                temp1 = RTLGlobal.Cos(y);
                temp2 = FOneEs * Q_ca * s - Q_sa * temp1 * RTLGlobal.Sin(lam);
                temp2 = temp2 / RTLGlobal.Sqrt(1.0 - FEccentricitySq * s * s);
                at = aasin(temp2);
                t = RTLGlobal.Ln(RTLGlobal.Tan((Math.PI / 4.0) + 0.5 * at));
                p = RTLGlobal.Sin(lamtp);
                az = p * p;
                // mc is the expression addSeriesTerms calls d, evaluated at lamtp instead of at a
                // sample angle; x follows the b, a2 and a4 series and y the c1 and c3 series, each
                // corrected by a t term.
                mc = p22 * Q_sa * RTLGlobal.Cos(lamtp) * RTLGlobal.Sqrt((1.0 + Q_t * az) / ((1.0 + Q_w * az) * (1.0 + Q_q * az)));
                x2 = RTLGlobal.Sqrt(Q_xj * Q_xj + mc * mc);
                xy = Q_b * lamtp + Q_a2 * Math.Sin(2 * lamtp) + Q_a4 * Math.Sin(lamtp * 4.0) + ((-t) * mc) / x2;
                q = Q_c1 * p + Q_c3 * Math.Sin(lamtp * 3.0) + ( t * Q_xj ) / x2;
            }
            else
            {
                // An iter of 0 marks the solution as unusable, and the sentinel pair is returned.
                xy = 1.7e308;
                q = 1.7e308;
            }
            projectPost(ref _coords, xy, q);

        }

        /// <inheritdoc/>
        public override void Unproject3D_Ref(ref DRAROVEL_Point3D _coords)
        {
            int iter;
            Double slm;
            Double c;
            Double p;
            Double at;
            Double t = 0;
            Double d;
            Double q;
            Double az;
            Double y = 0;
            Double s = 0;
            Double x = 0;
            Double spp22;
            Double tt;
            Double cc;
            Double temp;

            unprojectPre(_coords, ref x, ref y);

            // Inverting the dominant Q_b times angle term of the forward x gives the first guess
            // for the angle.
            p = x / Q_b;

            spp22 = Q_p22;
            tt = Q_t;
            cc = Q_w;

            // Fixed-point iteration on the forward x equation, for up to 50 passes, stopping when
            // successive angles differ by less than 1e-7; d keeps its value from the last pass and
            // is used after the loop.
            iter = 50;
            do
            {
                s = p;
                t = RTLGlobal.Sin(p);
                at = t * t;
                d = spp22 * Q_sa * RTLGlobal.Cos(p) * RTLGlobal.Sqrt((1.0 + tt * at) / ((1.0 + cc * at) * (1.0 + Q_q * at)));
                temp = Q_c1 * t + Q_c3 * RTLGlobal.Sin(p * 3.0);
                p = x + ( y * d ) / Q_xj - Q_a2 * RTLGlobal.Sin(2.0 * p) - Q_a4 * RTLGlobal.Sin(p * 4.0) - (d / Q_xj) * temp;
                p = p / Q_b;
                iter = iter - 1;

                if (( iter == 0 ) || ( RTLGlobal.Abs(p - s) < 1.0E-7 ))
                    break;
            } while (true);


            t = RTLGlobal.Sin(p);

            // slm undoes the forward y series to recover exp(t), and q = 2(arctan(slm) - π/4)
            // inverts t = ln tan(π/4 + at/2); for example, slm 1 gives q 0.
            slm = RTLGlobal.Exp(RTLGlobal.Sqrt(1.0 + d * d / Q_xj / Q_xj) * (y - Q_c1 * t - Q_c3 * RTLGlobal.Sin(p * 3.0)));
            q = 2.0 * (RTLGlobal.ArcTan(slm) - (Math.PI / 4.0));
            az = t * t;
            // The nudge keeps Tan(p) and the division by Cos(p) finite.
            if (RTLGlobal.Abs(RTLGlobal.Cos(p)) < 1.0E-7)
                p = p - 1.0E-7;

            c = RTLGlobal.Sin(q);
            temp = c * c;
            slm = RTLGlobal.ArcTan((1.0 - temp * FRecipOneEs) * RTLGlobal.Tan(p) * Q_ca - c * Q_sa * RTLGlobal.Sqrt((1.0 + Q_q * az) * (1.0 - temp) - temp * Q_u) / RTLGlobal.Cos(p)) / (1.0 - temp * (1.0 + Q_u));

            // t and az hold the signs of slm and Cos(p): with Cos(p) of 0 or more slm is
            // unchanged, otherwise π is subtracted when slm is 0 or more and added when it is
            // negative.
            if (slm >= 0.0)
                t = 1.0;
            else
                t = -1.0;

            if (RTLGlobal.Cos(p) >= 0.0)
                az = 1.0;
            else
                az = -1.0;

            slm = slm - (Math.PI / 2.0) * (1.0 - az) * t;
            // Removing spp22·p reverses the forward shift lam = x + p22·angle, which gives the
            // output longitude.
            temp = slm - spp22 * p;

            // With a near-zero Q_sa the ArcTan form would divide by almost zero, so the latitude
            // comes from aasin instead.
            if (RTLGlobal.Abs(Q_sa) < 1.0E-7)
                c = aasin(c / RTLGlobal.Sqrt(FOneEs * FOneEs + FEccentricitySq * ( c * c )));
            else
                c = RTLGlobal.ArcTan((RTLGlobal.Tan(p) * RTLGlobal.Cos(slm) - Q_ca * RTLGlobal.Sin(slm)) / (FOneEs * Q_sa));

            unprojectPost(ref _coords, temp, c);

        }

        /// <summary>
        /// Returns the shared singleton, so every instance reports the same MetaClass.
        /// </summary>
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        /// <summary>
        ///   Supports DRAROVEL_SRSObject metaclass.
        /// </summary>
        public new class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {
            /// <summary> 
            ///   Returns an instance of a supported DRAROVEL_SRSObject metaclass
            /// </summary>
            public static readonly DRAROVEL_CSProjLandsat.MetaClass Instance;

            // <summary>
            //  Constructor assigns inheritable properties.
            // </summary>
            protected internal MetaClass()
                : base()
            {
            }

            /// <summary>
            /// The static constructor creates Instance once, before the MetaClass type is first
            /// used.
            /// </summary>
            static MetaClass()
            {
                Instance = new DRAROVEL_CSProjLandsat.MetaClass();
            }

            public override System.Type ActualType()
            {
                return typeof(DRAROVEL_CSProjLandsat);
            }

            public override object @new(int _epsg, string _wkt)
            {
                return new DRAROVEL_CSProjLandsat(_epsg, _wkt);
            }

        }

        /// <summary>
        ///  Compute a,c values
        /// </summary>
        internal void addSeriesTerms(Double a, Double b)
        {
            Double q;
            Double t = 0;
            Double d = 0;
            Double temp;
            Double temp1;
            // a is a sample angle in degrees and b its Simpson weight; the caller must have zeroed
            // the sums and set Q_p22, Q_sa, Q_ca, Q_t, Q_w, Q_q and Q_xj first. For a = 90, Cos(q)
            // is almost zero, so d nearly vanishes.
            q = a * ( Math.PI / 180.0 );

            Double sp = RTLGlobal.Sin(q);
            temp = sp * sp;

            d = Q_p22 * Q_sa * RTLGlobal.Cos(q) * RTLGlobal.Sqrt((1.0 + Q_t * temp) / ((1.0 + Q_w * temp) * (1.0 + Q_q * temp)));

            temp1 = 1.0 + Q_q * temp;
            t = RTLGlobal.Sqrt((1.0 + Q_q * temp) / (1.0 + Q_w * temp)) * ((1.0 + Q_w * temp) / (temp1 * temp1) - Q_p22 * Q_ca);

            Double sqrt;
            sqrt = RTLGlobal.Sqrt(Q_xj * Q_xj + d * d);

            /**********************b */
            temp = b * (t * Q_xj - d * d) / sqrt;
            // This weighted term feeds Q_b directly, and feeds Q_a2 and Q_a4 after multiplying by
            // cos 2q and cos 4q.
            Q_b = Q_b + temp;

            /**********************a2 */
            Q_a2 = Q_a2 + temp * RTLGlobal.Cos(q + q);

            /**********************a4 */
            Q_a4 = Q_a4 + temp * RTLGlobal.Cos(q * 4.0);

            /**********************c1 */
            temp = b * d * (t + Q_xj) / sqrt;
            // A second term built from d feeds the odd harmonics Q_c1 and Q_c3 through cos q and
            // cos 3q.
            Q_c1 = Q_c1 + temp * RTLGlobal.Cos(q);

            /**********************c3 */
            Q_c3 = Q_c3 + temp * RTLGlobal.Cos(q * 3.0);
        }

    }



    /// <summary>Utilities for COORDINATE SYSTEM - GRID </summary>
    public abstract class DRAROVEL_CSProjGridAbstract : DRAROVEL_CSProjAbstract
    {
        /// <inheritdoc/>
        override public DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
        {
            // Every grid-based system reports this one shared MetaClass singleton.
            return MetaClass.Instance;
        }

        /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_CSProjGridAbstract.ProjectedTxt(DRAROVEL_Point)"/>
        public abstract string ProjectedTxt(DRAROVEL_Point _coords);
        /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_CSProjGridAbstract.ProjectedTxt(DRAROVEL_Point, int)"/>
        public abstract string ProjectedTxt(DRAROVEL_Point _coords, int _prec);

        /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_CSProjGridAbstract.UnprojectedTxt"/>
        public abstract DRAROVEL_Point UnprojectedTxt(string _coords);


        #region DRAROVEL_CSProjGridAbstract.MetaClass
        /// <summary>
        ///   Supports DRAROVEL_SRSObject metaclass.
        /// </summary>
        public new class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {

            /// <summary>
            ///   Returns an instance of a supported DRAROVEL_SRSObject metaclass
            /// </summary>
            public static readonly DRAROVEL_CSProjGridAbstract.MetaClass Instance;

            /// <summary>
            ///   Constructor.
            /// </summary>
            protected internal MetaClass()
                : base()
            {
            }

            static MetaClass()
            {
                Instance = new DRAROVEL_CSProjGridAbstract.MetaClass();
            }

            public override System.Type ActualType()
            {
                return typeof(DRAROVEL_CSProjGridAbstract);
            }

            public override object @new(int _epsg, string _wkt)
            {
                // The abstract grid base cannot be instantiated, so its factory hook throws
                // instead of returning an object.
                throw new System.Exception("abstract method");
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Create a new object using epsg and wkt. Do not call directly. 
        /// Use CSSystems factory. One of epsg, wkt must be set.
        /// </summary>
        /// <param name="_epsg">epsg number of the system</param>
        /// <param name="_wkt">wkt text of the system</param>
        /// 
        protected internal DRAROVEL_CSProjGridAbstract(int _epsg, string _wkt)
             : base(_epsg, _wkt)
        {
        }

        #endregion Constructors
    }

}
