using System;
using System.Text;
using System.Collections.Generic;
using System.Security;
using System.Security.Permissions;
using System.Linq;
using System.IO.Compression;
using System.Windows;
using System.Windows.Media;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using System.Reflection;
using LorlaRel.RENNORIX.OpenCL;
using System.Device.Location;

/// <summary>
///   Main GIS DK namespace.
/// </summary>
namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// LorlaRel_DK utilities class. Provides overloaded set of variuos utilityes.
    /// </summary>
    public partial class DRAROVEL_Utils
    {
        /// <summary>
        /// Creates <see cref="DRAROVEL_Point"/> point.
        /// </summary>
        /// <param name="_x">
        /// coordinate value
        /// </param>
        /// <param name="_y">
        /// coordinate value
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public static DRAROVEL_Point GisPoint(
          double _x,
          double _y
        )
        {
            // Every wrapper in this class forwards to __Global or DRAROVEL_GeometryFactory with no
            // added checks. Null, empty or out-of-range input is handled, or not handled, by the
            // callee.
            DRAROVEL_Point res = __Global.GisPoint(_x, _y);

            return res;
        }

        /// <summary>
        /// Creates <see cref="DRAROVEL_Point3D"/> point.
        /// </summary>
        /// <param name="_x">
        /// coordinate value
        /// </param>
        /// <param name="_y">
        /// coordinate value
        /// </param>
        /// <param name="_z">
        /// z value
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public static DRAROVEL_Point3D GisPoint3D(
          double _x,
          double _y,
          double _z
        )
        {
            DRAROVEL_Point3D res = __Global.GisPoint3D(_x, _y, _z);

            return res;
        }

        /// <summary>
        ///   Creates <see cref="DRAROVEL_Point3D"/> point.
        /// </summary>
        /// <param name="_x">
        /// coordinate value
        /// </param>
        /// <param name="_y">
        /// coordinate value
        /// </param>
        /// <param name="_z">
        /// z value
        /// </param>
        /// <param name="_m">
        /// m value
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public static DRAROVEL_Point3D GisPoint3D(
          double _x,
          double _y,
          double _z,
          double _m
        )
        {
            DRAROVEL_Point3D res = __Global.GisPoint3D(_x, _y, _z, _m);

            return res;
        }

        /// <summary>
        /// Create <see cref="DRAROVEL_Point3D"/> from <see cref="DRAROVEL_Point"/>.
        /// </summary>
        /// <param name="_ptg">
        /// 2D point
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public static DRAROVEL_Point3D GisPoint3DFrom2D(
          DRAROVEL_Point _ptg
        )
        {
            DRAROVEL_Point3D res = __Global.GisPoint3DFrom2D(_ptg);

            return res;
        }

        /// <summary>
        ///   Create <see cref="DRAROVEL_Point"/> from <see cref="DRAROVEL_Point3D"/>.
        /// </summary>
        /// <param name="_ptg">
        /// point
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public static DRAROVEL_Point GisPoint2DFrom3D(
          DRAROVEL_Point3D _ptg
        )
        {
            DRAROVEL_Point res = __Global.GisPoint2DFrom3D(_ptg);

            return res;
        }

        /// <summary>
        ///   Creates line given by two points.
        /// </summary>
        /// <param name="_a">
        /// first point
        /// </param>
        /// <param name="_b">
        /// second point
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public static DRAROVEL_Line GisLine(
          DRAROVEL_Point _a,
          DRAROVEL_Point _b
        )
        {
            DRAROVEL_Line res = __Global.GisLine(_a, _b);

            return res;
        }

        /// <summary>
        ///   Creates line given by two points.
        /// </summary>
        /// <param name="_ax">
        /// first point x
        /// </param>
        /// <param name="_ay">
        /// first point y
        /// </param>
        /// <param name="_bx">
        /// second point x
        /// </param>
        /// <param name="_by">
        /// second point y
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public static DRAROVEL_Line GisLine(
          double _ax,
          double _ay,
          double _bx,
          double _by
        )
        {
            DRAROVEL_Line res = __Global.GisLine(_ax, _ay, _bx, _by);

            return res;
        }

        /// <summary>
        ///   Creates line given by two points.
        /// </summary>
        /// <param name="_a">
        /// first point
        /// </param>
        /// <param name="_b">
        /// second point
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public static DRAROVEL_Line3D GisLine3D(
          DRAROVEL_Point3D _a,
          DRAROVEL_Point3D _b
        )
        {
            DRAROVEL_Line3D res = __Global.GisLine3D(_a, _b);

            return res;
        }

        /// <summary>
        ///   Create <see cref="DRAROVEL_Extent3D"/> from <see cref="DRAROVEL_Extent"/>.
        /// </summary>
        /// <param name="_ext">
        /// extent
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public static DRAROVEL_Extent3D GisExtent3DFrom2D(
          DRAROVEL_Extent _ext
        )
        {
            DRAROVEL_Extent3D res = __Global.GisExtent3DFrom2D(_ext);

            return res;
        }

        /// <summary>
        ///   Create <see cref="DRAROVEL_Extent"/> from <see cref="DRAROVEL_Extent3D"/>.
        /// </summary>
        /// <param name="_ext">
        /// extent
        /// </param>
        /// <returns>
        /// result
        /// </returns>
        public static DRAROVEL_Extent GisExtent2DFrom3D(
          DRAROVEL_Extent3D _ext
        )
        {
            DRAROVEL_Extent res = __Global.GisExtent2DFrom3D(_ext);

            return res;
        }

        /// <summary>
        ///   Create extent from given values.
        /// </summary>
        /// <param name="_xmin">
        /// left extent value
        /// </param>
        /// <param name="_ymin">
        /// lower extent value
        /// </param>
        /// <param name="_xmax">
        /// right extent value
        /// </param>
        /// <param name="_ymax">
        /// upper extent value
        /// </param>
        /// <returns>
        /// extent
        /// </returns>
        public static DRAROVEL_Extent GisExtent(
          double _xmin,
          double _ymin,
          double _xmax,
          double _ymax
        )
        {
            DRAROVEL_Extent res = __Global.GisExtent(_xmin, _ymin, _xmax, _ymax);

            return res;
        }

        /// <summary>
        ///   Create 3D extent from given values.
        /// </summary>
        /// <param name="_xmin">
        /// left extent value
        /// </param>
        /// <param name="_ymin">
        /// lower extent value
        /// </param>
        /// <param name="_zmin">
        /// z-down extent value
        /// </param>
        /// <param name="_xmax">
        /// right extent value
        /// </param>
        /// <param name="_ymax">
        /// upper extent value
        /// </param>
        /// <param name="_zmax">
        /// z-up extent value
        /// </param>
        /// <returns>
        /// 3d extent
        /// </returns>
        public static DRAROVEL_Extent3D GisExtent3D(
          double _xmin,
          double _ymin,
          double _zmin,
          double _xmax,
          double _ymax,
          double _zmax
        )
        {
            DRAROVEL_Extent3D res = __Global.GisExtent3D(_xmin, _ymin, _zmin, _xmax, _ymax,
                                                _zmax);

            return res;
        }

        /// <summary>
        ///   Calculate exact area in square units.
        /// </summary>
        /// <param name="_extent">
        /// 2D extent
        /// </param>
        /// <returns>
        /// extent area
        /// </returns>
        public static double GisExtentArea(
          DRAROVEL_Extent _extent
        )
        {
            double res = __Global.GisExtentArea(_extent);

            return res;
        }

        /// <summary>
        ///   Calculate exact volume.
        /// </summary>
        /// <param name="_extent">
        /// 3D extent
        /// </param>
        /// <returns>
        /// extent volume
        /// </returns>
        public static double GisExtentArea3D(
          DRAROVEL_Extent3D _extent
        )
        {
            double res = __Global.GisExtentArea3D(_extent);

            return res;
        }

        /// <summary>
        ///   Calculate approximate cubature in square units.
        /// </summary>
        /// <param name="_extent">
        /// 2D extent
        /// </param>
        /// <returns>
        /// extent cubature
        /// </returns>
        public static double GisExtentCubature(
          DRAROVEL_Extent _extent
        )
        {
            double res = __Global.GisExtentCubature(_extent);

            return res;
        }

        /// <summary>
        ///   Calculate approximate cubature.
        /// </summary>
        /// <param name="_extent">
        /// 3 extent
        /// </param>
        /// <returns>
        /// extent cubature
        /// </returns>
        public static double GisExtentCubature3D(
          DRAROVEL_Extent3D _extent
        )
        {
            double res = __Global.GisExtentCubature3D(_extent);

            return res;
        }

        /// <summary>
        ///   Check if a point is the same as anotherone (preciosion equal 0.0001).
        /// </summary>
        /// <param name="_ptg1">
        ///   first point
        /// </param>
        /// <param name="_ptg2">
        ///   second point
        /// </param>
        /// <returns>
        ///   True if point is the same
        /// </returns>
        public static bool GisIsSamePoint(
          DRAROVEL_Point _ptg1,
          DRAROVEL_Point _ptg2
        )
        {
            bool res = __Global.GisIsSamePoint(_ptg1, _ptg2);

            return res;
        }

        /// <summary>
        ///   Check if a point is the same as anotherone.
        /// </summary>
        /// <param name="_ptg1">
        ///   first point
        /// </param>
        /// <param name="_ptg2">
        ///   second point
        /// </param>
        /// <param name="_tol">
        ///   tolerance in searching; identical points must be inside a
        ///   square area of centre in _ptg2 of the size
        ///   equal (2 * tolerance)
        /// </param>
        /// <returns>
        ///   True if point is the same
        /// </returns>
        public static bool GisIsSamePoint(
          DRAROVEL_Point _ptg1,
          DRAROVEL_Point _ptg2,
          double _tol
        )
        {
            bool res = __Global.GisIsSamePoint(_ptg1, _ptg2, _tol);

            return res;
        }

        /// <summary>
        ///   Check if a point 3D is the same as anotherone (preciosion equal
        ///   0.0001).
        /// </summary>
        /// <param name="_ptg1">
        ///   first point
        /// </param>
        /// <param name="_ptg2">
        ///   second point
        /// </param>
        /// <returns>
        ///   True if point is the same
        /// </returns>
        public static bool GisIsSamePoint3D(
          DRAROVEL_Point3D _ptg1,
          DRAROVEL_Point3D _ptg2
        )
        {
            bool res = __Global.GisIsSamePoint3D(_ptg1, _ptg2);

            return res;
        }

        /// <summary>
        ///   Check if a point 3D is the same as anotherone.
        /// </summary>
        /// <param name="_ptg1">
        ///   first point
        /// </param>
        /// <param name="_ptg2">
        ///   second point
        /// </param>
        /// <param name="_tol">
        ///   tolerance in searching; identical points must be inside a cube
        ///   of centre in _ptg2 of the size equal (2 * tolerance)
        /// </param>
        /// <returns>
        ///   True if point is the same
        /// </returns>
        public static bool GisIsSamePoint3D(
          DRAROVEL_Point3D _ptg1,
          DRAROVEL_Point3D _ptg2,
          double _tol
        )
        {
            bool res = __Global.GisIsSamePoint3D(_ptg1, _ptg2, _tol);

            return res;
        }

        /// <summary>
        ///   Check if a point 3DM is the same as anotherone (precision equal
        ///   to 0.0001).
        /// </summary>
        /// <param name="_ptg1">
        ///   first point
        /// </param>
        /// <param name="_ptg2">
        ///   second point
        /// </param>
        /// <returns>
        ///   True if point is the same
        /// </returns>
        public static bool GisIsSamePoint3DM(
          DRAROVEL_Point3D _ptg1,
          DRAROVEL_Point3D _ptg2
        )
        {
            bool res = __Global.GisIsSamePoint3DM(_ptg1, _ptg2);

            return res;
        }

        /// <summary>
        ///   Check if a point 3DM is the same as anotherone.
        /// </summary>
        /// <param name="_ptg1">
        ///   first point
        /// </param>
        /// <param name="_ptg2">
        ///   second point
        /// </param>
        /// <param name="_tol">
        ///   tolerance in searching; identical points must be inside a cube
        ///   of centre in _ptg2 of the size equal (2 * tolerance)
        /// </param>
        /// <returns>
        ///   True if point is the same
        /// </returns>
        public static bool GisIsSamePoint3DM(
          DRAROVEL_Point3D _ptg1,
          DRAROVEL_Point3D _ptg2,
          double _tol
        )
        {
            bool res = __Global.GisIsSamePoint3DM(_ptg1, _ptg2, _tol);

            return res;
        }

        /// <summary>
        ///   Check if extents are equal.
        /// </summary>
        /// <param name="_extent1">
        ///   first arg
        /// </param>
        /// <param name="_extent2">
        ///   second arg
        /// </param>
        /// <returns>
        ///   True, if both are equal accurate to 0.0001
        /// </returns>
        public static bool GisIsSameExtent(
          DRAROVEL_Extent _extent1,
          DRAROVEL_Extent _extent2
        )
        {
            bool res = __Global.GisIsSameExtent(_extent1, _extent2);

            return res;
        }

        /// <summary>
        ///   Check if extents are equal.
        /// </summary>
        /// <param name="_extent1">
        ///   first arg
        /// </param>
        /// <param name="_extent2">
        ///   second arg
        /// </param>
        /// <param name="_tol">
        ///   precision 
        /// </param>
        /// <returns>
        ///   True, if both are equal
        /// </returns>
        public static bool GisIsSameExtent(
          DRAROVEL_Extent _extent1,
          DRAROVEL_Extent _extent2,
          double _tol
        )
        {
            bool res = __Global.GisIsSameExtent(_extent1, _extent2, _tol);

            return res;
        }

        /// <summary>
        ///   Check if extents are equal.
        /// </summary>
        /// <param name="_extent1">
        ///   first arg
        /// </param>
        /// <param name="_extent2">
        ///   second arg
        /// </param>
        /// <param name="_tol">
        ///   precision
        /// </param>
        /// <returns>
        ///   True, if both are equal
        /// </returns>
        public static bool GisIsSameExtent3D(
          DRAROVEL_Extent3D _extent1,
          DRAROVEL_Extent3D _extent2,
          double _tol
        )
        {
            bool res = __Global.GisIsSameExtent3D(_extent1, _extent2, _tol);

            return res;
        }

        /// <summary>
        ///   Check if extents are equal.
        /// </summary>
        /// <param name="_extent1">
        ///   first arg
        /// </param>
        /// <param name="_extent2">
        ///   second arg
        /// </param>
        /// <returns>
        ///   True, if both are equal accurate to 0.0001
        /// </returns>
        public static bool GisIsSameExtent3D(
          DRAROVEL_Extent3D _extent1,
          DRAROVEL_Extent3D _extent2
        )
        {
            bool res = __Global.GisIsSameExtent3D(_extent1, _extent2);

            return res;
        }

        /// <summary>
        ///   Check if 3Dec extents are equal accurate to 0.0001.
        /// </summary>
        /// <param name="_extent1">
        ///   first arg
        /// </param>
        /// <param name="_extent2">
        ///   second arg
        /// </param>
        /// <returns>
        ///   True, if both are equal accurate to 0.0001
        /// </returns>
        public static bool GisIsSameExtent3DM(
          DRAROVEL_Extent3D _extent1,
          DRAROVEL_Extent3D _extent2
        )
        {
            bool res = __Global.GisIsSameExtent3DM(_extent1, _extent2);

            return res;
        }

        /// <summary>
        ///   Check if 3Dec extents are equal accurate to given value.
        /// </summary>
        /// <param name="_extent1">
        ///   first arg
        /// </param>
        /// <param name="_extent2">
        ///   second arg
        /// </param>
        /// <param name="_tol">
        ///   precision
        /// </param>
        /// <returns>
        ///   True, if both are equal accurate to given value
        /// </returns>
        public static bool GisIsSameExtent3DM(
          DRAROVEL_Extent3D _extent1,
          DRAROVEL_Extent3D _extent2,
          double _tol
        )
        {
            bool res = __Global.GisIsSameExtent3DM(_extent1, _extent2, _tol);

            return res;
        }

        /// <summary>
        ///   Check if one extent contain another extent.
        /// </summary>
        /// <param name="_extent1">
        ///   first arg
        /// </param>
        /// <param name="_extent2">
        ///   second arg
        /// </param>
        /// <returns>
        ///   True, if the first extent contains the second one
        /// </returns>
        public static bool GisContainExtent(
          DRAROVEL_Extent _extent1,
          DRAROVEL_Extent _extent2
        )
        {
            bool res = __Global.GisContainExtent(_extent1, _extent2);

            return res;
        }

        /// <summary>
        ///   Checks, if extent is empty (xmin = ymin = xmax = ymax).
        /// </summary>
        /// <param name="_extent">
        ///   extent to be checked
        /// </param>
        /// <returns>
        ///   True if extent is empty.
        /// </returns>
        public static bool GisIsEmptyExtent(
          DRAROVEL_Extent _extent
        )
        {
            bool res = __Global.GisIsEmptyExtent(_extent);

            return res;
        }

        /// <summary>
        ///   Checks, if extent is empty (xmin = ymin = zmin = xmax = ymax =
        ///   zmax).
        /// </summary>
        /// <param name="_extent">
        ///   extent to be checked
        /// </param>
        /// <returns>
        ///   True if extent is empty.
        /// </returns>
        public static bool GisIsEmptyExtent3D(
          DRAROVEL_Extent3D _extent
        )
        {
            bool res = __Global.GisIsEmptyExtent3D(_extent);

            return res;
        }

        /// <summary>
        ///   Returns whole world extent for the projection.
        /// </summary>
        /// <returns>
        ///   whole world extent
        /// </returns>
        public static DRAROVEL_Extent GisWholeWorld(
        )
        {
            DRAROVEL_Extent res = __Global.GisWholeWorld();

            return res;
        }

        /// <summary>
        ///   Returns whole world extent for the projection.
        /// </summary>
        /// <returns>
        ///   whole world extent
        /// </returns>
        public static DRAROVEL_Extent3D GisWholeWorld3D(
        )
        {
            DRAROVEL_Extent3D res = __Global.GisWholeWorld3D();

            return res;
        }

        /// <summary>
        ///   Check if extent is whole world for the projection.
        /// </summary>
        /// <param name="_extent">
        ///   extent to compare
        /// </param>
        /// <returns>
        ///   result
        /// </returns>
        public static bool GisIsWholeWorld(
          DRAROVEL_Extent _extent
        )
        {
            bool res = __Global.GisIsWholeWorld(_extent);

            return res;
        }

        /// <summary>
        ///   Check if extent is whole world for the projection.
        /// </summary>
        /// <param name="_extent">
        ///   extent to compare
        /// </param>
        /// <returns>
        ///   result
        /// </returns>
        public static bool GisIsWholeWorld3D(
          DRAROVEL_Extent3D _extent
        )
        {
            bool res = __Global.GisIsWholeWorld3D(_extent);

            return res;
        }

        /// <summary>
        ///   Returns empty world extent for the projection.
        /// </summary>
        /// <returns>
        ///   no world extent extent
        /// </returns>
        public static DRAROVEL_Extent GisNoWorld(
          )
        {
            DRAROVEL_Extent res = __Global.GisNoWorld();

            return res;
        }

        /// <summary>
        ///   Returns empty world extent for the projection.
        /// </summary>
        /// <returns>
        ///   noworld extent
        /// </returns>
        public static DRAROVEL_Extent3D GisNoWorld3D(
          )
        {
            DRAROVEL_Extent3D res = __Global.GisNoWorld3D();

            return res;
        }

        /// <summary>
        ///   Check if extent is no world for the projection.
        /// </summary>
        /// <param name="_extent">
        ///   extent to compare
        /// </param>
        /// <returns>
        ///   result
        /// </returns>
        public static bool GisIsNoWorld(
          DRAROVEL_Extent _extent
        )
        {
            bool res = __Global.GisIsNoWorld(_extent);

            return res;
        }

        /// <summary>
        ///   Check if extent is no world for the projection.
        /// </summary>
        /// <param name="_extent">
        ///   extent to compare
        /// </param>
        /// <returns>
        ///   result
        /// </returns>
        public static bool GisIsNoWorld3D(
          DRAROVEL_Extent3D _extent
        )
        {
            bool res = __Global.GisIsNoWorld3D(_extent);

            return res;
        }

        /// <summary>
        ///   Returns min double value.
        /// </summary>
        /// <param name="_val1">
        ///   first arg
        /// </param>
        /// <param name="_val2">
        ///   second arg
        /// </param>
        /// <returns>
        ///   resutl
        /// </returns>
        public static double GisDMin( double _val1, double _val2 )
        {
            double res = __Global.GisDMin( _val1, _val2 );

            return res;
        }

        /// <summary>
        ///   Returns max double value.
        /// </summary>
        /// <param name="_val1">
        ///   first arg
        /// </param>
        /// <param name="_val2">
        ///   second arg
        /// </param>
        /// <returns>
        ///   resutl
        /// </returns>
        public static double GisDMax( double _val1, double _val2 )
        {
            double res = __Global.GisDMax( _val1, _val2 );

            return res;
        }

        /// <summary>
        ///   Compute minimal bounding rectangle that will completely enclose
        ///   extent1 and extent2.
        /// </summary>
        /// <param name="_extent1">first extent</param>
        /// <param name="_extent2">second extent</param>
        /// <returns>result</returns>
        public static DRAROVEL_Extent GisMaxExtent(
          DRAROVEL_Extent _extent1,
          DRAROVEL_Extent _extent2
        )
        {
            DRAROVEL_Extent res = __Global.GisMaxExtent(_extent1, _extent2);

            return res;
        }

        /// <summary>
        ///   Compute minimal bounding cube that will completely enclose
        ///   extent1 and extent2.
        /// </summary>
        /// <param name="_extent1">first extent</param>
        /// <param name="_extent2">second extent</param>
        /// <returns>result</returns>
        public static DRAROVEL_Extent3D GisMaxExtent3D(
          DRAROVEL_Extent3D _extent1,
          DRAROVEL_Extent3D _extent2
        )
        {
            DRAROVEL_Extent3D res = __Global.GisMaxExtent3D(_extent1, _extent2);

            return res;
        }

        /// <summary>
        ///   Check if two extents has a common part.
        /// </summary>
        /// <param name="_extent1">first extent</param>
        /// <param name="_extent2">second extent</param>
        /// <returns>true if yes</returns>
        public static bool GisIsCommonExtent(
          DRAROVEL_Extent _extent1,
          DRAROVEL_Extent _extent2
        )
        {
            bool res = __Global.GisIsCommonExtent(_extent1, _extent2);

            return res;
        }

        /// <summary>
        ///   Check if two 3D extents has a common part.
        /// </summary>
        /// <param name="_extent1">first extent</param>
        /// <param name="_extent2">second extent</param>
        /// <returns>true if yes</returns>
        public static bool GisIsCommonExtent3D(
          DRAROVEL_Extent3D _extent1,
          DRAROVEL_Extent3D _extent2
        )
        {
            bool res = __Global.GisIsCommonExtent3D(_extent1, _extent2);

            return res;
        }

        /// <summary>
        ///   Check if extent1 has an extent2.
        /// </summary>
        /// <param name="_extent1">first extent</param>
        /// <param name="_extent2">second extent</param>
        /// <returns>true if yes</returns>
        public static bool GisIsContainExtent(
          DRAROVEL_Extent _extent1,
          DRAROVEL_Extent _extent2
        )
        {
            bool res = __Global.GisIsContainExtent(_extent1, _extent2);

            return res;
        }

        /// <summary>
        ///   Check if 3D extent1 has a 3D extent2.
        /// </summary>
        /// <param name="_extent1">first extent</param>
        /// <param name="_extent2">second extent</param>
        /// <returns>true if yes</returns>
        public static bool GisIsContainExtent3D(
          DRAROVEL_Extent3D _extent1,
          DRAROVEL_Extent3D _extent2
        )
        {
            bool res = __Global.GisIsContainExtent3D(_extent1, _extent2);

            return res;
        }

        /// <summary>
        ///   Compute minimal bounding rectangle that will enclose extent1 and
        ///   extent2 with thier common part.
        /// </summary>
        /// <param name="_extent1">first extent</param>
        /// <param name="_extent2">second extent</param>
        /// <returns>result</returns>
        public static DRAROVEL_Extent GisCommonExtent(
          DRAROVEL_Extent _extent1,
          DRAROVEL_Extent _extent2
        )
        {
            DRAROVEL_Extent res = __Global.GisCommonExtent(_extent1, _extent2);

            return res;
        }

        /// <summary>
        ///   Compute minimal bounding cube that will enclose extent1 and
        ///   extent2 with thier common part.
        /// </summary>
        /// <param name="_extent1">first extent</param>
        /// <param name="_extent2">second extent</param>
        /// <returns>result</returns>
        public static DRAROVEL_Extent3D GisCommonExtent3D(
          DRAROVEL_Extent3D _extent1,
          DRAROVEL_Extent3D _extent2
        )
        {
            DRAROVEL_Extent3D res = __Global.GisCommonExtent3D(_extent1, _extent2);

            return res;
        }

        /// <summary>
        ///   Returns length of the line between lineA and lineB.
        /// </summary>
        /// <param name="_lineA">
        ///   first point of line
        /// </param>
        /// <param name="_lineB">
        ///   second point of line
        /// </param>
        /// <returns>
        ///   line length between point and line (lineA, lineB)
        /// </returns>
        public static double GisLineLength(
          DRAROVEL_Point _lineA,
          DRAROVEL_Point _lineB
        )
        {
            double res = __Global.GisLineLength(_lineA, _lineB);

            return res;
        }

        /// <summary>
        ///   Compute distance between ptg1 and ptg2.
        /// </summary>
        /// <param name="_ptg1">
        ///   first point
        /// </param>
        /// <param name="_ptg2">
        ///   second point
        /// </param>
        /// <returns>
        ///   distance
        /// </returns>
        public static double GisPoint2Point(
          DRAROVEL_Point _ptg1,
          DRAROVEL_Point _ptg2
        )
        {
            double res = __Global.GisPoint2Point(_ptg1, _ptg2);

            return res;
        }

        /// <summary>
        ///   Compute distance between ptg1 and ptg2.
        /// </summary>
        /// <param name="_ptg1">
        ///   first point
        /// </param>
        /// <param name="_ptg2">
        ///   second point
        /// </param>
        /// <returns>
        ///   distance
        /// </returns>
        public static double GisPoint2Point3D(
          DRAROVEL_Point3D _ptg1,
          DRAROVEL_Point3D _ptg2
        )
        {
            double res = __Global.GisPoint2Point3D(_ptg1, _ptg2);

            return res;
        }

        /// <summary>
        ///   Compute distance between line {lineA,lineB} and point ptg.
        /// </summary>
        /// <param name="_lineA">
        ///   first point of line
        /// </param>
        /// <param name="_lineB">
        ///   second point of line
        /// </param>
        /// <param name="_ptg">
        ///   point
        /// </param>
        /// <returns>
        ///   distance
        /// </returns>
        public static double GisLine2Point(
          DRAROVEL_Point _lineA,
          DRAROVEL_Point _lineB,
          DRAROVEL_Point _ptg
        )
        {
            double res = __Global.GisLine2Point(_lineA, _lineB, _ptg);

            return res;
        }

        /// <summary>
        ///   Compute distance between line {lineA,lineB} and point ptg.
        /// </summary>
        /// <param name="_lineA">
        ///   first point of line
        /// </param>
        /// <param name="_lineB">
        ///   second point of line
        /// </param>
        /// <param name="_ptg">
        ///   point
        /// </param>
        /// <returns>
        ///   distance
        /// </returns>
        public static double GisLine2PointFuzzy(
          DRAROVEL_Point _lineA,
          DRAROVEL_Point _lineB,
          DRAROVEL_Point _ptg
        )
        {
            double res = __Global.GisLine2PointFuzzy(_lineA, _lineB, _ptg);

            return res;
        }

        /// <summary>
        ///   Compute distance between lines.
        /// </summary>
        /// <param name="_line1A">
        ///   first matching point of line1
        /// </param>
        /// <param name="_line1B">
        ///   second matching point of line1
        /// </param>
        /// <param name="_line2A">
        ///   first matching point of line2
        /// </param>
        /// <param name="_line2B">
        ///   second matching point of line2
        /// </param>
        /// <returns>
        ///   Distance.
        /// </returns>
        public static double GisLine2Line(
          DRAROVEL_Point _line1A,
          DRAROVEL_Point _line1B,
          DRAROVEL_Point _line2A,
          DRAROVEL_Point _line2B
        )
        {
            double res = __Global.GisLine2Line(_line1A, _line1B, _line2A, _line2B);

            return res;
        }

        /// <summary>
        ///   Returns the closest point lying on line {lineA,lineB} from
        ///   specified ptg.
        /// </summary>
        /// <param name="_lineA">
        ///   first point of line
        /// </param>
        /// <param name="_lineB">
        ///   second point of line
        /// </param>
        /// <param name="_ptg">
        ///   point
        /// </param>
        /// <returns>
        ///   point lying on line
        /// </returns>
        public static DRAROVEL_Point GisPointOnLine(
          DRAROVEL_Point _lineA,
          DRAROVEL_Point _lineB,
          DRAROVEL_Point _ptg
        )
        {
            DRAROVEL_Point res = __Global.GisPointOnLine(_lineA, _lineB, _ptg);

            return res;
        }

        /// <summary>
        ///   Returns the closest point lying on line {lineA,lineB} from
        ///   specified ptg.
        /// </summary>
        /// <param name="_lineA">
        ///   first point of line
        /// </param>
        /// <param name="_lineB">
        ///   second point of line
        /// </param>
        /// <param name="_ptg">
        ///   point
        /// </param>
        /// <returns>
        ///   point lying on line
        /// </returns>
        public static DRAROVEL_Point3D GisPointOnLine3D(
          DRAROVEL_Point3D _lineA,
          DRAROVEL_Point3D _lineB,
          DRAROVEL_Point3D _ptg
        )
        {
            DRAROVEL_Point3D res = __Global.GisPointOnLine3D(_lineA, _lineB, _ptg);

            return res;
        }

        /// <summary>
        ///   Compute point delta between pt1 and pt2.
        /// </summary>
        /// <param name="_pt1">
        ///   first point
        /// </param>
        /// <param name="_pt2">
        ///   second point
        /// </param>
        /// <returns>
        ///   result
        /// </returns>
        public static DRAROVEL_Point GisPointsDelta(
          DRAROVEL_Point _pt1,
          DRAROVEL_Point _pt2
        )
        {
            DRAROVEL_Point res = __Global.GisPointsDelta(_pt1, _pt2);

            return res;
        }

        /// <summary>
        ///   Compute point delta between pt1 and pt2.
        /// </summary>
        /// <param name="_pt1">
        ///   first point
        /// </param>
        /// <param name="_pt2">
        ///   second point
        /// </param>
        /// <returns>
        ///   result
        /// </returns>
        public static DRAROVEL_Point3D GisPointsDelta3D(
          DRAROVEL_Point3D _pt1,
          DRAROVEL_Point3D _pt2
        )
        {
            DRAROVEL_Point3D res = __Global.GisPointsDelta3D(_pt1, _pt2);

            return res;
        }

        /// <summary>
        ///   Move _ptg by _delta.
        /// </summary>
        /// <param name="_ptg">
        ///   point
        /// </param>
        /// <param name="_delta">
        ///   delta movement
        /// </param>
        /// <returns>
        ///   result
        /// </returns>
        public static DRAROVEL_Point GisMovePoint(
          DRAROVEL_Point _ptg,
          DRAROVEL_Point _delta
        )
        {
            DRAROVEL_Point res = __Global.GisMovePoint(_ptg, _delta);

            return res;
        }

        /// <summary>
        ///   Move _ptg by _delta.
        /// </summary>
        /// <param name="_ptg">
        ///   point
        /// </param>
        /// <param name="_delta">
        ///   delta movement
        /// </param>
        /// <returns>
        ///   result
        /// </returns>
        public static DRAROVEL_Point3D GisMovePoint3D(
          DRAROVEL_Point3D _ptg,
          DRAROVEL_Point3D _delta
        )
        {
            DRAROVEL_Point3D res = __Global.GisMovePoint3D(_ptg, _delta);

            return res;
        }

        /// <summary>
        ///   Scale points around referng points.
        /// </summary>
        /// <param name="_ref">
        ///   reference point
        /// </param>
        /// <param name="_ptg">
        ///   point
        /// </param>
        /// <param name="_scale">
        ///   scale factor
        /// </param>
        /// <returns>
        ///   result
        /// </returns>
        public static DRAROVEL_Point GisScalePoint(
          DRAROVEL_Point _ref,
          DRAROVEL_Point _ptg,
          double _scale
        )
        {
            DRAROVEL_Point res = __Global.GisScalePoint(_ref, _ptg, _scale);

            return res;
        }

        /// <summary>
        ///   Scale points around referng points.
        /// </summary>
        /// <param name="_ref">
        ///   reference point
        /// </param>
        /// <param name="_ptg">
        ///   point
        /// </param>
        /// <param name="_scale">
        ///   scale factor
        /// </param>
        /// <returns>
        ///   result
        /// </returns>
        public static DRAROVEL_Point3D GisScalePoint3D(
          DRAROVEL_Point3D _ref,
          DRAROVEL_Point3D _ptg,
          double _scale
        )
        {
            DRAROVEL_Point3D res = __Global.GisScalePoint3D(_ref, _ptg, _scale);

            return res;
        }

        /// <summary>
        ///   Rotate _ptg around specified centre.
        /// </summary>
        /// <param name="_ref">
        ///   reference point
        /// </param>
        /// <param name="_ptg">
        ///   point
        /// </param>
        /// <param name="_angle">
        ///   rotation angle in radians
        /// </param>
        /// <returns>
        ///   result
        /// </returns>
        public static DRAROVEL_Point GisRotatePoint(
          DRAROVEL_Point _ref,
          DRAROVEL_Point _ptg,
          double _angle
        )
        {
            DRAROVEL_Point res = __Global.GisRotatePoint(_ref, _ptg, _angle);

            return res;
        }

        /// <summary>
        ///   Calculate and return center point of given extent.
        /// </summary>
        /// <param name="_extent">
        ///   extent
        /// </param>
        /// <returns>
        ///   center point
        /// </returns>
        public static DRAROVEL_Point GisCenterPoint(
          DRAROVEL_Extent _extent
        )
        {
            DRAROVEL_Point res = __Global.GisCenterPoint(_extent);

            return res;
        }

        /// <summary>
        ///   Simple function converting radians into compass rose value.
        /// </summary>
        /// <param name="_angle">in radians</param>
        /// <returns>compass rose value</returns>
        public static string GisRadToCompass(
          double _angle
        )
        {
            string res = __Global.GisRadToCompass(_angle);

            return res;
        }
        #region Geometry
        /// <summary>
        ///   Returns a proper object with default value based on chosen field type.
        /// </summary>
        /// <param name="_type">
        ///   requested field type
        /// </param>
        /// <returns>
        ///   a proper object with default value
        /// </returns>
        public static object GisDefaultField(
            DRAROVEL_FieldType _type
            )
        {
            object res = __Global.GisDefaultField(_type);

            return res;
        }
        #endregion
        #region FilePath

        #endregion

        #region SQLName

        /// <summary>
        ///   Returns a name without qotations.
        /// </summary>
        /// <param name="_name">
        ///   name
        /// </param>
        /// <returns>
        ///   canonical name
        /// </returns>
        public static string GisCanonicalSQLName(
          string _name
        )
        {
            string res = __Global.GisCanonicalSQLName(_name);

            return res;
        }

        /// <summary>
        ///   Returns a name without qotations.
        /// </summary>
        /// <param name="_name">
        ///   name
        /// </param>
        /// <param name="_template">
        ///   SQL template (see <see cref="DRAROVEL_SQLAbstract.CommandTemplate"/>
        /// </param>
        /// <returns>
        ///   canonical name
        /// </returns>
        public static string GisCanonicalSQLName(
          string _name,
          string _template
        )
        {
            string res = __Global.GisCanonicalSQLName(_name, _template);

            return res;
        }

        /// <summary>
        ///   Returns a name with qotations for safe SQL commands.
        /// </summary>
        /// <param name="_name">
        ///   name
        /// </param>
        /// <returns>
        ///   de normalized name
        /// </returns>
        public static string GisDeNormalizedSQLName(
          string _name
        )
        {
            string res = __Global.GisDeNormalizedSQLName(_name);

            return res;
        }
        #endregion
        #region Angles

        #endregion

        #region GeoLocation

        /// <summary>
        ///   Determines if the point (ptg) is a part of the given extent (in
        ///   map coordinates).
        /// </summary>
        /// <param name="_ptg">
        ///   point to the tested
        /// </param>
        /// <param name="_extent">
        ///   extent
        /// </param>
        /// <returns>
        ///   True if the point is inside the extent
        /// </returns>
        public static bool GisIsPointInsideExtent(
          DRAROVEL_Point _ptg,
          DRAROVEL_Extent _extent
        )
        {
            bool res = __Global.GisIsPointInsideExtent( _ptg, _extent);

            return res;
        }

        #endregion

        #region LineCrossing

        /// <summary>
        ///   Check if line1 and line2 has an common point.
        /// </summary>
        /// <param name="_line1">
        ///   first compared line
        /// </param>
        /// <param name="_line2">
        ///   second compared line
        /// </param>
        /// <returns>
        ///   True if lines has an common point
        /// </returns>
        public static bool GisIsLinesCommonPoint(
          DRAROVEL_Line _line1,
          DRAROVEL_Line _line2
        )
        {
            bool res = __Global.GisIsLinesCommonPoint( _line1, _line2);

            return res;
        }

        /// <summary>
        ///   Check if line1 and line2 has an common point.
        /// </summary>
        /// <param name="_line1">
        ///   first compared line
        /// </param>
        /// <param name="_line2">
        ///   second compared line
        /// </param>
        /// <param name="_ptg">
        ///   crossing point
        /// </param>
        /// <returns>
        ///   True if lines has an common point
        /// </returns>
        public static bool GisGetLinesCrossing(
          DRAROVEL_Line _line1,
          DRAROVEL_Line _line2,
          ref DRAROVEL_Point _ptg
        )
        {
            bool res = __Global.GisGetLinesCrossing(_line1, _line2, ref _ptg );

            return res;
        }
        #endregion
        #region Strings&Encoding
        #endregion
        #region Layers
        #endregion
        #region Utils
        #endregion

        /// <summary>
        ///   Some constants used in this library, for internal use.
        /// </summary>
        public static int GIS_RENDER_SIZE()
        {
            // A fixed sentinel size for internal rendering. It is returned as a negative literal,
            // and callers compare against this exact value.
            return -268435455;
        }

        /// <summary>
        ///   Equality in the GeoDE / ISO Corporate. Value = 'T*F**FFF'
        /// </summary>
        public static string GIS_RELATE_EQUALITY()
        {
            // Relate patterns are DE-9IM matrix strings, read by position: interior/interior,
            // interior/boundary, interior/exterior, then the boundary row and the exterior row.
            // 'T' means a non-empty intersection, 'F' means empty, '*' means any value, and '0' or
            // '1' gives a required dimension. The string is shorter than nine characters, so only
            // the leading cells are constrained.
            return "T*F**FFF";
        }

        /// <summary>
        ///   Disjoint in the GeoDE / ISO Corporate. Value = 'FF*FF'
        /// </summary>
        public static string GIS_RELATE_DISJOINT()
        {
            // For example, "FF*FF" requires interior/interior, interior/boundary,
            // boundary/interior and boundary/boundary to be empty. Those cells are at positions 0,
            // 1, 3 and 4.
            return "FF*FF";
        }

        /// <summary>
        ///   Intersect Interior/boundary in the GeoDE.
        ///   Value = 'T' (intersect all)
        /// </summary>
        public static string GIS_RELATE_INTERSECT()
        {
            // A single "T" tests only the interior/interior cell.
            return "T";
        }
        /// <summary>
        ///   Intersect Interior/boundary in the  GeoDE.
        ///   Value = '*T' (intersect all)
        /// </summary>
        public static string GIS_RELATE_INTERSECT1()
        {
            // The leading '*' skips interior/interior, so "*T" tests the interior/boundary cell.
            return "*T";
        }
        /// <summary>
        ///   Intersect Interior/boundary in the GeoDE.
        ///   Value = '***T' (intersect all)
        /// </summary>
        public static string GIS_RELATE_INTERSECT2()
        {
            // Position 3 is boundary/interior.
            return "***T";
        }
        /// <summary>
        ///   Intersect Interior/boundary in the GeoDE.
        ///   Value = '****T' (intersect all)
        /// </summary>
        public static string GIS_RELATE_INTERSECT3()
        {
            // Position 4 is boundary/boundary.
            return "****T";
        }
        
        /// <summary>
        ///   Touch topologic operation in the GeoDE / ISO Corporate.
        ///   Value = 'F**T'
        /// </summary>
        public static string GIS_RELATE_TOUCH_INTERIOR()
        {
            // This returns the same string as GIS_RELATE_TOUCH_BOUNDARY_INTERIOR. Changing one
            // without the other makes the two disagree.
            return "F**T";
        }
        
        /// <summary>
        ///   Touch topologic operation in the ISO Corporate.
        ///   Value = 'F***T'
        /// </summary>
        public static string GIS_RELATE_TOUCH()
        {
            // This returns the same string as GIS_RELATE_TOUCH_BOUNDARY_BOUNDARY.
            return "F***T";
        }

        /// <summary>
        ///   Cross topologic operation in the ISO Corporate.
        ///   Value = 'T*T'
        /// </summary>
        public static string GIS_RELATE_CROSS()
        {
            // This returns the same string as GIS_RELATE_LINE_CROSS_POLYGON.
            return "T*T";
        }

        /// <summary>
        ///   Cross topologic operation for lines in the ISO Corporate.
        ///   Value = '0'
        /// </summary>
        public static string GIS_RELATE_CROSS_LINE()
        {
            // '0' requires the interior/interior intersection to have dimension 0, meaning the
            // lines meet at points. This is the same as GIS_RELATE_LINE_CROSS_LINE.
            return "0";
        }

        /// <summary>
        ///   Overlap topologic operation in the GeoDE.
        ///   Value = 'T*F**F'
        /// </summary>
        public static string GIS_RELATE_WITHIN()
        {
            return "T*F**F";
        }

        /// <summary>
        ///   Overlap topologic operation in the GeoDE.
        ///   Value = 'T*****FF'
        /// </summary>
        public static string GIS_RELATE_CONTAINS()
        {
            return "T*****FF";
        }

        /// <summary>
        ///   Overlap topologic operation in the GeoDE.
        ///   Value = 'T*T***T'
        /// </summary>
        public static string GIS_RELATE_OVERLAP()
        {
            return "T*T***T";
        }

        /// <summary>
        ///   Overlap topologic operation in the GeoDE.
        ///   Value = '1*T***T'
        /// </summary>
        public static string GIS_RELATE_OVERLAP_LINE()
        {
            // This variant requires a line-dimension ('1') interior intersection instead of just a
            // non-empty one.
            return "1*T***T";
        }

        /// <summary>
        ///   Overlap topologic operation in the GeoDE.
        ///   Value = 'T*T'
        /// </summary>
        public static string GIS_RELATE_LINE_CROSS_POLYGON()
        {
            return "T*T";
        }

        /// <summary>
        ///   Overlap topologic operation in the GeoDE.
        ///   Value = 'T*****T'
        /// </summary>
        public static string GIS_RELATE_POLYGON_CROSSED_BY_LINE()
        {
            return "T*****T";
        }

        /// <summary>
        ///   Overlap topologic operation in the GeoDE.
        ///   Value = '0'
        /// </summary>
        public static string GIS_RELATE_LINE_CROSS_LINE()
        {
            return "0";
        }

        /// <summary>
        ///   Overlap topologic operation..
        ///   Value = 'T**F'
        /// </summary>
        public static string GIS_RELATE_LINE_TRAVERS_POLYGON()
        {
            return "T**F";
        }

        /// <summary>
        ///   Overlap topologic operation.
        ///   Value = 'TF'
        /// </summary>
        public static string GIS_RELATE_POLYGON_TRAVERSED_BY_LINE()
        {
            return "TF";
        }
        
        /// <summary>
        ///   Overlap topologic operation.
        ///   Value = 'T*TFF'
        /// </summary>
        public static string GIS_RELATE_LINE_CROSSTRAVERS_POLYGON()
        {
            return "T*TFF";
        }

        /// <summary>
        ///   Cross topologic operation.
        ///   Value = 'TF**F*T'
        /// </summary>
        public static string GIS_RELATE_POLYGON_CROSSTRAVERSED_BY_LINE()
        {
            return "TF**F*T";
        }

        /// <summary>
        ///   Intersect INTERIOR on INTERIOR in the GeoDE / ISO Corporate.
        ///   Value = 'T'
        /// </summary>
        public static string GIS_RELATE_INTERSECT_INTERIOR_INTERIOR()
        {
            // This returns the same values as GIS_RELATE_INTERSECT. This constant and the three
            // below pair up with INTERSECT1 to INTERSECT3.
            return "T";
        }
        /// <summary>
        ///   Intersect INTERIOR in BOUNDARY in the GeoDE / ISO Corporate.
        ///   Value = '*T'
        /// </summary>
        public static string GIS_RELATE_INTERSECT_INTERIOR_BOUNDARY()
        {
            return "*T";
        }
        /// <summary>
        ///   Intersect BOUNDARY in INTERIOR in the GeoDE / ISO Corporate.
        ///   Value = '***T'
        /// </summary>
        public static string GIS_RELATE_INTERSECT_BOUNDARY_INTERIOR()
        {
            return "***T";
        }
        /// <summary>
        ///   Intersect BOUNDARY in BOUNDARY in the GeoDE / ISO Corporate.
        ///   Value = '****T'
        /// </summary>
        public static string GIS_RELATE_INTERSECT_BOUNDARY_BOUNDARY()
        {
            return "****T";
        }
        
        /// <summary>
        ///   Touch topologic operation INTERIOR on BOUNDARY in the GeoDE /
        ///   ISO Corporate. Value = 'F**T'
        /// </summary>
        public static string GIS_RELATE_TOUCH_BOUNDARY_INTERIOR()
        {
            return "F**T";
        }        
        /// <summary>
        ///   Touch topologic operation BOUNDARY on INTERIOR in the GeoDE / ISO
        ///   Corporate. Value = 'FT'
        /// </summary>
        public static string GIS_RELATE_TOUCH_INTERIOR_BOUNDARY()
        {
            // "FT" requires an empty interior/interior cell and a non-empty interior/boundary
            // cell.
            return "FT";
        }
        /// <summary>
        ///   Touch topologic operation BOUNDARY on BOUNDARY in the ISO
        ///   Corporate. Value = 'F***T'
        /// </summary>
        public static string GIS_RELATE_TOUCH_BOUNDARY_BOUNDARY()
        {
            return "F***T";
        }
        #region PARAMETERS

        /// <summary>
        ///   Convert value to text format. Used to create a string for the
        ///   Params argument of <see cref="DRAROVEL_LayerVector.RenderEx" />.
        /// </summary>
        /// <param name="_value">
        ///   value to be converted
        /// </param>
        /// <returns>
        ///   text version
        /// </returns>
        public static string ConstructParamBoolean(
          bool _value
        )
        {
            string res = __Global.ConstructParamBoolean(_value );

            return res;
        }

        /// <summary>
        ///   Convert value to text format. Used to create a string for the
        ///   Params argument of <see cref="DRAROVEL_LayerVector.RenderEx" />.
        /// </summary>
        /// <param name="_value">
        ///   value to be converted
        /// </param>
        /// <returns>
        ///   text version
        /// </returns>
        public static string ConstructParamInteger(
          int _value
        )
        {
            string res = __Global.ConstructParamInteger(_value );

            return res;
        }

        /// <summary>
        ///   Convert value to text format. Used to create a string for the
        ///   Params argument of <see cref="DRAROVEL_LayerVector.RenderEx" />.
        /// </summary>
        /// <param name="_value">
        ///   value to be converted
        /// </param>
        /// <returns>
        ///   text version
        /// </returns>
        public static string ConstructParamPattern(
          DRAROVEL_BrushStyle _value
        )
        {
            string res = __Global.ConstructParamPattern(_value );

            return res;
        }

        /// <summary>
        ///   Convert value to text format. Used to create a string for the
        ///   Params argument of <see cref="DRAROVEL_LayerVector.RenderEx" />.
        /// </summary>
        /// <param name="_value">
        ///   value to be converted
        /// </param>
        /// <returns>
        ///   text version
        /// </returns>
        public static string ConstructParamPen(
          DRAROVEL_PenStyle _value
        )
        {
            string res = __Global.ConstructParamPen(_value );

            return res;
        }
 
        /// <summary>
        ///   Convert value in text format to double value. Used for parsing
        ///   Params argument of <see cref="DRAROVEL_LayerVector.RenderEx" />.
        /// </summary>
        /// <param name="_value">
        ///   value to be decoded
        /// </param>
        /// <param name="_default">
        ///   default value if decode failed
        /// </param>
        /// <returns>
        ///   required value
        /// </returns>
        public static double ParamFloat(
          string _value,
          double _default
        )
        {
            double res = __Global.ParamFloat(_value, _default );

            return res;
        }

        /// <summary>
        ///   Convert value to text format. Used to create a string for the
        ///   Params argument of <see cref="DRAROVEL_LayerVector.RenderEx" />.
        /// </summary>
        /// <param name="_value">
        ///   value to be converted
        /// </param>
        /// <returns>
        ///   text version
        /// </returns>
        public static string ConstructParamFloat(
          double _value
        )
        {
            string res = __Global.ConstructParamFloat(_value );

            return res;
        }
 
        /// <summary>
        ///   Convert value in text format to string value. Used for parsing
        ///   Params argument of <see cref="DRAROVEL_LayerVector.RenderEx" />.
        /// </summary>
        /// <param name="_value">
        ///   value to be decoded
        /// </param>
        /// <param name="_default">
        ///   default value if decode failed
        /// </param>
        /// <returns>
        ///   required value
        /// </returns>
        public static string ParamString(
          string _value,
          string _default
        )
        {
            string res = __Global.ParamString(_value, _default );

            return res;
        }

        /// <summary>
        ///   Convert value to text format. Used to create a string for the
        ///   Params argument of <see cref="DRAROVEL_Layer"/>.
        /// </summary>
        /// <param name="_value">
        ///   value to be converted
        /// </param>
        /// <returns>
        ///   text version
        /// </returns>
        public static string ConstructParamString(
          string _value
        )
        {
            string res = __Global.ConstructParamString(_value );

            return res;
        }
 
        #endregion

        /// <summary>
        ///   Force shape fixing on every update. This option will slow down
        ///   updates in Edit mode.
        /// </summary>
        /// <param name="_mode">
        ///   if true shape will be fixed on every update.
        /// </param>
        public static void GisTopologyForceShapeFixing(
            bool _mode
            )
        {
            __Global.GisTopologyForceShapeFixing(_mode );
        }

        /// <summary>
        ///   Universal converter for reversible conversions between string and double.
        /// </summary>
        /// <param name="_val">
        ///   value to be converted
        /// </param>
        /// <returns>
        ///   converted value
        /// </returns>
        public static double DotStrToFloat(
              string _val
              )
        {
            double res = LorlaRel.RTL.__Global.DotStrToFloat( _val);

            return res;
        }

        /// <summary>
        ///   Universal converter for reversible conversions between string and double.
        /// </summary>
        /// <param name="_val">
        ///   value to be converted
        /// </param>
        /// <returns>
        ///   converted value
        /// </returns>
        public static string DotFloatToStr(
              double _val
              )
        {
            string res = LorlaRel.RTL.__Global.DotFloatToStr( _val);

            return res;
        }

        /// <summary>
        ///   Use specified private font collection for rendering. (.NET only)
        /// </summary>
        /// <param name="_fonts">
        ///   font collecton
        /// </param>
        public static void UsePrivateFontCollection(
          System.Drawing.Text.PrivateFontCollection _fonts
        )
        {
            // Only the first font collection ever installed takes effect. Once
            // LorlaRel.RTL.__Global.FontCollection is set, later calls return here and leave it unchanged, even
            // when they pass a different collection.
            if( LorlaRel.RTL.__Global.FontCollection != null )
                return;
            // The collection object is stored as passed, so the caller and the renderer share the
            // same instance.
            LorlaRel.RTL.__Global.FontCollection = _fonts ;
        }

        /// <summary>
        ///   Create a color map definition.
        /// </summary>
        /// <param name="_index">
        ///   index value
        /// </param>
        /// <param name="_color">
        ///   color value
        /// </param>
        /// <returns>
        ///   ColorMap object
        /// </returns>
        public static DRAROVEL_ColorMap GisColorMap(
          double _index,
          DRAROVEL_Color _color
        )
        {
            DRAROVEL_ColorMap res = __Global.GisColorMap(_index, _color);

            return res;
        }

        /// <summary>
        ///   Create a color map definition.
        /// </summary>
        /// <param name="_class">
        ///   index value
        /// </param>
        /// <param name="_colors">
        ///   color values
        /// </param>
        /// <returns></returns>
        public static DRAROVEL_ColorMapEx GisColorMapEx(
          int _class,
          DRAROVEL_Color[] _colors
        )
        {
            DRAROVEL_ColorMapEx res = __Global.GisColorMapEx(_class, _colors);

            return res;
        }

        /// <summary>
        ///   Create an array with given number of pixels (rows & columns).
        /// </summary>
        /// <param name="_height">
        ///   height in pixels
        /// </param>
        /// <param name="_width">
        ///   width in pixels
        /// </param>
        /// <returns>
        ///   grid array (ng_DOUBLE)
        /// </returns>
        public static float[][] GisGridArray(
          int _height,
          int _width
        )
        {
            // Every cell is then set to -99999, so a fresh grid starts with that value in each
            // cell rather than zero.
            float[][] res = __Global.InitializeGrid(_height, _width);
            // A null result skips the loop because the row bound becomes -1.
            for (int i = 0; i <= (res != null ? res.Length : 0) - 1; i++)
                for (int ii = 0; ii <= (res[0] != null ? res[0].Length : 0) - 1; ii++)
                    res[i][ii] = -99999f;
            return res;
        }
        #region GettersSetters

        protected internal static string fget_ForcedRTreePath()
        {
            string res = __Global.ForcedRTreePath;
            return res;
        }

        protected internal static void fset_ForcedRTreePath(string _value)
        {
            __Global.ForcedRTreePath = _value;
        }
        #endregion
        // property
        //EN<summary>
        //EN  <para>Returns or sets temporary location of shape index layer.</para>
        //EN  <para>For internal use.</para>
        //EN</summary>
        public static string ForcedRTreePath
        {
            // The getter and setter both go straight to __Global.ForcedRTreePath, so the value is
            // process-wide.
            get
            {
                return fget_ForcedRTreePath();
            }

            set
            {
                fset_ForcedRTreePath(value);
            }
        }
    }
}
