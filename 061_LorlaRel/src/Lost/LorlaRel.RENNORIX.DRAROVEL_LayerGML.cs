// Lost part of DRAROVEL_LayerGML: the parse state and routines that the SAX handler
// T_saxHandlerGML (LorlaRel_RENNORIX_constructs.cs) uses. That handler belongs to another version
// of the GML layer whose field part is lost; nothing creates it today (the layer reads through
// Internal.GmlSaxReader, which raises as lost). Fields are typed from the handler's uses; routines that
// stand in the layer under another name are joined to them; unprepareGeometry, whose work is
// lost, raises EGIS_Exception.
using System;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    public partial class DRAROVEL_LayerGML
    {
        // element state
        internal bool hasGeomPrefix;
        internal bool hasPrefix;
        internal String lastElement;
        internal int FDepth;
        internal int FDepthFeature;
        internal int FDepthAttribute;
        internal int elementNo;
        internal bool isPrescanMode;
        internal bool foundSchema;
        internal bool foundSRS;
        internal String curFeatureLayer;

        // feature and field state
        internal bool addingMember;
        internal bool addingObject;
        internal bool UseAttrName;
        internal String fieldName;
        internal object fieldValue;
        internal String cityGMLField;
        internal LorlaRel.RTL.TStringList FXMLFields = new LorlaRel.RTL.TStringList();

        // geometry state
        internal bool addingMultiGeo;
        internal bool addingCoords;
        internal bool addingArc;
        internal bool addingCircle;
        internal bool addingMPoint;
        internal bool addingMLine;
        internal bool addingMPolygon;
        internal bool addingMSurface;
        internal bool addingRing;
        internal bool finishedPolygon;
        internal bool usingCoord;
        internal bool bSrsDimUsed;
        internal int coordDim;
        internal int forceCoordDim;
        internal DRAROVEL_Point3D currPtg;
        internal DRAROVEL_Point3DList ptgList = new DRAROVEL_Point3DList();

        /// <summary>
        /// Attribute values of the current feature (those addAtrToArray adds).
        /// </summary>
        internal LorlaRel.RTL.TList<Internal.GmlAttributeValue> lAttributes
        {
            get { return attributeValues; }
        }

        /// <summary>
        /// Shape being built.
        /// </summary>
        internal DRAROVEL_Shape currShp
        {
            get { return currentShape; }
        }

        /// <summary>
        /// Handler of the AfterAddingMember event.
        /// </summary>
        internal DRAROVEL_AfterAddingMemberEvent FAfterAddingMember
        {
            get { return FAfterAddingMemberEvent; }
        }

        internal void pushPath( String _element ) { pushElement( _element ); }

        internal void popPath() { popElement(); }

        internal int getFeatureLayer( String _element ) { return isFeatureContainer( _element ); }

        internal void addAtrToArray( String _tag, String _val ) { addAttributeEx( _tag, _val, false ); }

        internal void addAtrToArray( String _tag, String _val, bool _force ) { addAttributeEx( _tag, _val, _force ); }

        internal void addPointsToShape( String _buf ) { addPoints( _buf ); }

        internal void addCirclePointsToShape( String _data ) { addCircle( _data ); }

        /// <summary>
        /// Starts the geometry named by _qname (a "gml:" qualified name).
        /// </summary>
        internal void prepareGeometry( String _qname ) { startGeometry( _qname ); }

        /// <summary>
        /// Finishes the current geometry. Its work is lost.
        /// </summary>
        internal void unprepareGeometry()
        {
            throw new EGIS_Exception( "DRAROVEL_LayerGML.unprepareGeometry is lost", Path, 0 );
        }

        /// <summary>
        /// True if the element is a feature type named by the schema.
        /// </summary>
        internal bool isFeature( String _lname, String _qname )
        {
            return ( featureTypes.IndexOf( _lname ) >= 0 ) || ( featureTypes.IndexOf( _qname ) >= 0 );
        }

        /// <summary>
        /// True if _qname names a GML geometry element (the "gml:" prefix is added when the file
        /// uses the GML namespace without it).
        /// </summary>
        internal bool isGeometry( String _qname )
        {
            if ( !hasGeomPrefix )
                return false;

            String v = hasPrefix ? _qname : "gml:" + _qname;
            return v == "gml:Point" || v == "gml:MultiPoint" || v == "gml:LineString" || v == "gml:MultiLineString" ||
                   v == "gml:Polygon" || v == "gml:MultiPolygon" || v == "gml:MultiCurve" || v == "gml:Curve" ||
                   v == "gml:MultiSurface" || v == "gml:Surface" || v == "gml:CompositeSurface" ||
                   v == "gml:CompositeCurve" || v == "gml:LinearRing";
        }

        /// <summary>
        /// True if the element is a CityGML generic attribute (e.g. stringAttribute), whose name
        /// attribute gives the field name.
        /// </summary>
        internal bool isCityGmlAttribute( String _lname )
        {
            String p = LorlaRel.RTL.__Global.Copy( _lname, ( _lname != null ? _lname.Length : 0 ) - 9, 9 );
            return LorlaRel.RTL.__Global.CompareText( p, "Attribute" ) == 0;
        }
    }
}
