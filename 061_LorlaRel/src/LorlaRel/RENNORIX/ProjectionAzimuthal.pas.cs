namespace LorlaRel.RENNORIX
{
  using System;

  using LorlaRel.RTL;


  /// <summary>
  /// Base class for all Stereographic projections.
  /// </summary>
  public class DRAROVEL_CSProjStereographic : DRAROVEL_CSProjAbstract
  {
    /// <summary>
    /// Latitude of true scale (absolute value).
    /// </summary>
    internal double latTrueScale;

    /// <summary>
    /// Sine of the conformal latitude of origin.
    /// </summary>
    internal double sinX1;

    /// <summary>
    /// Cosine of the conformal latitude of origin.
    /// </summary>
    internal double cosX1;

    /// <summary>
    /// Scaled radius factor (Akm1).
    /// </summary>
    internal double akm1;

    /// <summary>
    /// Northing offset of the pole; computed only if nonzero before
    /// the datum is applied.
    /// </summary>
    internal double polarOffset;

    /// <summary>
    /// The projection variant: 0 - north polar, 1 - south polar,
    /// 2 - equatorial, 3 - oblique.
    /// </summary>
    internal int projVariant;


    // Computing conformal latitude.
    // <summary>
    // Computing conformal latitude.
    // </summary>
    // <param name="_phi">Latitude.</param>
    // <param name="_sinphi">Sine of the latitude.</param>
    // <param name="_eccentricity">Eccentricity.</param>
    // <returns>
    // Computed value.
    // </returns>
    internal double ssfn( double _phi,
                          double _sinphi,
                          double _eccentricity
                        )
    {
      // The sine is scaled first, so the power term uses e·sin φ. The result is tan(π/4 + φ/2) ·
      // ((1 − e sin φ)/(1 + e sin φ))^(e/2). With _eccentricity = 0 it reduces to tan(π/4 + φ/2),
      // for example 1 at φ = 0.
      _sinphi *= _eccentricity;
      double t = Math.Tan(0.5 * ((0.5 * Math.PI) + _phi)) *
        LorlaRel.RTL.__Global.Power(
                                  (1.0 - _sinphi) / (1.0 + _sinphi),
                                  0.5 * _eccentricity
                                 );
      return t;
    }


    // <inheritdoc/>
    protected internal override void datumChanged()
    {
      double sinx = 0.0, cosx = 0.0;
      double t;

      base.datumChanged();

      FK0 = FParameters.ScaleFactor;
      latTrueScale = FParameters.StandardParallel_1;
      // The variant is chosen from |FLat0| with a 1e-10 tolerance. Within that of π/2 it is polar:
      // 0 when FLat0 ≥ 0, 1 when negative. Above 1e-10 it is oblique (3), otherwise equatorial (2).
      // Examples: FLat0 = −π/2 gives 1, 0.5 gives 3, 0 gives 2.
      t = Math.Abs(FLat0);
      if ( Math.Abs(t - (0.5 * Math.PI)) < 1.0e-10 )
      {
        if ( FLat0 < 0 )
        {
          projVariant = 1;
        }
        else
        {
          projVariant = 0;
        }
      }
      else
        if ( t > 1.0e-10 )
        {
          projVariant = 3;
        }
        else
        {
          projVariant = 2;
        }

      // Only the magnitude is used; the pole side comes from projVariant.
      latTrueScale = Math.Abs(latTrueScale);
      if ( FEccentricitySq != 0 )
      {
        switch ( projVariant )
        {
          case 2:
          case 3:
            {
              t = Math.Sin(FLat0);

              var tt = 2.0 * Math.Atan(ssfn( FLat0, t, FEccentricity )) - ( 0.5 * Math.PI );
              // t must still be the plain sine when it is handed to ssfn above. It is scaled by
              // FEccentricity only now, for the sqrt(1 − FEccentricity² sin²) term.
              t *= FEccentricity;
              akm1 = 2.0 * FK0 * Math.Cos(FLat0) / Math.Sqrt(1.0 - (t * t));
              LorlaRel.RTL.__Global.SinCos( tt, ref sinX1, ref cosX1 );
            }

            break;
          case 0:
          case 1:
            {
              LorlaRel.RTL.__Global.SinCos(latTrueScale, ref sinx, ref cosx);
              // The offset is recomputed only when it is already nonzero, so it stays zero unless
              // it is seeded before this method runs. Its value is cos(t) / sqrt(1 − FEccentricity²
              // sin²(t)), with t = latTrueScale.
              if ( polarOffset != 0 )
              {
                polarOffset = cosx / Math.Sqrt(1.0 - (FEccentricity * FEccentricity * sinx * sinx));
              }

              // With true scale at the pole, akm1 = 2·FK0 / sqrt((1+e)^(1+e)·(1−e)^(1−e)), where
              // e = FEccentricity. For e = 0 the root is 1 and akm1 = 2·FK0.
              if ( Math.Abs(latTrueScale - (0.5 * Math.PI)) < 1.0e-10 )
              {
                akm1 = 2.0 * FK0 / Math.Sqrt(
                                              LorlaRel.RTL.__Global.Power(1.0 + FEccentricity, 1.0 + FEccentricity) *
                                                LorlaRel.RTL.__Global.Power(1.0 - FEccentricity, 1.0 - FEccentricity)
                                             );
              }
              else
              {
                double sinphi = sinx;
                akm1 = (cosx / tsfnz(latTrueScale, sinphi, FEccentricity));
                sinphi *= FEccentricity;
                akm1 /= Math.Sqrt(1.0 - (sinphi * sinphi));
              }
            }

            break;
        }
      }
      else
      {
        switch ( projVariant )
        {
          case 2:
            akm1 = 2.0 * FK0;
            break;
          case 3:
            // The spherical oblique case uses FLat0 itself rather than a conformal latitude. The
            // equatorial case leaves sinX1 and cosX1 unchanged, since the spherical formulas for
            // it never read them.
            LorlaRel.RTL.__Global.SinCos( FLat0, ref sinX1, ref cosX1 );
            akm1 = 2.0 * FK0;
            break;
          case 0:
          case 1:
            // The cos/tan form divides by tan(π/4 − t/2), which is zero at t = π/2, so the pole
            // case falls back to 2·FK0. Example: t = 60° gives 0.5 / tan(15°) ≈ 0.5 / 0.2679 ≈
            // 1.866.
            if ( Math.Abs(latTrueScale - (0.5 * Math.PI)) >= 1.0e-10 )
            {
              akm1 = Math.Cos(latTrueScale) / Math.Tan((0.25 * Math.PI) - (0.5 * latTrueScale));
            }
            else
            {
              akm1 = 2.0 * FK0;
            }

            break;
        }
      }

      // The latitude bounds for variant 1 are those for variant 0, mirrored and negated.
      // Equatorial and oblique pass LatitudeOfOrigin where the polar cases pass 0.
      switch ( projVariant )
      {
        case 0:
          set_Validity(
                       FParameters.CentralMeridian,
                       3.141418120664594,
                       -3.141418120664594,
                       3.141418120664594,
                       0.0,
                       3.141418120664594,
                       -1.0470230182713982,
                       1.570621793869697
                      );
          break;

        case 1:
          set_Validity(
                       FParameters.CentralMeridian,
                       3.141418120664594,
                       -3.141418120664594,
                       3.141418120664594,
                       0.0,
                       3.141418120664594,
                       -1.570621793869697,
                       1.0470230182713982
                      );
          break;

        case 2:
        case 3:
          set_Validity(
                       FParameters.CentralMeridian,
                       2.7923522702657277,
                       -3.141418120664594,
                       3.141418120664594,
                       FParameters.LatitudeOfOrigin,
                       1.570621793869697,
                       -1.570621793869697,
                       1.570621793869697
                      );
          break;
      }
    }

    /// <summary>
    /// Class constructor.
    /// </summary>
    /// <param name="_epsg">
    /// EPSG equivalent.
    /// </param>
    /// <param name="_wkt">
    /// WKT equivalent.
    /// </param>
    public DRAROVEL_CSProjStereographic( int _epsg,
                                     string _wkt
                                   )
                                         : base(_epsg, _wkt)
    {
      FSubtype = DRAROVEL_CSProjType.Azimuthal;

      FParametersSet =
        DRAROVEL_CSProjParametersSet.CentralMeridian |
        DRAROVEL_CSProjParametersSet.LatitudeOfOrigin |
        DRAROVEL_CSProjParametersSet.FalseEasting |
        DRAROVEL_CSProjParametersSet.FalseNorthing |
        DRAROVEL_CSProjParametersSet.StandardParallel_1 |
        DRAROVEL_CSProjParametersSet.ScaleFactor;

      FIsPureCylindrical = false;
      FIsRevertible = true;
      FIsEllipsoid = true;
      FIsSpheroid = true;
      FDescription = "";

      polarOffset = 0;
      // datumChanged is virtual, so when a subclass is built this call runs the subclass override
      // before the subclass constructor body has set its own parameters. Every subclass
      // constructor therefore calls datumChanged again at its end.
      datumChanged();
    }

    // <inheritdoc />
    public override DRAROVEL_CSProjAbstract CreateCopy()
    {
      var proj = new DRAROVEL_CSProjStereographic( EPSG, WKT );
      return proj;
    }


    // <inheritdoc />
    public override void Project3D_Ref( 
                                        ref DRAROVEL_Point3D _coords 
                                      )
    {
      double cosphi = 0;
      double sinlam = 0;
      double coslam = 0;
      double rho = 0;
      double sinphi = 0;
      double X0 = 0.0;
      double Y0 = 0.0;

      double lon = 0.0, lat = 0.0;

      projectPre( _coords, ref lon, ref lat );

      // When FIsValid is false nothing is projected, and both coordinates are passed on as 1.7e308,
      // the same value the error paths use.
      if ( !FIsValid )
      {
        projectPost( ref _coords, 1.7e308, 1.7e308 );
        return;
      }

      if ( FEccentricitySq != 0 )
      {
        LorlaRel.RTL.__Global.SinCos( lon, ref sinlam, ref coslam );
        sinphi = Math.Sin(lat);
        double mucos = 0.0;
        double x;

        if ( ( projVariant == 3 ) || ( projVariant == 2 ) )
        {
          // With FEccentricity = 0, ssfn is tan(π/4 + φ/2), so this returns φ unchanged.
          lat = 2.0 * Math.Atan(ssfn( lat, sinphi, FEccentricity )) - ( Math.PI * 0.5 );
          // SinCos fills the sine first, so mucos holds the sine of the conformal latitude and
          // cosphi its cosine. From here on, lat is the conformal latitude, not the input
          // latitude.
          LorlaRel.RTL.__Global.SinCos( lat, ref mucos, ref cosphi );
        }
        else
        {
          mucos = 0.0;
        }

        switch ( projVariant )
        {
          case 2:
            // X0 is only a shared scale factor here. It becomes the easting after the switch, as
            // x·sinlam.
            X0 = akm1 / (1.0 + (cosphi * coslam));
            Y0 = X0 * mucos;
            x = X0 * cosphi;
            break;
          case 3:
            X0 = akm1 / (cosX1 * (1.0 + (sinX1 * mucos) + (cosX1 * cosphi * coslam)));
            Y0 = X0 * (cosX1 * mucos - (sinX1 * cosphi * coslam));
            x = X0 * cosphi;
            break;
          case 0:
          case 1:
            // The south case negates lat, sinphi and coslam so that it can share the north
            // formula. In this branch variant 1 is the one flipped, while the spherical branch
            // flips variant 0.
            if ( projVariant == 1 )
            {
              lat = -lat;
              coslam = -coslam;
              sinphi = -sinphi;
            }

            x = akm1 * tsfnz(lat, sinphi, FEccentricity);
            // polarOffset is zero unless it was seeded, and when nonzero it shifts every northing
            // by that amount.
            Y0 = -( x * coslam + polarOffset );
            break;
          default:
            x = 0;
            Y0 = 0;
            break;
        }

        // This applies to every case. The default case leaves x = 0, so its easting is 0.
        x *= sinlam;
        X0 = x;

      }
      else
      {
        // spherical

        LorlaRel.RTL.__Global.SinCos( lat, ref sinphi, ref cosphi );
        LorlaRel.RTL.__Global.SinCos( lon, ref sinlam, ref coslam );

        switch ( projVariant )
        {
          case 2:
          case 3:
            if ( projVariant == 2 )
            {
              rho = 1.0 + (cosphi * coslam);
            }
            else
            {
              rho = 1.0 + (sinX1 * sinphi) + (cosX1 * cosphi * coslam);
            }

            // The denominator is 1 plus the cosine of the arc from the centre. It reaches zero at
            // the antipode of the centre, which has no finite image, so such points get FError =
            // 100.
            if ( rho <= 1e-10 )
            {
              FError = 100;
              projectPost( ref _coords, 1.7e308, 1.7e308 );
              return;
            }

            rho = akm1 / rho;
            X0 = rho * cosphi * sinlam;

            if ( projVariant == 2 )
            {
              rho *= sinphi;
            }
            else
            {
              rho *= cosX1 * sinphi - (sinX1 * cosphi * coslam);
            }

            Y0 = rho;
            break;
          case 0:
          case 1:
            // Here the north case is the one flipped. rho = akm1·tan(π/4 + lat/2) with lat
            // negated, so the north pole maps to 0 and the equator to akm1. Negating coslam puts
            // the meridian lon = 0 at negative northing.
            if ( projVariant == 0 )
            {
              coslam = -coslam;
              lat = -lat;
            }

            rho = akm1 * Math.Tan( (0.25 * Math.PI) + (0.5 * lat) );
            X0 = sinlam * rho;
            rho *= coslam;
            Y0 = rho;
            break;
          default:
            X0 = 0;
            Y0 = 0;
            break;
        }
      }

      projectPost( ref _coords, X0, Y0 );
    }


    // <inheritdoc />
    public override void Unproject3D_Ref( 
                                          ref DRAROVEL_Point3D _coords 
                                        )
    {
      double rho;
      double cosz = 0;
      double sinz = 0, sinx = 0, cosx = 0;
      double c = 0;
      double h, i;
      double X0 = 0.0;
      double Y0 = 0.0;
      int n;
      double del_phi;
      double lon = 0.0, lat = 0.0;

      unprojectPre( _coords, ref lon, ref lat );

      if ( FEccentricitySq != 0 )
      {
        // ellipsoidal

        lat += polarOffset;
        rho = LorlaRel.RTL.__Global.Hypot( lon, lat );

        if ( ( projVariant == 2 ) || ( projVariant == 3 ) )
        {
          c = 2.0 * Math.Atan2(rho * cosX1, akm1);
          LorlaRel.RTL.__Global.SinCos( c, ref sinx, ref cosx );
          // At the centre rho is 0, so the term divided by rho is dropped and cos c = 1. The
          // result is asin(sinX1), the conformal latitude of origin.
          if ( rho == 0 )
          {
            del_phi = Math.Asin(cosx * sinX1);
          }
          else
          {
            del_phi = Math.Asin((cosx * sinX1) + (lat * sinx * cosX1 / rho));
          }

          cosz = Math.Tan(0.5 * ((0.5 * Math.PI) + del_phi));
          sinz = del_phi;
          // lon and lat are reused as the numerator and denominator of the longitude atan2 below,
          // so after this they no longer hold map coordinates.
          lon *= sinx;
          lat = rho * cosX1 * cosx - (lat * sinX1 * sinx);
          i = 0.5 * Math.PI;
          h = 0.5 * FEccentricity;
        }
        else
        {
          // North (0) negates the northing here and south (1) negates the latitude after the loop.
          // This matches the sign handling of Project3D_Ref.
          if ( projVariant == 0 )
          {
            lat = -lat;
          }

          // Polar start: cosz = −rho/akm1, and the first guess is π/2 − 2·atan(cosz).
          cosz = -rho / akm1;
          sinz = 0.5 * Math.PI - (2.0 * Math.Atan(cosz));
          i = -0.5 * Math.PI;
          h = -0.5 * FEccentricity;
        }

        double xx = 0.0;
        n = 8;
        // Fixed-point iteration for the geodetic latitude, starting from sinz. Equatorial and
        // oblique use h = FEccentricity/2 and i = π/2, the inverse of the ssfn factor; polar uses the
        // negated pair. The loop stops when two passes differ by less than 1e-10 and runs at most
        // eight passes.
        while ( n > 0 )
        {
          --n;
          sinx = FEccentricity * Math.Sin(sinz);
          xx = 2.0 * Math.Atan(cosz * Math.Pow((1.0 + sinx) / (1.0 - sinx), h)) - i;
          if ( Math.Abs(sinz - xx) < 1e-10 )
          {
            break;
          }

          sinz = xx;
        }

        // When n has reached zero the loop counts as not converged. The point is then passed on
        // with 1.7e308 for both coordinates and FError = 100.
        if ( n <= 0 )
        {
          FError = 100;
          unprojectPost( ref _coords, 1.7e308, 1.7e308 );
          return;
        }

        X0 = xx;
        if ( projVariant == 1 )
        {
          X0 = -X0;
        }

        // Longitude is undefined at the centre, so it is pinned to 0 when both atan2 arguments are
        // zero.
        if ( ( lon == 0 ) && ( lat == 0 ) )
        {
          Y0 = 0.0;
        }
        else
        {
          Y0 = Math.Atan2(lon, lat);
        }
      }
      else
      {
        // spherical

        h = LorlaRel.RTL.__Global.Hypot( lon, lat );

        // h / akm1 is tan(c/2), so any finite ratio gives an arc c below π from the centre, and
        // only an undefined ratio is refused. Example: h = akm1 gives c = 2·atan(1) = π/2, which in the
        // north polar case is latitude 0.
        if ( double.IsNaN(h / akm1) )
        {
          FError = 100;
          unprojectPost( ref _coords, 1.7e308, 1.7e308 );
          return;
        }

        c = 2.0 * Math.Atan(h / akm1);
        // SinCos fills the sine first, so cosz receives sin c and sinz receives cos c. The
        // formulas below depend on that order.
        LorlaRel.RTL.__Global.SinCos( c, ref cosz, ref sinz );
        Y0 = 0.0;
        switch ( projVariant )
        {
          case 2:

            if ( Math.Abs(h) <= 1e-10 )
            {
              X0 = 0.0;
            }
            else
            {
              X0 = Math.Asin(lat * cosz / h);
            }

            if ( ( sinz != 0 ) || ( lon != 0 ) )
            {
              Y0 = Math.Atan2(lon * cosz, sinz * h);
            }

            break;
          case 3:
            // At the centre the latitude is FLat0 itself.
            if ( Math.Abs(h) <= 1e-10 )
            {
              X0 = FLat0;
            }
            else
            {
              X0 = Math.Asin(sinz * sinX1 + (lat * cosz * cosX1 / h));
            }

            // This is the longitude denominator, cos c − sinX1·sin φ. Longitude stays 0 when both
            // it and lon are zero.
            sinx = sinz - (sinX1 * Math.Sin(X0));
            if ( ( sinx != 0 ) || ( lon != 0 ) )
            {
              Y0 = Math.Atan2(lon * cosz * cosX1, sinx * h);
            }

            break;
          case 0:
          case 1:
            // Undoes the north flip of Project3D_Ref. The latitude is then asin(sinz) for north
            // and asin(−sinz) for south, with sinz holding cos c.
            if ( projVariant == 0 )
            {
              lat = -lat;
            }

            if ( Math.Abs(h) <= 1e-10 )
            {
              X0 = FLat0;
            }
            else if ( projVariant == 1 )
            {
              X0 = Math.Asin(-sinz);
            }
            else
            {
              X0 = Math.Asin(sinz);
            }

            if ( ( lon == 0 ) && ( lat == 0 ) )
            {
              Y0 = 0.0;
            }
            else
            {
              Y0 = Math.Atan2(lon, lat);
            }

            break;
        }
      }

      // X0 holds the latitude and Y0 the longitude, hence the swapped order.
      unprojectPost( ref _coords, Y0, X0 );
    }


    /// <summary>
    /// Gets class MetaClass.
    /// MetaClass is a class that describes the structure of another
    /// class and its behavior.
    /// </summary>
    /// <returns>
    /// MetaClass for current class.
    /// </returns>
    public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
    {
      return MetaClass.Instance;
    }


    /// <summary>
    /// MetaClass is a class that describes the structure of another
    /// class and its behavior.
    /// </summary>
    public new class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
    {
      /// <summary>
      /// One instance of the MetaClass.
      /// </summary>
      public static readonly MetaClass Instance;

      /// <summary>
      /// Class constructor.
      /// </summary>
      protected internal MetaClass()
      {
      }

      // <summary>
      // Class constructor.
      // </summary>
      static MetaClass()
      {
        Instance = new MetaClass();
      }

      // <summary>
      // <inheritdoc/>
      // </summary>
      // <returns>
      // System.Type
      // </returns>
      public override System.Type ActualType()
      {
        return typeof(DRAROVEL_CSProjStereographic);
      }

      // <summary>
      // <inheritdoc/>
      // </summary>
      // <returns>
      // System.Object
      // </returns>
      public override object @new( int _epsg,
                                   string _wkt
                                 )
      {
        return new DRAROVEL_CSProjStereographic( _epsg, _wkt );
      }
    }

  }

  /// <summary>
  /// Polar Stereographic
  /// </summary>
  public class DRAROVEL_CSProjPolarStereographic : DRAROVEL_CSProjStereographic
  {

    // <inheritdoc/>
    protected internal override void datumChanged()
    {
      // StandardParallel_1 takes the incoming LatitudeOfOrigin before that value is forced to a
      // pole; swapping the two steps would always copy ±π/2. Because LatitudeOfOrigin is rewritten
      // in place, any later call copies the pole itself.
      FParameters.StandardParallel_1 = FParameters.LatitudeOfOrigin;

      // Zero and northern latitudes select the north pole.
      if ( FParameters.LatitudeOfOrigin >= 0 )
      {
        FParameters.LatitudeOfOrigin = 0.5 * Math.PI;
      }
      else
      {
        FParameters.LatitudeOfOrigin = -0.5 * Math.PI;
      }

      base.datumChanged();

      // This replaces the validity area set by the base, choosing it by the pole actually in use.
      if ( FParameters.LatitudeOfOrigin > 0 )
      {
        set_Validity(
                     FParameters.CentralMeridian,
                     3.141418120664594,
                     -3.141418120664594,
                     3.141418120664594,
                     0.0,
                     3.141418120664594,
                     -1.0470230182713982,
                     1.570621793869697
                    );
      }
      else
      {
        set_Validity(
                     FParameters.CentralMeridian,
                     3.141418120664594,
                     -3.141418120664594,
                     3.141418120664594,
                     0.0,
                     3.141418120664594,
                     -1.570621793869697,
                     1.0470230182713982
                     );
      }
    }

    /// <summary>
    /// Class constructor.
    /// </summary>
    /// <param name="_epsg">
    /// EPSG equivalent.
    /// </param>
    /// <param name="_wkt">
    /// WKT equivalent.
    /// </param>
    public DRAROVEL_CSProjPolarStereographic( int _epsg,
                                          string _wkt
                                        )
                                             : base(_epsg, _wkt)
    {
      FSubtype = DRAROVEL_CSProjType.Azimuthal;

      FParametersSet =
        DRAROVEL_CSProjParametersSet.CentralMeridian |
        DRAROVEL_CSProjParametersSet.LatitudeOfOrigin |
        DRAROVEL_CSProjParametersSet.FalseEasting |
        DRAROVEL_CSProjParametersSet.FalseNorthing |
        DRAROVEL_CSProjParametersSet.ScaleFactor;

      FIsPureCylindrical = false;
      FIsRevertible = true;
      FIsEllipsoid = true;
      FIsSpheroid = false;
      FDescription = "";


      // With LatitudeOfOrigin = 0, the datumChanged call below copies 0 into StandardParallel_1
      // and selects the north pole.
      FParameters.LatitudeOfOrigin =  0 ;
      FParameters.ScaleFactor = 1 ;

      datumChanged();
    }

    // <inheritdoc/>
    public override DRAROVEL_CSProjAbstract CreateCopy()
    {
      var proj = new DRAROVEL_CSProjPolarStereographic( EPSG, WKT );
      return proj;
    }


    /// <summary>
    /// Gets class MetaClass.
    /// MetaClass is a class that describes the structure of another
    /// class and its behavior.
    /// </summary>
    /// <returns>
    /// MetaClass for current class.
    /// </returns>
    public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
    {
      return MetaClass.Instance;
    }


    /// <summary>
    /// MetaClass is a class that describes the structure of another
    /// class and its behavior.
    /// </summary>
    public new class MetaClass : DRAROVEL_CSProjStereographic.MetaClass
    {
      /// <summary>
      /// One instance of the MetaClass.
      /// </summary>
      public static readonly MetaClass Instance;

      /// <summary>
      /// Class constructor.
      /// </summary>
      protected internal MetaClass()
      {
      }

      // <summary>
      // Class constructor.
      // </summary>
      static MetaClass( )
      {
        Instance = new MetaClass();
      }

      // <summary>
      // <inheritdoc/>
      // </summary>
      // <returns>
      // System.Type
      // </returns>
      public override System.Type ActualType()
      {
        return typeof(DRAROVEL_CSProjPolarStereographic);
      }

      // <summary>
      // <inheritdoc/>
      // </summary>
      // <returns>
      // System.Object
      // </returns>
      public override object @new( int _epsg,
                                   string _wkt
                                 )
      {
        return new DRAROVEL_CSProjPolarStereographic( _epsg, _wkt );
      }
    }
  }
  /// <summary>
  /// Polar Stereographic (variant B).
  /// </summary>
  public class DRAROVEL_CSProjPolarStereographic_B : DRAROVEL_CSProjStereographic
  {

    // <inheritdoc/>
    protected internal override void datumChanged()
    {

      // The pole comes from the sign of StandardParallel_1, and zero selects the north pole.
      if ( FParameters.StandardParallel_1 < 0 )
      {
        FParameters.LatitudeOfOrigin = -0.5 * Math.PI;
      }
      else
      {
        FParameters.LatitudeOfOrigin = 0.5 * Math.PI;
      }

      base.datumChanged();

      if ( FParameters.LatitudeOfOrigin > 0 )
      {
        set_Validity(
                     FParameters.CentralMeridian,
                     3.141418120664594,
                     -3.141418120664594,
                     3.141418120664594,
                     0.0,
                     3.141418120664594,
                     -1.0470230182713982,
                     1.570621793869697
                    );
      }
      else
      {
        set_Validity(
                     FParameters.CentralMeridian,
                     3.141418120664594,
                     -3.141418120664594,
                     3.141418120664594,
                     0.0,
                     3.141418120664594,
                     -1.570621793869697,
                     1.0470230182713982
                     );
      }
    }

    /// <summary>
    /// Class constructor.
    /// </summary>
    /// <param name="_epsg">
    /// EPSG equivalent.
    /// </param>
    /// <param name="_wkt">
    /// WKT equivalent.
    /// </param>
    public DRAROVEL_CSProjPolarStereographic_B( int _epsg,
                                            string _wkt
                                          )
                                               : base(_epsg, _wkt)
    {
      FSubtype = DRAROVEL_CSProjType.Azimuthal;

      FParametersSet =
        DRAROVEL_CSProjParametersSet.CentralMeridian |
        DRAROVEL_CSProjParametersSet.FalseEasting |
        DRAROVEL_CSProjParametersSet.FalseNorthing |
        DRAROVEL_CSProjParametersSet.StandardParallel_1;

      FIsPureCylindrical = false;
      FIsRevertible = true;
      FIsEllipsoid = true;
      FIsSpheroid = false;
      FDescription = "";


      // datumChanged overwrites this from the sign of StandardParallel_1.
      FParameters.LatitudeOfOrigin = -0.5 * Math.PI;
      FParameters.ScaleFactor = 1 ;

      datumChanged();
    }

    // <inheritdoc/>
    public override DRAROVEL_CSProjAbstract CreateCopy()
    {
      var proj = new DRAROVEL_CSProjPolarStereographic_B( EPSG, WKT );
      return proj;
    }


    /// <summary>
    /// Gets class MetaClass.
    /// MetaClass is a class that describes the structure of another
    /// class and its behavior.
    /// </summary>
    /// <returns>
    /// MetaClass for current class.
    /// </returns>
    public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
    {
      return MetaClass.Instance;
    }


    /// <summary>
    /// MetaClass is a class that describes the structure of another
    /// class and its behavior.
    /// </summary>
    public new class MetaClass : DRAROVEL_CSProjStereographic.MetaClass
    {
      /// <summary>
      /// One instance of the MetaClass.
      /// </summary>
      public static readonly MetaClass Instance;

      /// <summary>
      /// Class constructor.
      /// </summary>
      protected internal MetaClass()
      {
      }

      // <summary>
      // Class constructor.
      // </summary>
      static MetaClass()
      {
        Instance = new MetaClass();
      }

      // <summary>
      // <inheritdoc/>
      // </summary>
      // <returns>
      // System.Type
      // </returns>
      public override System.Type ActualType()
      {
        return typeof(DRAROVEL_CSProjPolarStereographic_B);
      }

      // <summary>
      // <inheritdoc/>
      // </summary>
      // <returns>
      // System.Object
      // </returns>
      public override object @new( int _epsg,
                                   string _wkt
                                 )
      {
        return new DRAROVEL_CSProjPolarStereographic_B( _epsg, _wkt );
      }
    }
  }


  /// <summary>
  /// Polar Stereographic (variant C).
  /// </summary>
  public class DRAROVEL_CSProjPolarStereographic_C : DRAROVEL_CSProjStereographic
  {
    // <inheritdoc/>
    protected internal override void datumChanged()
    {

      if ( FParameters.StandardParallel_1 < 0 )
      {
        FParameters.LatitudeOfOrigin = -0.5 * Math.PI;
      }
      else
      {
        FParameters.LatitudeOfOrigin = 0.5 * Math.PI;
      }

      // Seeding a nonzero value makes the base recompute polarOffset. It must be set before
      // base.datumChanged() and on every call, because the base leaves a zero offset untouched.
      polarOffset = 1;

      base.datumChanged();

      if ( FParameters.LatitudeOfOrigin > 0 )
      {
        set_Validity(
                     FParameters.CentralMeridian,
                     3.141418120664594,
                     -3.141418120664594,
                     3.141418120664594,
                     0.0,
                     3.141418120664594,
                     -1.0470230182713982,
                     1.570621793869697
                    );
      }
      else
      {
        set_Validity(
                     FParameters.CentralMeridian,
                     3.141418120664594,
                     -3.141418120664594,
                     3.141418120664594,
                     0.0,
                     3.141418120664594,
                     -1.570621793869697,
                     1.0470230182713982
                     );
      }
    }

    /// <summary>
    /// Class constructor.
    /// </summary>
    /// <param name="_epsg">
    /// EPSG equivalent.
    /// </param>
    /// <param name="_wkt">
    /// WKT equivalent.
    /// </param>
    public DRAROVEL_CSProjPolarStereographic_C( int _epsg,
                                            string _wkt
                                          )
                                               : base(_epsg, _wkt)
    {
      FSubtype = DRAROVEL_CSProjType.Azimuthal;

      FParametersSet =
        DRAROVEL_CSProjParametersSet.CentralMeridian |
        DRAROVEL_CSProjParametersSet.FalseEasting |
        DRAROVEL_CSProjParametersSet.FalseNorthing |
        DRAROVEL_CSProjParametersSet.StandardParallel_1;

      FIsPureCylindrical = false;
      FIsRevertible = true;
      FIsEllipsoid = true;
      FIsSpheroid = false;
      FDescription = "";


      FParameters.LatitudeOfOrigin = 0.5 * Math.PI ;
      FParameters.ScaleFactor = 1 ;

      datumChanged();
    }

    // <inheritdoc/>
    public override DRAROVEL_CSProjAbstract CreateCopy()
    {
      var proj = new DRAROVEL_CSProjPolarStereographic_C( EPSG, WKT );
      return proj;
    }


    /// <summary>
    /// Gets class MetaClass.
    /// MetaClass is a class that describes the structure of another
    /// class and its behavior.
    /// </summary>
    /// <returns>
    /// MetaClass for current class.
    /// </returns>
    public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
    {
      return MetaClass.Instance;
    }


    /// <summary>
    /// MetaClass is a class that describes the structure of another
    /// class and its behavior.
    /// </summary>
    public new class MetaClass : DRAROVEL_CSProjStereographic.MetaClass
    {
      /// <summary>
      /// One instance of the MetaClass.
      /// </summary>
      public static readonly MetaClass Instance;

      /// <summary>
      /// Class constructor.
      /// </summary>
      protected internal MetaClass()
      {
      }

      // <summary>
      // Class constructor.
      // </summary>
      static MetaClass()
      {
        Instance = new MetaClass();
      }

      // <summary>
      // <inheritdoc/>
      // </summary>
      // <returns>
      // System.Type
      // </returns>
      public override System.Type ActualType()
      {
        return typeof(DRAROVEL_CSProjPolarStereographic_C);
      }

      // <summary>
      // <inheritdoc/>
      // </summary>
      // <returns>
      // System.Object
      // </returns>
      public override object @new( int _epsg,
                                   string _wkt
                                 )
      {
        return new DRAROVEL_CSProjPolarStereographic_C( _epsg, _wkt );
      }
    }
  }
  /// <summary>
  /// Universal Polar Stereographic
  /// </summary>
  public class DRAROVEL_CSProjUniversalPolarStereographic : DRAROVEL_CSProjStereographic
  {

    // <inheritdoc/>
    protected internal override void datumChanged()
    {

      if ( FParameters.LatitudeOfOrigin < 0 )
      {
        FParameters.LatitudeOfOrigin = -0.5 * Math.PI;
      }
      else
      {
        FParameters.LatitudeOfOrigin = 0.5 * Math.PI;
      }
      base.datumChanged();

      if ( FParameters.LatitudeOfOrigin > 0 )
      {
        set_Validity(
                     FParameters.CentralMeridian,
                     3.141418120664594,
                     -3.141418120664594,
                     3.141418120664594,
                     0.0,
                     3.141418120664594,
                     -1.0470230182713982,
                     1.570621793869697
                    );
      }
      else
      {
        set_Validity(
                     FParameters.CentralMeridian,
                     3.141418120664594,
                     -3.141418120664594,
                     3.141418120664594,
                     0.0,
                     3.141418120664594,
                     -1.570621793869697,
                     1.0470230182713982
                     );
      }
    }

    /// <summary>
    /// Class constructor.
    /// </summary>
    /// <param name="_epsg">
    /// EPSG equivalent.
    /// </param>
    /// <param name="_wkt">
    /// WKT equivalent.
    /// </param>
    public DRAROVEL_CSProjUniversalPolarStereographic( int _epsg,
                                                   string _wkt
                                                 )
                                                      : base(_epsg, _wkt)
    {
      FSubtype = DRAROVEL_CSProjType.Azimuthal;

      FParametersSet =
        DRAROVEL_CSProjParametersSet.LatitudeOfOrigin;

      FIsPureCylindrical = false;
      FIsRevertible = true;
      FIsEllipsoid = true;
      FIsSpheroid = true;
      FDescription = "(UPS)";

      // Same sign rule as datumChanged: negative selects the south pole, zero or positive the
      // north.
      if ( FParameters.LatitudeOfOrigin < 0 )
      {
        FParameters.LatitudeOfOrigin = -0.5 * Math.PI;
      }
      else
      {
        FParameters.LatitudeOfOrigin = 0.5 * Math.PI;
      }

      FParameters.CentralMeridian = 0.0;
      // StandardParallel_1 = π/2 below sends the base into its pole branch. With FEccentricity = 0 either
      // branch then gives akm1 = 2 × 0.994 = 1.988.
      FParameters.ScaleFactor = 0.994;
      FParameters.FalseEasting = 2000000.0;
      FParameters.FalseNorthing = 2000000.0;

      FParameters.StandardParallel_1 = 0.5 * Math.PI;

      datumChanged();
    }

    // <inheritdoc/>
    public override DRAROVEL_CSProjAbstract CreateCopy()
    {
      var proj = new DRAROVEL_CSProjUniversalPolarStereographic( EPSG, WKT );
      return proj;
    }


    /// <summary>
    /// Gets class MetaClass.
    /// MetaClass is a class that describes the structure of another
    /// class and its behavior.
    /// </summary>
    /// <returns>
    /// MetaClass for current class.
    /// </returns>
    public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
    {
      return MetaClass.Instance;
    }


    /// <summary>
    /// MetaClass is a class that describes the structure of another
    /// class and its behavior.
    /// </summary>
    public new class MetaClass : DRAROVEL_CSProjStereographic.MetaClass
    {
      /// <summary>
      /// One instance of the MetaClass.
      /// </summary>
      public static readonly MetaClass Instance;

      /// <summary>
      /// Class constructor.
      /// </summary>
      protected internal MetaClass()
      {
      }

      // <summary>
      // Class constructor.
      // </summary>
      static MetaClass()
      {
        Instance = new MetaClass();
      }

      // <summary>
      // <inheritdoc/>
      // </summary>
      // <returns>
      // System.Type
      // </returns>
      public override System.Type ActualType()
      {
        return typeof(DRAROVEL_CSProjUniversalPolarStereographic);
      }

      // <summary>
      // <inheritdoc/>
      // </summary>
      // <returns>
      // System.Object
      // </returns>
      public override object @new( int _epsg,
                                   string _wkt
                                 )
      {
        return new DRAROVEL_CSProjUniversalPolarStereographic( _epsg, _wkt );
      }
    }

  }


}
