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

namespace LorlaRel.RENNORIX
{
    public partial class DRAROVEL_Utils
    {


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
    }
}
