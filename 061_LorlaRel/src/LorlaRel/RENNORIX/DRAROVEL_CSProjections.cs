/*
 * Implements spherical map projections as subclasses of DRAROVEL_CSProjAbstract. Three further
 * classes reuse the Kavraisky V formulas with different coefficients. Each constructor sets type
 * flags and coefficients and then calls datumChanged, which derives cached constants and validity
 * bounds from FParameters. Where a class overrides forward projection, the method runs projectPre,
 * then its own formula, then projectPost; if FIsValid is false after projectPre, it writes
 * 1.7e+308 to both coordinates instead. Inverse methods, where present, run unprojectPre, the
 * inverse formula and unprojectPost. Each class has a nested MetaClass singleton that reports the
 * type and builds instances from an EPSG code and WKT.
 */
namespace LorlaRel.RENNORIX {

using System ;
using System . Collections . Generic ;
using System . Reflection ;
using System . IO ;
using System . Drawing ;
using System . Collections ;
using System . Text ;
using System . Globalization ;
using System . Threading ;
using LorlaRel . RTL ;
    /// <summary>
    ///   PutninsP6Prime projection.
    /// </summary>
    public  class DRAROVEL_CSProjPutnins_P6p : DRAROVEL_CSProjPutnins_P6
    {
        #region overrided
		/// <summary>
		///   React to datum changes.
		/// </summary>
        protected internal override void datumChanged (
        )
        {
          // Runs the base reaction first and only then hands the central meridian and fixed bounds
          // to set_Validity, so these bounds are applied after the base step.
          base . datumChanged (  );
          set_Validity ( FParameters . CentralMeridian,
                         3.141418120664594 ,
                         0 ,
                         1.570621793869697
                       ) ;
        }

        #endregion overrided

        #region Constructor
		/// <summary>
		///   Constructor.
		/// </summary>
		/// <param name="_epsg">
		/// EPSG code
        /// </param>
        /// <param name="_wkt">
        /// associated WKT
        /// </param>
        //Constructor
        public DRAROVEL_CSProjPutnins_P6p(
            int _epsg ,
            string _wkt
        ) : base ( _epsg ,_wkt )
        {
          // The base constructor has already run at this point. The assignments below replace its
          // settings with those of this variant: pseudocylindrical, invertible and spherical only.
          FSubtype              = DRAROVEL_CSProjType . Pseudocylindrical ;
          FParametersSet        = 13 ;
          FIsPureCylindrical    = false ;
          FIsRevertible         = true ;
          FIsEllipsoid          = false ;
          FIsSpheroid           = true ;
          FDescription          = "" ;
          // These inherited coefficients are overwritten here. The class adds no projection
          // formula of its own, so the inherited methods compute with these values.
          scaleX                = 0.44329 ;
          scaleY                = 0.80404 ;
          coefA                 = 6 ;
          coefB                 = 5.61125 ;
          coefD                 = 3 ;
          // Called last so that validity is recomputed once every field above holds its final
          // value.
          datumChanged (  );
        }
        #endregion Constructor

        #region CreateCopy
		/// <summary>
        /// Create a clone of the projection.
		/// </summary>
		/// <returns>Clone of projection.</returns>
        public override DRAROVEL_CSProjAbstract CreateCopy (
        )
        {
            DRAROVEL_CSProjAbstract res;

          // Only EPSG and WKT reach the new instance, so every other field starts from the
          // constructor's values, not from this object's current ones.
          res = new DRAROVEL_CSProjPutnins_P6p ( EPSG,WKT)
              ;
          return res;
        }
        #endregion CreateCopy

		/// <inheritdoc/>
        #region GetMetaClass()
        public override DRAROVEL_CSProjAbstract . MetaClass GetMetaClass (
        )
        {
          // Returns the shared singleton, so every instance of this class reports the same
          // metaclass object.
          return DRAROVEL_CSProjPutnins_P6p . MetaClass . Instance    ;
        }
        #endregion GetMetaClass ()

    /// <summary>
    /// Projection's metaclass.
    /// </summary>
    public class MetaClass : DRAROVEL_CSProjPutnins_P6 . MetaClass
    {
        ///<summary>
        /// Instance of metaclass.
        /// </summary>
        public static readonly DRAROVEL_CSProjPutnins_P6p . MetaClass Instance
                             ;

        /// <summary>
        /// A static constructor runs once, before the first access to Instance, so Instance is set
        /// before any caller can read it.
        /// </summary>
        static MetaClass (
        )
        {
           Instance = new DRAROVEL_CSProjPutnins_P6p . MetaClass  (  )
                    ;
        }

        /// <inheritdoc/>
        protected internal MetaClass (
        ) : base (
        )
        {
        }

        /// <inheritdoc/>
        public override System.Type ActualType (
        )
        {
          // Overrides the P6 metaclass answer, so a lookup through this metaclass resolves to this
          // subclass and not to its parent.
          return typeof ( DRAROVEL_CSProjPutnins_P6p )    ;
        }

        /// <inheritdoc/>
        public override object @new (
           int _epsg ,
           string _wkt
        )
        {
          // Factory reached through the metaclass: builds a new projection from an EPSG code and
          // WKT, the same two values CreateCopy passes.
          return new DRAROVEL_CSProjPutnins_P6p (
                     _epsg ,
                     _wkt
                 )       ;
        }
    }

    } // END class DRAROVEL_CSProjPutnins_P6p

    /// <summary>
    ///   RectangularPolyconic projection.
    /// </summary>
    public class DRAROVEL_CSProjRectangularPolyconic : DRAROVEL_CSProjAbstract
    {
        #region overrided

        /// <summary>
        /// Standard parallel in radians, copied from FParameters by datumChanged. Its sign also
        /// picks the x formula in Project3D_Ref.
        /// </summary>
        internal double C1;

        /// <summary>
        /// Half the sine of C1. It scales the input x before the tangent in Project3D_Ref.
        /// </summary>
        internal double C2;

		/// <summary>
		/// Equals 0.5 / C2. If the standard parallel is zero, C2 is zero and this double becomes
		/// infinite, but Project3D_Ref then takes the branch that reads neither C2 nor C3.
		/// </summary>
		internal double C3;
		/// <summary>
		/// React to datum changes.
		/// </summary>
        protected internal override void datumChanged (
        )
        {
          base . datumChanged (  )                       ;
          // Example with the constructor default of 45 degrees: C1 ≈ 0.7854, C2 = 0.5 ·
          // sin(0.7854) ≈ 0.35355 and C3 = 0.5 / 0.35355 ≈ 1.41421. Project3D_Ref reads only these
          // cached values, so they must be refreshed here whenever StandardParallel_1 changes.
          C1   = FParameters . StandardParallel_1        ;
          C2   = 0.5 * LorlaRel.RTL.__Global . Sin ( C1 ) ;
          C3   = 0.5 / C2                                ;
        }

        #endregion overrided
        #region Constructor
		/// <summary>
		///   Constructor.
		/// </summary>
		/// <param name="_epsg">
		/// EPSG code
        /// </param>
        /// <param name="_wkt">
        /// associated WKT
        /// </param>
        //Constructor
        public DRAROVEL_CSProjRectangularPolyconic(
            int _epsg ,
            string _wkt
        ) : base ( _epsg ,_wkt )
        {
          // Marked conical and not invertible; this class has no Unproject3D_Ref override of its
          // own.
          FSubtype    = DRAROVEL_CSProjType . Conical   ;
          FParametersSet  = 31  ;
          FIsPureCylindrical   = false  ;
          FIsRevertible        = false  ;
          FIsEllipsoid         = false ;
          FIsSpheroid          = true  ;
          FDescription         = ""    ;

          // The default parallel is stored before datumChanged, so C1, C2 and C3 are derived from
          // it and not from whatever value the base constructor left.
          FParameters.StandardParallel_1 = LorlaRel.RTL.__Global.DegToRad(45.0);
          datumChanged ();
        }
        #endregion Constructor

        #region CreateCopy
		/// <summary>
        /// Create a clone of the projection.
		/// </summary>
		/// <returns>Clone of projection.</returns>
        public override DRAROVEL_CSProjAbstract CreateCopy (
        )
        {
            DRAROVEL_CSProjAbstract res;

          // The constructor sets the standard parallel to 45 degrees, so a copy built from EPSG
          // and WKT starts with that value.
          res = new DRAROVEL_CSProjRectangularPolyconic ( EPSG, WKT) ;
          return res;
        }

		/// <inheritdoc/>
        public override void Project3D_Ref (
            ref DRAROVEL_Point3D _coords
        )
        {
          double t ;
          double x ;
          double y = 0 , x_orig = 0 , y_orig = 0 ;

          // projectPre fills x_orig and y_orig with the working values; FIsValid is checked right
          // after it.
          projectPre ( _coords , ref x_orig , ref y_orig );

          if ( !FIsValid )
          {
            // Invalid input yields 1.7e+308 for both output coordinates, and the formula below is
            // skipped.
            projectPost ( ref _coords, 1.7e+308, 1.7e+308 );
            return;
          }

          // With a positive standard parallel, x = tan(x_orig · C2) · C3; otherwise x is simply
          // halved, which keeps a possibly infinite C3 out of use. Example: x_orig = 1 with the 45
          // degree default gives x ≈ tan(0.35355) · 1.41421 ≈ 0.522.
          if (C1 > 0)
             x = LorlaRel.RTL.__Global . Tan ( x_orig * C2 ) * C3 ;
          else
             x = 0.5 * x_orig ;

          // Near y_orig = 0 the general branch would divide by tan(0). This branch uses t = 2x
          // instead (about 1.044 in the example above) and y = -FLat0.
          if (LorlaRel.RTL.__Global . Abs ( y_orig ) < 1e-10)
          {
            t = x + x ;
            y = - FLat0 ;
          }
          else
          {
            // y first holds the cotangent of y_orig and x is replaced by 2 · atan(x · sin y_orig).
            // Then t = sin(x) · cot and y = y_orig - FLat0 + (1 - cos x) · cot. The order matters
            // because x and y are reused as temporaries.
            y = 1 / LorlaRel.RTL.__Global . Tan ( y_orig ) ;
            x = 2 * LorlaRel.RTL.__Global . ArcTan ( x * LorlaRel.RTL.__Global . Sin ( y_orig ) ) ;
            t = LorlaRel.RTL.__Global . Sin ( x ) * y ;
            y = y_orig - FLat0
                + ( 1 - LorlaRel.RTL.__Global . Cos ( x ) ) * y ;
          }
          // t becomes the output x and y the output y.
          projectPost ( ref _coords, t , y );
        }
        #endregion Project3D_Ref

        #region GetMetaClass()
		/// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract . MetaClass GetMetaClass (
        )
        {
          return DRAROVEL_CSProjRectangularPolyconic . MetaClass . Instance    ;
        }
        #endregion GetMetaClass ()

    /// <summary>
    /// Projection's metaclass.
    /// </summary>
    public class MetaClass : DRAROVEL_CSProjAbstract . MetaClass
    {
        ///<summary>
        /// Instance of metaclass.
        /// </summary>
        public static readonly DRAROVEL_CSProjRectangularPolyconic . MetaClass Instance
                             ;

        /// <inheritdoc/>
        static MetaClass (
        )
        {
           Instance = new DRAROVEL_CSProjRectangularPolyconic . MetaClass  (  )
                    ;
        }

        /// <inheritdoc/>
        protected internal MetaClass (
        ) : base (
        )
        {
        }

        /// <inheritdoc/>
        public override System.Type ActualType (
        )
        {
          return typeof ( DRAROVEL_CSProjRectangularPolyconic )    ;
        }

        /// <inheritdoc/>
        public override object @new (
           int _epsg ,
           string _wkt
        )
        {
          return new DRAROVEL_CSProjRectangularPolyconic (
                     _epsg ,
                     _wkt
                 )       ;
        }
    }
    } // END class DRAROVEL_CSProjRectangularPolyconic

    /// <summary>
    ///   KavraiskyV projection.
    /// </summary>
    public class DRAROVEL_CSProjKavraisky_V : DRAROVEL_CSProjAbstract
    {
        #region overrided

        /// <summary>
        /// Scale applied to x_orig · cos(y_orig) in the forward direction and divided out in the
        /// inverse.
        /// </summary>
        internal double C1 ;

        /// <summary>
        /// Multiplier of the sine or tangent term that gives the output y; Unproject3D_Ref divides
        /// by it first.
        /// </summary>
        internal double C2 ;

        /// <summary>
        /// Factor applied to y_orig before its cosine and sine or tangent are taken;
        /// Unproject3D_Ref divides the recovered angle by it.
        /// </summary>
        internal double C3 ;

        /// <summary>
        /// Branch switch read by both directions. A value above zero selects the tangent forms with
        /// cos² scaling of x; zero or below selects the sine forms with division by cos.
        /// </summary>
        internal int C4 ;
        /// <summary>
		///   React to datum changes.
		/// </summary>
        protected internal override void datumChanged (
        )
        {
          // Only validity bounds are refreshed here. C1 to C4 are constants set by constructors,
          // so a parameter change does not alter them.
          base . datumChanged (  );
          set_Validity ( FParameters . CentralMeridian,
                         3.141418120664594 ,
                         0 ,
                         1.570621793869697
                       );
        }

        #endregion overrided
        #region Constructor
		/// <summary>
		///   Constructor.
		/// </summary>
		/// <param name="_epsg">
		/// EPSG code
        /// </param>
        /// <param name="_wkt">
        /// associated WKT
        /// </param>
        //Constructor
        public DRAROVEL_CSProjKavraisky_V(
            int _epsg ,
            string _wkt
        ) : base ( _epsg ,_wkt )
        {
          // Subclasses run this constructor first and then overwrite C1 to C4 with their own
          // values.
          FSubtype              = DRAROVEL_CSProjType . Pseudocylindrical ;
          FParametersSet        = 13 ;
          FIsPureCylindrical    = false ;
          FIsRevertible         = true ;
          FIsEllipsoid          = false ;
          FIsSpheroid           = true ;
          FDescription          = "" ;
          // Kavraisky V coefficients with C4 = 0, so both directions take the sine branch.
          C1                    = 0.899998670990378;
          C2                    = 1.50488 ;
          C3                    = 0.7383397691949881;
          C4                    = 0;
          // For a subclass, this virtual call already dispatches to the subclass override of
          // datumChanged, before the subclass constructor body has run.
          datumChanged (  );
        }
        #endregion Constructor

        #region CreateCopy
		/// <summary>
        /// Create a clone of the projection.
		/// </summary>
		/// <returns>Clone of projection.</returns>
        public override DRAROVEL_CSProjAbstract CreateCopy (
        )
        {
            DRAROVEL_CSProjAbstract res;

          res = new DRAROVEL_CSProjKavraisky_V ( EPSG,WKT)
              ;
          return res;
        }

		/// <inheritdoc/>
        #endregion CreateCopy

        #region Project3D_Ref
        public override void Project3D_Ref (
            ref DRAROVEL_Point3D _coords
        )
        {
          double t = 0 ;
          double y = 0 ;
          double x_orig = 0 , y_orig = 0 ;

          projectPre ( _coords , ref x_orig , ref y_orig );

          if ( !FIsValid )
          {
            projectPost ( ref _coords, 1.7e+308, 1.7e+308 );
            return;
          }

          // x is scaled with the cosine of the original y_orig, so this must happen before y_orig
          // is rescaled on the next lines.
          x_orig *= C1 * LorlaRel.RTL.__Global . Cos ( y_orig ) ;
          // t starts as C2 and is multiplied by the sine or tangent of the rescaled angle below.
          t = C2 ;
          y_orig *= C3 ;
          // y holds the cosine of the rescaled angle; the sine branch divides x by it, so it must
          // be taken after the rescale.
          y = LorlaRel.RTL.__Global . Cos ( y_orig ) ;
          // Quartic authalic values (C1 = 1, C2 = 2, C3 = 0.5, C4 = 0) with x_orig = 1, y_orig =
          // 1: x = cos 1 ≈ 0.5403, rescaled angle 0.5, y = cos 0.5 ≈ 0.8776, x ≈ 0.5403 / 0.8776 ≈
          // 0.6157 and t = 2 · sin 0.5 ≈ 0.9589.
          if (C4 > 0)
          {
            x_orig *= y * y ;
            t *= LorlaRel.RTL.__Global . Tan ( y_orig ) ;
          }
          else
          {
            x_orig /= y ;
            t *= LorlaRel.RTL.__Global . Sin ( y_orig ) ;
          }
          // Output order is x then y: x_orig carries the x result and t the y result.
          projectPost ( ref _coords, x_orig, t ) ;
        }
        #endregion Project3D_Ref

        #region unproject3D_Ref
		/// <inheritdoc/>
        public override void Unproject3D_Ref(
            ref DRAROVEL_Point3D _coords
        )
        {
          double cosx ;
          double x ;
          double y ;
          double x_orig = 0 , y_orig = 0 ;

          // Reverses the forward steps in the opposite order. y is divided by C2, the rescaled
          // angle is recovered with arctangent or aasin according to C4, and the result is then
          // divided by C3.
          unprojectPre ( _coords , ref x_orig , ref y_orig );
          y_orig /= C2;

          if (C4 > 0)
            x   = LorlaRel.RTL.__Global . ArcTan ( y_orig );
          else
            x   = aasin ( y_orig );

          // cosx is taken before the division by C3, because the x scaling must be undone with the
          // cosine of the rescaled angle, the same one Project3D_Ref used.
          cosx = LorlaRel.RTL.__Global . Cos ( x );
          x /= C3;

          // Undoes C1 · cos(angle); the branch then undoes either the cos² multiplication or the
          // division by cos. Continuing the example: 0.9589 / 2 ≈ 0.4794, aasin gives 0.5, cosx ≈
          // 0.8776, angle 1, y = 0.6157 / cos 1 ≈ 1.1395, and 1.1395 · 0.8776 ≈ 1.0.
          y      = x_orig / ( C1 * LorlaRel.RTL.__Global . Cos ( x ) );
          if (C4 > 0)
            y_orig = y / ( cosx * cosx );
          else
            y_orig = y * cosx;

          // The recovered values go out x first (y_orig) and then y (x), the reverse of what the
          // variable names suggest.
          unprojectPost( ref _coords, y_orig, x );
        }
        #endregion Unproject3D_Ref

        #region GetMetaClass()
		/// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract . MetaClass GetMetaClass (
        )
        {
          // Returns the shared Kavraisky V metaclass singleton; each subclass below overrides this
          // with its own.
          return DRAROVEL_CSProjKavraisky_V . MetaClass . Instance    ;
        }
        #endregion GetMetaClass ()

    /// <summary>
    /// Projection's metaclass.
    /// </summary>
    public class MetaClass : DRAROVEL_CSProjAbstract . MetaClass
    {
        ///<summary>
        /// Instance of metaclass.
        /// </summary>
        public static readonly DRAROVEL_CSProjKavraisky_V . MetaClass Instance
                             ;
        /// <inheritdoc/>
        static MetaClass (
        )
        {
           // Runs once before first access, so each metaclass type owns exactly one Instance.
           Instance = new DRAROVEL_CSProjKavraisky_V . MetaClass  (  )
                    ;
        }

        /// <inheritdoc/>
        protected internal MetaClass (
        ) : base (
        )
        {
        }

        /// <inheritdoc/>
        public override System.Type ActualType (
        )
        {
          return typeof ( DRAROVEL_CSProjKavraisky_V )    ;
        }

        /// <inheritdoc/>
        public override object @new (
           int _epsg ,
           string _wkt
        )
        {
          // Factory that creates a Kavraisky V projection from an EPSG code and WKT.
          return new DRAROVEL_CSProjKavraisky_V (
                     _epsg ,
                     _wkt
                 )       ;
        }
    }
    } // END class DRAROVEL_CSProjKavraisky_V

    /// <summary>
    ///   QuarticAuthalic projection.
    /// </summary>
    public class DRAROVEL_CSProjQuarticAuthalic : DRAROVEL_CSProjKavraisky_V
    {
        #region overrided
        /// <summary>
		///   React to datum changes.
		/// </summary>
        protected internal override void datumChanged (
        )
        {
          // Calls the Kavraisky V override first, then passes set_Validity the same central
          // meridian and bounds.
          base . datumChanged (  );
          set_Validity ( FParameters . CentralMeridian,
                         3.141418120664594 ,
                         0 ,
                         1.570621793869697
                       );
        }

        #endregion overrided
        #region Constructor
		/// <summary>
		///   Constructor.
		/// </summary>
		/// <param name="_epsg">
		/// EPSG code
        /// </param>
        /// <param name="_wkt">
        /// associated WKT
        /// </param>
        //Constructor
        public DRAROVEL_CSProjQuarticAuthalic(
            int _epsg ,
            string _wkt
        ) : base ( _epsg ,_wkt )
        {
          FSubtype              = DRAROVEL_CSProjType . Pseudocylindrical ;
          FParametersSet        = 13 ;
          FIsPureCylindrical    = false ;
          FIsRevertible         = true ;
          FIsEllipsoid          = false ;
          FIsSpheroid           = true ;
          FDescription          = "" ;
          // These replace the Kavraisky V values set by the base constructor. C4 = 0 keeps the
          // sine branch, and C1 = 1 leaves x scaled only by the cosine ratio.
          C1                    = 1 ;
          C2                    = 2 ;
          C3                    = 0.5 ;
          C4                    = 0 ;
          // Second call to datumChanged on this object; the first ran from the base constructor.
          datumChanged (  );
        }
        #endregion Constructor

        #region CreateCopy
		/// <summary>
        /// Create a clone of the projection.
		/// </summary>
		/// <returns>Clone of projection.</returns>
        public override DRAROVEL_CSProjAbstract CreateCopy (
        )
        {
            DRAROVEL_CSProjAbstract res;

          // A copy starts from these constructor coefficients, which are constants here anyway.
          res = new DRAROVEL_CSProjQuarticAuthalic ( EPSG,WKT)
              ;
          return res;
        }

		/// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract . MetaClass GetMetaClass (
        )
        {
          // Overrides the Kavraisky V answer, so this subclass is identified by its own metaclass.
          return DRAROVEL_CSProjQuarticAuthalic . MetaClass . Instance    ;
        }
        #endregion GetMetaClass ()

    /// <summary>
    /// Projection's metaclass.
    /// </summary>
    public class MetaClass : DRAROVEL_CSProjKavraisky_V . MetaClass
    {
        ///<summary>
        /// Instance of metaclass.
        /// </summary>
        public static readonly DRAROVEL_CSProjQuarticAuthalic . MetaClass Instance
                             ;

        /// <inheritdoc/>
        static MetaClass (
        )
        {
           // Creates the singleton for this subclass; it derives from the Kavraisky V metaclass,
           // whose protected internal constructor it chains to.
           Instance = new DRAROVEL_CSProjQuarticAuthalic . MetaClass  (  )
                    ;
        }

        /// <inheritdoc/>
        protected internal MetaClass (
        ) : base (
        )
        {
        }

        /// <inheritdoc/>
        public override System.Type ActualType (
        )
        {
          return typeof ( DRAROVEL_CSProjQuarticAuthalic )    ;
        }

        /// <inheritdoc/>
        public override object @new (
           int _epsg ,
           string _wkt
        )
        {
          // Factory that creates this subclass from an EPSG code and WKT.
          return new DRAROVEL_CSProjQuarticAuthalic (
                     _epsg ,
                     _wkt
                 )       ;
        }
    }
    } // END class DRAROVEL_CSProjQuarticAuthalic

    /// <summary>
    ///   FlatPolarSine(McBryde-Thomas) projection.
    /// </summary>
    public class DRAROVEL_CSProjFlatPolarSine1 : DRAROVEL_CSProjKavraisky_V
    {
        #region overrided
		/// <summary>
		///   React to datum changes.
		/// </summary>
        protected internal override void datumChanged (
        )
        {
          base . datumChanged (  );
          set_Validity ( FParameters . CentralMeridian,
                         3.141418120664594 ,
                         0 ,
                         1.570621793869697
                       );
        }

        #endregion overrided
        #region Constructor
		/// <summary>
		///   Constructor.
		/// </summary>
		/// <param name="_epsg">
		/// EPSG code
        /// </param>
        /// <param name="_wkt">
        /// associated WKT
        /// </param>
        //Constructor
        public DRAROVEL_CSProjFlatPolarSine1(
            int _epsg ,
            string _wkt
        ) : base ( _epsg ,_wkt )
        {
          FSubtype              = DRAROVEL_CSProjType . Pseudocylindrical ;
          FParametersSet        = 13 ;
          FIsPureCylindrical    = false ;
          FIsRevertible         = true ;
          FIsEllipsoid          = false ;
          FIsSpheroid           = true ;
          FDescription          = "(McBryde-Thomas)" ;
          // Replaces the base values. C4 = 0 keeps the sine branch, so only the three scale
          // factors differ from Kavraisky V.
          C1                    = 0.9169370277078085;
          C2                    = 1.48875 ;
          C3                    = 0.732552432440352;
          C4                    = 0 ;
          datumChanged (  );
        }
        #endregion Constructor

        #region CreateCopy
		/// <summary>
        /// Create a clone of the projection.
		/// </summary>
		/// <returns>Clone of projection.</returns>
        public override DRAROVEL_CSProjAbstract CreateCopy (
        )
        {
            DRAROVEL_CSProjAbstract res;

          res = new DRAROVEL_CSProjFlatPolarSine1 ( EPSG,WKT)
              ;
          return res;
        }

		/// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract . MetaClass GetMetaClass (
        )
        {
          // Returns this subclass's own singleton metaclass.
          return DRAROVEL_CSProjFlatPolarSine1 . MetaClass . Instance    ;
        }
        #endregion GetMetaClass ()

    /// <summary>
    /// Projection's metaclass.
    /// </summary>
    public class MetaClass : DRAROVEL_CSProjKavraisky_V . MetaClass
    {
        ///<summary>
        /// Instance of metaclass.
        /// </summary>
        public static readonly DRAROVEL_CSProjFlatPolarSine1 . MetaClass Instance
                             ;

        /// <inheritdoc/>
        static MetaClass (
        )
        {
           // Runs once before first access to Instance.
           Instance = new DRAROVEL_CSProjFlatPolarSine1 . MetaClass  (  )
                    ;
        }

        /// <inheritdoc/>
        protected internal MetaClass (
        ) : base (
        )
        {
        }

        /// <inheritdoc/>
        public override System.Type ActualType (
        )
        {
          return typeof ( DRAROVEL_CSProjFlatPolarSine1 )    ;
        }

        /// <inheritdoc/>
        public override object @new (
           int _epsg ,
           string _wkt
        )
        {
          // Factory that creates this subclass from an EPSG code and WKT.
          return new DRAROVEL_CSProjFlatPolarSine1 (
                     _epsg ,
                     _wkt
                 )       ;
        }
    }
    } // END class DRAROVEL_CSProjFlatPolarSine1

    /// <summary>
    ///   FoucautPseudocylindrical projection.
    /// </summary>
    public class DRAROVEL_CSProjFoucautPseudocylindrical : DRAROVEL_CSProjKavraisky_V
    {
        #region overrided
        /// <summary>
		///   React to datum changes.
		/// </summary>
        protected internal override void datumChanged (
        )
        {
          base . datumChanged (  );
          set_Validity ( FParameters . CentralMeridian,
                         3.141418120664594 ,
                         0 ,
                         1.570621793869697
                       );
        }

        #endregion overrided
        #region Constructor
		/// <summary>
		///   Constructor.
		/// </summary>
		/// <param name="_epsg">
		/// EPSG code
        /// </param>
        /// <param name="_wkt">
        /// associated WKT
        /// </param>
        //Constructor
        public DRAROVEL_CSProjFoucautPseudocylindrical(
            int _epsg ,
            string _wkt
        ) : base ( _epsg ,_wkt )
        {
          FSubtype              = DRAROVEL_CSProjType . Pseudocylindrical ;
          FParametersSet        = 13 ;
          FIsPureCylindrical    = false ;
          FIsRevertible         = true ;
          FIsEllipsoid          = false ;
          FIsSpheroid           = true ;
          FDescription          = "(Prepetit)" ;
          C1                    = 1 ;
          C2                    = 2 ;
          C3                    = 0.5 ;
          // C4 = 1 is the only value in this file that selects the tangent branch. Example with
          // x_orig = 1, y_orig = 1: angle 0.5, x = cos 1 · cos² 0.5 ≈ 0.5403 · 0.7702 ≈ 0.4161 and
          // y = 2 · tan 0.5 ≈ 1.0926; the inverse recovers the angle with arctangent.
          C4                    = 1 ;
          datumChanged (  );
        }
        #endregion Constructor

        #region CreateCopy
		/// <summary>
        /// Create a clone of the projection.
		/// </summary>
		/// <returns>Clone of projection.</returns>
        public override DRAROVEL_CSProjAbstract CreateCopy (
        )
        {
            DRAROVEL_CSProjAbstract res;

          res = new DRAROVEL_CSProjFoucautPseudocylindrical ( EPSG,WKT)
              ;
          return res;
        }

		/// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract . MetaClass GetMetaClass (
        )
        {
          // Returns this subclass's own singleton metaclass.
          return DRAROVEL_CSProjFoucautPseudocylindrical . MetaClass . Instance    ;
        }
        #endregion GetMetaClass ()

    /// <summary>
    /// Projection's metaclass.
    /// </summary>
    public class MetaClass : DRAROVEL_CSProjKavraisky_V . MetaClass
    {
        ///<summary>
        /// Instance of metaclass.
        /// </summary>
        public static readonly DRAROVEL_CSProjFoucautPseudocylindrical . MetaClass Instance
                             ;

        /// <inheritdoc/>
        static MetaClass (
        )
        {
           Instance = new DRAROVEL_CSProjFoucautPseudocylindrical . MetaClass  (  )
                    ;
        }

        /// <inheritdoc/>
        protected internal MetaClass (
        ) : base (
        )
        {
        }

        /// <inheritdoc/>
        public override System.Type ActualType (
        )
        {
          return typeof ( DRAROVEL_CSProjFoucautPseudocylindrical )    ;
        }

        /// <inheritdoc/>
        public override object @new (
           int _epsg ,
           string _wkt
        )
        {
          // Factory that creates this subclass from an EPSG code and WKT.
          return new DRAROVEL_CSProjFoucautPseudocylindrical (
                     _epsg ,
                     _wkt
                 )       ;
        }
    }
    } // END class DRAROVEL_CSProjFoucautPseudocylindrical

    /// <summary>
    ///   TransverseCentralCylindrical projection.
    /// </summary>
    public class DRAROVEL_CSProjTransverseCentralCylindrical : DRAROVEL_CSProjAbstract
    {
        #region overrided
		/// <inheritdoc/>
        protected internal override void datumChanged (
        )
        {
          // Adds nothing to the base reaction; this class sets no validity bounds of its own.
          base . datumChanged (  );
        }

        #endregion overrided
        #region Constructor
		/// <summary>
		///   Constructor.
		/// </summary>
		/// <param name="_epsg">
		/// EPSG code
        /// </param>
        /// <param name="_wkt">
        /// associated WKT
        /// </param>
        //Constructor
        public DRAROVEL_CSProjTransverseCentralCylindrical(
            int _epsg ,
            string _wkt
        ) : base ( _epsg ,_wkt )
        {
          FSubtype              = DRAROVEL_CSProjType . Cylindrical ;
          FParametersSet        = 15 ;
          FIsPureCylindrical    = true ;
          // Not invertible; the class has no Unproject3D_Ref override.
          FIsRevertible         = false ;
          FIsEllipsoid          = false ;
          FIsSpheroid           = true ;
          FDescription          = "" ;
          // FEccentricitySq is set to zero before datumChanged, so the base reaction works with a
          // sphere.
          FEccentricitySq                   = 0 ;
          datumChanged (  );
        }
        #endregion Constructor

        #region CreateCopy
		/// <summary>
        /// Create a clone of the projection.
		/// </summary>
		/// <returns>Clone of projection.</returns>
        public override DRAROVEL_CSProjAbstract CreateCopy (
        )
        {
            DRAROVEL_CSProjAbstract res;

          res = new DRAROVEL_CSProjTransverseCentralCylindrical ( EPSG,WKT)
              ;
          return res;
        }

		/// <inheritdoc/>
        public override void Project3D_Ref (
            ref DRAROVEL_Point3D _coords
        )
        {
          double cos_c, sin_c1, v ;
          double p_x = 0 , p_y = 0 ;

          projectPre ( _coords , ref p_x , ref p_y );
          if ( !FIsValid )
          {
            projectPost ( ref _coords, 1.7e+308, 1.7e+308 );
            return;
          }

          // cos_c = cos(p_y) · sin(p_x); sin_c1 = 1 - cos_c² is the squared denominator of v.
          cos_c = LorlaRel.RTL.__Global . Cos ( p_y ) *
                  LorlaRel.RTL.__Global . Sin ( p_x );
          sin_c1 = 1 - cos_c * cos_c ;
          // When cos_c² is within 1e-10 of 1, v would divide by nearly zero, so FError is set to
          // 100 and the sentinel is written instead. Example: p_y = 0 and sin p_x = 1 give cos_c =
          // 1 and sin_c1 = 0.
          if ( sin_c1 < 1e-10 )
          {
            FError = 100;
            projectPost ( ref _coords, 1.7e+308, 1.7e+308 );
            return;
          }

          // Example: p_x = 0 gives cos_c = 0, so v = 0, and atan2(tan p_y, 1) returns p_y itself.
          v = cos_c / LorlaRel.RTL.__Global . Sqrt ( sin_c1 );
          // ArcTan2 takes the quadrant from the sign of cos(p_x), so points with cos(p_x) < 0 land
          // on the far side of the output y range.
          p_y = LorlaRel.RTL.__Global . ArcTan2 (
                      LorlaRel.RTL.__Global . Tan ( p_y ) ,
                      LorlaRel.RTL.__Global . Cos ( p_x )
                    ) ;
          projectPost ( ref _coords, v, p_y);
        }
        #endregion Project3D_Ref

        #region GetMetaClass()
		/// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract . MetaClass GetMetaClass (
        )
        {
          // Returns this class's singleton metaclass.
          return DRAROVEL_CSProjTransverseCentralCylindrical . MetaClass . Instance    ;
        }
        #endregion GetMetaClass ()

    /// <summary>
    /// Projection's metaclass.
    /// </summary>
    public class MetaClass : DRAROVEL_CSProjAbstract . MetaClass
    {
        ///<summary>
        /// Instance of metaclass.
        /// </summary>
        public static readonly DRAROVEL_CSProjTransverseCentralCylindrical . MetaClass Instance
                             ;

        /// <inheritdoc/>
        static MetaClass (
        )
        {
           // Runs once before first access to Instance.
           Instance = new DRAROVEL_CSProjTransverseCentralCylindrical . MetaClass  (  )
                    ;
        }

        /// <inheritdoc/>
        protected internal MetaClass (
        ) : base (
        )
        {
        }

        /// <inheritdoc/>
        public override System.Type ActualType (
        )
        {
          return typeof ( DRAROVEL_CSProjTransverseCentralCylindrical )    ;
        }

        /// <inheritdoc/>
        public override object @new (
           int _epsg ,
           string _wkt
        )
        {
          return new DRAROVEL_CSProjTransverseCentralCylindrical (
                     _epsg ,
                     _wkt
                 )       ;
        }
    }
    } // END class DRAROVEL_CSProjTransverseCentralCylindrical

    /// <summary>
    ///   TransverseCylindricalEqualArea projection.
    /// </summary>
    public class DRAROVEL_CSProjTransverseCylindricalEqualArea : DRAROVEL_CSProjAbstract
    {
        #region overrided
        /// <summary>
        /// Reciprocal of the scale factor FK0. The forward x and the inverse y are multiplied by
        /// it.
        /// </summary>
        internal double C1;
		/// <summary>
		///   React to datum changes.
		/// </summary>
        protected internal override void datumChanged (
        )
        {
          base . datumChanged (  ) ;
          // FK0 and C1 both come from FParameters.ScaleFactor; a zero factor makes C1 infinite in
          // double arithmetic.
          FK0  = FParameters . ScaleFactor ;
          C1   = 1 / FK0 ;
          // This variant passes eight bounds to set_Validity instead of the four the other classes
          // use.
          set_Validity ( FParameters . CentralMeridian,
                          1.570621793869697,
                          -3.141418120664594,
                          3.141418120664594,
                          0,
                          1.570621793869697,
                          -1.570621793869697,
                          1.570621793869697
                        );
        }

        #endregion overrided
        #region Constructor
		/// <summary>
		///   Constructor.
		/// </summary>
		/// <param name="_epsg">
		/// EPSG code
        /// </param>
        /// <param name="_wkt">
        /// associated WKT
        /// </param>
        //Constructor
        public DRAROVEL_CSProjTransverseCylindricalEqualArea(
            int _epsg ,
            string _wkt
        ) : base ( _epsg ,_wkt )
        {
          FSubtype              = DRAROVEL_CSProjType . CylindricalTransverse ;
          FParametersSet        = 271 ;
          FIsPureCylindrical    = false ;
          FIsRevertible         = true ;
          FIsEllipsoid          = false ;
          FIsSpheroid           = true ;
          FDescription          = "" ;
          datumChanged (  );
        }
        #endregion Constructor

        #region CreateCopy
		/// <summary>
        /// Create a clone of the projection.
		/// </summary>
		/// <returns>Clone of projection.</returns>
        public override DRAROVEL_CSProjAbstract CreateCopy (
        )
        {
            DRAROVEL_CSProjAbstract res;

          res = new DRAROVEL_CSProjTransverseCylindricalEqualArea ( EPSG,WKT)
              ;
          return res;
        }
        #endregion CreateCopy

        #region Project3D_Ref
		/// <inheritdoc/>
        public override void Project3D_Ref (
            ref DRAROVEL_Point3D _coords
        )
        {
          double cosphi ;
          double x ;
          double y = 0 , x_orig = 0 , y_orig = 0 ;

          projectPre ( _coords , ref x_orig , ref y_orig );
          if ( !FIsValid )
          {
            projectPost ( ref _coords, 1.7e+308, 1.7e+308 );
            return;
          }

          cosphi = LorlaRel.RTL.__Global . Cos ( y_orig );
          // Sine and cosine use the unscaled angles; the scale is applied only at the end. Example
          // with FK0 = 1, FLat0 = 0, x_orig = 0.5, y_orig = 0: x = sin 0.5 ≈ 0.4794 and y =
          // atan2(0, cos 0.5) = 0.
          x = C1 * cosphi * LorlaRel.RTL.__Global . Sin ( x_orig );
          y = FK0 * ( LorlaRel.RTL.__Global . ArcTan2 ( LorlaRel.RTL.__Global . Tan ( y_orig ) , LorlaRel.RTL.__Global . Cos ( x_orig ) ) - FLat0 );
          projectPost ( ref _coords, x, y );
        }
        #endregion Project3D_Ref

        #region Unproject3D_Ref
        public override void Unproject3D_Ref (
            ref DRAROVEL_Point3D _coords
        )
        {
          double t ;
          double sC1, y ;
          double x_orig = 0 , y_orig = 0 ;

          unprojectPre ( _coords , ref x_orig , ref y_orig );
          // Undoes the forward scaling: y is multiplied by C1 (divided by FK0) and FLat0 is added
          // back, while x is multiplied by FK0.
          y_orig = y_orig * C1 + FLat0 ;
          x_orig *= FK0 ;
          // sC1 = sqrt(1 - x²) recovers the cosine term. Continuing the example: sqrt(1 - 0.4794²)
          // ≈ 0.8776, t = asin(0) = 0 and atan2(0.4794, 0.8776) ≈ 0.5, the starting x.
          sC1       = LorlaRel.RTL.__Global . Sqrt ( 1 - x_orig * x_orig ) ;
          t     = LorlaRel.RTL.__Global . ArcSin ( sC1 * LorlaRel.RTL.__Global . Sin ( y_orig ) );
          y     = LorlaRel.RTL.__Global . ArcTan2 ( x_orig , sC1 * LorlaRel.RTL.__Global . Cos ( y_orig ));
          // Output order: y (the atan2 result) goes out as x and t as y.
          unprojectPost ( ref _coords , y, t ) ;
        }
        #endregion Unproject3D_Ref

        #region GetMetaClass()
		/// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract . MetaClass GetMetaClass (
        )
        {
          // Returns this class's singleton metaclass.
          return DRAROVEL_CSProjTransverseCylindricalEqualArea . MetaClass . Instance    ;
        }
        #endregion GetMetaClass ()

    /// <summary>
    /// Projection's metaclass.
    /// </summary>
    public class MetaClass : DRAROVEL_CSProjAbstract . MetaClass
    {
        ///<summary>
        /// Instance of metaclass.
        /// </summary>
        public static readonly DRAROVEL_CSProjTransverseCylindricalEqualArea . MetaClass Instance
                             ;

        /// <inheritdoc/>
        static MetaClass (
        )
        {
           // Runs once before first access to Instance.
           Instance = new DRAROVEL_CSProjTransverseCylindricalEqualArea . MetaClass  (  )
                    ;
        }

        /// <inheritdoc/>
        protected internal MetaClass (
        ) : base (
        )
        {
        }

        /// <inheritdoc/>
        public override System.Type ActualType (
        )
        {
          return typeof ( DRAROVEL_CSProjTransverseCylindricalEqualArea )    ;
        }

        /// <inheritdoc/>
        public override object @new (
           int _epsg ,
           string _wkt
        )
        {
          return new DRAROVEL_CSProjTransverseCylindricalEqualArea (
                     _epsg ,
                     _wkt
                 )       ;
        }
    }
    } // END class DRAROVEL_CSProjTransverseCylindricalEqualArea

    /// <summary>
    ///   UrmaevV projection.
    /// </summary>
    public class DRAROVEL_CSProjUrmaev_V : DRAROVEL_CSProjAbstract
    {
        #region overrided
        /// <summary>
        /// Factor on x in Project3D_Ref, derived from Custom3 and Custom1 in datumChanged.
        /// </summary>
        internal double C1 ;

        /// <summary>
        /// Overall y scale, 1 / (C1 · C4).
        /// </summary>
        internal double C2 ;
        /// <summary>
        /// Copy of Custom2; it weights the squared angle in the y polynomial.
        /// </summary>
        internal double C3 ;
        /// <summary>
        /// Copy of Custom1; it scales the sine before aasin.
        /// </summary>
        internal double C4 ;
		/// <summary>
		///   React to datum changes.
		/// </summary>
        protected internal override void datumChanged (
        )
        {
          double sq ;
          double t ;
          base . datumChanged (  );
          // Assigned after the base reaction, so FEccentricitySq is zero after every datum change,
          // whatever the base step stored.
          FEccentricitySq = 0 ;
          C4  = FParameters . Custom1 ;
          C3  = FParameters . Custom2 ;
          sq  = FParameters . Custom3 ;
          // Example with the defaults n = 0.8, alpha = 0.5: t = 0.8 · sin 0.5 ≈ 0.3835, C1 = cos
          // 0.5 / sqrt(1 - 0.1471) ≈ 0.8776 / 0.9235 ≈ 0.9503, and C2 = 1 / (0.9503 · 0.8) ≈
          // 1.3154. A Custom1 of zero makes C2 infinite.
          t   = C4 * LorlaRel.RTL.__Global . Sin ( sq ) ;
          C1  = LorlaRel.RTL.__Global . Cos(sq) / LorlaRel.RTL.__Global . Sqrt ( 1 - t * t ) ;
          C2  = 1 / ( C1 * C4 ) ;
        }

        #endregion overrided
        #region Constructor
		/// <summary>
		///   Constructor.
		/// </summary>
		/// <param name="_epsg">
		/// EPSG code
        /// </param>
        /// <param name="_wkt">
        /// associated WKT
        /// </param>
        //Constructor
        public DRAROVEL_CSProjUrmaev_V(
            int _epsg ,
            string _wkt
        ) : base ( _epsg ,_wkt )
        {
          FSubtype              = DRAROVEL_CSProjType . Pseudocylindrical ;
          FParametersSet        = 3670031 ;
          FIsPureCylindrical    = false ;
          FIsRevertible         = false ;
          FIsEllipsoid          = false ;
          FIsSpheroid           = true ;
          FDescription          = "" ;

          // Names of the three custom parameters.
          FParameters.Custom1Name = new string ( 'n', 1 ) ;
          FParameters.Custom2Name = new string ( 'q', 1 ) ;
          FParameters.Custom3Name = "alpha";

          // Defaults n = 0.8, q = 1/3, alpha = 0.5. datumChanged reads these values, so they must
          // be set before the call that follows.
          FParameters.Custom1 = 0.8;
          FParameters.Custom2 = 0.33333333333333333;
          FParameters.Custom3 = 0.5;
          datumChanged (  );
        }
        #endregion Constructor

        #region CreateCopy
		/// <summary>
        /// Create a clone of the projection.
		/// </summary>
		/// <returns>Clone of projection.</returns>
        public override DRAROVEL_CSProjAbstract CreateCopy (
        )
        {
            DRAROVEL_CSProjAbstract res;

          // The constructor resets Custom1 to Custom3 to their defaults, so a copy built from EPSG
          // and WKT starts with those values.
          res = new DRAROVEL_CSProjUrmaev_V ( EPSG,WKT)
              ;
          return res;
        }
        #endregion CreateCopy

        #region Project3D_Ref
		/// <inheritdoc/>
        public override void Project3D_Ref(
            ref DRAROVEL_Point3D _coords
        )
        {
          double x, y ;
          double x_orig = 0 , y_orig = 0 ;

          projectPre ( _coords , ref x_orig , ref y_orig );
          if ( !FIsValid )
          {
            projectPost ( ref _coords, 1.7e+308, 1.7e+308 );
            return;
          }

          // y_orig becomes the auxiliary angle aasin(C4 · sin y). x keeps a copy of it, which is
          // squared for the polynomial while y_orig stays linear.
          y_orig = aasin ( C4 * LorlaRel.RTL.__Global . Sin ( y_orig ) );
          x = y_orig ;
          // x output = C1 · x_orig · cos(auxiliary angle).
          x_orig = C1 * x_orig * LorlaRel.RTL.__Global . Cos ( y_orig ) ;
          x = LorlaRel.RTL.__Global . Sqr ( x ) ;
          // y output = C2 · a · (1 + C3 · a²), with a the auxiliary angle. Example with the
          // defaults and a = 0.5: 1.3154 · 0.5 · (1 + 0.0833) ≈ 0.7125.
          y = y_orig * ( 1 + x * C3 ) * C2 ;
          projectPost ( ref _coords, x_orig, y);
        }
        #endregion Project3D_Ref

        #region GetMetaClass()
		/// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract . MetaClass GetMetaClass (
        )
        {
          // Returns this class's singleton metaclass.
          return DRAROVEL_CSProjUrmaev_V . MetaClass . Instance    ;
        }
        #endregion GetMetaClass ()

    /// <summary>
    /// Projection's metaclass.
    /// </summary>
    public class MetaClass : DRAROVEL_CSProjAbstract . MetaClass
    {
        ///<summary>
        /// Instance of metaclass.
        /// </summary>
        public static readonly DRAROVEL_CSProjUrmaev_V . MetaClass Instance
                             ;
        /// <inheritdoc/>
        static MetaClass (
        )
        {
           // Runs once before first access to Instance.
           Instance = new DRAROVEL_CSProjUrmaev_V . MetaClass  (  )
                    ;
        }

        /// <inheritdoc/>
        protected internal MetaClass (
        ) : base (
        )
        {
        }

        /// <inheritdoc/>
        public override System.Type ActualType (
        )
        {
          return typeof ( DRAROVEL_CSProjUrmaev_V )    ;
        }

        /// <inheritdoc/>
        public override object @new (
           int _epsg ,
           string _wkt
        )
        {
          // Factory that creates this projection from an EPSG code and WKT; the new object gets
          // the constructor's default custom parameters.
          return new DRAROVEL_CSProjUrmaev_V (
                     _epsg ,
                     _wkt
                 )       ;
        }
    }
    } // END class DRAROVEL_CSProjUrmaev_V

}
//==================================== END =====================================
