using System;
using System.Runtime.CompilerServices;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Cryptography;

using LorlaRel.RTL;

using System.Windows.Forms;
using System.Windows;

using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// DRAROVEL_VertexColors provides an array of colors associated with vertices.<br />
    /// Optimised for perfomance and can contain millions of items.
    /// </summary>
    public class DRAROVEL_VertexColors
    {
    #region private

        /// <summary>
        ///   Number of colors in an array.
        /// </summary>
        internal Int32 iNumColors;

        /// <summary>
        ///   Number of parts in an array.
        /// </summary>
        internal Int32 iNumParts;

        /// <summary>
        ///   Size of each part.
        /// </summary>
        internal Int32[] aArrayParts;

        /// <summary>
        ///   Array of color values.
        /// </summary>
        internal UInt32[] aArrayColors;
    #endregion

    #region public

        /// <summary>
        ///  Assign another DRAROVEL_VertexColors.
        /// </summary>
        /// <param name="_vertexColors">
        ///   descriptor to be assigned from
        /// </param>
        public void Assign(DRAROVEL_VertexColors _vertexColors)
        {
            // Assign copies references, not contents: after the call both objects share the same
            // part and color arrays, so SetPartOffset or SetVertexColor on one shows through the
            // other until either side calls Resize.
            iNumColors  = _vertexColors.iNumColors;
            iNumParts   = _vertexColors.iNumParts ;
            aArrayParts = _vertexColors.aArrayParts ;
            aArrayColors= _vertexColors.aArrayColors ;
        }

        /// <summary>
        ///   Resize an array.
        /// </summary>
        /// <param name="_numParts">
        ///   number of the part
        /// </param>
        /// <param name="_numColors">
        ///   number of colors
        /// </param>
        public void Resize(
          Int32 _numParts,
          Int32 _numColors
        )
        {
            // Counts are stored before the arrays are resized, so if a resize throws, iNumColors
            // or iNumParts can briefly disagree with the array lengths. Every accessor
            // bounds-checks against these counts, not against the array lengths.
            iNumColors = _numColors ;

            iNumParts = _numParts   ;
            // Array.Resize keeps existing entries up to the new length and zero-fills any added
            // slots, so new part offsets start at 0 until SetPartOffset sets them. A negative size
            // throws before any count is out of step with its array.
            Array.Resize< Int32  >( ref aArrayParts, _numParts ) ;
            Array.Resize< UInt32 >( ref aArrayColors, _numColors ) ;
        }

        /// <summary>
        /// Get the number of colors in part.
        /// </summary>
        /// <param name="_part">
        ///   part number
        /// </param>
        /// <returns>
        ///   number of part in array.
        /// </returns>
        public Int32 GetPartSize( Int32 _part  )
        {
        // A negative part index, or one at or past iNumParts, falls through and reports size 0
        // rather than throwing.
        Int32 partSize = 0 ;
            if ( _part >= 0 )
            {
            // Part sizes are the gap between consecutive offsets, and the last part runs to
            // iNumColors. With offsets {0, 4, 10} and 15 colors, the sizes are 4, 6 and 5. This
            // assumes offsets rise in order. Offsets out of order give a negative size, which is
            // returned as is.
            if ( _part < ( iNumParts - 1 ) )
                partSize = aArrayParts[ _part + 1 ] - aArrayParts[ _part ] ;
              else if ( _part == ( iNumParts - 1 ) )
                partSize = iNumColors - aArrayParts[ _part ] ;
            }
            return partSize ;
        }

        /// <summary>
        ///   Set the offset of a part.
        /// </summary>
        /// <param name="_part">
        ///   part number
        /// </param>
        /// <param name="_offset">
        ///   offset in array
        /// </param>
        public void SetPartOffset(
          Int32 _part,
          Int32 _offset
        )
        {
            // Offsets outside the part range are dropped without any error. The offset value
            // itself is not checked against iNumColors.
            if ( _part >= 0 && _part < iNumParts )
                aArrayParts[_part] = _offset ;
        }
       
        /// <summary>
        ///   Get color components at index from part.
        /// </summary>
        /// <param name="_part">
        ///   part number
        /// </param>
        /// <param name="_index">
        ///   index
        /// </param>
        /// <returns>
        ///   Colors array.
        /// </returns>
        public UInt32 GetVertexColor(
          Int32 _part,
          Int32 _index
        )
        {
            Int32 I ;
            // The index is checked against the whole color count, not against the part's size, so
            // an index past the end of its part reads into the next part. Only the absolute
            // position is checked again below.
            if ( ( _index >= 0 ) && ( _index < iNumColors)
              && ( _part >= 0  ) && ( _part < iNumParts )
               )
            {
                // calculate the position in the raster array
                I = aArrayParts[ _part ] + _index ;
                // Offset plus index can still pass iNumColors even when each is in range alone.
                // For example, offset 10 plus index 8 with 15 colors gives position 18, which is
                // rejected here.
                if ( I < iNumColors )
                   return aArrayColors[ I ] ;
            }
            // A value of 0 is returned for any out-of-range request. The caller cannot tell that
            // apart from a stored color whose value is 0.
            return 0u ;
        }

        /// <summary>
        ///   Set color components at index.
        /// </summary>
        /// <param name="_index">
        ///   index of array
        /// </param>
        /// <param name="_color">
        ///   color components as Cardinal
        /// </param>
        public void SetVertexColor(
          Int32  _index,
          UInt32 _color
        )
        {
            // SetVertexColor takes an absolute index across all parts, unlike GetVertexColor,
            // which takes a part and an index relative to it. Writes outside the range are ignored
            // without any error.
            if ( _index >= 0 && _index < iNumColors )
                aArrayColors[_index] = _color ;
        }
    #endregion

    #region properties

        /// <summary>
        ///   Number of parts.<br />
        ///   Read-only.
        /// </summary>
        public Int32 NumParts {
            get {
                return iNumParts;
            }
        }
    #endregion
    }

    /// <summary>
    /// DRAROVEL_PartDescriptors provides advanced way of representing shape geometry.<br />
    /// Optimised for perfomance and can contain millions of items.
    /// </summary>
    public class DRAROVEL_PartDescriptors
    {
    #region private


        /// <summary>
        ///  Property fields
        /// </summary>
        internal DRAROVEL_PartDescriptor[] aPartDescriptors ;
        internal Int32 iNumPartDescriptors ;
    #endregion

    #region protected

        /// <summary>
        ///   PartDescriptor property implementation.
        /// </summary>
        /// <returns>
        ///   descriptor at index
        /// </returns>
        protected internal DRAROVEL_PartDescriptor fget_PartDescriptor(
          Int32 _index
        )
        {
            // An index out of range returns a new all-zero descriptor instead of throwing, so
            // reads through the indexer never fail on a bad index.
            if ( _index >= 0 && _index < iNumPartDescriptors )
                return aPartDescriptors[_index] ;

            return __Global.GisPartDescriptor( 0, 0, 0, 0 ) ;
        }

        /// <summary>
        ///   PartDescriptor property implementation.
        /// </summary>
        /// <param name="_index">
        ///   index of descriptor (starts from 0)
        /// </param>
        /// <param name="_descriptor">
        ///   descriptor to be assigned
        /// </param>
        protected internal void fset_PartDescriptor(
          Int32              _index,
          DRAROVEL_PartDescriptor _descriptor
        )
        {
            // Writes with an index out of range are ignored without any error.
            if ( _index >= 0 && _index < iNumPartDescriptors )
                aPartDescriptors[_index] = _descriptor ;
        }

    #endregion

        /// <summary>
        ///  Assign another DRAROVEL_PartDescriptors.
        /// </summary>
        /// <param name="_descriptor">
        ///   descriptor to be assigned from
        /// </param>
        public void Assign(DRAROVEL_PartDescriptors _descriptor)
        {
            // As with the vertex colors, this shares the source's descriptor array instead of
            // copying it. Writes made through either object appear in both until one of them is
            // resized.
            iNumPartDescriptors = _descriptor.iNumPartDescriptors ;
            aPartDescriptors    = _descriptor.aPartDescriptors ;
        }

        /// <summary>
        ///   Resize an array.
        /// </summary>
        /// <param name="_size">
        ///   number of the part
        /// </param>
        public void Resize(Int32 _size)
        {
            // Existing descriptors are kept up to the new size, and added slots hold default
            // values. The count is updated only after the resize succeeds.
            Array.Resize<DRAROVEL_PartDescriptor>( ref aPartDescriptors, _size ) ;
            iNumPartDescriptors = _size ;
        }

    #region properties

        /// <summary>
        ///   Array size.<br />
        ///   Read-only.
        /// </summary>
        public Int32 NumPartDescriptors {
            get {
                return iNumPartDescriptors;
            }
        }

        /// <summary>
        ///   Descriptor at desired index.
        /// </summary>
        [IndexerName("PartDescriptor")]
        public DRAROVEL_PartDescriptor this[Int32 _index] {
            get {
                return fget_PartDescriptor(_index);
            }
            set {
                fset_PartDescriptor(_index, value);
            }
        }
    #endregion
    }


    /// <summary>
    /// EditorSnapPoint event arguments.
    /// </summary>
    public class DRAROVEL_EditorSnapPointEventArgs : EventArgs
    {
    #region private

        /// <summary>
        /// <see cref="DRAROVEL_EditorSnapPointEventArgs"/>
        /// <see cref="DRAROVEL_EditorSnapPointEventArgs"/>.Ptg
        /// </summary>
        internal DRAROVEL_Point3D      oPtg   ;
        internal Double            dPrec  ;
        internal DRAROVEL_Point3D      oProj  ;
        internal Double            dDist  ;
    #endregion

    #region constructors

        /// <summary>
        ///   <see cref="DRAROVEL_EditorSnapPointEventArgs"/>
        ///   Internal event constructor.
        /// </summary>
        /// <param name="_ptg">
        ///   coordinates
        /// </param>
        /// <param name="_prec">
        ///   snap precission
        /// </param>
        /// <param name="_proj">
        ///   projected point
        /// </param>
        /// <param name="_dist">
        ///   distance from current snap point
        /// </param>


        public DRAROVEL_EditorSnapPointEventArgs(
          DRAROVEL_Point3D _ptg,
          Double       _prec,
          DRAROVEL_Point3D _proj,
          Double       _dist
        )
        {
            oPtg = _ptg ;
            // Prec and Ptg have no setter. Proj and Dist are writable so that an event handler can
            // send a corrected snap result back to the code that raised the event.
            dPrec = _prec ;
            oProj = _proj ;
            dDist = _dist ;
        }
    #endregion

    #region properties
        /// <summary>
        ///   Source point coordinates.<br />
        ///   Read-only.
        /// </summary>
        public DRAROVEL_Point3D Ptg {
            get {
                return oPtg;
            }
        }

        /// <summary>
        ///   Snap precission.<br />
        ///   Read-only.
        /// </summary>
        public Double Prec {
            get {
                return dPrec;
            }
        }

        /// <summary>
        ///   Projected point confirmed by event handler.
        /// </summary>
        public DRAROVEL_Point3D Proj {
            get {
                return oProj;
            }
            set {
                oProj = value;
            }
        }

        /// <summary>
        ///   Calculated distance from active point.
        /// </summary>
        public Double Dist {
            get {
                return dDist ;
            }
            set {
                dDist = value ;
            }
        }

    #endregion
    }

    /// <summary>
    /// EditorPointChange event arguments.
    /// </summary>
    public class DRAROVEL_EditorPointChangeEventArgs : EventArgs
    {
    #region private

        /// <summary>
        /// <see cref="DRAROVEL_EditorPointChangeEventArgs"/>
        /// <see cref="DRAROVEL_EditorPointChangeEventArgs"/>.Ptg
        /// </summary>
        internal DRAROVEL_Point3D         oPtg ;

        /// <summary>
        /// <see cref="DRAROVEL_EditorPointChangeEventArgs"/>
        /// <see cref="DRAROVEL_EditorPointChangeEventArgs"/>.Operation
        /// </summary>
        internal DRAROVEL_EditorOperation eOperation ;

        /// <summary>
        /// <see cref="DRAROVEL_EditorPointChangeEventArgs"/>
        /// <see cref="DRAROVEL_EditorPointChangeEventArgs"/>.Proj
        /// </summary>
        internal DRAROVEL_Point3D         oProj ;
    #endregion

    #region constructors

        /// <summary>
        ///   <see cref="DRAROVEL_EditorPointChangeEventArgs"/>
        ///   Internal event constructor.
        /// </summary>
        /// <param name="_ptg">
        ///   source point coordinates
        /// </param>
        /// <param name="_operation">
        ///   edited operation
        /// </param>
        /// <param name="_proj">
        ///   target point coordinates
        /// </param>

        public DRAROVEL_EditorPointChangeEventArgs (
            DRAROVEL_Point3D         _ptg,
            DRAROVEL_EditorOperation _operation,
            DRAROVEL_Point3D         _proj
        )
        {
            oPtg       = _ptg;
            eOperation = _operation;
            // Proj is the only writable member here. A handler can replace the target point; the
            // source point and the operation stay fixed.
            oProj      = _proj;
        }
    #endregion

    #region properties

        /// <summary>
        ///   Source point coordinates.<br />
        ///   Read-only.
        /// </summary>
        public DRAROVEL_Point3D Ptg {
            get {
                return oPtg;
            }
        }

        /// <summary>
        ///   Edited operation.<br />
        ///   Read-only.
        /// </summary>
        public DRAROVEL_EditorOperation Operation {
            get {
                return eOperation;
            }
        }

        /// <summary>
        ///   Target point (from map coordinates).
        /// </summary>
        public DRAROVEL_Point3D Proj {
            get {
                return oProj;
            }
            set {
                oProj = value;
            }
        }
    #endregion
    }

    /// <summary>
    ///  EditorPointMove event arguments.
    /// </summary>
    public class DRAROVEL_EditorPointMoveEventArgs : EventArgs
    {
        #region private

        /// <summary>
        /// <see cref="DRAROVEL_EditorPointMoveEventArgs"/>
        /// <see cref="DRAROVEL_EditorPointMoveEventArgs"/>.Ptg
        /// </summary>
        internal DRAROVEL_Point3D oPtg ;
        internal System.Drawing.Point oPoint;
        #endregion

    #region constructors

        /// <summary>
        ///   <see cref="DRAROVEL_EditorPointMoveEventArgs"/>
        ///   Internal event constructor.
        /// </summary>
        /// <param name="_ptg">
        ///   source point coordinates
        /// </param>
        /// <param name="_pt">
        ///   edited point coordinates
        /// </param>

        public DRAROVEL_EditorPointMoveEventArgs(
      DRAROVEL_Point3D _ptg, System.Drawing.Point _pt
        )
        {
            this.oPtg   = _ptg;
            // Point holds screen coordinates as a System.Drawing.Point, while Ptg holds map
            // coordinates. A handler can overwrite only the screen point.
            this.oPoint = _pt;
        }
    #endregion

    #region properties
        /// <summary>
        ///   Source point coordinates.<br />
        ///   Read-only.
        /// </summary>
        public DRAROVEL_Point3D Ptg {
            get {
                return oPtg;
            }
        }

        /// <summary>
        ///   Edited point.
        /// </summary>
        public System.Drawing.Point Point {
            get {
                return oPoint;
            }
            set {
                oPoint = value;
            }
        }
    #endregion
    }

    /// <summary>
    ///   Editor style.
    /// </summary>
    public class DRAROVEL_EditorStyle : TPersistent
    {
    #region private

        /// <summary>
        ///   Property fields.
        /// </summary>
        internal DRAROVEL_BrushStyle eBrushStyle ;
        /// <summary>
        /// Only the field initializers apply when the object is created. The DefaultValue
        /// attributes on the properties affect designer serialization only and do not set these
        /// fields, so a new instance starts with the enum's zero value and width 0.
        /// </summary>
        internal DRAROVEL_Color      oBrushColor ;
        internal DRAROVEL_PenStyle   ePenStyle ;
        internal DRAROVEL_Color      oPenColor ;
        internal Int32           iPenWidth ;

    #endregion

    #region properties

        /// <summary>
        ///  <see cref="DRAROVEL_Brush"/> style.
        /// </summary>
        [System.ComponentModel.DefaultValue(DRAROVEL_BrushStyle.Solid)]
        public DRAROVEL_BrushStyle BrushStyle {
            get {
                return eBrushStyle;
            }
            set {
                eBrushStyle = value ;
            }
        }

        /// <summary>
        ///  <see cref="DRAROVEL_Brush"/> color.
        /// </summary>
        public DRAROVEL_Color BrushColor {
            get {
                return oBrushColor;
            }
            set {
                oBrushColor = value ;
            }
        }

        /// <summary>
        ///  <see cref="DRAROVEL_Pen"/> style.
        /// </summary>
        [System.ComponentModel.DefaultValue(DRAROVEL_PenStyle.Dot)]
        public DRAROVEL_PenStyle PenStyle {
            get {
                return ePenStyle;
            }
            set {
                ePenStyle = value ;
            }
        }

        /// <summary>
        ///  <see cref="DRAROVEL_Pen"/> color.
        /// </summary>
        public DRAROVEL_Color PenColor {
            get {
                return oPenColor;
            }
            set {
                oPenColor = value ;
            }
        }

        /// <summary>
        ///  <see cref="DRAROVEL_Pen"/> width.
        /// </summary>
        [System.ComponentModel.DefaultValue(1)]
        public Int32 PenWidth {
            get {
                return iPenWidth;
            }
            set {
                iPenWidth = value ;
            }
        }
    #endregion
    }

    /// <summary>
    ///   Editor edited points style parameters.
    /// </summary>
    public partial class DRAROVEL_EditorEditingPointsStyle : TPersistent
    {
    #region private

        /// <summary>
        ///  Property fields
        /// </summary>
        internal DRAROVEL_Font        oPointsFont ;
        internal DRAROVEL_Color       oPointsBackground ;
        internal DRAROVEL_EditorStyle oActivePoints ;
        internal DRAROVEL_EditorStyle oInactivePoints ;
        internal DRAROVEL_EditorStyle oSelectedPoints ;
        internal DRAROVEL_EditorStyle oPoints3D ;
        internal DRAROVEL_EditorStyle oSnappingPoints ;
    #endregion

    #region protected

        /// <summary>
        ///   PointsFont property implementation.
        /// </summary>
        /// <param name="_value">
        ///   value to be set
        /// </param>
        protected internal void fset_PointsFont(
          DRAROVEL_Font _value
        )
        {
            // The setter copies the incoming font's settings into the existing font object instead
            // of replacing the reference. Code holding the font returned by PointsFont therefore
            // sees the change.
            oPointsFont.Assign(_value) ;
        }
        #endregion

    #region constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DRAROVEL_EditorEditingPointsStyle()
        {
            // Every style gets its own instance, so changing one does not change another. The
            // style property setters, by contrast, store the reference they are given, so a style
            // can end up shared between slots.
            oActivePoints   = new DRAROVEL_EditorStyle();
            oInactivePoints = new DRAROVEL_EditorStyle();
            oSelectedPoints = new DRAROVEL_EditorStyle();
            oPoints3D = new DRAROVEL_EditorStyle();
            oSnappingPoints = new DRAROVEL_EditorStyle();

            oPointsFont     = new DRAROVEL_Font();
            oPointsFont.Name = "Arial";
            oPointsFont.Size = 7;
            oPointsFont.Color = DRAROVEL_Color.White;
            oPointsFont.Style = DRAROVEL_FontStyle.Regular;
        }
    #endregion

    #region properties

        /// <summary>
        ///  Font of the 3D coordinates.
        /// </summary>
        public DRAROVEL_Font PointsFont {
            get {
                return oPointsFont ;
            }
            set {
                fset_PointsFont( value );
            }
        }


        /// <summary>
        ///  Background of the 3D coordinates.
        /// </summary>
        public DRAROVEL_Color PointsBackground {
            get {
                return oPointsBackground;
            }
            set {
                oPointsBackground = value;
            }
        }


        /// <summary>
        ///  Style of the active points.
        /// </summary>
        public DRAROVEL_EditorStyle ActivePoints {
            get {
                return oActivePoints;
            }
            set {
                oActivePoints = value;
            }
        }


        /// <summary>
        ///  Style of the inactive points.
        /// </summary>
        public DRAROVEL_EditorStyle InactivePoints {
            get {
                return oInactivePoints;
            }
            set {
                oInactivePoints = value;
            }
        }


        /// <summary>
        ///  Style of the selected point.
        /// </summary>
        public DRAROVEL_EditorStyle SelectedPoints {
            get {
                return oSelectedPoints;
            }
            set {
                oSelectedPoints = value;
            }
        }


        /// <summary>
        ///  Style of the 3D points.
        /// </summary>
        public DRAROVEL_EditorStyle Points3D {
            get {
                return oPoints3D;
            }
            set {
                oPoints3D = value;
            }
        }

        /// <summary>
        ///  Style of the snapped point.
        /// </summary>
        public DRAROVEL_EditorStyle SnappingPoints {
            get {
                return oSnappingPoints;
            }
            set {
                oSnappingPoints = value;
            }
        }
    #endregion
    }

    /// <summary>
    ///   Editor edit lines lengths style parameters.
    /// </summary>
    public class DRAROVEL_EditorEdgeLengthsStyle : TPersistent
    {
    #region private

        /// <summary>
        ///  Property fields.
        /// </summary>
        internal DRAROVEL_Font        oFont ;
        internal DRAROVEL_EditorStyle oBackground ;
        internal Int32            iUnitsEPSG;
        internal bool             bFollowEdgeAngle;
    #endregion

    #region protected

        /// <summary>
        ///   Font property implementation.
        /// </summary>
        /// <param name="_value">
        ///   value to be set
        /// </param>
        protected internal void fset_Font(
          DRAROVEL_Font _value
        )
        {
            // The font is copied into the existing object, just as in the points style; the
            // reference to the font is not replaced.
            oFont.Assign(_value) ;
        }
    #endregion

    #region constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DRAROVEL_EditorEdgeLengthsStyle()
        {
            oFont = new DRAROVEL_Font();
            oFont.Name = "Arial";
            oFont.Size = 6;
            oFont.Color = DRAROVEL_Color.Black;
            oFont.Style = DRAROVEL_FontStyle.Regular;

            oBackground = new DRAROVEL_EditorStyle();
            bFollowEdgeAngle = false;
            // A value of 0 means lengths are shown in map units, as the property description
            // states.
            iUnitsEPSG = 0;
        }
    #endregion

    #region properties

        /// <summary>
        ///  Font of the line length.
        /// </summary>
        public DRAROVEL_Font Font {
            get {
                return oFont;
            }
            set {
                fset_Font( value );
            }
        }


        /// <summary>
        ///  Style of the lines background.
        /// </summary>
        public DRAROVEL_EditorStyle Background {
            get {
                return oBackground;
            }
            set {
                oBackground = value;
            }
        }

        /// <summary>
        ///  Unit of length measurement as EPSG code.<br />
        ///  Default value of 0 means map unit.
        /// </summary>
        public Int32 UnitsEPSG
        {
            get
            {
                return iUnitsEPSG;
            }
            set
            {
                iUnitsEPSG = value;
            }
        }

        /// <summary>
        ///  If set an edited line will strictly follow the edge angle.
        /// </summary>
        public bool FollowEdgeAngle
        {
            get
            {
                return bFollowEdgeAngle;
            }
            set
            {
                bFollowEdgeAngle = value;
            }
        }
    #endregion
    }

    /// <summary>
    ///   Environment information.
    /// </summary>
    public class DRAROVEL_EnvironmentInfo
    {
    #region private

        /// <summary>
        /// Property fields
        /// </summary>
        internal Boolean bIs32 ;
        internal Boolean bIs64 ;
        internal Boolean bIsWindows ;
        internal Boolean bIsMac ;
        internal Boolean bIsUnix  ;
        internal Boolean bIsNative ;
        internal Boolean bIsNET ;
        internal Boolean bIsMsNET ;
        internal Boolean bIsMono ;

        internal Boolean bIsJava ;

        internal Char cDirSep ;

    #endregion

        /// <summary>
        ///   Default constructor.
        /// </summary>
        public DRAROVEL_EnvironmentInfo() : base()
        {
            // All flags are filled in once, at construction. Calling InitializeEnvironment again
            // recomputes them in place.
            InitializeEnvironment();
        }

        internal void InitializeEnvironment()
        {
            m_Architecture();
            m_OperationSystem() ;
            m_Language();
        }

    #region properties
        /// <summary>
        ///   True if 32bit architecture.<br />
        ///   Read-only.
        /// </summary>
        public Boolean Is32 {
            get {
                return bIs32;
            }
        }

        /// <summary>
        ///   True if 64bit architecture.<br />
        ///   Read-only.
        /// </summary>
        public Boolean Is64 {
            get {
                return bIs64;
            }
        }

        /// <summary>
        ///   True if Windows OS system.<br />
        ///   Read-only.
        /// </summary>
        public Boolean IsWindows {
            get {
                return bIsWindows;
            }
        }

        /// <summary>
        ///   True if Macintosh OS system.<br />
        ///   Read-only.
        /// </summary>
        public Boolean IsMac {
            get {
                return bIsMac;
            }
        }

        /// <summary>
        ///   True if Unix based OS system.<br />
        ///   Read-only.
        /// </summary>
        public Boolean IsUnix {
            get {
                return bIsUnix;
            }
        }

        /// <summary>
        ///   True if Native language.<br />
        ///   Read-only.
        /// </summary>
        public Boolean IsNative {
            get {
                return bIsNative;
            }
        }

        /// <summary>
        ///   True if Microsoft .NET language.<br />
        ///   Read-only.
        /// </summary>
        public Boolean IsNET {
            get {
                return bIsNET;
            }
        }

        /// <summary>
        ///   True if Microsoft .NET language.<br />
        ///   Read-only.
        /// </summary>
        public Boolean IsMsNET {
            get {
                return bIsMsNET;
            }
        }

        /// <summary>
        ///   True if MONO language.<br />
        ///   Read-only.
        /// </summary>
        public Boolean IsMono {
            get {
                return bIsMono;
            }
        }

        /// <summary>
        ///   True if Java language.<br />
        ///   Read-only.
        /// </summary>
        public Boolean IsJava {
            get {
                return bIsJava;
            }
        }

        /// <summary>
        ///   Directory separator.<br />
        ///   Read-only.
        /// </summary>
        public Char DirSep {
            get {
                return cDirSep;
            }
        }
    #endregion

    #region private methods

        internal unsafe void m_Architecture()
        {
            // Pointer size reflects the process, not the operating system, so a 32-bit process on
            // a 64-bit OS reports Is32.
            if ( sizeof( IntPtr ) == 4 )
            {
                // for sure 32bit code (x86)
                bIs32 = true ;
            }
            else
            {
                bIs32 = false ;
            }

            // Is32 and Is64 are always opposites.
            bIs64 = !bIs32;

        }

        internal void m_OperationSystem(
        )
        {
            // pathSeparator
            if ( Path.DirectorySeparatorChar == '\\' ) {
                bIsWindows = true ;
                cDirSep = '\\' ;
            }
            else {
                bIsWindows = false ;
                cDirSep = '/' ;
            }
            bIsUnix = !bIsWindows ;

            // is OSx
            bIsMac = false ;
            // The Mac check relies on a /Users directory existing. It runs only when the OS is not
            // Windows, so a Windows machine never sets IsMac.
            if ( bIsUnix && Directory.Exists( @"/Users" ) )
                bIsMac = true ;
        }

        internal void m_Language()
        {
            // native is what is not managed
            bIsNative = false ;

            // Java is never true here
            bIsJava = false ;

            // .NET is by default
            bIsNET = true ;

            // check if this is Mono
            if ( Type.GetType( "Mono.Runtime" ) != null )
                // For sure it is Mono
                bIsMono = true ;
            else
                bIsMono = false ;

            // Microsoft .NET if not Mono
            bIsMsNET = !bIsMono;
        }

        #endregion
    }

    /// <summary>
    /// Configures proxy parameters for HTTP communication.
    /// </summary>
    public class DRAROVEL_ProxySettings : DRAROVEL_Object
    {
    #region private
        /// <summary>
        /// Properties
        /// </summary>
        internal String        sServer ;
        internal Int32         iPort ;
        internal String        sUser ;
        internal String        sPass ;
        internal String        sDomain ;
        internal TStringList   oNoProxyFilter ;

    #endregion

    #region protected

        /// <summary>
        ///   Destructor
        /// </summary>
        protected internal override void doDestroy()
        {
            // The field is passed through a local because FreeObject takes an object by reference.
            // Whatever the call leaves in the local is stored back into the field.
            object filter = oNoProxyFilter ;
            LorlaRel.RTL.__Global.FreeObject( ref filter );
            oNoProxyFilter = (TStringList)filter ;
            base.doDestroy();
        }

    #endregion

    #region constructors

        /// <summary>
        ///  Default constructor.
        /// </summary>
        public DRAROVEL_ProxySettings()
        {
            // The filter list must exist before Clear runs, because Clear empties it.
            oNoProxyFilter = new TStringList();
            Clear();
        }

    #endregion

    #region public

        /// <summary>
        ///   Clear the object.
        /// </summary>
        public void Clear()
        {
            // Clear resets the credentials and the server to empty and the port to 0. It also
            // empties the filter, but it keeps the same list instance that NoProxyFilter hands
            // out.
            sServer = "" ;
            iPort = 0;
            sUser = "";
            sPass = "";
            sDomain = "";
            oNoProxyFilter.Clear();
        }

    #endregion
        /// <summary>
        ///   Check if the url is not excluded from the proxy.
        /// </summary>
        /// <param name="_url">
        ///  url to be checked
        /// </param>
        /// <returns>
        ///  true if url is proxyable; false if it should be excluded
        /// </returns>
        public Boolean CanUseProxy(String _url)
        {
            Boolean result = true;

                // Each filter entry is matched as a case-insensitive substring anywhere in the
                // URL, not only against the host. An entry such as "LOCAL" therefore also excludes
                // any URL whose path contains that text. When the filter list is empty, every URL
                // can use the proxy.
                for (Int32 i = 0; i < oNoProxyFilter.Count; i++)
                    if (LorlaRel.RTL.__Global.Pos(LorlaRel.RTL.__Global.UpperCase(oNoProxyFilter[i]), LorlaRel.RTL.__Global.UpperCase(_url)) >= 0)
                        { result = false; break; }
            // The result is true unless some filter entry matched.
            return result ;
        }

    #region properties
        /// <summary>
        ///  The proxy Server.
        /// </summary>
        public String Server {
            get {
                return sServer;
            }
            set {
                sServer = value;
            }
        }

        /// <summary>
        ///  The proxy Port.
        /// </summary>
        public Int32 Port {
            get {
                return iPort;
            }
            set {
                iPort = value;
            }
        }

        /// <summary>
        ///  User login of the proxy server.
        /// </summary>
        public String User {
            get {
                return sUser;
            }
            set {
                sUser = value;
            }
        }

        /// <summary>
        ///  User password of the proxy server.
        /// </summary>
        public String Pass {
            get {
                return sPass;
            }
            set {
                sPass = value ;
            }
        }

        /// <summary>
        ///  User domain of the proxy server.
        /// </summary>
        public String Domain {
            get {
                return sDomain;
            }
            set {
                sDomain = value;
            }
        }

        /// <summary>
        ///  List of the urls that should never use proxy.
        /// </summary>
        public TStringList NoProxyFilter {
            // There is no setter, so callers change the filter by editing the returned list in
            // place.
            get {
                return oNoProxyFilter;
            }
        }
    #endregion
    }
}
