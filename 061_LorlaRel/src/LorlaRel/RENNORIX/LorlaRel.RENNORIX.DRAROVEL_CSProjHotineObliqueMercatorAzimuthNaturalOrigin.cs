/*
 * Implements this projection by handing all the work to an inner projection chosen from the
 * current azimuth. Each run of datumChanged frees the old inner object and builds a new one: an
 * azimuth within 1e-7 radians of 90 degrees selects the Swiss Oblique Mercator, and any other
 * azimuth selects the Hotine two-point class with useAzimuth set. The outer parameters and datum
 * are then copied inward. Projection calls forward to the inner object and copy back its error.
 * The constructor calls datumChanged, so the inner object exists before the first projection call.
 */
using System;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Hotine Oblique Mercator (with azimuth and natural origin).
	/// </summary>
	public class DRAROVEL_CSProjHotineObliqueMercatorAzimuthNaturalOrigin : DRAROVEL_CSProjAbstract
	{

		   #region rtl

		   /// <summary>
		   /// Metaclass that lets callers create this projection from an EPSG code and WKT without
		   /// naming the type.
		   /// </summary>
		   public class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
		   {
				// metaclass singleton
				public static readonly DRAROVEL_CSProjHotineObliqueMercatorAzimuthNaturalOrigin.MetaClass Instance =
					new DRAROVEL_CSProjHotineObliqueMercatorAzimuthNaturalOrigin.MetaClass() ;

				#pragma warning disable 1591
				protected internal MetaClass() : base() {}
				#pragma warning restore 1591

				public override Type ActualType()
				{
					return typeof( DRAROVEL_CSProjHotineObliqueMercatorAzimuthNaturalOrigin ) ;
				}

				public override Object @new(
					int _epsg ,
					String _wkt
				)
				{
					return new DRAROVEL_CSProjHotineObliqueMercatorAzimuthNaturalOrigin(
                        _epsg ,
						_wkt
					) ;
				}

			};

		   #endregion
		   
		   #region Private

			/// <summary>
			/// Projection variant that performs the actual work.
			/// </summary>
			internal DRAROVEL_CSProjAbstract subProjection;

		   #endregion Private
		
		  #region Protected

			/// <inheritdoc/>
			protected internal override void datumChanged()
			{
				// FreeObject takes an object by ref, so the field goes through a local, and
				// whatever FreeObject leaves there is cast back into the field.
				object obj = subProjection ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				subProjection = obj as DRAROVEL_CSProjAbstract ;

				// HOM with azimuth = 90 is a Swiss Oblique Mercator
				if ( Math.Abs( FParameters.Azimuth - ( Math.PI / 2 ) ) < 1e-7
				)
					subProjection = new DRAROVEL_CSProjSwissObliqueMercator(
						0,
						""
					) ;
				else
				{
                    // Any azimuth not near 90 degrees, such as the 60 degree default, ends up
                    // here.
                    subProjection = new DRAROVEL_CSProjHotineObliqueMercatorTwoPoint(
						0,
						""
					) ;
					( subProjection as DRAROVEL_CSProjHotineObliqueMercatorTwoPoint ).useAzimuth = true ;
				}

				// The new inner object starts from its own defaults, and only these seven
				// parameters are overwritten.
				subProjection.FParameters.LongitudeOfCenter = FParameters.LongitudeOfCenter ;
				subProjection.FParameters.LatitudeOfCenter = FParameters.LatitudeOfCenter ;
				subProjection.FParameters.FalseEasting = FParameters.FalseEasting ;
				subProjection.FParameters.FalseNorthing = FParameters.FalseNorthing ;
				subProjection.FParameters.Azimuth = FParameters.Azimuth ;
				subProjection.FParameters.XYPlaneRotation = FParameters.XYPlaneRotation ;
				subProjection.FParameters.ScaleFactor = FParameters.ScaleFactor ;

				// The parameters are already in place when the datum is handed over, and the lonC
				// reset below comes after this assignment.
				subProjection.Datum = this.Datum ;
				// The second test holds for every instance of this class or a subclass, so in
				// practice lonC is zeroed whenever the two-point variant was chosen.
				if (
					( subProjection is DRAROVEL_CSProjHotineObliqueMercatorTwoPoint ) &&
				    (this is DRAROVEL_CSProjHotineObliqueMercatorAzimuthNaturalOrigin )
				)  
				{
                    ( subProjection as DRAROVEL_CSProjHotineObliqueMercatorTwoPoint ).lonC = 0 ;
                }	
					
				// Extent and origin come from the inner projection, so they match whichever
				// variant was picked above.
				FValidityExtentWGS = subProjection.ValidityExtentWGS ;
				FValidityOriginWGS = subProjection.ValidityOriginWGS ;
			}

			/// <inheritdoc/>
			protected internal override void doDestroy()
			{
				// Releases the inner projection before base cleanup, using the same ref-local
				// pattern as datumChanged.
				object obj = subProjection ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				subProjection = obj as DRAROVEL_CSProjAbstract ;
				base.doDestroy() ;
			}
		  #endregion Protected

		   /// <summary>
	       /// Create object of HotineObliqueMercatorAzimuthNaturalOrigin.
		   /// </summary>
	       /// <param name="_epsg">
	       /// EPSG code
		   /// </param>
		   /// <param name="_wkt">
		   /// WKT string
		   /// </param>
		   public DRAROVEL_CSProjHotineObliqueMercatorAzimuthNaturalOrigin(
                int _epsg,
                String _wkt
           )
						: base(
                                _epsg,
                                _wkt
                            )
		   {
			  FSubtype                    = DRAROVEL_CSProjType.CylindricalOblique ;
			  FParametersSet              = DRAROVEL_CSProjParametersSet.LongitudeOfCenter
                                          | DRAROVEL_CSProjParametersSet.LatitudeOfCenter
                                          | DRAROVEL_CSProjParametersSet.ScaleFactor
                                          | DRAROVEL_CSProjParametersSet.Azimuth
                                          | DRAROVEL_CSProjParametersSet.XYPlaneRotation
								          | DRAROVEL_CSProjParametersSet.FalseEasting
								          | DRAROVEL_CSProjParametersSet.FalseNorthing;
			  FIsPureCylindrical          = false ;
			  FIsRevertible               = true ;

              FIsEllipsoid = true;
              FIsSpheroid = true;

			  FDescription                = "" ;
			  
              subProjection               = null ;
			  // Defaults are stored in radians: centre longitude 0, latitude 45 degrees, and
			  // azimuth and plane rotation both 60 degrees.
			  FParameters.LongitudeOfCenter = 0;
			  FParameters.LatitudeOfCenter  = LorlaRel.RTL.__Global.DegToRad( 45 ) ;
			  FParameters.Azimuth          = LorlaRel.RTL.__Global.DegToRad( 60 );
			  FParameters.XYPlaneRotation   = LorlaRel.RTL.__Global.DegToRad( 60 );

			  // Builds the inner projection. Without this call subProjection stays null, and
			  // Project3D_Ref would throw a NullReferenceException.
			  datumChanged() ;
		   }

		    /// <inheritdoc />
		    public override DRAROVEL_CSProjAbstract CreateCopy(    )
			{
				// The copy is a fresh instance built from EPSG and WKT alone, so it goes through
				// the constructor and datumChanged again.
				DRAROVEL_CSProjAbstract result = new DRAROVEL_CSProjHotineObliqueMercatorAzimuthNaturalOrigin(
				   EPSG,
				   WKT
				) ;

				return result ;
			}

		   /// <inheritdoc />
		   public override void Project3D_Ref(
                ref DRAROVEL_Point3D _coords
            )
		   {
			  // The coordinates are changed in place by the inner projection, and its Error is
			  // copied so callers can read it from this object.
			  subProjection.Project3D_Ref(
			     ref _coords
		      ) ;

			  FError = subProjection.Error ;
		   }

		   /// <inheritdoc />
		   public override void Unproject3D_Ref(
                ref DRAROVEL_Point3D _coords
            )
		   {
			  subProjection.Unproject3D_Ref(
			     ref _coords
               ) ;

			  // Same error hand-off as in Project3D_Ref.
			  FError = subProjection.Error ;
		   }

		   /// <inheritdoc />
		   public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
		   {
			   // Returns the shared singleton instead of creating a new metaclass.
			   return DRAROVEL_CSProjHotineObliqueMercatorAzimuthNaturalOrigin.MetaClass.Instance ;
		   }

	}
}
