using System;
using System.Linq;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
    public static partial class __Global
    {
        /// <summary>
        /// GIS_MAX_DOUBLE is used by some constants. Setting it to high is not
        /// always safe due to various geodetic algorithm implementation errors.
        /// We maintain it at quite conservative value instead to preventing
        /// errors and proper work.
        /// </summary>
        public const Double GIS_MAX_DOUBLE      = 1.7E+308 ;

        /// <summary>
        /// GIS_HALF_MAX_DOUBLE is used by some constants. Setting it to high is not
        /// always safe due to various geodetic algorithm implementation errors.
        /// We maintain it at quite conservative value instead to preventing
        /// errors and proper work.
        /// </summary>
        public const Double GIS_HALF_MAX_DOUBLE = 8.5E+307 ;

        /// <summary>
        /// GIS_MAX_SINGLE is used by some constants. Setting it to high is not
        /// always safe due to various geodetic algorithm implementation errors.
        /// We maintain it at quite conservative value instead to preventing
        /// errors and proper work.
        /// </summary>
        public const Double GIS_MAX_SINGLE = 3.4E+38 ;

        #region POINTS

        /// <summary>
        /// Convert 3D point to 2D point.
        /// </summary>
        /// <param name="_ptg">
        /// 3D point to be converted
        /// </param>
        /// <returns>
        /// 2D point
        /// </returns>
        public static DRAROVEL_Point GisPoint2DFrom3D( DRAROVEL_Point3D _ptg )
        {
            DRAROVEL_Point ptm ;

            ptm.X  = _ptg.X ;
            ptm.Y  = _ptg.Y ;

          return ptm ;
        }

        #endregion

        #region EXTENTS

        /// <summary>
        /// Convert (xmin.ymin) and (xmax,ymax) to DRAROVEL_Extent.
        /// </summary>
        /// <param name="_xmin">
        /// X minimum value
        /// </param>
        /// <param name="_ymin">
        /// Y minimum value
        /// </param>
        /// <param name="_xmax">
        /// X maximum value
        /// </param>
        /// <param name="_ymax">
        /// Y maximum value
        /// </param>
        /// <returns>
        /// converted extent
        /// </returns>
        public static DRAROVEL_Extent GisExtent( Double _xmin, Double _ymin,
                                            Double _xmax, Double _ymax )
        {
            DRAROVEL_Extent ext ;

            ext.XMin = _xmin;
            ext.YMin = _ymin;
            ext.XMax = _xmax;
            ext.YMax = _ymax;

          return ext ;
        }

        /// <summary>
        /// Convert (xmin.ymin.zmin) and (xmax.ymax.zmax) to DRAROVEL_Extent3D.
        /// </summary>
        /// <param name="_xmin">
        /// X minimum value
        /// </param>
        /// <param name="_ymin">
        /// Y minimum value
        /// </param>
        /// <param name="_zmin">
        /// z minimum value
        /// </param>
        /// <param name="_xmax">
        /// X maximum value
        /// </param>
        /// <param name="_ymax">
        /// Y maximum value
        /// </param>
        /// <param name="_zmax">
        /// Z maximum value
        /// </param>
        /// <returns>
        /// converted extent
        /// </returns>
        public static DRAROVEL_Extent3D GisExtent3D( Double _xmin, Double _ymin,
                                                    Double _zmin, Double _xmax,
                                                    Double _ymax, Double _zmax )
        {
            DRAROVEL_Extent3D ext ;

            ext.XMin = _xmin;
            ext.YMin = _ymin;
            ext.ZMin = _zmin;
            ext.XMax = _xmax;
            ext.YMax = _ymax;
            ext.ZMax = _zmax;
            ext.MMin = 0 ;
            ext.MMax = 0 ;

          return ext ;
        }

        /// <summary>
        /// Convert (xmin.ymin.zmin.mmin) and (xmax.ymax.zmax.mmax) to DRAROVEL_Extent3D.
        /// </summary>
        /// <param name="_xmin">
        /// X minimum value
        /// </param>
        /// <param name="_ymin">
        /// Y minimum value
        /// </param>
        /// <param name="_zmin">
        /// z minimum value
        /// </param>
        /// <param name="_mmin">
        /// measure minimum value
        /// </param>
        /// <param name="_xmax">
        /// X maximum value
        /// </param>
        /// <param name="_ymax">
        /// Y maximum value
        /// </param>
        /// <param name="_zmax">
        /// z maximum value
        /// </param>
        /// <param name="_mmax">
        /// Measure maximum value
        /// </param>
        /// <returns>
        /// converted extent
        /// </returns>
        public static DRAROVEL_Extent3D GisExtent3D( Double _xmin, Double _ymin,
                                                    Double _zmin, Double _mmin,
                                                    Double _xmax, Double _ymax,
                                                    Double _zmax, Double _mmax )
        {
            DRAROVEL_Extent3D ext ;

            ext.XMin = _xmin;
            ext.YMin = _ymin;
            ext.ZMin = _zmin;
            ext.MMin = _mmin;
            ext.XMax = _xmax;
            ext.YMax = _ymax;
            ext.ZMax = _zmax;
            ext.MMax = _mmax;

            return ext ;
        }

        /// <summary>
        /// Convert 2D exent to 3D extent with no Z, M axis values.
        /// </summary>
        /// <param name="_ext">
        /// 2D extent value to be converted
        /// </param>
        /// <returns>
        /// converted extent
        /// </returns>
        public static DRAROVEL_Extent3D GisExtent3DFrom2D( DRAROVEL_Extent _ext )
        {
            DRAROVEL_Extent3D ext ;

            ext.XMin = _ext.XMin;
            ext.YMin = _ext.YMin;
            ext.ZMin = -GIS_HALF_MAX_DOUBLE;
            ext.MMin = -GIS_HALF_MAX_DOUBLE;
            ext.XMax = _ext.XMax;
            ext.YMax = _ext.YMax;
            ext.ZMax = GIS_HALF_MAX_DOUBLE;
            ext.MMax = GIS_HALF_MAX_DOUBLE;

            return ext ;
        }

        /// <summary>
        /// Convert 3D extent to 2D extent.
        /// </summary>
        /// <param name="_ext">
        /// 3D extent value to be converted
        /// </param>
        /// <returns>
        /// converted extent
        /// </returns>
        public static DRAROVEL_Extent GisExtent2DFrom3D( DRAROVEL_Extent3D _ext )
        {
            DRAROVEL_Extent ext ;

            ext.XMin = _ext.XMin;
            ext.YMin = _ext.YMin;
            ext.XMax = _ext.XMax;
            ext.YMax = _ext.YMax;

          return ext ;
        }

        /// <summary>
        /// Create a new 2D line.
        /// </summary>
        /// <param name="_a">
        /// starting point
        /// </param>
        /// <param name="_b">
        /// ending point
        /// </param>
        public static DRAROVEL_Line GisLine( DRAROVEL_Point _a, DRAROVEL_Point _b )
        {
            DRAROVEL_Line line ;

            line.A = _a;
            line.B = _b;

          return line ;
        }

        /// <summary>
        /// Create a new line from 4 coordinates.
        /// </summary>
        /// <param name="_ax">
        /// Starting X coordinate
        /// </param>
        /// <param name="_ay">
        /// Starting Y coordinate
        /// </param>
        /// <param name="_bx">
        /// Ending X coordinate
        /// </param>
        /// <param name="_by">
        /// Ending Y coordinate
        /// </param>
        public static DRAROVEL_Line GisLine( Double _ax, Double _ay, Double _bx, Double _by )
        {
            DRAROVEL_Line line ;

            line.A = new DRAROVEL_Point { X = _ax, Y = _ay };
            line.B = new DRAROVEL_Point { X = _bx, Y = _by };

            return line ;
        }

        /// <summary>
        /// Create a new 3D line.
        /// </summary>
        /// <param name="_a">
        /// starting point
        /// </param>
        /// <param name="_b">
        /// ending point
        /// </param>
        public static DRAROVEL_Line3D GisLine3D( DRAROVEL_Point3D _a, DRAROVEL_Point3D _b )
        {
            DRAROVEL_Line3D line ;

            line.A = _a;
            line.B = _b;

          return line ;
        }

        /// <summary>
        /// Check if two values are same or not. The method returns
        /// true with tolerance Math.Max( Math.Min( Abs(_a), Abs(_b) * 1E-12, 1E-12 ).
        /// In essence it engages special comparisons due to lack of fuzzy function.
        /// </summary>
        /// <param name="_a">
        /// left side operand
        /// </param>
        /// <param name="_b">
        /// right side operand
        /// </param>
        /// <returns>
        /// true is values are same
        /// </returns>
        public static Boolean GisIsSameValue( Double _a, Double _b )
        {
           return GisIsSameValue( _a, _b, 0  ) ;
        }

        /// <summary>
        /// Check if two values are same or not using specified comparison
        /// tolerance.
        /// </summary>
        /// <param name="_a">
        /// left side operand
        /// </param>
        /// <param name="_b">
        /// right side operand
        /// </param>
        /// <param name="_tol">
        /// tolerance value, as zero the default value is used
        /// </param>
        /// <returns>
        /// true is values are same
        /// </returns>
        public static Boolean GisIsSameValue( Double _a, Double _b, Double _tol )
        {
            double tol ;
            bool   nan1  = Double.IsNaN(_a) ;
            bool   nan2  = Double.IsNaN(_b) ;

            if( !nan1 ? nan2 : false )
                return false ;

            if( nan1 && nan2 )
                return true ;

            if( _tol == 0 )
            tol = Math.Max( Math.Min( Math.Abs(_a), Math.Abs(_b) ) * 1E-12, 1E-12 );
            else
                tol = _tol;

            if( _a > _b )
                return( _a - _b ) <= tol ;
            else
                return( _b - _a ) <= tol ;
        }

        /// <summary>
        /// Check if two points are same or not. The method returns
        /// true with tolerance Math.Max( Math.Min( Abs(_a), Abs(_b) * 1E-12, 1E-12 ).
        /// In essence it engages special comparisons due to lack of fuzzy function.
        /// </summary>
        /// <param name="_ptg1">
        /// left side operand
        /// </param>
        /// <param name="_ptg2">
        /// right side operand
        /// </param>
        /// <returns>
        /// true is points are same
        /// </returns>
        public static Boolean GisIsSamePoint( DRAROVEL_Point _ptg1, DRAROVEL_Point _ptg2 )
        {
            return GisIsSameValue( _ptg1.X, _ptg2.X ) &&
                   GisIsSameValue( _ptg1.Y, _ptg2.Y ) ;
        }

        /// <summary>
        /// Check if two points are same or not using specified comparison
        /// tolerance.
        /// </summary>
        /// <param name="_ptg1">
        /// left side operand
        /// </param>
        /// <param name="_ptg2">
        /// right side operand
        /// </param>
        /// <param name="_tol">
        /// tolerance value, as zero the default value is used
        /// </param>
        /// <returns>
        /// true is points are same
        /// </returns>
        public static Boolean GisIsSamePoint( DRAROVEL_Point _ptg1, DRAROVEL_Point _ptg2, Double _tol )
        {
            return GisIsSameValue( _ptg1.X, _ptg2.X, _tol ) &&
                   GisIsSameValue( _ptg1.Y, _ptg2.Y, _tol ) ;
        }

        /// <summary>
        /// Check if two 3D points are same or not. The method returns
        /// true with tolerance Math.Max( Math.Min( Abs(_a), Abs(_b) * 1E-12, 1E-12 ).
        /// In essence it engages special comparisons due to lack of fuzzy function.
        /// </summary>
        /// <param name="_ptg1">
        /// left side operand
        /// </param>
        /// <param name="_ptg2">
        /// right side operand
        /// </param>
        /// <returns>
        /// true is points are same
        /// </returns>
        public static Boolean GisIsSamePoint3D( DRAROVEL_Point3D _ptg1, DRAROVEL_Point3D _ptg2 )
        {
            return GisIsSameValue( _ptg1.X, _ptg2.X ) &&
                   GisIsSameValue( _ptg1.Y, _ptg2.Y ) &&
                   GisIsSameValue( _ptg1.Z, _ptg2.Z ) ;
        }

        /// <summary>
        /// Check if two 3D points are same or not using specified comparison
        /// tolerance.
        /// </summary>
        /// <param name="_ptg1">
        /// left side operand
        /// </param>
        /// <param name="_ptg2">
        /// right side operand
        /// </param>
        /// <param name="_tol">
        /// tolerance value, as zero the default value is used
        /// </param>
        /// <returns>
        /// true is points are same
        /// </returns>
        public static Boolean GisIsSamePoint3D( DRAROVEL_Point3D _ptg1, DRAROVEL_Point3D _ptg2, Double _tol )
        {
            return GisIsSameValue( _ptg1.X, _ptg2.X,  _tol ) &&
                   GisIsSameValue( _ptg1.Y, _ptg2.Y,  _tol ) &&
                   GisIsSameValue( _ptg1.Z, _ptg2.Z,  _tol ) ;
        }

        /// <summary>
        /// Check if two 3D points are same or not. The method returns
        /// true with tolerance Math.Max( Math.Min( Abs(_a), Abs(_b) * 1E-12, 1E-12 ).
        /// In essence it engages special comparisons due to lack of fuzzy function.
        /// </summary>
        /// <param name="_ptg1">
        /// left side operand
        /// </param>
        /// <param name="_ptg2">
        /// right side operand
        /// </param>
        /// <returns>
        /// true is points are same
        /// </returns>
        public static Boolean GisIsSamePoint3DM( DRAROVEL_Point3D _ptg1, DRAROVEL_Point3D _ptg2 )
        {
            return GisIsSameValue( _ptg1.X, _ptg2.X ) &&
                   GisIsSameValue( _ptg1.Y, _ptg2.Y ) &&
                   GisIsSameValue( _ptg1.Z, _ptg2.Z ) &&
                   GisIsSameValue( _ptg1.M, _ptg2.M ) ;
        }

        /// <summary>
        /// Check if two 3D points are same or not using specified comparison
        /// tolerance.
        /// </summary>
        /// <param name="_ptg1">
        /// left side operand
        /// </param>
        /// <param name="_ptg2">
        /// right side operand
        /// </param>
        /// <param name="_tol">
        /// tolerance value, as zero the default value is used
        /// </param>
        /// <returns>
        /// true is points are same
        /// </returns>
        public static Boolean GisIsSamePoint3DM( DRAROVEL_Point3D _ptg1, DRAROVEL_Point3D _ptg2, Double _tol )
        {
            return GisIsSameValue( _ptg1.X, _ptg2.X,  _tol ) &&
                   GisIsSameValue( _ptg1.Y, _ptg2.Y,  _tol ) &&
                   GisIsSameValue( _ptg1.Z, _ptg2.Z,  _tol ) &&
                   GisIsSameValue( _ptg1.M, _ptg2.M,  _tol ) ;
        }

        /// <summary>
        /// Check if two extents are same or not. The method returns
        /// true with tolerance Math.Max( Math.Min( Abs(_a), Abs(_b) * 1E-12, 1E-12 ).
        /// In essence it engages special comparisons due to lack of fuzzy function.
        /// </summary>
        /// <param name="_extent1">
        /// left side operand
        /// </param>
        /// <param name="_extent2">
        /// right side operand
        /// </param>
        /// <returns>
        /// true if both extents are same
        /// </returns>
        public static Boolean GisIsSameExtent( DRAROVEL_Extent _extent1, DRAROVEL_Extent _extent2 )
        {
            return GisIsSameValue( _extent1.XMin, _extent2.XMin ) &&
                   GisIsSameValue( _extent1.YMin, _extent2.YMin ) &&
                   GisIsSameValue( _extent1.XMax, _extent2.XMax ) &&
                   GisIsSameValue( _extent1.YMax, _extent2.YMax ) ;
        }

        /// <summary>
        /// Check if two extents are same or not using specified comparison
        /// tolerance.
        /// </summary>
        /// <param name="_extent1">
        /// left side operand
        /// </param>
        /// <param name="_extent2">
        /// right side operand
        /// </param>
        /// <param name="_tol">
        /// tolerance value, as zero the default value is used
        /// </param>
        /// <returns>
        /// true is both extents are same
        /// </returns>
        public static Boolean GisIsSameExtent( DRAROVEL_Extent _extent1, DRAROVEL_Extent _extent2, Double _tol )
        {
            return GisIsSameValue( _extent1.XMin, _extent2.XMin, _tol ) &&
                   GisIsSameValue( _extent1.YMin, _extent2.YMin, _tol ) &&
                   GisIsSameValue( _extent1.XMax, _extent2.XMax, _tol ) &&
                   GisIsSameValue( _extent1.YMax, _extent2.YMax, _tol ) ;
        }

        /// <summary>
        /// Check if two extents are same or not. The method returns
        /// true with tolerance Math.Max( Math.Min( Abs(_a), Abs(_b) * 1E-12, 1E-12 ).
        /// In essence it engages special comparisons due to lack of fuzzy function.
        /// </summary>
        /// <param name="_extent1">
        /// left side operand
        /// </param>
        /// <param name="_extent2">
        /// right side operand
        /// </param>
        /// <returns>
        /// true is both extents are same
        /// </returns>
        public static Boolean GisIsSameExtent3D( DRAROVEL_Extent3D _extent1, DRAROVEL_Extent3D _extent2 )
        {
            return GisIsSameValue( _extent1.XMin, _extent2.XMin ) &&
                   GisIsSameValue( _extent1.YMin, _extent2.YMin ) &&
                   GisIsSameValue( _extent1.ZMin, _extent2.ZMin ) &&
                   GisIsSameValue( _extent1.XMax, _extent2.XMax ) &&
                   GisIsSameValue( _extent1.YMax, _extent2.YMax ) &&
                   GisIsSameValue( _extent1.ZMax, _extent2.ZMax ) ;
        }

        /// <summary>
        /// Check if two extents are same or not using specified comparison
        /// tolerance.
        /// </summary>
        /// <param name="_extent1">
        /// left side operand
        /// </param>
        /// <param name="_extent2">
        /// right side operand
        /// </param>
        /// <param name="_tol">
        /// tolerance value, as zero the default value is used
        /// </param>
        /// <returns>
        /// true is both extents are same
        /// </returns>
        public static Boolean GisIsSameExtent3D( DRAROVEL_Extent3D _extent1, DRAROVEL_Extent3D _extent2, Double _tol )
        {
            return GisIsSameValue( _extent1.XMin, _extent2.XMin, _tol ) &&
                   GisIsSameValue( _extent1.YMin, _extent2.YMin, _tol ) &&
                   GisIsSameValue( _extent1.ZMin, _extent2.ZMin, _tol ) &&
                   GisIsSameValue( _extent1.XMax, _extent2.XMax, _tol ) &&
                   GisIsSameValue( _extent1.YMax, _extent2.YMax, _tol ) &&
                   GisIsSameValue( _extent1.ZMax, _extent2.ZMax, _tol ) ;
        }

        /// <summary>
        /// Check if two extents are same or not. The method returns
        /// true with tolerance Math.Max( Math.Min( Abs(_a), Abs(_b) * 1E-12, 1E-12 ).
        /// In essence it engages special comparisons due to lack of fuzzy function.
        /// </summary>
        /// <param name="_extent1">
        /// left side operand
        /// </param>
        /// <param name="_extent2">
        /// right side operand
        /// </param>
        /// <returns>
        /// true is both extents are same
        /// </returns>
        public static Boolean GisIsSameExtent3DM( DRAROVEL_Extent3D _extent1, DRAROVEL_Extent3D _extent2 )
        {
            return GisIsSameValue( _extent1.XMin, _extent2.XMin ) &&
                   GisIsSameValue( _extent1.YMin, _extent2.YMin ) &&
                   GisIsSameValue( _extent1.ZMin, _extent2.ZMin ) &&
                   GisIsSameValue( _extent1.MMin, _extent2.MMin ) &&
                   GisIsSameValue( _extent1.XMax, _extent2.XMax ) &&
                   GisIsSameValue( _extent1.YMax, _extent2.YMax ) &&
                   GisIsSameValue( _extent1.ZMax, _extent2.ZMax ) &&
                   GisIsSameValue( _extent1.MMax, _extent2.MMax ) ;
        }

        /// <summary>
        /// Check if two extents are same or not using specified comparison
        /// tolerance.
        /// </summary>
        /// <param name="_extent1">
        /// left side operand
        /// </param>
        /// <param name="_extent2">
        /// right side operand
        /// </param>
        /// <param name="_tol">
        /// tolerance value, as zero the default value is used
        /// </param>
        /// <returns>
        /// true is both extents are same
        /// </returns>
        public static Boolean GisIsSameExtent3DM( DRAROVEL_Extent3D _extent1, DRAROVEL_Extent3D _extent2, Double _tol )
        {
            return GisIsSameValue( _extent1.XMin, _extent2.XMin, _tol ) &&
                   GisIsSameValue( _extent1.YMin, _extent2.YMin, _tol ) &&
                   GisIsSameValue( _extent1.ZMin, _extent2.ZMin, _tol ) &&
                   GisIsSameValue( _extent1.MMin, _extent2.MMin, _tol ) &&
                   GisIsSameValue( _extent1.XMax, _extent2.XMax, _tol ) &&
                   GisIsSameValue( _extent1.YMax, _extent2.YMax, _tol ) &&
                   GisIsSameValue( _extent1.ZMax, _extent2.ZMax, _tol ) &&
                   GisIsSameValue( _extent1.MMax, _extent2.MMax, _tol ) ;
        }

        /// <summary>
        /// Check if extent 2 is fully contained within extent 1.
        /// </summary>
        /// <param name="_extent1">
        /// left side operand
        /// </param>
        /// <param name="_extent2">
        /// right side operand
        /// </param>
        /// <returns>
        /// true if extent2 is fully contained withing extent1
        /// </returns>
        public static Boolean GisContainExtent( DRAROVEL_Extent _extent1, DRAROVEL_Extent _extent2 )
        {
            return _extent1.XMin <= _extent2.XMin &&
                   _extent1.YMin <= _extent2.YMin &&
                   _extent1.XMax >= _extent2.XMax &&
                   _extent1.YMax >= _extent2.YMax ;
        }

        /// <summary>
        /// Check if extent is empty.
        /// Extent is empty when XMax &lt;= XMin or YMax &lt;= YMin
        /// </summary>
        /// <param name="_extent">
        /// checked extent
        /// </param>
        /// <returns>
        /// true if extent is empty
        /// </returns>
        public static Boolean GisIsEmptyExtent( DRAROVEL_Extent _extent )
        {
            return (_extent.XMax <= _extent.XMin) || (_extent.YMax <= _extent.YMin)  ;
        }

        /// <summary>
        /// Check if extent is empty.
        /// Extent is empty when XMax &lt;= XMin or YMax &lt;= YMin or ZMax &lt;= ZMin
        /// </summary>
        /// <param name="_extent">
        /// checked extent
        /// </param>
        /// <returns>
        /// true if extent is empty
        /// </returns>
        public static Boolean GisIsEmptyExtent3D( DRAROVEL_Extent3D _extent )
        {
            return (_extent.XMax <= _extent.XMin) || (_extent.YMax <= _extent.YMin) || (_extent.ZMax <= _extent.ZMin);
        }

        /// <summary>
        /// Get extent covering whole word.
        /// </summary>
        /// <returns>
        /// 2D whole world extent
        /// </returns>
        public static DRAROVEL_Extent GisWholeWorld()
        {
            DRAROVEL_Extent whole ;

            whole.XMin = -GIS_HALF_MAX_DOUBLE;
            whole.XMax = GIS_HALF_MAX_DOUBLE;
            whole.YMin = -GIS_HALF_MAX_DOUBLE;
            whole.YMax = GIS_HALF_MAX_DOUBLE;

          return whole ;
        }

        /// <summary>
        /// Get 3D extent covering whole word.
        /// </summary>
        /// <returns>
        /// 3D whole world extent
        /// </returns>
        public static DRAROVEL_Extent3D GisWholeWorld3D()
        {
            DRAROVEL_Extent3D whole ;

            whole.XMin = -GIS_HALF_MAX_DOUBLE;
            whole.YMin = -GIS_HALF_MAX_DOUBLE;
            whole.ZMin = -GIS_HALF_MAX_DOUBLE;
            whole.MMin = -GIS_HALF_MAX_DOUBLE;
            whole.XMax = GIS_HALF_MAX_DOUBLE;
            whole.YMax = GIS_HALF_MAX_DOUBLE;
            whole.ZMax = GIS_HALF_MAX_DOUBLE;
            whole.MMax = GIS_HALF_MAX_DOUBLE;

          return whole ;
        }

        /// <summary>
        /// Check if extent is containing whole whole/
        /// </summary>
        /// <param name="_extent">
        /// checked extent
        /// </param>
        /// <returns>
        /// true if extent covers whole word
        /// </returns>
        public static Boolean GisIsWholeWorld( DRAROVEL_Extent _extent )
        {
            Double work_force = GisWholeWorld().XMax / 10 ;
            return (_extent.XMin < -work_force)&&
                   (_extent.YMin < -work_force)&&
                   (_extent.XMax >  work_force)&&
                   (_extent.YMax >  work_force) ;
        }

        /// <summary>
        /// Check if 3D extent is containing whole whole/
        /// </summary>
        /// <param name="_extent">
        /// checked extent
        /// </param>
        /// <returns>
        /// true if extent covers whole word
        /// </returns>
        public static Boolean GisIsWholeWorld3D( DRAROVEL_Extent3D _extent )
        {
            Double work_force = GisWholeWorld().XMax / 10 ;
            return (_extent.XMin < -work_force) &&
                   (_extent.YMin < -work_force) &&
                   (_extent.ZMin < -work_force) &&
                   (_extent.XMax > work_force) &&
                   (_extent.YMax > work_force) &&
                   (_extent.ZMax > work_force) ;
        }

        /// <summary>
        /// Check if any of coordinate of point is not to high to disturb
        /// geodetic algorithms.
        /// </summary>
        /// <param name="_ptg">
        /// checked point
        /// </param>
        /// <returns>
        /// true if point's coordinates are not too high
        /// </returns>
        public static Boolean GisIsValidPtg( DRAROVEL_Point _ptg )
        {
            return !( ( _ptg.X > GIS_MAX_SINGLE )||( _ptg.Y > GIS_MAX_SINGLE ) );
        }

        /// <summary>
        /// Check if any of coordinate of point is not to high to disturb
        /// geodetic algorithms.
        /// </summary>
        /// <param name="_ptg">
        /// checked point
        /// </param>
        /// <returns>
        /// true if point's coordinates are not too high
        /// </returns>
        public static Boolean GisIsValidPtg3D( DRAROVEL_Point3D _ptg )
        {
            return !( ( _ptg.X > GIS_MAX_SINGLE )||( _ptg.Y > GIS_MAX_SINGLE )||( _ptg.Z > GIS_MAX_SINGLE ) );
        }

        /// <summary>
        /// Check if any of coordinate of extent is not to high to disturb
        /// geodetic algorithms.
        /// </summary>
        /// <param name="_extent">
        /// checked extent
        /// </param>
        /// <returns>
        /// true if extent's coordinates are not too high
        /// </returns>
        public static Boolean GisIsValidExtent( DRAROVEL_Extent _extent )
        {
            return !( (_extent.XMin > GIS_MAX_SINGLE)||
                (_extent.YMin > GIS_MAX_SINGLE)||
                (_extent.XMax > GIS_MAX_SINGLE)||
                (_extent.YMax > GIS_MAX_SINGLE) );
        }

        /// <summary>
        /// Check if any of extent's coordinates is not to high to disturb
        /// geodetic algorithms.
        /// </summary>
        /// <param name="_extent">
        /// checked extent
        /// </param>
        /// <returns>
        /// true if extent's coordinates are not too high
        /// </returns>
        public static Boolean GisIsValidExtent3D( DRAROVEL_Extent3D _extent )
        {
            return !( ( _extent.XMin > GIS_MAX_SINGLE )||
                   ( _extent.XMax > GIS_MAX_SINGLE )||
                   ( _extent.YMin > GIS_MAX_SINGLE )||
                   ( _extent.YMax > GIS_MAX_SINGLE )||
                   ( _extent.ZMin > GIS_MAX_SINGLE )||
                   ( _extent.ZMax > GIS_MAX_SINGLE ) );
        }

        /// <summary>
        /// Get an invalid extent that is required for GetMinimumBoundingBox
        /// operation.
        /// </summary>
        /// <returns>
        /// 2D invalid extent
        /// </returns>
        public static DRAROVEL_Extent GisNoWorld()
        {
            DRAROVEL_Extent world ;

            world.XMin =  1 ;
            world.XMax = -1 ;
            world.YMin =  1 ;
            world.YMax = -1 ;

          return world ;
        }

        /// <summary>
        /// Get an invalid 3D extent that is required for GetMinimumBoundingBox
        /// operation.
        /// </summary>
        /// <returns>
        /// 3D invalid extent
        /// </returns>
        public static DRAROVEL_Extent3D GisNoWorld3D()
        {
            DRAROVEL_Extent3D world ;

            world.XMin =  1 ;
            world.YMin =  1 ;
            world.ZMin =  1 ;
            world.MMin =  1 ;
            world.XMax = -1 ;
            world.YMax = -1 ;
            world.ZMax = -1 ;
            world.MMax = -1 ;

          return world ;
        }

        /// <summary>
        /// Check if extent is invalid, meaning this is <see cref="GisNoWorld">GisNoWorld</see>.
        /// </summary>
        /// <param name="_extent">checked extent</param>
        /// <returns>true if this is <see cref="GisNoWorld">GisNoWorld</see></returns>
        public static Boolean GisIsNoWorld( DRAROVEL_Extent _extent )
        {
            return(_extent.XMax < _extent.XMin )||
                (_extent.YMax < _extent.YMin);
        }

        /// <summary>
        /// Check if 3D extent is invalid, meaning this is <see cref="GisNoWorld3D">GisNoWorld3D</see>.
        /// </summary>
        /// <param name="_extent">checked extent</param>
        /// <returns>true if this is <see cref="GisNoWorld3D">GisNoWorld3D</see></returns>
        public static Boolean GisIsNoWorld3D( DRAROVEL_Extent3D _extent )
        {
            return(_extent.XMax < _extent.XMin )||
                (_extent.YMax < _extent.YMin )||
                (_extent.ZMax < _extent.ZMin )  ;
        }

        /// <summary>
        /// Return a lower of two values.
        /// </summary>
        /// <param name="_val1">
        /// left side operand
        /// </param>
        /// <param name="_val2">
        /// rigth side operand
        /// </param>
        /// <returns>
        /// lover value
        /// </returns>
        public static Double GisDMin( Double _val1, Double _val2 )
        {
            if(_val1 < _val2)
                return _val1;
            else
                return _val2;
        }

        /// <summary>
        /// Return a greater of two values.
        /// </summary>
        /// <param name="_val1">
        /// left side operand
        /// </param>
        /// <param name="_val2">
        /// rigth side operand
        /// </param>
        /// <returns>
        /// greater value
        /// </returns>
        public static Double GisDMax( Double _val1, Double _val2 )
        {
            if(_val1 > _val2)
                return _val1;
            else
                return _val2;
        }

        /// <summary>
        /// Create an extent that covers both others. If any of extent value is
        /// invalid the result will be also invalid.
        /// </summary>
        /// <param name="_extent1">
        /// left side operand
        /// </param>
        /// <param name="_extent2">
        /// right side operand
        /// </param>
        /// <returns>
        /// covering extent value
        /// </returns>
        public static DRAROVEL_Extent GisMaxExtent( DRAROVEL_Extent _extent1, DRAROVEL_Extent _extent2 )
        {
            DRAROVEL_Extent result ;

            if(GisIsNoWorld(_extent1)||GisIsNoWorld(_extent2))
            {
                if(GisIsNoWorld(_extent1))
                    result = _extent2;
                else
                    result = _extent1;
            }
            else
            {
                result.XMin = Math.Min( _extent1.XMin, _extent2.XMin );
                result.YMin = Math.Min( _extent1.YMin, _extent2.YMin );
                result.XMax = Math.Max( _extent1.XMax, _extent2.XMax );
                result.YMax = Math.Max( _extent1.YMax, _extent2.YMax );
            }

            return result ;
        }

        /// <summary>
        /// Create an extent that covers both others. If any of extent value is
        /// invalid the result will be also invalid.
        /// </summary>
        /// <param name="_extent1">
        /// left side operand
        /// </param>
        /// <param name="_extent2">
        /// right side operand
        /// </param>
        /// <returns>
        /// covering extent value
        /// </returns>
        public static DRAROVEL_Extent3D GisMaxExtent3D( DRAROVEL_Extent3D _extent1, DRAROVEL_Extent3D _extent2 )
        {
            DRAROVEL_Extent3D result = default(DRAROVEL_Extent3D) ;

            if(GisIsNoWorld3D(_extent1)||GisIsNoWorld3D(_extent2))
            {
                if(GisIsNoWorld3D(_extent1))
                    result = _extent2;
                else
                    result = _extent1;
            }
            else
            {
                result.XMin = Math.Min( _extent1.XMin, _extent2.XMin );
                result.YMin = Math.Min( _extent1.YMin, _extent2.YMin );
                result.ZMin = Math.Min( _extent1.ZMin, _extent2.ZMin );

                if (!Double.IsNaN(_extent1.MMin) &&
                    !Double.IsNaN(_extent2.MMin))
                    result.MMin = Math.Min(_extent1.MMin, _extent2.MMin);

                result.XMax = Math.Max( _extent1.XMax, _extent2.XMax );
                result.YMax = Math.Max( _extent1.YMax, _extent2.YMax );
                result.ZMax = Math.Max( _extent1.ZMax, _extent2.ZMax );

                if (!Double.IsNaN(_extent1.MMax) &&
                    !Double.IsNaN(_extent2.MMax))
                    result.MMax = Math.Max(_extent1.MMax, _extent2.MMax);
            }

        return result ;
        }

        /// <summary>
        /// Get extent area.
        /// </summary>
        /// <param name="_extent">
        /// checked extent
        /// </param>
        /// <returns>
        /// extent area
        /// </returns>
        public static double GisExtentArea( DRAROVEL_Extent _extent )
        {
            return (_extent.XMax - _extent.XMin) * (_extent.YMax - _extent.YMin) ;
        }

        /// <summary>
        /// Get 3D extent area.
        /// </summary>
        /// <param name="_extent">
        /// checked extent
        /// </param>
        /// <returns>
        /// 3D extent area
        /// </returns>
        public static Double GisExtentArea3D( DRAROVEL_Extent3D _extent )
        {
            return GisExtentArea( GisExtent2DFrom3D( _extent ) );
        }

        /// <summary>
        /// Get extent cubature. A 2D extent has no volume, so the result
        /// is always 0.
        /// </summary>
        /// <param name="_extent">
        /// checked extent
        /// </param>
        /// <returns>
        /// extent cubature
        /// </returns>
        public static Double GisExtentCubature( DRAROVEL_Extent _extent )
        {
            Double cubature ;

            cubature =  0 ;

          return cubature ;
        }

        /// <summary>
        /// Get 3D extent cubature, the product of the extent's X, Y and Z
        /// sizes.
        /// </summary>
        /// <param name="_extent">
        /// checked extent
        /// </param>
        /// <returns>
        /// 3D extent cubature
        /// </returns>
        public static Double GisExtentCubature3D( DRAROVEL_Extent3D _extent )
        {
            return (_extent.XMax - _extent.XMin) * (_extent.YMax - _extent.YMin) *
                   (_extent.ZMax - _extent.ZMin) ;
        }

        /// <summary>
        /// Check if extents shares any space. Invalid or empty extent will
        /// always fail this test.
        /// </summary>
        /// <param name="_extent1">
        /// left side operand
        /// </param>
        /// <param name="_extent2">
        /// right side operand
        /// </param>
        /// <returns>
        /// true if extents shares any space
        /// </returns>
        public static Boolean GisIsCommonExtent( DRAROVEL_Extent _extent1, DRAROVEL_Extent _extent2 )
        {
            if( GisIsNoWorld( _extent1 ) || GisIsNoWorld( _extent2 ) )
                return false;

            return _extent1.XMin <= _extent2.XMax &&
                   _extent1.XMax >= _extent2.XMin &&
                   _extent1.YMin <= _extent2.YMax &&
                   _extent1.YMax >= _extent2.YMin ;
        }

        /// <summary>
        /// Check if extents shares any space. Invalid or empty extent will
        /// always fail this test.
        /// </summary>
        /// <param name="_extent1">
        /// left side operand
        /// </param>
        /// <param name="_extent2">
        /// right side operand
        /// </param>
        /// <returns>
        /// true if extents shares any space
        /// </returns>
        public static Boolean GisIsCommonExtent3D( DRAROVEL_Extent3D _extent1, DRAROVEL_Extent3D _extent2 )
        {
            if( GisIsNoWorld3D( _extent1 ) || GisIsNoWorld3D( _extent2 ) )
                return false;

            return (_extent1.XMin <= _extent2.XMax)&&
              (_extent1.XMax >= _extent2.XMin)&&
                (_extent1.YMin <= _extent2.YMax)&&
                (_extent1.YMax >= _extent2.YMin)&&
                (_extent1.ZMin <= _extent2.ZMax)&&
                (_extent1.ZMax >= _extent2.ZMin) ;
        }

        /// <summary>
        /// Check if extent is fully contained within other extent.
        /// </summary>
        /// <param name="_extent1">
        /// left side operand
        /// </param>
        /// <param name="_extent2">
        /// right side operand
        /// </param>
        /// <returns>
        /// true if extent1 is fully contained within extent2
        /// </returns>
        public static Boolean GisIsContainExtent( DRAROVEL_Extent _extent1, DRAROVEL_Extent _extent2 )
        {
            return _extent1.XMin >= _extent2.XMin &&
                   _extent1.XMax <= _extent2.XMax &&
                   _extent1.YMin >= _extent2.YMin &&
                   _extent1.YMax <= _extent2.YMax ;
        }

        /// <summary>
        /// Check if 3D exytent is fully contained within other extent.
        /// </summary>
        /// <param name="_extent1">
        /// left side operand
        /// </param>
        /// <param name="_extent2">
        /// right side operand
        /// </param>
        /// <returns>
        /// true if extent1 is fully contained within extent2
        /// </returns>
        public static Boolean GisIsContainExtent3D( DRAROVEL_Extent3D _extent1, DRAROVEL_Extent3D _extent2 )
        {
            return _extent1.XMin >= _extent2.XMin &&
                   _extent1.XMax <= _extent2.XMax &&
                   _extent1.YMin >= _extent2.YMin &&
                   _extent1.YMax <= _extent2.YMax &&
                   _extent1.ZMin >= _extent2.ZMin &&
                   _extent1.ZMax <= _extent2.ZMax ;
        }

        /// <summary>
        /// Create an extent which is a combination of touching areas for an
        /// input 2 extents. If any of pass extents are invalid result is then
        /// invalid too. Passing extents that are only touching but not
        /// overlapping will result in valid result but problamatic one. It
        /// may be treated as invalid one. Depending on the context it is
        /// required to test it first with a method GisIsCommonExtent.
        /// </summary>
        /// <param name="_extent1">
        /// left side operand
        /// </param>
        /// <param name="_extent2">
        /// right side operand
        /// </param>
        /// <returns>
        /// a common extent for input extents
        /// </returns>
        public static DRAROVEL_Extent GisCommonExtent( DRAROVEL_Extent _extent1, DRAROVEL_Extent _extent2 )
        {
            DRAROVEL_Extent result ;

            if(!GisIsCommonExtent(_extent1, _extent2))
            {
                result.XMin = 0;
                result.XMax = 0;
                result.YMin = 0;
                result.YMax = 0;
                return result;
            }

            result.XMin = Math.Max( _extent1.XMin, _extent2.XMin );
            result.YMin = Math.Max( _extent1.YMin, _extent2.YMin );
            result.XMax = Math.Min( _extent1.XMax, _extent2.XMax );
            result.YMax = Math.Min( _extent1.YMax, _extent2.YMax );

            return result ;
        }

        /// <summary>
        /// Create an extent which is a combination of touching areas for an
        /// input 2 extents. If any of pass extents are invalid result is then
        /// invalid too. Passing extents that are only touching but not
        /// overlapping will result in valid result but problamatic one. It
        /// may be treated as invalid one. Depending on the context it is
        /// required to test it first with a method GisIsCommonExtent.
        /// </summary>
        /// <param name="_extent1">
        /// left side operand
        /// </param>
        /// <param name="_extent2">
        /// right side operand
        /// </param>
        /// <returns>
        /// a common extent for input extents
        /// </returns>
        public static DRAROVEL_Extent3D GisCommonExtent3D( DRAROVEL_Extent3D _extent1, DRAROVEL_Extent3D _extent2 )
        {
            DRAROVEL_Extent3D result = default(DRAROVEL_Extent3D) ;

            if(!GisIsCommonExtent3D(_extent1, _extent2))
            {
                return GisNoWorld3D();
            }

            if( GisIsNoWorld3D(_extent1) || GisIsNoWorld3D(_extent2))
            {
                if(GisIsNoWorld3D(_extent1))
                    result = _extent2;
                else
                    result = _extent1;
            }
            else
            {
                result.XMin = Math.Max( _extent1.XMin, _extent2.XMin );
                result.YMin = Math.Max( _extent1.YMin, _extent2.YMin );
                result.XMax = Math.Min( _extent1.XMax, _extent2.XMax );
                result.YMax = Math.Min( _extent1.YMax, _extent2.YMax );
                result.ZMin = Math.Max( _extent1.ZMin, _extent2.ZMin );
                result.ZMax = Math.Min( _extent1.ZMax, _extent2.ZMax );

                if (!Double.IsNaN(_extent1.MMin) &&
                    !Double.IsNaN(_extent2.MMin))
                    result.MMin = Math.Max(_extent1.MMin, _extent2.MMin);

                if (!Double.IsNaN(_extent1.MMax) &&
                    !Double.IsNaN(_extent2.MMax))
                    result.MMax = Math.Min(_extent1.MMax, _extent2.MMax);
            }

            return result ;
        }

        /// <summary>
        /// Check if point is inside the extent.
        /// </summary>
        /// <param name="_ptg">
        /// left side operand - a point
        /// </param>
        /// <param name="_extent">
        /// right side operand - an extent
        /// </param>
        /// <returns>
        /// true if point is inside the extent (including lying at the extent
        /// borders)
        /// </returns>
        public static Boolean GisIsPointInsideExtent( DRAROVEL_Point _ptg, DRAROVEL_Extent _extent )
        {
            return( _ptg.X >= _extent.XMin )&&( _ptg.X <= _extent.XMax )&&
                  (( _ptg.Y >= _extent.YMin )&&( _ptg.Y <= _extent.YMax ));
        }

        #endregion

        #region GEODETIC OPERATIONS

        /// <summary>
        /// Calculate Euclidean distance between two points
        /// </summary>
        /// <param name="_lineA">
        /// starting point
        /// </param>
        /// <param name="_lineB">
        /// Ending point
        /// </param>
        /// <returns>
        /// Euclidean distance
        /// </returns>
        public static Double GisLineLength( DRAROVEL_Point _lineA, DRAROVEL_Point _lineB )
        {
            return Math.Sqrt( LorlaRel.RTL.__Global.Sqr( _lineA.X - _lineB.X ) +
                           LorlaRel.RTL.__Global.Sqr( _lineA.Y - _lineB.Y ) ) ;
        }

        /// <summary>
        /// Calculate Euclidean distance between two points
        /// </summary>
        /// <param name="_ptg1">
        /// left side operand - a point
        /// </param>
        /// <param name="_ptg2">
        /// right side operand - a point
        /// </param>
        /// <returns>
        /// Euclidean distance
        /// </returns>
        public static Double GisPoint2Point( DRAROVEL_Point _ptg1, DRAROVEL_Point _ptg2 )
        {
            return Math.Sqrt( LorlaRel.RTL.__Global.Sqr( _ptg1.X - _ptg2.X ) +
                              LorlaRel.RTL.__Global.Sqr( _ptg1.Y - _ptg2.Y ) ) ;
        }

        /// <summary>
        /// Calculate Euclidean distance between two 3D points
        /// </summary>
        /// <param name="_ptg1">
        /// left side operand - a point
        /// </param>
        /// <param name="_ptg2">
        /// right side operand - a point
        /// </param>
        /// <returns>
        /// Euclidean distance
        /// </returns>
        public static Double GisPoint2Point3D( DRAROVEL_Point3D _ptg1, DRAROVEL_Point3D _ptg2 )
        {
            return Math.Sqrt( LorlaRel.RTL.__Global.Sqr( _ptg1.X - _ptg2.X ) +
                              LorlaRel.RTL.__Global.Sqr( _ptg1.Y - _ptg2.Y ) +
                              LorlaRel.RTL.__Global.Sqr( _ptg1.Z - _ptg2.Z ) ) ;
        }

        /// <summary>
        /// Calculate closes distance between lie AB and point P.
        /// </summary>
        /// <param name="_ptg">
        /// left side operand - a point
        /// </param>
        /// <param name="_lineA">
        /// right side operand - lines beginning
        /// </param>
        /// <param name="_lineB">
        /// right side operand - lines end
        /// </param>
        /// <returns>
        /// distance between the line and a point
        /// </returns>
        public static Double GisLine2Point( DRAROVEL_Point _lineA, DRAROVEL_Point _lineB, DRAROVEL_Point _ptg )
        {
            Double dist, r, s, denominator ;

            if( (_lineA.X == _lineB.X) && (_lineA.Y == _lineB.Y) )
            {
                dist = Math.Sqrt(   LorlaRel.RTL.__Global.Sqr(_lineA.X - _ptg.X) +
                                    LorlaRel.RTL.__Global.Sqr(_lineA.Y - _ptg.Y) );
                return dist ;
            }

            denominator =  LorlaRel.RTL.__Global.Sqr(_lineB.X - _lineA.X) +
                           LorlaRel.RTL.__Global.Sqr(_lineB.Y - _lineA.Y);

            r = ( (_lineA.Y - _ptg.Y) * (_lineA.Y - _lineB.Y) -
                  (_lineA.X - _ptg.X) * (_lineB.X - _lineA.X) ) / denominator ;

            if( r >= 0 && r <= 1 )
            {
                s = ( (_lineA.Y - _ptg.Y) * (_lineB.X - _lineA.X) -
                      (_lineA.X - _ptg.X) * (_lineB.Y - _lineA.Y) ) / denominator ;

                dist = Math.Abs( s * Math.Sqrt(denominator) );
            }
            else if( r < 0 )
            {
                dist = Math.Sqrt(   LorlaRel.RTL.__Global.Sqr(_lineA.X - _ptg.X) +
                                    LorlaRel.RTL.__Global.Sqr(_lineA.Y - _ptg.Y) );
            }
            else
            {
                dist = Math.Sqrt(   LorlaRel.RTL.__Global.Sqr(_lineB.X - _ptg.X) +
                                    LorlaRel.RTL.__Global.Sqr(_lineB.Y - _ptg.Y) );
            }

            return dist ;
        }

        /// <summary>
        /// Calculate closes distance between lie AB and point P, includes
        /// some fuzziness. When the point projects outside of the line, the
        /// distance to the nearest line end is weighted by 1 + 1/10000 of the
        /// projection's offset beyond that end, measured in line lengths.
        /// </summary>
        /// <param name="_lineA">
        /// lines beginning
        /// </param>
        /// <param name="_lineB">
        /// lines end
        /// </param>
        /// <param name="_ptg">
        /// a point
        /// </param>
        /// <returns>
        /// fuzzy distance between the line and a point
        /// </returns>
        public static Double GisLine2PointFuzzy( DRAROVEL_Point _lineA, DRAROVEL_Point _lineB, DRAROVEL_Point _ptg )
        {
            double dist, dist1, r, s, denominator ;

            if( (_lineA.X == _lineB.X) && (_lineA.Y == _lineB.Y) )
            {
                dist = Math.Sqrt(   LorlaRel.RTL.__Global.Sqr(_lineA.X - _ptg.X) +
                                    LorlaRel.RTL.__Global.Sqr(_lineA.Y - _ptg.Y) );
                return dist;
            }

            denominator =  LorlaRel.RTL.__Global.Sqr(_lineB.X - _lineA.X) +
                           LorlaRel.RTL.__Global.Sqr(_lineB.Y - _lineA.Y);

            r = ( (_lineA.Y - _ptg.Y) * (_lineA.Y - _lineB.Y) -
                  (_lineA.X - _ptg.X) * (_lineB.X - _lineA.X) ) / denominator ;

            if( r >= 0 && r <= 1 )
            {
                s = ( (_lineA.Y - _ptg.Y) * (_lineB.X - _lineA.X) -
                      (_lineA.X - _ptg.X) * (_lineB.Y - _lineA.Y) ) / denominator ;

                dist = Math.Abs( s * Math.Sqrt(denominator) );
            }
            else if( r < 0 )
            {
                dist1 = Math.Sqrt(   LorlaRel.RTL.__Global.Sqr(_lineA.X - _ptg.X) +
                                     LorlaRel.RTL.__Global.Sqr(_lineA.Y - _ptg.Y) );
                dist = dist1 * ( 1 + Math.Abs(r) / 10000 );
            }
            else
            {
                dist1 = Math.Sqrt(   LorlaRel.RTL.__Global.Sqr(_lineB.X - _ptg.X) +
                                     LorlaRel.RTL.__Global.Sqr(_lineB.Y - _ptg.Y) );
                dist = dist1 * ( 1 + Math.Abs(r-1) / 10000 );
            }

            return dist ;
        }

        /// <summary>
        /// Calculate distance between two lines.
        /// </summary>
        /// <param name="_line1A">
        /// first line beginning
        /// </param>
        /// <param name="_line1B">
        /// first line end
        /// </param>
        /// <param name="_line2A">
        /// second line beginning
        /// </param>
        /// <param name="_line2B">
        /// second line end
        /// </param>
        /// <returns>
        /// distance between the lines
        /// </returns>
        public static Double GisLine2Line( DRAROVEL_Point _line1A, DRAROVEL_Point _line1B, DRAROVEL_Point _line2A, DRAROVEL_Point _line2B )
        {
            Double result ;

            result = GIS_MAX_DOUBLE ;
            result = Math.Min( result, GisLine2Point( _line1A, _line1B, _line2A ) );
            result = Math.Min( result, GisLine2Point( _line1A, _line1B, _line2B ) );
            result = Math.Min( result, GisLine2Point( _line2A, _line2B, _line1A ) );
            result = Math.Min( result, GisLine2Point( _line2A, _line2B, _line1B ) );

            return result ;
        }

        #endregion
    }
}   // LorlaRel.RENNORIX
