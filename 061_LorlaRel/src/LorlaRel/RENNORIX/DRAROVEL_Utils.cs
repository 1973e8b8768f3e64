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
using LorlaRel.RENNORIX.CUDA;
using System.Device.Location;

/// <summary>
///   Main GIS DK namespace.
/// </summary>
namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// LorlaRel_DK utilities class. Provides overloaded set of variuos utilityes.
    /// </summary>
    public class DRAROVEL_Utils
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
        public static double GisLine2Point3D(
          DRAROVEL_Point3D _lineA,
          DRAROVEL_Point3D _lineB,
          DRAROVEL_Point3D _ptg
        )
        {
            double res = __Global.GisLine2Point3D(_lineA, _lineB, _ptg);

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
        public static double GisLine2Point3DFuzzy(
          DRAROVEL_Point3D _lineA,
          DRAROVEL_Point3D _lineB,
          DRAROVEL_Point3D _ptg
        )
        {
            double res = __Global.GisLine2Point3DFuzzy(_lineA, _lineB, _ptg);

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
        public static double GisLine2Line3D(
          DRAROVEL_Point3D _line1A,
          DRAROVEL_Point3D _line1B,
          DRAROVEL_Point3D _line2A,
          DRAROVEL_Point3D _line2B
        )
        {
            double res = __Global.GisLine2Line3D(_line1A, _line1B, _line2A, _line2B);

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

        //EN<summary>
        //EN  Create new shape from _shp applying coordinate system.
        //EN</summary>
        //EN<param name="_shp">
        //EN  shape to be transformed
        //EN</param>
        //EN<param name="_src_cs">
        //EN  source coordinate system
        //EN</param>
        //EN<param name="_dst_cs">
        //EN  destination coordinate system
        //EN</param>
        //EN<returns>
        //EN  new shape or null if projetion failed
        //EN</returns>
        /// <summary>
        /// Wchich translate from DRAROVEL_Shape to DRAROVEL_Shape.
        /// </summary>
        /// <param name="_shp">coordinate to be transformed</param>
        /// <param name="_src_cs">source coordinate system</param>
        /// <param name="_dst_cs">destination coordinate system</param>
        /// <returns>new shape or null if projetion failed</returns>
        public static DRAROVEL_Shape GisCreateReprojectedShape(
          DRAROVEL_Shape _shp,
          DRAROVEL_CSCoordinateSystem _src_cs,
          DRAROVEL_CSCoordinateSystem _dst_cs
        )
        {
            // The result is null when the reprojection fails, so callers must check it before use.
            DRAROVEL_Shape res= DRAROVEL_GeometryFactory.GisCreateReprojectedShape(
                                    _shp, _src_cs, _dst_cs);

            return res;
        }

        /// <summary>
        ///   Dedicated funcion. Creates a polygon from list of DRAROVEL_GeometryFactory.DRAROVEL_ShapeTopologyNode based
        ///   objects.
        /// </summary>
        /// <param name="_edges">
        ///   list of DRAROVEL_GeometryFactory.DRAROVEL_ShapeTopologyArc based objects
        /// </param>
        /// <param name="_tolerance">
        ///   nodes matching tolerance
        /// </param>
        /// <param name="_source">
        ///   source shape for copying all relative values (can be null)
        /// </param>
        /// <param name="_ptr">
        ///   ptr to source stream for mapped value (can be null)
        /// </param>
        /// <param name="_mapped">
        ///   if true shape will be mapped to the source layer (ingnored if canBuild false)
        /// </param>
        /// <param name="_uid">
        ///    uid for created shape
        /// </param>
        /// <param name="_layer">
        ///    layer for the resulting shape
        /// </param>
        /// <param name="_fixShape">
        ///   if true then shape geometry will be fixed
        /// </param>
        /// <returns>
        ///  new constructed shape (or null if not buildable)
        /// </returns>
        public static DRAROVEL_Shape GisBuildPolygonFromEdges(
          TObjectList<object> _edges,
          double _tolerance,
          DRAROVEL_Shape _source,
          DRAROVEL_Bytes _ptr,
          bool _mapped,
          int _uid,
          DRAROVEL_LayerVector _layer,
          bool _fixShape
      )
        {
            // The polygon and line-string builders differ only in the shape type they pass. Both
            // return null when the edges cannot form a shape.
            return DRAROVEL_GeometryFactory.GisBuildShapeFromEdges(
                _edges, DRAROVEL_ShapeType.Polygon, _tolerance,
                _source, _ptr,
                _mapped, _uid, _layer, _fixShape
                );
        }

        /// <summary>
        ///   Dedicated funcion. Creates a arc/line from list of DRAROVEL_ShapeTopologyNode based
        ///   objects.
        /// </summary>
        /// <param name="_edges">
        ///   list of DRAROVEL_ShapeTopologyArc based objects
        /// </param>
        /// <param name="_tolerance">
        ///   nodes matching tolerance
        /// </param>
        /// <param name="_source">
        ///   source shape for copying all relative values (can be null)
        /// </param>
        /// <param name="_ptr">
        ///   ptr to source stream for mapped value (can be null)
        /// </param>
        /// <param name="_mapped">
        ///   if true shape will be mapped to the source layer (ingnored if canBuild false)
        /// </param>
        /// <param name="_uid">
        ///    uid for created shape
        /// </param>
        /// <param name="_layer">
        ///    layer for the resulting shape
        /// </param>
        /// <param name="_fixShape">
        ///   if true then shape geometry will be fixed
        /// </param>
        /// <returns>
        ///  new constructed shape (or null if not buildable)
        /// </returns>
        public static DRAROVEL_Shape GisBuildLineStringFromEdges(
          TObjectList<object> _edges,
          double _tolerance,
          DRAROVEL_Shape _source,
          DRAROVEL_Bytes _ptr,
          bool _mapped,
          int _uid,
          DRAROVEL_LayerVector _layer,
          bool _fixShape
        )
        {
            // This is the same call as the polygon builder, with Arc as the shape type.
            return DRAROVEL_GeometryFactory.GisBuildShapeFromEdges(
                _edges, DRAROVEL_ShapeType.Arc, _tolerance,
                _source, _ptr,
                _mapped, _uid, _layer, _fixShape
                );
        }

        /// <summary>
        ///   Calculate center for circle passing through three points.
        /// </summary>
        /// <param name="_ptg1">
        ///   first point
        /// </param>
        /// <param name="_ptg2">
        ///   second  point
        /// </param>
        /// <param name="_ptg3">
        ///  last point
        /// </param>
        /// <param name="_center">
        ///   center
        /// </param>
        /// <param name="_radius">
        ///   radius
        /// </param>
        /// <param name="_start">
        ///   start angle between center and ptg1
        /// </param>
        /// <param name="_stop">
        ///   stop aangle between center and ptg3
        /// </param>
        /// <returns>
        ///   false if points are colinear
        /// </returns>
        public static bool GisCircleFrom3Points(
          DRAROVEL_Point _ptg1,
          DRAROVEL_Point _ptg2,
          DRAROVEL_Point _ptg3,
          ref DRAROVEL_Point _center,
          ref double _radius,
          ref double _start,
          ref double _stop
        )
        {
            // The ref outputs carry the circle. The return value is false for collinear points, so
            // check it before reading _center or _radius.
            return DRAROVEL_GeometryFactory.GisCircleFrom3Points(
              _ptg1, _ptg2, _ptg3,
              ref _center, ref _radius, ref _start, ref _stop
            );
        }

        /// <summary>
        ///   Calculate center for circle passing through three points.
        /// </summary>
        /// <param name="_ptg1">
        ///   first point
        /// </param>
        /// <param name="_ptg2">
        ///   second  point
        /// </param>
        /// <param name="_ptg3">
        ///  last point
        /// </param>
        /// <param name="_center">
        ///   center
        /// </param>
        /// <param name="_radius">
        ///   radius
        /// </param>
        /// <param name="_start">
        ///   start angle between center and ptg1
        /// </param>
        /// <param name="_stop">
        ///   stop aangle between center and ptg3
        /// </param>
        /// <returns>
        ///   false if points are colinear
        /// </returns>
        public static bool GisCircleFrom3Points3D(
          DRAROVEL_Point3D _ptg1,
          DRAROVEL_Point3D _ptg2,
          DRAROVEL_Point3D _ptg3,
          ref DRAROVEL_Point3D _center,
          ref double _radius,
          ref double _start,
          ref double _stop
        )
        {
            // The 3D form of the circle solver. The same false return applies to collinear input.
            return DRAROVEL_GeometryFactory.GisCircleFrom3Points3D(
              _ptg1, _ptg2, _ptg3,
              ref _center, ref _radius, ref _start, ref _stop
            );
        }

        /// <summary>
        ///   Calculate arc given by three points.
        /// </summary>
        /// <param name="_ptg1">
        ///   first point
        /// </param>
        /// <param name="_ptg2">
        ///   second  point
        /// </param>
        /// <param name="_ptg3">
        ///  last point
        /// </param>
        /// <param name="_center">
        ///   center
        /// </param>
        /// <param name="_radius">
        ///   radius
        /// </param>
        /// <param name="_start">
        ///   start angle between center and ptg1
        /// </param>
        /// <param name="_stop">
        ///   stop aangle between center and ptg3
        /// </param>
        /// <returns>
        ///   false if points are colinear
        /// </returns>
        public static bool GisArcFrom3Points(
          DRAROVEL_Point _ptg1,
          DRAROVEL_Point _ptg2,
          DRAROVEL_Point _ptg3,
          ref DRAROVEL_Point _center,
          ref double _radius,
          ref double _start,
          ref double _stop
        )
        {
            // The same output contract as GisCircleFrom3Points, here for the arc through the three
            // points.
            return DRAROVEL_GeometryFactory.GisArcFrom3Points(
              _ptg1, _ptg2, _ptg3,
              ref _center, ref _radius, ref _start, ref _stop
            );
        }

        /// <summary>
        ///   Calculate arc given by three points.
        /// </summary>
        /// <param name="_ptg1">
        ///   first point
        /// </param>
        /// <param name="_ptg2">
        ///   second  point
        /// </param>
        /// <param name="_ptg3">
        ///  last point
        /// </param>
        /// <param name="_center">
        ///   center
        /// </param>
        /// <param name="_radius">
        ///   radius
        /// </param>
        /// <param name="_start">
        ///   start angle between center and ptg1
        /// </param>
        /// <param name="_stop">
        ///   stop aangle between center and ptg3
        /// </param>
        /// <returns>
        ///   false if points are colinear
        /// </returns>
        public static bool GisArcFrom3Points3D(
          DRAROVEL_Point3D _ptg1,
          DRAROVEL_Point3D _ptg2,
          DRAROVEL_Point3D _ptg3,
          ref DRAROVEL_Point3D _center,
          ref double _radius,
          ref double _start,
          ref double _stop
        )
        {
            // The 3D arc form. Check the return value before using the ref outputs.
            return DRAROVEL_GeometryFactory.GisArcFrom3Points3D(
              _ptg1, _ptg2, _ptg3,
              ref _center, ref _radius, ref _start, ref _stop
            );
        }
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

        /// <summary>
        ///   Returns sample data folder based on ~).
        ///   Where '~' is Home (user folder).
        /// </summary>
        /// <returns>
        ///   local sample data folder
        /// </returns>
        public static string GisSamplesDataDir(
          )
        {
            string res = __Global.GisSamplesDataDir();

            return res;
        }

        /// <summary>
        ///   Returns sample data folder based on ~).
        ///   Where '~' is Home (user folder).
        /// </summary>
        /// <returns>
        ///   sample data folder for downloads
        /// </returns>
        public static string GisSamplesDataDirDownload(
          )
        {
            string res = __Global.GisSamplesDataDirDownload();

            return res;
        }

        #region FilePath

        /// <summary>
        ///   Extracts directory only from a path. Function changes all '/' with '\'.
        /// </summary>
        /// <param name="_path">
        ///   full path
        /// </param>
        /// <returns>
        ///   directory only
        /// </returns>
        public static string GisFilePath(
          string _path
        )
        {
            string res = __Global.GetFilePath( _path );

            return res;
        }

        /// <summary>
        ///   Extracts relative path from the reference directory.
        /// </summary>
        /// <param name="_dir">
        ///   reference directory
        /// </param>
        /// <param name="_path">
        ///   full path
        /// </param>
        /// <returns>
        ///   relative path
        /// </returns>
        public static string GisPathRelative(
          string _dir,
          string _path
        )
        {
            string res = __Global.GetPathRelative( _dir, _path);

            return res;
        }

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
        ///   Returns a name with qotations for safe SQL commands, translates
        ///   all special SQL names like joint fileds.
        ///   All letters are converted to upper case.
        /// </summary>
        /// <param name="_name">
        ///   name
        /// </param>
        /// <returns>
        ///   normalized name
        /// </returns>
        public static string GisNormalizedSQLName(
          string _name
        )
        {
            string res = __Global.GisNormalizedSQLName(_name);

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

        /// <summary>
        ///   Extract deg, min and sec from a double value in DegMinSec format.
        /// </summary>
        /// <param name="_val">
        ///   value to be decoded
        /// </param>
        /// <param name="_deg">
        ///   decoded degree
        /// </param>
        /// <param name="_min">
        ///   decoded minute
        /// </param>
        /// <param name="_sec">
        ///   decoded second
        /// </param>
        /// <param name="_frac">
        ///   decoded second fration
        /// </param>
        /// <param name="_sign">
        ///   given sign (>= 0 stands for plus sign)
        /// </param>
        public static void GisDecodeAngle(
          double _val,
          ref int _deg,
          ref int _min,
          ref int _sec,
          ref int _frac,
          ref int _sign
        )
        {
            // The sign goes through a local copy. The callee reads and writes the local, and the
            // result is copied back, so the caller's _sign ends up holding what the callee wrote.
            int _sign_ref = _sign;
            __Global.GisDecodeAngle(_val, ref _deg, ref _min,
                                    ref _sec, ref _frac, ref _sign_ref);
            // The callee's sign is written back so the caller sees it. It follows the doc rule
            // that a value of 0 or more means plus.
            _sign = _sign_ref;
        }

        /// <summary>
        ///   Extract deg, min and sec from a double value in DegMinSec format.
        /// </summary>
        /// <param name="_val">
        ///   value to be decoded
        /// </param>
        /// <param name="_deg">
        ///   decoded degree
        /// </param>
        /// <param name="_min">
        ///   decoded minute
        /// </param>
        /// <param name="_sec">
        ///   decoded second
        /// </param>
        /// <param name="_frac">
        ///   decoded second fration
        /// </param>
        /// <param name="_sign">
        ///   given sign (>= 0 stands for plus sign)
        /// </param>
        /// <param name="_prec">
        ///   required precision of fractional seconds (0 to 5)
        /// </param>
        public static void GisDecodeAngle(
          double _val,
          ref int _deg,
          ref int _min,
          ref int _sec,
          ref int _frac,
          ref int _sign,
          int _prec
        )
        {
            // The same local-copy pattern for the sign as in the overload without precision.
            int _sign_ref = _sign;
            // _prec sets the number of fractional-second digits written to _frac. The doc gives a
            // range of 0 to 5.
            __Global.GisDecodeAngle(_val, ref _deg, ref _min, ref _sec, ref _frac,
                  ref _sign_ref, _prec);
            _sign = _sign_ref;
        }

        /// <summary>
        ///   Extract deg, min and sec from a double value in DegMinSec format.
        /// </summary>
        /// <param name="_val">
        ///   value to be decoded
        /// </param>
        /// <param name="_deg">
        ///   decoded degree
        /// </param>
        /// <param name="_min">
        ///   decoded minute
        /// </param>
        /// <param name="_sec">
        ///   decoded second
        /// </param>
        /// <param name="_frac">
        ///   decoded second fration
        /// </param>
        /// <param name="_sign">
        ///   given sign (>= 0 stands for plus sign)
        /// </param>
        public static void GisDecodeLatitude(
          double _val,
          ref int _deg,
          ref int _min,
          ref int _sec,
          ref int _frac,
          ref int _sign
        )
        {
            // The same local-copy pattern for the sign as in GisDecodeAngle.
            int _sign_ref = _sign;
            __Global.GisDecodeLatitude(_val, ref _deg, ref _min, ref _sec, ref _frac,
                   ref _sign_ref);
            _sign = _sign_ref;
        }

        /// <summary>
        ///   Extract deg, min and sec from a double value in DegMinSec format.
        /// </summary>
        /// <param name="_val">
        ///   value to be decoded
        /// </param>
        /// <param name="_deg">
        ///   decoded degree
        /// </param>
        /// <param name="_min">
        ///   decoded minute
        /// </param>
        /// <param name="_sec">
        ///   decoded second
        /// </param>
        /// <param name="_frac">
        ///   decoded second fration
        /// </param>
        /// <param name="_sign">
        ///   given sign (>= 0 stands for plus sign)
        /// </param>
        /// <param name="_prec">
        ///   required precision of fractional seconds (0 to 5)
        /// </param>
        public static void GisDecodeLatitude(
          double _val,
          ref int _deg,
          ref int _min,
          ref int _sec,
          ref int _frac,
          ref int _sign,
          int _prec
        )
        {
            // The same local-copy pattern for the sign. _prec is passed through unchanged.
            int _sign_ref = _sign;
            __Global.GisDecodeLatitude(_val, ref _deg, ref _min, ref _sec, ref _frac,
                   ref _sign_ref, _prec);
            _sign = _sign_ref;
        }

        /// <summary>
        ///   Extract deg, min and sec from a double value in DegMinSec format.
        /// </summary>
        /// <param name="_val">
        ///   value to be decoded
        /// </param>
        /// <param name="_deg">
        ///   decoded degree
        /// </param>
        /// <param name="_min">
        ///   decoded minute
        /// </param>
        /// <param name="_sec">
        ///   decoded second
        /// </param>
        /// <param name="_frac">
        ///   decoded second fration
        /// </param>
        /// <param name="_sign">
        ///   given sign (>= 0 stands for plus sign)
        /// </param>
        public static void GisDecodeLongitude(
          double _val,
          ref int _deg,
          ref int _min,
          ref int _sec,
          ref int _frac,
          ref int _sign
        )
        {
            // The same local-copy pattern for the sign as in GisDecodeAngle.
            int _sign_ref = _sign;
            __Global.GisDecodeLongitude(_val, ref _deg, ref _min, ref _sec, ref _frac,
                    ref _sign_ref );
            _sign = _sign_ref;
        }

        /// <summary>
        ///   Extract deg, min and sec from a double value in DegMinSec format.
        /// </summary>
        /// <param name="_val">
        ///   value to be decoded
        /// </param>
        /// <param name="_deg">
        ///   decoded degree
        /// </param>
        /// <param name="_min">
        ///   decoded minute
        /// </param>
        /// <param name="_sec">
        ///   decoded second
        /// </param>
        /// <param name="_frac">
        ///   decoded second fration
        /// </param>
        /// <param name="_sign">
        ///   given sign (>= 0 stands for plus sign)
        /// </param>
        /// <param name="_prec">
        ///   required precision of fractional seconds (0 to 5)
        /// </param>
        public static void GisDecodeLongitude(
          double _val,
          ref int _deg,
          ref int _min,
          ref int _sec,
          ref int _frac,
          ref int _sign,
          int _prec
        )
        {
            // The same local-copy pattern for the sign. _prec is passed through unchanged.
            int _sign_ref = _sign;
            __Global.GisDecodeLongitude(_val, ref _deg, ref _min, ref _sec, ref _frac,
                   ref _sign_ref, _prec);
            _sign = _sign_ref;
        }

        /// <summary>
        ///   Encode a double value in DegMinSec format from decomposed
        ///   components.
        /// </summary>
        /// <param name="_deg">
        ///   degree
        /// </param>
        /// <returns>
        ///   double value
        /// </returns>
        public static double GisEncodeAngle(
          double _deg
        )
        {
            double res = __Global.GisEncodeAngle(_deg);

            return res;
        }

        /// <summary>
        ///   Encode a double value in DegMinSec format from decomposed
        ///   components.
        /// </summary>
        /// <param name="_deg">
        ///   degree
        /// </param>
        /// <param name="_min">
        ///   min
        /// </param>
        /// <returns>
        ///   double value
        /// </returns>
        public static double GisEncodeAngle(
          double _deg,
          double _min
        )
        {
            double res = __Global.GisEncodeAngle(_deg, _min);

            return res;
        }

        /// <summary>
        ///   Encode a double value in DegMinSec format from decomposed
        ///   components.
        /// </summary>
        /// <param name="_deg">
        ///   degree
        /// </param>
        /// <param name="_min">
        ///   min
        /// </param>
        /// <param name="_sec">
        ///   sec
        /// </param>
        /// <returns>
        ///   double value
        /// </returns>
        public static double GisEncodeAngle(
          double _deg,
          double _min,
          double _sec
        )
        {
            double res = __Global.GisEncodeAngle(_deg, _min, _sec);

            return res;
        }

        /// <summary>
        ///   Encode a double value in DegMinSec format from decomposed
        ///   components.
        /// </summary>
        /// <param name="_deg">
        ///   degree
        /// </param>
        /// <param name="_min">
        ///   min
        /// </param>
        /// <param name="_sec">
        ///   sec
        /// </param>
        /// <param name="_sign">
        ///   sign (>= 0 stands for plus sign)
        /// </param>
        /// <returns>
        ///   double value
        /// </returns>
        public static double GisEncodeAngle(
          double _deg,
          double _min,
          double _sec,
          int _sign
        )
        {
            double res = __Global.GisEncodeAngle(_deg, _min, _sec, _sign );

            return res;
        }

        /// <summary>
        ///   Encode a double value in DegMinSec format from decomposed
        ///   components.
        /// </summary>
        /// <param name="_deg">
        ///   degree
        /// </param>
        /// <returns>
        ///   double value
        /// </returns>
        public static double GisEncodeLatitude(
          double _deg
        )
        {
            double res = __Global.GisEncodeLatitude(_deg);

            return res;
        }

        /// <summary>
        ///   Encode a double value in DegMinSec format from decomposed
        ///   components.
        /// </summary>
        /// <param name="_deg">
        ///   degree
        /// </param>
        /// <param name="_min">
        ///   min
        /// </param>
        /// <returns>
        ///   double value
        /// </returns>
        public static double GisEncodeLatitude(
          double _deg,
          double _min
        )
        {
            double res = __Global.GisEncodeLatitude(_deg, _min);

            return res;
        }

        /// <summary>
        ///   Encode a double value in DegMinSec format from decomposed
        ///   components.
        /// </summary>
        /// <param name="_deg">
        ///   degree
        /// </param>
        /// <param name="_min">
        ///   min
        /// </param>
        /// <param name="_sec">
        ///   sec
        /// </param>
        /// <returns>
        ///   double value
        /// </returns>
        public static double GisEncodeLatitude(
          double _deg,
          double _min,
          double _sec
        )
        {
            double res = __Global.GisEncodeLatitude(_deg, _min, _sec);

            return res;
        }

        /// <summary>
        ///   Encode a double value in DegMinSec format from decomposed
        ///   components.
        /// </summary>
        /// <param name="_deg">
        ///   degree
        /// </param>
        /// <param name="_min">
        ///   min
        /// </param>
        /// <param name="_sec">
        ///   sec
        /// </param>
        /// <param name="_sign">
        ///   sign (>= 0 stands for plus sign)
        /// </param>
        /// <returns>
        ///   double value
        /// </returns>
        public static double GisEncodeLatitude(
          double _deg,
          double _min,
          double _sec,
          int _sign
        )
        {
            double res = __Global.GisEncodeLatitude(_deg, _min, _sec, _sign );

            return res;
        }

        /// <summary>
        ///   Encode a double value in DegMinSec format from decomposed
        ///   components.
        /// </summary>
        /// <param name="_deg">
        ///   degree
        /// </param>
        /// <returns>
        ///   double value
        /// </returns>
        public static double GisEncodeLongitude(
          double _deg
        )
        {
            double res = __Global.GisEncodeLongitude(_deg);

            return res;
        }

        /// <summary>
        ///   Encode a double value in DegMinSec format from decomposed
        ///   components.
        /// </summary>
        /// <param name="_deg">
        ///   degree
        /// </param>
        /// <param name="_min">
        ///   min
        /// </param>
        /// <returns>
        ///   double value
        /// </returns>
        public static double GisEncodeLongitude(
          double _deg,
          double _min
        )
        {
            double res = __Global.GisEncodeLongitude(_deg, _min);

            return res;
        }

        /// <summary>
        ///   Encode a double value in DegMinSec format from decomposed
        ///   components.
        /// </summary>
        /// <param name="_deg">
        ///   degree
        /// </param>
        /// <param name="_min">
        ///   min
        /// </param>
        /// <param name="_sec">
        ///   sec
        /// </param>
        /// <returns>
        ///   double value
        /// </returns>
        public static double GisEncodeLongitude(
          double _deg,
          double _min,
          double _sec
        )
        {
            double res = __Global.GisEncodeLongitude(_deg, _min, _sec);

            return res;
        }

        /// <summary>
        ///   Encode a double value in DegMinSec format from decomposed
        ///   components.
        /// </summary>
        /// <param name="_deg">
        ///   degree
        /// </param>
        /// <param name="_min">
        ///   min
        /// </param>
        /// <param name="_sec">
        ///   sec
        /// </param>
        /// <param name="_sign">
        ///   sign (>= 0 stands for plus sign)
        /// </param>
        /// <returns>
        ///   double value
        /// </returns>
        public static double GisEncodeLongitude(
          double _deg,
          double _min,
          double _sec,
          int _sign
        )
        {
            double res = __Global.GisEncodeLongitude(_deg, _min, _sec, _sign );

            return res;
        }
        
        /// <summary>
        ///   Convert the value from DegMinSec format into string
        ///   deg.min"sec__rotate__ with 2 decimal digits.
        /// </summary>
        /// <param name="_val">
        ///   value to be converted
        /// </param>
        /// <returns>
        ///   converted value
        /// </returns>
        public static string GisAngleToStr(
          double _val
        )
        {
            string res = __Global.GisAngleToStr(_val);

              return res;
        }

        /// <summary>
        ///   Convert the value from DegMinSec format into string
        ///   deg.min"sec__rotate__ with 2 decimal digits.
        /// </summary>
        /// <param name="_val">
        ///   value to be converted
        /// </param>
        /// <param name="_spaces">
        ///   if True the returned string will be separated by spaces:
        ///   N dd ?? mm ' ss.ss '' OR 'dd ?? mm ' ss.ss " S'
        /// </param>
        /// <returns>
        ///   converted value
        /// </returns>
        public static string GisAngleToStr(
          double _val,
          bool _spaces
        )
        {
            string res = __Global.GisAngleToStr(_val, _spaces );

              return res;
        }

        /// <summary>
        ///   Convert the value from DegMinSec format into string
        ///   deg.min"sec__rotate__ with given decimal digits of seconds.
        /// </summary>
        /// <param name="_val">
        ///   value to be converted
        /// </param>
        /// <param name="_spaces">
        ///   if True the returned string will be separated by spaces:
        ///   N dd ?? mm ' ss.ss '' OR 'dd ?? mm ' ss.ss " S'
        /// </param>
        /// <param name="_prec">
        ///   decimal digits of second ( 0 to 5)
        /// </param>
        /// <returns>
        ///   converted value
        /// </returns>
        public static string GisAngleToStr(
          double _val,
          bool _spaces,
          int _prec
        )
        {
            string res = __Global.GisAngleToStr(_val, _spaces, _prec );

              return res;
        }

        /// <summary>
        ///   Convert the value from DegMinSec format into string
        ///   deg.min"sec """ with 2 decimal digits and
        ///   return value including 'hemisphere'.
        /// </summary>
        /// <param name="_val">
        ///   value to be converted
        /// </param>
        /// <returns>
        ///   converted value
        /// </returns>
        public static string GisLatitudeToStr(
          double _val
        )
        {
            string res = __Global.GisLatitudeToStr(_val );

              return res;
        }

        /// <summary>
        ///   Convert the value from DegMinSec format into string
        ///   deg.min"sec """ with 2 decimal digits and
        ///   return value including 'hemisphere'.
        /// </summary>
        /// <param name="_val">
        ///   value to be converted
        /// </param>
        /// <param name="_spaces">
        ///   if True the returned string will be separated by spaces:
        ///   N dd ?? mm ' ss.ss '' OR 'dd ?? mm ' ss.ss " S'
        /// </param>
        /// <returns>
        ///   converted value
        /// </returns>
        public static string GisLatitudeToStr(
          double _val,
          bool _spaces
        )
        {
            string res = __Global.GisLatitudeToStr(_val, _spaces );

              return res;
        }

        /// <summary>
        ///   Convert the value from DegMinSec format into string
        ///   deg.min"sec """ with given decimal digits of seconds
        ///   and return value including 'hemisphere'.
        /// </summary>
        /// <param name="_val">
        ///   value to be converted
        /// </param>
        /// <param name="_spaces">
        ///   if True the returned string will be separated by spaces:
        ///   N dd ?? mm ' ss.ss '' OR 'dd ?? mm ' ss.ss " S'
        /// </param>
        /// <param name="_prec">
        ///   decimal digits of second ( 0 to 5)
        /// </param>
        /// <returns>
        ///   converted value
        /// </returns>
        public static string GisLatitudeToStr(
          double _val,
          bool _spaces,
          int _prec
        )
        {
            string res = __Global.GisLatitudeToStr(_val, _spaces, _prec );

              return res;
        }

        /// <summary>
        ///   Convert the value from DegMinSec format into string
        ///   deg.min"sec """ with given decimal digits of seconds
        ///   and return value including 'hemisphere'.
        /// </summary>
        /// <param name="_val">
        ///   value to be converted
        /// </param>
        /// <param name="_spaces">
        ///   if True the returned string will be separated by spaces:
        ///   N dd ?? mm ' ss.ss '' OR 'dd ?? mm ' ss.ss " S'
        /// </param>
        /// <param name="_prec">
        ///   decimal digits of second ( 0 to 5)
        /// </param>
        /// <param name="_leading">
        ///   if true then a leading sign will be used instead of North/South
        /// </param>
        /// <returns>
        ///   converted value
        /// </returns>
        public static string GisLatitudeToStr(
          double _val,
          bool _spaces,
          int _prec,
          bool _leading
        )
        {
            string res = __Global.GisLatitudeToStr(_val, _spaces, _prec, _leading );

              return res;
        }

        /// <summary>
        ///   Convert the value from DegMinSec format into string
        ///   deg.min"sec """ with 2 decimal digits and
        ///   return value including 'hemisphere'.
        /// </summary>
        /// <param name="_val">
        ///   value to be converted
        /// </param>
        /// <returns>
        ///   converted value
        /// </returns>
        public static string GisLongitudeToStr(
          double _val
        )
        {
            string res = __Global.GisLongitudeToStr( _val );

              return res;
        }

        /// <summary>
        ///   Convert the value from DegMinSec format into string
        ///   deg.min"sec """ with 2 decimal digits and
        ///   return value including 'hemisphere'.
        /// </summary>
        /// <param name="_val">
        ///   value to be converted
        /// </param>
        /// <param name="_spaces">
        ///   if True the returned string will be separated by spaces:
        ///   N dd ?? mm ' ss.ss '' OR 'dd ?? mm ' ss.ss " S'
        /// </param>
        /// <returns>
        ///   converted value
        /// </returns>
        public static string GisLongitudeToStr(
          double _val,
          bool _spaces
        )
        {
            string res = __Global.GisLongitudeToStr(_val, _spaces );

              return res;
        }

        /// <summary>
        ///   Convert the value from DegMinSec format into string
        ///   deg.min"sec """ with given decimal digits of seconds
        ///   and return value including 'hemisphere'.
        /// </summary>
        /// <param name="_val">
        ///   value to be converted
        /// </param>
        /// <param name="_spaces">
        ///   if True the returned string will be separated by spaces:
        ///   N dd ?? mm ' ss.ss '' OR 'dd ?? mm ' ss.ss " S'
        /// </param>
        /// <param name="_prec">
        ///   decimal digits of second ( 0 to 5)
        /// </param>
        /// <returns>
        ///   converted value
        /// </returns>
        public static string GisLongitudeToStr(
          double _val,
          bool _spaces,
          int _prec
        )
        {
            string res = __Global.GisLongitudeToStr(_val, _spaces, _prec );

              return res;
        }

        /// <summary>
        ///   Convert the value from DegMinSec format into string
        ///   deg.min"sec """ with given decimal digits of seconds
        ///   and return value including 'hemisphere'.
        /// </summary>
        /// <param name="_val">
        ///   value to be converted
        /// </param>
        /// <param name="_spaces">
        ///   if True the returned string will be separated by spaces:
        ///   N dd ?? mm ' ss.ss '' OR 'dd ?? mm ' ss.ss " S'
        /// </param>
        /// <param name="_prec">
        ///   decimal digits of second ( 0 to 5)
        /// </param>
        /// <param name="_leading">
        ///   if true then a leading sign will be used instead of East/West
        /// </param>
        /// <returns>
        ///   converted value
        /// </returns>
        public static string GisLongitudeToStr(
          double _val,
          bool _spaces,
          int _prec,
          bool _leading
        )
        {
            string res = __Global.GisLongitudeToStr(_val, _spaces, _prec, _leading );

              return res;
        }

        /// <summary>
        ///   Convert the string in a form 'deg.min'sec''
        ///   into DegMinSec value.
        ///   For values like N05, N0501, N2 A and alone sec.
        /// </summary>
        /// <param name="_txt">
        ///   value to be converted
        /// </param>
        /// <returns>
        ///   converted value
        /// </returns>
        public static double GisStrToAngle(
          string _txt
        )
        {
            double res = __Global.GisStrToAngle(_txt );

              return res;
        }

        /// <summary>
        ///   Convert the string in a form 'deg.min'sec'H'
        ///   into DegMinSec value.
        ///   For values like N05, N0501 and alone sec.
        /// </summary>
        /// <param name="_txt">
        ///   value to be converted
        /// </param>
        /// <returns>
        ///   converted value
        /// </returns>
        public static double GisStrToLatitude(
          string _txt
        )
        {
            double res = __Global.GisStrToLatitude(_txt );

              return res;
        }

        /// <summary>
        ///   Convert the string in a form 'deg.min'sec'H'
        ///   into DegMinSec value.
        ///   For values like N05, N0501 and alone sec.
        /// </summary>
        /// <param name="_txt">
        ///   value to be converted
        /// </param>
        /// <returns>
        ///   converted value
        /// </returns>
        public static double GisStrToLongitude(
          string _txt
        )
        {
            double res = __Global.GisStrToLongitude(_txt );

              return res;
        }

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

        /// <summary>
        ///   Determines if the point (ptg) is a part of the given polygon
        ///   shape. Polygon shape must be closed.
        /// </summary>
        /// <param name="_ptg">
        ///   point to the tested
        /// </param>
        /// <param name="_shape">
        ///   closed polygon 
        /// </param>
        /// <returns>
        ///   True if the point is inside the polygon
        /// </returns>
        public static bool GisIsPointInsidePolygon(
          DRAROVEL_Point _ptg,
          DRAROVEL_ShapePolygon _shape
        )
        {
            bool res = __Global.GisIsPointInsidePolygon( _ptg, _shape);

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

        /// <summary>
        ///   Import shape from an array as description in Well Known Text
        /// </summary>
        /// <param name="_wkt">
        ///   well known text
        /// </param>
        /// <returns>
        ///   constructed shape
        /// </returns>
        public static DRAROVEL_Shape GisCreateShapeFromWKT(
          string _wkt
        )
        {
            DRAROVEL_Shape res = DRAROVEL_GeometryFactory.GisCreateShapeFromWKT(_wkt);

            return res;
        }

        /// <summary>
        ///   Import shape from an array as description in Well Known Binary.
        /// </summary>
        /// <param name="_wkb">
        ///   binary data
        ///   <para>For .NET: u_sbyte[]; For Eclipse/Windows: JNIEnv /
        ///   jbyteArray; For Eclipse/Java: byte[]; For 
        ///   Android: byte[]; For XCode/iOS/macOS: NSData;
        ///   For .NET/ForC++: IntPtr</para>
        /// </param>
        /// <returns>
        ///   constructed shape
        /// </returns>
        public static DRAROVEL_Shape GisCreateShapeFromWKB(
          object _wkb
        )
        {
            DRAROVEL_Shape res = DRAROVEL_GeometryFactory.GisCreateShapeFromWKB( _wkb);

            return res;
        }

        /// <summary>
        ///   Import shape from an array as description in GDO format.
        /// </summary>
        /// <param name="_gdo">
        ///   binary data
        ///   <para>For .NET: u_sbyte[]; For Eclipse/Windows: JNIEnv /
        ///   jbyteArray; For Eclipse/Java: byte[]; For 
        ///   Android: byte[]; For XCode/iOS/macOS: NSData;
        ///   For .NET/ForC++: IntPtr</para>
        /// </param>
        /// <returns>
        ///   constructed shape
        /// </returns>
        public static DRAROVEL_Shape GisCreateShapeFromGDO(
          object _gdo
        )
        {
            DRAROVEL_Shape res = DRAROVEL_GeometryFactory.GisCreateShapeFromGDO( _gdo);

            return res;
        }

        /// <summary>
        ///   Import shape from a string as GeoJSON.
        /// </summary>
        /// <param name="_json">
        ///   GeoJSON data
        /// </param>
        /// <returns>
        ///   constructed shape
        /// </returns>
        public static DRAROVEL_Shape GisCreateShapeFromJSON(
          string _json
        )
        {
            DRAROVEL_Shape res = DRAROVEL_GeometryFactory.GisCreateShapeFromJSON(_json );

            return res;
        }

        /// <summary>
        ///   Create a shape from a string as GML marker.
        /// </summary>
        /// <param name="_gml">
        ///   marker content
        /// </param>
        /// <returns>
        ///   a new shape
        /// </returns>
        public static DRAROVEL_Shape GisCreateShapeFromGML(
          string _gml
        )
        {
            DRAROVEL_Shape res = DRAROVEL_GeometryFactory.GisCreateShapeFromGML(_gml);

            return res;
        }

        /// <summary>
        ///   Export a shape as STRING with LorlaRel old hex format.
        /// </summary>
        /// <param name="_shp">
        ///   shape
        /// </param>
        /// <returns>
        ///   a string
        /// </returns>
        public static string GisExportGeometry2Hex(
          DRAROVEL_Shape _shp
        )
        {
            string res = DRAROVEL_GeometryFactory.GisExportGeometry2Hex(_shp);

            return res;
        }

        /// <summary>
        ///   Export a shape as STRING with LorlaRel wkb hex format.
        /// </summary>
        /// <param name="_shp">
        ///   shape
        /// </param>
        /// <returns>
        ///   a string
        /// </returns>
        public static string GisExportWKB2Hex(
          DRAROVEL_Shape _shp
        )
        {
            string res = DRAROVEL_GeometryFactory.GisExportWKB2Hex(_shp);

            return res;
        }

        /// <summary>
        ///   Export a shape as STRING as Well Known Text.
        /// </summary>
        /// <param name="_shp">
        ///   shape
        /// </param>
        /// <returns>
        ///   a string
        /// </returns>
        public static string GisExportPointToWKT(
          DRAROVEL_Shape _shp
        )
        {
            string res = DRAROVEL_GeometryFactory.GisExportPointToWKT(_shp);

            return res;
        }

        /// <summary>
        ///   Export a shape as STRING as GML marker.
        /// </summary>
        /// <param name="_shp">
        ///   shape
        /// </param>
        /// <returns>
        ///   a string
        /// </returns>
        public static string GisExportPointToGML(
          DRAROVEL_Shape _shp
        )
        {
            string res = DRAROVEL_GeometryFactory.GisExportPointToGML(_shp);

            return res;
        }

        /// <summary>
        ///   Export a shape as Well Known Binary into binary buffer.
        /// </summary>
        /// <param name="_shp">
        ///   shape
        /// </param>
        /// <param name="_wkb">
        ///   binary data
        /// <para>For .NET: u_sbyte[]; For Eclipse/Windows: JNIEnv /
        ///   jbyteArray; For Eclipse/Java: byte[]; For 
        ///   Android: byte[]; For XCode/iOS/macOS: NSData;
        ///   For .NET/ForC++: IntPtr</para>
        /// </param>
        public static void GisExportPointToWKB(
          DRAROVEL_Shape _shp,
          ref object _wkb
        )
        {
            // The buffer is passed by ref, so the callee can replace the caller's object with a
            // new one.
            DRAROVEL_GeometryFactory.GisExportPointToWKB(_shp, ref _wkb );
        }

        /// <summary>
        ///   Export a shape as GDO binary into binary buffer.
        /// </summary>
        /// <param name="_shp">
        ///   shape
        /// </param>
        /// <param name="_gdo">
        ///   binary data
        /// <para>For .NET: u_sbyte[]; For Eclipse/Windows: JNIEnv /
        ///   jbyteArray; For Eclipse/Java: byte[]; For 
        ///   Android: byte[]; For XCode/iOS/macOS: NSData;
        ///   For .NET/ForC++: IntPtr</para>
        /// </param>
        public static void GisExportPointToGDO(
          DRAROVEL_Shape _shp,
          ref object _gdo
        )
        {
            DRAROVEL_GeometryFactory.GisExportPointToGDO(_shp, ref _gdo );
        }

        /// <summary>
        ///   Export a shape as .NET byte[] binary variant.
        /// </summary>
        /// <param name="_shp">
        ///   shape
        /// </param>
        /// <param name="_var">
        ///   binary data
        /// <para>For .NET: u_sbyte[]; For Eclipse/Windows: JNIEnv /
        ///   jbyteArray; For Eclipse/Java: byte[]; For 
        ///   Android: byte[]; For XCode/iOS/macOS: NSData;
        ///   For .NET/ForC++: IntPtr</para>
        /// </param>
        public static void GisExportPointToVAR(
          DRAROVEL_Shape _shp,
          ref object _var
        )
        {
            DRAROVEL_GeometryFactory.GisExportPointToVAR(_shp, ref _var );
        }

        /// <summary>
        ///   Export a shape as STRING as GeoJSON.
        /// </summary>
        /// <param name="_shp">
        ///   shape
        /// </param>
        /// <returns>
        ///   a string
        /// </returns>
        public static string GisExportPointToJSON(
          DRAROVEL_Shape _shp
        )
        {
            string res = DRAROVEL_GeometryFactory.GisExportPointToJSON(_shp);

            return res;
        }

        /// <summary>
        ///   Export a shape as STRING as Well Known Text.
        /// </summary>
        /// <param name="_shp">
        ///   shape
        /// </param>
        /// <returns>
        ///   a string
        /// </returns>
        public static string GisExportMultiPointToWKT(
          DRAROVEL_Shape _shp
        )
        {
            string res = DRAROVEL_GeometryFactory.GisExportMultiPointToWKT(_shp);

            return res;
        }

        /// <summary>
        ///   Export a shape as STRING as GML marker.
        /// </summary>
        /// <param name="_shp">
        ///   shape
        /// </param>
        /// <returns>
        ///   a string
        /// </returns>
        public static string GisExportMultiPointToGML(
          DRAROVEL_Shape _shp
        )
        {
            string res = DRAROVEL_GeometryFactory.GisExportMultiPointToGML(_shp);

            return res;
        }

        /// <summary>
        ///   Export a shape as Well Known Binary into binary buffer.
        /// </summary>
        /// <param name="_shp">
        ///   shape
        /// </param>
        /// <param name="_wkb">
        ///   binary data
        /// <para>For .NET: u_sbyte[]; For Eclipse/Windows: JNIEnv /
        ///   jbyteArray; For Eclipse/Java: byte[]; For 
        ///   Android: byte[]; For XCode/iOS/macOS: NSData;
        ///   For .NET/ForC++: IntPtr</para>
        /// </param>
        public static void GisExportMultiPointToWKB(
          DRAROVEL_Shape _shp,
          ref object _wkb
        )
        {
            DRAROVEL_GeometryFactory.GisExportMultiPointToWKB( _shp, ref _wkb);
        }

        /// <summary>
        ///   Export a shape as GDO binary into binary buffer.
        /// </summary>
        /// <param name="_shp">
        ///   shape
        /// </param>
        /// <param name="_gdo">
        ///   binary data
        /// <para>For .NET: u_sbyte[]; For Eclipse/Windows: JNIEnv /
        ///   jbyteArray; For Eclipse/Java: byte[]; For 
        ///   Android: byte[]; For XCode/iOS/macOS: NSData;
        ///   For .NET/ForC++: IntPtr</para>
        /// </param>
        public static void GisExportMultiPointToGDO(
          DRAROVEL_Shape _shp,
          ref object _gdo
        )
        {
            DRAROVEL_GeometryFactory.GisExportMultiPointToGDO( _shp, ref _gdo);
        }

        /// <summary>
        ///   Export a shape as .NET byte[] binary variant.
        /// </summary>
        /// <param name="_shp">
        ///   shape
        /// </param>
        /// <param name="_var">
        ///   binary data
        /// <para>For .NET: u_sbyte[]; For Eclipse/Windows: JNIEnv /
        ///   jbyteArray; For Eclipse/Java: byte[]; For 
        ///   Android: byte[]; For XCode/iOS/macOS: NSData;
        ///   For .NET/ForC++: IntPtr</para>
        /// </param>
        public static void GisExportMultiPointToVAR(
          DRAROVEL_Shape _shp,
          ref object _var
        )
        {
            DRAROVEL_GeometryFactory.GisExportMultiPointToVAR( _shp, ref _var);
        }

        /// <summary>
        ///   Export a shape as STRING as GeoJSON.
        /// </summary>
        /// <param name="_shp">
        ///   shape
        /// </param>
        /// <returns>
        ///   a string
        /// </returns>
        public static string GisExportMultiPointToJSON(
          DRAROVEL_Shape _shp
        )
        {
            string res = DRAROVEL_GeometryFactory.GisExportMultiPointToJSON(_shp);

            return res;
        }

        /// <summary>
        ///   Export a shape as STRING as Well Known Text.
        /// </summary>
        /// <param name="_shp">
        ///   shape
        /// </param>
        /// <returns>
        ///   a string
        /// </returns>
        public static string GisExportArcToWKT(
          DRAROVEL_Shape _shp
        )
        {
            string res = DRAROVEL_GeometryFactory.GisExportArcToWKT(_shp);

            return res;
        }

        /// <summary>
        ///   Export a shape as STRING as GML marker.
        /// </summary>
        /// <param name="_shp">
        ///   shape
        /// </param>
        /// <returns>
        ///   a string
        /// </returns>
        public static string GisExportArcToGML(
          DRAROVEL_Shape _shp
        )
        {
            string res = DRAROVEL_GeometryFactory.GisExportArcToGML(_shp);

            return res;
        }

        /// <summary>
        ///   Export a shape as Well Known Binary into binary buffer.
        /// </summary>
        /// <param name="_shp">
        ///   shape
        /// </param>
        /// <param name="_wkb">
        ///   binary data
        /// <para>For .NET: u_sbyte[]; For Eclipse/Windows: JNIEnv /
        ///   jbyteArray; For Eclipse/Java: byte[]; For 
        ///   Android: byte[]; For XCode/iOS/macOS: NSData;
        ///   For .NET/ForC++: IntPtr</para>
        /// </param>
        public static void GisExportArcToWKB(
          DRAROVEL_Shape _shp,
          ref object _wkb
        )
        {
            DRAROVEL_GeometryFactory.GisExportArcToWKB( _shp, ref _wkb);
        }

        /// <summary>
        ///   Export a shape as GDO binary into binary buffer.
        /// </summary>
        /// <param name="_shp">
        ///   shape
        /// </param>
        /// <param name="_gdo">
        ///   binary data
        /// <para>For .NET: u_sbyte[]; For Eclipse/Windows: JNIEnv /
        ///   jbyteArray; For Eclipse/Java: byte[]; For 
        ///   Android: byte[]; For XCode/iOS/macOS: NSData;
        ///   For .NET/ForC++: IntPtr</para>
        /// </param>
        public static void GisExportArcToGDO(
          DRAROVEL_Shape _shp,
          ref object _gdo
        )
        {
            DRAROVEL_GeometryFactory.GisExportArcToGDO( _shp, ref _gdo);
        }

        /// <summary>
        ///   Export a shape as .NET byte[] binary variant.
        /// </summary>
        /// <param name="_shp">
        ///   shape
        /// </param>
        /// <param name="_var">
        ///   binary data
        /// <para>For .NET: u_sbyte[]; For Eclipse/Windows: JNIEnv /
        ///   jbyteArray; For Eclipse/Java: byte[]; For 
        ///   Android: byte[]; For XCode/iOS/macOS: NSData;
        ///   For .NET/ForC++: IntPtr</para>
        /// </param>
        public static void GisExportArcToVAR(
          DRAROVEL_Shape _shp,
          ref object _var
        )
        {
            DRAROVEL_GeometryFactory.GisExportArcToVAR( _shp, ref _var);
        }

        /// <summary>
        ///   Export a shape as STRING as GeoJSON.
        /// </summary>
        /// <param name="_shp">
        ///   shape
        /// </param>
        /// <returns>
        ///   a string
        /// </returns>
        public static string GisExportArcToJSON(
          DRAROVEL_Shape _shp
        )
        {
            string res = DRAROVEL_GeometryFactory.GisExportArcToJSON(_shp);

            return res;
        }

        /// <summary>
        ///   Export a shape as STRING as Well Known Text.
        /// </summary>
        /// <param name="_shp">
        ///   shape
        /// </param>
        /// <returns>
        ///   a string
        /// </returns>
        public static string GisExportPolygonToWKT(
          DRAROVEL_Shape _shp
        )
        {
            string res = DRAROVEL_GeometryFactory.GisExportPolygonToWKT(_shp);

            return res;
        }

        /// <summary>
        ///   Export a shape as STRING as GML marker.
        /// </summary>
        /// <param name="_shp">
        ///   shape
        /// </param>
        /// <returns>
        ///   a string
        /// </returns>
        public static string GisExportPolygonToGML(
          DRAROVEL_Shape _shp
        )
        {
            string res = DRAROVEL_GeometryFactory.GisExportPolygonToGML(_shp);

            return res;
        }
        
        /// <summary>
        ///   Export a shape as Well Known Binary into binary buffer.
        /// </summary>
        /// <param name="_shp">
        ///   shape
        /// </param>
        /// <param name="_wkb">
        ///   binary data
        /// <para>For .NET: u_sbyte[]; For Eclipse/Windows: JNIEnv /
        ///   jbyteArray; For Eclipse/Java: byte[]; For 
        ///   Android: byte[]; For XCode/iOS/macOS: NSData;
        ///   For .NET/ForC++: IntPtr</para>
        /// </param>
        public static void GisExportPolygonToWKB(
          DRAROVEL_Shape _shp,
          ref object _wkb
        )
        {
            DRAROVEL_GeometryFactory.GisExportPolygonToWKB( _shp, ref _wkb);
        }

        /// <summary>
        ///   Export a shape as .NET byte[] binary variant.
        /// </summary>
        /// <param name="_shp">
        ///   shape
        /// </param>
        /// <param name="_var">
        ///   binary data
        /// <para>For .NET: u_sbyte[]; For Eclipse/Windows: JNIEnv /
        ///   jbyteArray; For Eclipse/Java: byte[]; For 
        ///   Android: byte[]; For XCode/iOS/macOS: NSData;
        ///   For .NET/ForC++: IntPtr</para>
        /// </param>
        public static void GisExportPolygonToVAR(
          DRAROVEL_Shape _shp,
          ref object _var
        )
        {
            DRAROVEL_GeometryFactory.GisExportPolygonToVAR( _shp, ref _var);
        }

        /// <summary>
        ///   Export a shape as GDO binary into binary buffer.
        /// </summary>
        /// <param name="_shp">
        ///   shape
        /// </param>
        /// <param name="_gdo">
        ///   binary data
        /// <para>For .NET: u_sbyte[]; For Eclipse/Windows: JNIEnv /
        ///   jbyteArray; For Eclipse/Java: byte[]; For 
        ///   Android: byte[]; For XCode/iOS/macOS: NSData;
        ///   For .NET/ForC++: IntPtr</para>
        /// </param>
        public static void GisExportPolygonToGDO(
          DRAROVEL_Shape _shp,
          ref object _gdo
        )
        {
            DRAROVEL_GeometryFactory.GisExportPolygonToGDO( _shp, ref _gdo);
        }

        /// <summary>
        ///   Export a shape as STRING as GeoJSON.
        /// </summary>
        /// <param name="_shp">
        ///   shape
        /// </param>
        /// <returns>
        ///   a string
        /// </returns>
        public static string GisExportPolygonToJSON(
          DRAROVEL_Shape _shp
        )
        {
            string res = DRAROVEL_GeometryFactory.GisExportPolygonToJSON(_shp);

            return res;
        }

        /// <summary>
        ///   Export a shape as STRING as Well Known Text.
        /// </summary>
        /// <param name="_shp">
        ///   shape
        /// </param>
        /// <returns>
        ///   a string
        /// </returns>
        public static string GisExportComplexToWKT(
          DRAROVEL_Shape _shp
        )
        {
            string res = DRAROVEL_GeometryFactory.GisExportComplexToWKT(_shp);

            return res;
        }

        /// <summary>
        ///   Export a shape as STRING as GML marker.
        /// </summary>
        /// <param name="_shp">
        ///   shape
        /// </param>
        /// <returns>
        ///   a string
        /// </returns>
        public static string GisExportComplexToGML(
          DRAROVEL_Shape _shp
        )
        {
            string res = DRAROVEL_GeometryFactory.GisExportComplexToGML(_shp);

            return res;
        }

        /// <summary>
        ///   Export a shape as Well Known Binary into binary buffer.
        /// </summary>
        /// <param name="_shp">
        ///   shape
        /// </param>
        /// <param name="_wkb">
        ///   binary data
        /// <para>For .NET: u_sbyte[]; For Eclipse/Windows: JNIEnv /
        ///   jbyteArray; For Eclipse/Java: byte[]; For 
        ///   Android: byte[]; For XCode/iOS/macOS: NSData;
        ///   For .NET/ForC++: IntPtr</para>
        /// </param>
        public static void GisExportComplexToWKB(
          DRAROVEL_Shape _shp,
          ref object _wkb
        )
        {
            DRAROVEL_GeometryFactory.GisExportComplexToWKB( _shp, ref _wkb);
        }

        /// <summary>
        ///   Export a shape as GDO binary into binary buffer.
        /// </summary>
        /// <param name="_shp">
        ///   shape
        /// </param>
        /// <param name="_gdo">
        ///   binary data
        /// <para>For .NET: u_sbyte[]; For Eclipse/Windows: JNIEnv /
        ///   jbyteArray; For Eclipse/Java: byte[]; For 
        ///   Android: byte[]; For XCode/iOS/macOS: NSData;
        ///   For .NET/ForC++: IntPtr</para>
        /// </param>
        public static void GisExportComplexToGDO(
          DRAROVEL_Shape _shp,
          ref object _gdo
        )
        {
            DRAROVEL_GeometryFactory.GisExportComplexToGDO( _shp, ref _gdo);
        }

        /// <summary>
        ///   Export a shape as .NET byte[] binary variant.
        /// </summary>
        /// <param name="_shp">
        ///   shape
        /// </param>
        /// <param name="_var">
        ///   binary data
        /// <para>For .NET: u_sbyte[]; For Eclipse/Windows: JNIEnv /
        ///   jbyteArray; For Eclipse/Java: byte[]; For 
        ///   Android: byte[]; For XCode/iOS/macOS: NSData;
        ///   For .NET/ForC++: IntPtr</para>
        /// </param>
        public static void GisExportComplexToVAR(
          DRAROVEL_Shape _shp,
          ref object _var
        )
        {
            DRAROVEL_GeometryFactory.GisExportComplexToVAR( _shp, ref _var);
        }

        /// <summary>
        ///   Export a shape as STRING as GeoJSON.
        /// </summary>
        /// <param name="_shp">
        ///   shape
        /// </param>
        /// <returns>
        ///   a string
        /// </returns>
        public static string GisExportComplexToJSON(
          DRAROVEL_Shape _shp
        )
        {
            string res = DRAROVEL_GeometryFactory.GisExportComplexToJSON(_shp);

            return res;
        }

        #endregion

        #region Layers

        /// <summary>
        ///   Create a layer. Known extenstions will create a proper layer.
        ///   Unknown extensions will create DRAROVEL_LayerVector
        /// </summary>
        /// <param name="_name">
        ///   layer name
        /// </param>
        /// <param name="_path">
        ///   filename
        /// </param>
        /// <returns>
        ///   an object
        /// </returns>
        public static DRAROVEL_Layer GisCreateLayer(
          string _name,
          string _path
        )
        {
            DRAROVEL_Layer res = __Global.GisCreateLayer(_name, _path );

            return res;
        }

        /// <summary>
        ///   Return string with all supported formats.
        /// </summary>
        /// <param name="_mode">
        ///   filtering option
        /// </param>
        /// <param name="_save">
        ///   if true then filel will be saved, if false will be loaeded
        /// </param>
        /// <returns>
        ///   string
        /// </returns>
        public static string GisSupportedFiles(
          DRAROVEL_FileType _mode,
          bool _save
        )
        {
            string res = __Global.GisSupportedFiles(_mode, _save );

            return res;
        }

        #endregion
        #region Utils

        /// <summary>
        ///   Register new API variables and constants by parsing a text file
        ///   in a Lua-compatible format. Keywords from text file
        ///   will override internal keys. For internal use.
        /// </summary>
        /// <param name="_localization">
        ///   string in a Lua-compatible format
        /// </param>
        /// <param name="_errpath">
        ///   a directory where a lua parsers errors will be saved; due to
        ///   multithreading issues only the last parsing error will be saved;
        ///   if empty no log will be used 
        /// </param>
        public static void GisLocalizedStringsFromString(
          string _localization,
          string _errpath
        )
        {
            __Global.GisLocalizedStringsFromString(_localization, _errpath );
        }

        /// <summary>
        ///   Register new API variables and constants by parsing a text file
        ///   in a Lua-compatible format. Keywords from text file
        ///   will override internal keys. For internal use.
        /// </summary>
        /// <param name="_path">
        ///   files path
        /// </param>
        /// <param name="_language">
        ///   language to be used (empty for default)
        /// </param>
        /// <param name="_errpath">
        ///   a directory where a lua parsers errors will be saved; due to
        ///   multithreading issues only the last parsing error will be saved;
        ///   if empty no log will be used 
        /// </param>
        public static void GisLocalizedStringsFromFile(
          string _path,
          string _language,
          string _errpath
        )
        {
            __Global.GisLocalizedStringsFromFile(_path, _language, _errpath );
        }

        /// <summary>
        ///   Retrive current system codepage.
        /// </summary>
        /// <returns>
        ///   codepage
        /// </returns>
        public static int GisSystemCodePage(
          )
        {
            int res = __Global.GisSystemCodePage();

            return res;
        }

        /// <summary>
        /// Get metadata list. For internal use.
        /// </summary>
        /// <returns>metadata list</returns>
        public static TStringList GisMetadata(
          )
        {
            TStringList res = __Global.GisMetadata();

            return res;
        }

        /// <summary>
        /// Get metadata item as bool. For internal use.
        /// </summary>
        /// <param name="_name">item name</param>
        /// <param name="_default">default value</param>
        /// <returns>parameter</returns>
        public static bool GisMetadataAsBoolean(
          string _name,
          bool _default
        )
        {
            bool res = __Global.GisMetadataAsBoolean(_name, _default );

            return res;
        }

        /// <summary>
        /// Get metadata item as int. For internal use.
        /// </summary>
        /// <param name="_name">item name</param>
        /// <param name="_default">default value</param>
        /// <returns>parameter</returns>
        public static int GisMetadataAsInteger(
          string _name,
          int _default
        )
        {
            int res = __Global.GisMetadataAsInteger(_name, _default );

            return res;
        }

        /// <summary>
        /// Get metadata item as double. For internal use.
        /// </summary>
        /// <param name="_name">item name</param>
        /// <param name="_default">default value</param>
        /// <returns>parameter</returns>
        public static double GisMetadataAsFloat(
          string _name,
          double _default
        )
        {
            double res = __Global.GisMetadataAsFloat(_name, _default );

            return res;
        }

        /// <summary>
        /// Get metadata item as sring. For internal use.
        /// </summary>
        /// <param name="_name">item name</param>
        /// <param name="_default">default value</param>
        /// <returns>parameter</returns>
        public static string GisMetadataAsString(
          string _name,
          string _default
        )
        {
            string res = __Global.GisMetadataAsString( _name, _default);

            return res;
        }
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
        ///   Convert value in text format to enum value. Used for parsing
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
        public static DRAROVEL_LabelAlignment ParamAlignment(
          string _value,
          DRAROVEL_LabelAlignment _default
        )
        {
            DRAROVEL_LabelAlignment res = __Global.ParamAlignment(_value, _default );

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
        public static string ConstructParamAlignment(
          DRAROVEL_LabelAlignment _value
        )
        {
            string res = __Global.ConstructParamAlignment(_value );

            return res;
        }

        /// <summary>
        ///   Convert value in text format to image value. Used for parsing
        ///   <see cref="DRAROVEL_Layer"/> Params argument.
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
        public static DRAROVEL_Bitmap ParamBitmap(
          string _value,
          DRAROVEL_Bitmap _default
        )
        {
            DRAROVEL_Bitmap res = __Global.ParamBitmap(_value, _default );

            return res;
        }

        /// <summary>
        ///   Convert value in text format to bool value. Used for parsing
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
        public static bool ParamBoolean(
          string _value,
          bool _default
        )
        {
            bool res = __Global.ParamBoolean(_value, _default );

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
        public static string ConstructParamBoolean(
          bool _value
        )
        {
            string res = __Global.ConstructParamBoolean(_value );

            return res;
        }

        /// <summary>
        ///   Convert value in text format to color value. Used for parsing
        ///   <see cref="DRAROVEL_Layer"/> Params argument.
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
        public static DRAROVEL_Color ParamColor(
          string _value,
          DRAROVEL_Color _default
        )
        {
            DRAROVEL_Color res = __Global.ParamColor(_value, _default );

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
        public static string ConstructParamColor(
          DRAROVEL_Color _value
        )
        {
            string res = __Global.ConstructParamColor(_value );

            return res;
        }
 
        /// <summary>
        ///   Convert value in text format to chart value. Used for parsing
        ///   <see cref="DRAROVEL_Layer"/> Params argument.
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
        public static DRAROVEL_ChartStyle ParamChart(
          string _value,
          DRAROVEL_ChartStyle _default
        )
        {
            DRAROVEL_ChartStyle res = __Global.ParamChart(_value, _default );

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
        public static string ConstructParamChart(
          DRAROVEL_ChartStyle _value
        )
        {
            string res = __Global.ConstructParamChart(_value );

            return res;
        }
 
        /// <summary>
        ///   Convert value in text format to dormant value. Used for parsing
        ///   <see cref="DRAROVEL_Layer"/> Params argument.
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
        public static DRAROVEL_LayerDormantMode ParamDormant(
          string _value,
          DRAROVEL_LayerDormantMode _default
        )
        {
            DRAROVEL_LayerDormantMode res = __Global.ParamDormant(_value, _default );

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
        public static string ConstructParamDormant(
          DRAROVEL_LayerDormantMode _value
        )
        {
            string res = __Global.ConstructParamDormant(_value );

            return res;
        }
 
        /// <summary>
        ///   Convert value in text format to font style value. Used for
        ///   parsing Params argument of
        ///   <see cref="DRAROVEL_LayerVector.RenderEx" />.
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
        public static DRAROVEL_FontStyle ParamFontStyle(
          string _value,
          DRAROVEL_FontStyle _default
        )
        {
            DRAROVEL_FontStyle res = __Global.ParamFontStyle(_value, _default );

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
        public static string ConstructParamFontStyle(
          DRAROVEL_FontStyle _value
        )
        {
            string res = __Global.ConstructParamFontStyle(_value );

            return res;
        }
 
        /// <summary>
        ///   Convert value in text format to int value. Used for parsing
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
        public static int ParamInteger(
          string _value,
          int _default
        )
        {
            int res = __Global.ParamInteger(_value, _default );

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
        ///   Convert value in text format to marker value. Used for parsing
        ///   <see cref="DRAROVEL_Layer"/> Params argument.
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
        public static DRAROVEL_MarkerStyle ParamMarker(
          string _value,
          DRAROVEL_MarkerStyle _default
        )
        {
            DRAROVEL_MarkerStyle res = __Global.ParamMarker(_value, _default );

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
        public static string ConstructParamMarker(
          DRAROVEL_MarkerStyle _value
        )
        {
            string res = __Global.ConstructParamMarker(_value );

            return res;
        }
 
        /// <summary>
        ///   Convert value in text format to pattern value. Used for parsing
        ///   <see cref="DRAROVEL_Layer"/> Params argument.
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
        public static DRAROVEL_BrushStyle ParamPattern(
          string _value,
          DRAROVEL_BrushStyle _default
        )
        {
            DRAROVEL_BrushStyle res = __Global.ParamPattern(_value, _default );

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
        ///   Convert value in text format to SVG glyph value. Used for
        ///   parsing <see cref="DRAROVEL_Layer"/> Params argument.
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
        public static DRAROVEL_SymbolAbstract ParamSymbol(
          string _value,
          DRAROVEL_SymbolAbstract _default
        )
        {
            DRAROVEL_SymbolAbstract res = __Global.ParamSymbol(_value, _default );

            return res;
        }

        /// <summary>
        ///   Convert value in text format to pen value. Used for parsing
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
        public static DRAROVEL_PenStyle ParamPen(
          string _value,
          DRAROVEL_PenStyle _default
        )
        {
            DRAROVEL_PenStyle res = __Global.ParamPen(_value, _default );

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
 
        /// <summary>
        ///   Convert value in text format to position value. Used for parsing
        ///   <see cref="DRAROVEL_Layer"/> Params argument.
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
        public static DRAROVEL_LabelPosition ParamPosition(
          string _value,
          DRAROVEL_LabelPosition _default
        )
        {
            DRAROVEL_LabelPosition res = __Global.ParamPosition(_value, _default );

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
        public static string ConstructParamPosition(
          DRAROVEL_LabelPosition _value
        )
        {
            string res = __Global.ConstructParamPosition(_value );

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
        ///   Set proxy server settings.
        /// </summary>
        /// <param name="_server">
        ///   proxy server
        /// </param>
        /// <param name="_port">
        ///   proxy port
        /// </param>
        /// <param name="_user">
        ///   user name
        /// </param>
        /// <param name="_pass">
        ///   password
        /// </param>
        /// <param name="_domain">
        ///   domain
        /// </param>
        public static void GisSetProxySettings(
          string _server,
          int _port,
          string _user,
          string _pass,
          string _domain
        )
        {
            __Global.GisSetProxySettings( _server, _port, _user, _pass, _domain);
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
        ///   Use specified private fonts for rendering. (.NET only)
        /// </summary>
        /// <param name="_fonts">
        ///   font paths
        /// </param>
        public static void UsePrivateFontCollection(
          System.Collections.Generic.List<String> _fonts
        )
        {
            // An empty list returns before the null check, so it never creates an empty collection
            // that would block a later call with real fonts.
            if( _fonts.Count == 0 )
                return;
            // This overload follows the same first-wins rule as the other one. If a collection
            // already exists, the paths are not loaded and CustomFontList is left unchanged.
            if( LorlaRel.RTL.__Global.FontCollection != null )
                return;

            // The collection is assigned before any file is added. If AddFontFile throws partway
            // through, FontCollection stays non-null and holds only the fonts added so far, and
            // CustomFontList is never set.
            LorlaRel.RTL.__Global.FontCollection = new System.Drawing.Text.PrivateFontCollection();
            // Files are added in list order. Each entry must be a font file path that AddFontFile
            // accepts.
            for( int i = 0; i <= _fonts.Count - 1; i++ )
                LorlaRel.RTL.__Global.FontCollection.AddFontFile( _fonts[i] );

            // The path list is copied to an array only after every file has loaded, so
            // CustomFontList matches what was added to the collection.
            __Global.CustomFontList = _fonts.ToArray();
        }

        /// <summary>
        ///   Set key code for the current DLL (only for .NET and ForCpp).
        /// </summary>
        /// <param name="_code">
        ///   license code
        /// </param>
        public static void SetLicense(
            String _code
            )
        {
            DRAROVEL_LicenseManager.SetLicense(_code );
        }

        //EN<summary>
        //EN  Call this function to retrieve OpenCl engine.
        //EN</summary>
        //EN</returns>
        //EN  OpenCl engine
        //EN</returns>
        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <returns></returns>
        public static DRAROVEL_OpenCLEngine GisOpenCLEngine(
          )
        {
            DRAROVEL_OpenCLEngine res = LorlaRel.RENNORIX.OpenCL.__Global.GisOpenCLEngine();

            return res;
        }

        /// <summary>
        ///   Call this function to retrieve CUDA engine.
        /// </summary>
        /// <returns>
        ///   CUDA engine
        /// </returns>
        public static DRAROVEL_CUDAEngine GisCUDAEngine(
          )
        {
            DRAROVEL_CUDAEngine res = LorlaRel.RENNORIX.CUDA.__Global.GisCUDAEngine();

            return res;
        }

        /// <summary>
        ///   Retrieve path to executing assembly. e.g. "C:\Some\Folder"
        /// </summary>
        /// <returns>
        ///   executing folder
        /// </returns>
        public static string ExecutingFolder(
          )
        {
            String res = String.Empty;

            System.Reflection.Assembly asm =
                      Assembly.GetExecutingAssembly();

            // EscapedCodeBase is used because it keeps characters such as '#' escaped. A raw code
            // base would let Uri treat part of the path as a fragment.
            Uri uri = new Uri( asm.EscapedCodeBase );
            // LocalPath stops at a '#' in the folder name, so the unescaped fragment is appended
            // back to rebuild the full file path. For example, a code base ending in "/a#b/x.dll"
            // gives LocalPath "...\a" plus fragment "#b/x.dll". The slashes in that fragment
            // become double backslashes.
            res = uri.LocalPath + System.Uri.UnescapeDataString( uri.Fragment ).Replace( "/", "\\\\" );

            // Stripping the file name and then adding the directory separator gives a folder path
            // that ends with a separator.
            res = __Global.GetPathDirSep(
                    __Global.GetFilePath( res )
                  );

            return res;
        }

        /// <summary>
        ///   Calculates solar position (Altitude and Azimuth) for the given
        ///   latitude and longitude.
        /// </summary>
        /// <param name="_ptg">
        ///   WGS84 latitude and longitude
        /// </param>
        /// <param name="_utc_time">
        ///   UTC DateTime
        /// </param>
        /// <param name="_altitude">
        ///   optional, Solar Altitude in degrees above horizon
        /// </param>
        /// <param name="_azimuth">
        ///   optional, Sun Azimuth in degrees
        /// </param>
        public static void GisSunPosition(
          DRAROVEL_Point _ptg,
          DateTime _utc_time,
          ref double _altitude,
          ref double _azimuth
        )
        {
            __Global.GisSunPosition(_ptg, _utc_time, ref _altitude, ref _azimuth);
        }

        /// <summary>
        ///   Calculates solar position (Altitude and Azimuth) for the given
        ///   latitude and longitude.
        /// </summary>
        /// <param name="_ptg">
        ///   WGS84 latitude and longitude
        /// </param>
        /// <param name="_local_time">
        ///   local time
        /// </param>
        /// <param name="_utc_offset">
        ///   local time to UTC offset
        /// </param>
        /// <param name="_altitude">
        ///   Solar Altitude in degrees above horizon
        /// </param>
        /// <param name="_azimuth">
        ///   Sun Azimuth in degrees
        /// </param>
        public static void GisSunPosition(
          DRAROVEL_Point _ptg,
          DateTime _local_time,
          double _utc_offset,
          ref double _altitude,
          ref double _azimuth
        )
        {
            __Global.GisSunPosition(_ptg, _local_time, _utc_offset, ref _altitude, ref _azimuth);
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

        /// <summary>
        ///   Creates a bitmap factory based on OS.
        /// </summary>
        /// <returns>
        ///   returns a factory based on current OS
        /// </returns>
        public static DRAROVEL_BitmapFactory GisBitmapFactoryUniversal()
        {
            // The factory is always the CLR one. The null check on the line below always passes,
            // because res was just set to null.
            DRAROVEL_BitmapFactory res = null;
            if (res == null)
                res = new DRAROVEL_BitmapFactoryCLR();

            return res;
        }

        #region GettersSetters
        protected internal static DRAROVEL_CSUnitsList fget_CSUnitsList()
        {
            DRAROVEL_CSUnitsList res = __Global.CSUnitsList();
            return res;
        }

        protected internal static DRAROVEL_CSPrimeMeridianList
                                fget_CSPrimeMeridianList()
        {
            DRAROVEL_CSPrimeMeridianList res = __Global.CSPrimeMeridianList();
            return res;
        }

        protected internal static DRAROVEL_CSEllipsoidList fget_CSEllipsoidList()
        {
            DRAROVEL_CSEllipsoidList res = __Global.CSEllipsoidList();
            return res;
        }

        protected internal static DRAROVEL_CSTransformList fget_CSTransformList()
        {
            DRAROVEL_CSTransformList res = __Global.CSTransformList();
            return res;
        }

        protected internal static DRAROVEL_CSDatumList fget_CSDatumList()
        {
            DRAROVEL_CSDatumList res = __Global.CSDatumList();
            return res;
        }

        protected internal static DRAROVEL_CSAreaList fget_CSAreaList()
        {
            DRAROVEL_CSAreaList res = __Global.CSAreaList();
            return res;
        }

        protected internal static DRAROVEL_CSProjList fget_CSProjList()
        {
            DRAROVEL_CSProjList res = __Global.CSProjList();
            return res;
        }

        protected internal static DRAROVEL_CSGeographicCoordinateSystemList
                                fget_CSGeographicCoordinateSystemList()
        {
            DRAROVEL_CSGeographicCoordinateSystemList res =
                                __Global.CSGeographicCoordinateSystemList();
            return res;
        }

        protected internal static DRAROVEL_CSProjectedCoordinateSystemList
                                fget_CSProjectedCoordinateSystemList()
        {
            DRAROVEL_CSProjectedCoordinateSystemList res =
                                    __Global.CSProjectedCoordinateSystemList();
            return res;
        }

        protected internal static  DRAROVEL_CSUnknownCoordinateSystem
                                fget_CSUnknownCoordinateSystem()
        {
            DRAROVEL_CSUnknownCoordinateSystem res =
                                __Global.CSUnknownCoordinateSystem();
            return res;
        }

        protected internal static DRAROVEL_RendererManager fget_RendererManager()
        {
            DRAROVEL_RendererManager res = __Global.RendererManager();
            return res;
        }

        protected internal static DRAROVEL_SymbolList fget_SymbolList()
        {
            DRAROVEL_SymbolList res = __Global.SymbolList();
            return res;
        }

        protected internal static DRAROVEL_PasswordList fget_GisPasswordList()
        {
            DRAROVEL_PasswordList res = __Global.GisPasswordList();
            return res;
        }

        protected internal static DRAROVEL_PasswordList fget_GisKeyList()
        {
            DRAROVEL_PasswordList res = __Global.GisKeyList();
            return res;
        }

        protected internal static DRAROVEL_AliasList fget_GisAliasList()
        {
            DRAROVEL_AliasList res = __Global.GisAliasList();
            return res;
        }

        protected internal static DRAROVEL_ColorRampList fget_GisColorRampList()
        {
            DRAROVEL_ColorRampList res = __Global.GisColorRampList();
            return res;
        }

        protected internal static DRAROVEL_EnvironmentInfo fget_GisEnvironmentInfo()
        {
                 DRAROVEL_EnvironmentInfo res = __Global.GisEnvironmentInfo();
                 return res;
        }

        protected internal static string fget_ForcedRTreePath()
        {
            string res = __Global.ForcedRTreePath;
            return res;
        }

        protected internal static void fset_ForcedRTreePath(string _value)
        {
            __Global.ForcedRTreePath = _value;
        }

        protected internal static DRAROVEL_ProxySettings fget_GisProxySettings()
        {
            return __Global.GisProxySettings();
        }

        protected internal static DRAROVEL_PipelineOperations
                                fget_PipelineOperations()
        {
            DRAROVEL_PipelineOperations res = __Global.PipelineOperations();
            return res;
        }
        #endregion

        // property
        //EN<summary>
        //EN  <para>Returns CS Units list.</para>
        //EN  <para>For internal use.</para>
        //EN</summary>
        public static DRAROVEL_CSUnitsList CSUnitsList
        {
            get
            {
                // Each read goes through to __Global, with no caching here, so this property
                // always reflects the current global list.
                return fget_CSUnitsList();
            }
        }
        // property
        //EN<summary>
        //EN  <para>Returns CS Prime Meridian list.</para>
        //EN  <para>For internal use.</para>
        //EN</summary>
        public static DRAROVEL_CSPrimeMeridianList CSPrimeMeridianList
        {
            get
            {
                return fget_CSPrimeMeridianList();
            }
        }
        // property
        //EN<summary>
        //EN  <para>Returns CS Ellipsoid list.</para>
        //EN  <para>For internal use.</para>
        //EN</summary>
        public static DRAROVEL_CSEllipsoidList CSEllipsoidList
        {
            get
            {
                return fget_CSEllipsoidList();
            }
        }
        // property
        //EN<summary>
        //EN  <para>Returns CS Transform list.</para>
        //EN  <para>For internal use.</para>
        //EN</summary>
        public static DRAROVEL_CSTransformList CSTransformList
        {
            get
            {
                return fget_CSTransformList();
            }
        }
        // property
        //EN<summary>
        //EN  <para>Returns CS Datum list.</para>
        //EN  <para>For internal use.</para>
        //EN</summary>
        public static DRAROVEL_CSDatumList CSDatumList
        {
            get
            {
                return fget_CSDatumList();
            }
        }
        // property
        //EN<summary>
        //EN  <para>Returns CS Area list.</para>
        //EN  <para>For internal use.</para>
        //EN</summary>
        public static DRAROVEL_CSAreaList CSAreaList
        {
            get
            {
                return fget_CSAreaList();
            }
        }
        // property
        //EN<summary>
        //EN  <para>Returns CS Projection list.</para>
        //EN  <para>For internal use.</para>
        //EN</summary>
        public static DRAROVEL_CSProjList CSProjList
        {
            get
            {
                return fget_CSProjList();
            }
        }
        // property
        //EN<summary>
        //EN  <para>Returns CS Geographic Coordinate System list.</para>
        //EN  <para>For internal use.</para>
        //EN</summary>
        public static DRAROVEL_CSGeographicCoordinateSystemList
               CSGeographicCoordinateSystemList
        {
            get
            {
                return fget_CSGeographicCoordinateSystemList();
            }
        }
        // property
        //EN<summary>
        //EN  <para>Returns CS Projected Coordinate System list.</para>
        //EN  <para>For internal use.</para>
        //EN</summary>
        public static DRAROVEL_CSProjectedCoordinateSystemList
               CSProjectedCoordinateSystemList
        {
            get
            {
                return fget_CSProjectedCoordinateSystemList();
            }
        }
        // property
        //EN<summary>
        //EN  <para>Returns CS Unknown Coordinate System list.</para>
        //EN  <para>For internal use.</para>
        //EN</summary>
        public static DRAROVEL_CSUnknownCoordinateSystem CSUnknownCoordinateSystem
        {
            get
            {
                return fget_CSUnknownCoordinateSystem();
            }
        }
        // property
        //EN<summary>
        //EN  <para>Returns Renderer Manager list.</para>
        //EN  <para>For internal use.</para>
        //EN</summary>
        public static DRAROVEL_RendererManager RendererManager
        {
            get
            {
                return fget_RendererManager();
            }
        }
        // property
        //EN<summary>
        //EN  <para>Returns glyphs list..</para>
        //EN  <para>For internal use.</para>
        //EN</summary>
        public static DRAROVEL_SymbolList SymbolList
        {
            get
            {
                return fget_SymbolList();
            }
        }
        // property
        //EN<summary>
        //EN  <para>Returns password list.</para>
        //EN  <para>For internal use.</para>
        //EN</summary>
        public static DRAROVEL_PasswordList GisPasswordList
        {
            get
            {
                return fget_GisPasswordList();
            }
        }
        // property
        //EN<summary>
        //EN  <para>Returns key list.</para>
        //EN  <para>For internal use.</para>
        //EN</summary>
        public static DRAROVEL_PasswordList GisKeyList
        {
            get
            {
                return fget_GisKeyList();
            }
        }
        // property
        //EN<summary>
        //EN  <para>Returns alias list.</para>
        //EN  <para>For internal use.</para>
        //EN</summary>
        public static DRAROVEL_AliasList GisAliasList
        {
            get
            {
                return fget_GisAliasList();
            }
        }
        // property
        //EN<summary>
        //EN  <para>Returns color ramp list.</para>
        //EN  <para>For internal use.</para>
        //EN</summary>
        public static DRAROVEL_ColorRampList GisColorRampList
        {
            get
            {
                return fget_GisColorRampList();
            }
        }
        // property
        //EN<summary>
        //EN  <para>Returns environment info.</para>
        //EN  <para>For internal use.</para>
        //EN</summary>
        public static DRAROVEL_EnvironmentInfo GisEnvironmentInfo
        {
                 get { return fget_GisEnvironmentInfo(); }
        }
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

        /// <summary>
        /// Each read goes through the getter to __Global. The settings object is not cached in this
        /// class.
        /// </summary>
        public static DRAROVEL_ProxySettings GisProxySettings
        {
            get { return fget_GisProxySettings(); }
        }

        // property
        //EN<summary>
        //EN  <para>Returns Pipeline operation list.</para>
        //EN  <para>For internal use.</para>
        //EN</summary>
        public static DRAROVEL_PipelineOperations PipelineOperations
        {
            get
            {
                return fget_PipelineOperations();
            }
        }
    }
}
