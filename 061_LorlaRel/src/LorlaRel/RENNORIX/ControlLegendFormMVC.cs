/*
 * Wraps one layer for a legend editing form. The constructor sorts the layer into vector, pixel or
 * grid, sets marker, line and area flags from the vector's supported shape mask, and creates only
 * the section editor objects those flags call for, each given this instance as its parent. The
 * section count and current index are kept here, and every add, delete, move and write request is
 * passed on to each editor that exists. Write resizes the layer's params list to the edited
 * section count and then lets the editors store their state. A preview copy of the layer can be
 * built, swapped in as the working layer and swapped back, and configurations load and save
 * through the layer or an SLD file.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Graphical interface for the Layer legend form MVC
    /// </summary>
    public class DRAROVEL_ControlLegendFormMVC
    {
        #region .NET

            /// <summary>
            /// The layer that Write, setSectionIndex and the config methods work on;
            /// SwitchToLayerEx can point it at the preview copy for a while.
            /// </summary>
            internal DRAROVEL_Layer layer;
            /// <summary>
            /// A fresh empty layer built in the constructor: a pixel layer for pixel layers and a
            /// vector layer for every other kind.
            /// </summary>
            internal DRAROVEL_Layer layerTemplate;
            /// <summary>
            /// Preview copy built by PrepareLayerEx and released by UnPrepareLayerEx; it is null
            /// until PrepareLayerEx runs.
            /// </summary>
            internal DRAROVEL_Layer layerEx;
            /// <summary>
            /// Holds the real layer while layer points to the preview copy; SwitchToLayer clears
            /// it.
            /// </summary>
            internal DRAROVEL_Layer layerOriginal;

            /// <summary>
            /// The params entry at the current index, or null when the requested index lies past
            /// the end of the layer's params list, as for a section added here but not yet written.
            /// </summary>
            internal DRAROVEL_ParamsSection currentSection;

            internal TStringList fieldNames;
            internal TStringList fieldNamesEx;

            /// <summary>
            /// Number of sections as edited, which can differ from layer.ParamsList.Count until
            /// Write brings the list into line.
            /// </summary>
            internal int sectionCount;
            /// <summary>
            /// True only while SectionClear adds its replacement blank section; it is reset to
            /// false afterward even if that add throws.
            /// </summary>
            internal bool restoringSection;
            internal bool isVector;
            internal bool isPixel;
            internal bool isGrid;
            internal bool hasMarker;
            internal bool hasLine;
            internal bool hasArea;
            /// <summary>
            /// setSectionIndex keeps this within 0..sectionCount-1 and falls back to 0 for anything
            /// outside that range.
            /// </summary>
            internal int sectionIndex;

            /// <summary>
            /// The General, 3D and Section editors always exist; the others stay null unless the
            /// layer kind or shape flags call for them, so every pass over the editors checks for
            /// null.
            /// </summary>
            internal DRAROVEL_ControlLegendFormMVC_General sectionGeneral;
            internal DRAROVEL_ControlLegendFormMVC_3D section3D;
            internal DRAROVEL_ControlLegendFormMVC_Section sectionSection;
            internal DRAROVEL_ControlLegendFormMVC_Renderer sectionRenderer;
            internal DRAROVEL_ControlLegendFormMVC_Marker sectionMarker;
            internal DRAROVEL_ControlLegendFormMVC_Line sectionLine;
            internal DRAROVEL_ControlLegendFormMVC_Area sectionArea;
            internal DRAROVEL_ControlLegendFormMVC_Label sectionLabel;
            internal DRAROVEL_ControlLegendFormMVC_Chart  sectionChart;
            internal DRAROVEL_ControlLegendFormMVC_Pixel sectionPixel;

           internal int getSectionCount(){
               int retValue;
             {
                retValue = sectionCount;
                return retValue;
              }
            }

           internal int getSectionIndex(){
               int retValue;
             {
                retValue = sectionIndex;
                return retValue;
              }
            }

           /// <summary>
           /// Negative or too-large values fall back to 0, as does every value once the count is
           /// zero. Example: with a count of 3, a value of 5 gives index 0.
           /// </summary>
           internal void setSectionIndex(int value){
            if( ( value < 0 ) || ( value >= SectionCount )) {
               sectionIndex = 0;
            } else {
               sectionIndex = value;
            }

            // A section counted here can lack a params entry until Write runs. Example: the params
            // list has 2 entries and the count is 3 after SectionAdd; a value of 2 gives index 2
            // and a null currentSection.
            if (value > layer.ParamsList.Count - 1) {
               currentSection = null;
            } else {
               currentSection = layer.ParamsList[SectionIndex];
            }
          }

           /// <summary>
           /// Non-vector layers have no field list, so callers get null rather than an empty list.
           /// </summary>
           internal TStringList getFieldNames(){
               TStringList retValue;
             {
                if (IsVector) {
                   retValue = fieldNames;
                } else {
                   retValue = null;
                }
                return retValue;
              }
            }

           /// <summary>
           /// The same null rule applies as in getFieldNames; this list lacks the built-in GIS_
           /// names that getFieldNames starts with.
           /// </summary>
           internal TStringList getFieldNamesEx(){
               TStringList retValue;
             {
                if (IsVector) {
                   retValue = fieldNamesEx;
                } else {
                   retValue = null;
                }
                return retValue;
              }
            }

        #endregion .NET

        #region fields
        #endregion fields
        #region properties

            /// <summary>
            /// Layer object.
            /// </summary>
            public DRAROVEL_Layer Layer {
              get {
                 return layer;
              }
            }

            /// <summary>
            /// Layer object for preview.
            /// </summary>
            public DRAROVEL_Layer LayerEx {
              get {
                 return layerEx;
              }
            }

            /// <summary>
            /// True of Layer object is vector.
            /// </summary>
            public bool IsVector {
              get {
                 return isVector;
              }
            }

            /// <summary>
            /// True of Layer object is pixel.
            /// </summary>
            public bool IsPixel {
              get {
                 return isPixel;
              }
            }

            /// <summary>
            /// True of Layer object is grid.
            /// </summary>
            public bool IsGrid {
              get {
                 return isGrid;
              }
            }

            /// <summary>
            /// True of Layer has marker.
            /// </summary>
            public bool HasMarker {
              get {
                 return hasMarker;
              }
            }

            /// <summary>
            /// True of Layer has line.
            /// </summary>
            public bool HasLine {
              get {
                 return hasLine;
              }
            }

            /// <summary>
            /// True of Layer has area.
            /// </summary>
            public bool HasArea {
              get {
                 return hasArea;
              }
            }

            /// <summary>
            /// Numer of sections.
            /// </summary>
            public int SectionCount {
              // This is the edited count, not the current length of the layer's params list.
              get {
                   return getSectionCount();
              }
            }

            /// <summary>
            /// Current section.
            /// </summary>
            public int SectionIndex {
              get {
                   return getSectionIndex();
              }
              set {
                   setSectionIndex(value);
              }
            }

            /// <summary>
            /// List of field names for VectorLayer.
            /// </summary>
            public TStringList FieldNames{
              get{
                 return getFieldNames();
              }
            }

            /// <summary>
            /// List of field names for VectorLayer.
            /// </summary>
            public TStringList FieldNamesEx{
              get{
                 return getFieldNamesEx();
              }
            }

            /// <summary>
            /// General section object.
            /// </summary>
            public DRAROVEL_ControlLegendFormMVC_General General {
              get {
                 return sectionGeneral;
              }
            }

            /// <summary>
            /// View3D section object.
            /// </summary>
            public DRAROVEL_ControlLegendFormMVC_3D View3D {
              get {
                 return section3D;
              }
            }

            /// <summary>
            /// Section object.
            /// </summary>
            public DRAROVEL_ControlLegendFormMVC_Section Section {
              get {
                 return sectionSection;
              }
            }

            /// <summary>
            /// Renderer section object.
            /// </summary>
            public DRAROVEL_ControlLegendFormMVC_Renderer Renderer {
              get {
                 return sectionRenderer;
              }
            }

            /// <summary>
            /// Marker section object.
            /// </summary>
            public DRAROVEL_ControlLegendFormMVC_Marker Marker {
              get {
                 return sectionMarker;
              }
            }

            /// <summary>
            /// Line section object.
            /// </summary>
            public DRAROVEL_ControlLegendFormMVC_Line Line {
              get {
                 return sectionLine;
              }
            }

            /// <summary>
            /// Area section object.
            /// </summary>
            public DRAROVEL_ControlLegendFormMVC_Area Area {
              get {
                 return sectionArea;
              }
            }

            /// <summary>
            /// Label section object.
            /// </summary>
            public DRAROVEL_ControlLegendFormMVC_Label Label {
              get {
                 return sectionLabel;
              }
            }

            /// <summary>
            /// Chart section object.
            /// </summary>
            public DRAROVEL_ControlLegendFormMVC_Chart Chart {
              get {
                 return sectionChart;
              }
            }

            /// <summary>
            /// Pixel section object.
            /// </summary>
            public DRAROVEL_ControlLegendFormMVC_Pixel Pixel {
              get {
                 return sectionPixel;
              }
            }

        #endregion properties

        #region constructors

        /// <summary>
        /// Create an instance of component.
        /// </summary>
        /// <param name="_layer">
        /// Layer object
        /// </param>
        public DRAROVEL_ControlLegendFormMVC(
            DRAROVEL_Layer _layer
            )
        {
            layer = _layer ;
            // The section count starts equal to the params list length; adding, deleting or
            // clearing changes only this count until Write.
            sectionCount = layer.ParamsList.Count;
            // This is set through the property after sectionCount, so the range check sees the
            // real count and currentSection points at the first params entry. With an empty params
            // list the index is 0 and currentSection is null.
            SectionIndex          = 0;
            restoringSection      = false;

            isVector     = layer is DRAROVEL_LayerVector;
            isPixel      = layer is DRAROVEL_LayerPixel;
            // isGrid can be true only for a DRAROVEL_LayerPixel that reports IsGridImage, so every
            // grid layer is also a pixel layer here.
            if ( isPixel ) {
               isGrid = (layer as DRAROVEL_LayerPixel).IsGridImage;
            } else {
               isGrid = false;
            }

            if ( IsVector ) {
               layerTemplate =  new DRAROVEL_LayerVector();
            } else if ( isPixel ) {
               layerTemplate = new DRAROVEL_LayerPixel();
            } else {
               layerTemplate = new DRAROVEL_LayerVector();
            }
            // The flags start false, so non-vector layers end up with none of them set.
            hasMarker           = false;
            hasLine             = false;
            hasArea             = false;
            if ( IsVector ) {
               // Each check below tests one bit of the supported shape mask. Example: a mask that
               // holds Point and Arc sets hasMarker and hasLine but leaves hasArea false; either
               // Polygon or MultiPatch sets hasArea.
               DRAROVEL_ShapeType general = (layer as DRAROVEL_LayerVector).SupportedShapesAll;
               if ( ( ((int)general & (int)DRAROVEL_ShapeType.Point) != 0 ) || ( ((int)general & (int)DRAROVEL_ShapeType.MultiPoint) != 0 ) )
               {
                  hasMarker = true;
               }

               if ( ((int)general & (int)DRAROVEL_ShapeType.Arc) !=0 ) {
                  hasLine = true;
               }

               if ( ((int)general & (int)DRAROVEL_ShapeType.Polygon) !=0 ) {
                  hasArea = true;
               }

               if ( ((int)general & (int)DRAROVEL_ShapeType.MultiPatch) !=0 ) {
                  hasArea = true;
               }

               // The Complex bit alone turns on all three flags, whatever the other bits hold.
               if ( ((int)general & (int)DRAROVEL_ShapeType.Complex) != 0 ) {
                  hasMarker = true;
                  hasLine       = true;
                  hasArea       = true;
               }
            }

            //create section objects

            sectionGeneral = new DRAROVEL_ControlLegendFormMVC_General ( this );
            // These two editors, like General, exist for every layer kind.
            section3D       = new DRAROVEL_ControlLegendFormMVC_3D ( this );
            sectionSection    = new DRAROVEL_ControlLegendFormMVC_Section ( this );
            if ( IsVector ) {
               // Renderer, label and chart editors exist only for vector layers; marker, line and
               // area editors follow the shape flags.
               sectionRenderer   = new DRAROVEL_ControlLegendFormMVC_Renderer ( this );
            }
            if ( HasMarker ) {
               sectionMarker     = new DRAROVEL_ControlLegendFormMVC_Marker ( this );
            }
            if ( HasLine ) {
               sectionLine       = new DRAROVEL_ControlLegendFormMVC_Line ( this );
            }
            if ( HasArea ) {
               sectionArea       = new DRAROVEL_ControlLegendFormMVC_Area ( this );
            }
            if ( IsVector ) {
               sectionLabel      = new DRAROVEL_ControlLegendFormMVC_Label ( this );
            }

            if ( IsVector ) {
               sectionChart    = new DRAROVEL_ControlLegendFormMVC_Chart ( this );
            }

            // Because isGrid implies isPixel, this creates the pixel editor for every pixel layer
            // and never for vector layers.
            if ( ( IsGrid ) || ( isPixel ) ) {
               sectionPixel      = new DRAROVEL_ControlLegendFormMVC_Pixel ( this );
            }

            // The field lists stay null for other layer kinds, which matches the getters returning
            // null.
            if ( IsVector ) {
              FieldAssign() ;
            }
        }

        #endregion constructors

        #region internal
        internal void FieldAssign(
        )
        {
            // The constructor calls this only for vector layers, so this cast gives a vector
            // layer.
            DRAROVEL_LayerVector lv = ( layer as DRAROVEL_LayerVector ) ;
            fieldNames             = new LorlaRel.RTL.TStringList() ;
            fieldNamesEx           = new LorlaRel.RTL.TStringList() ;

            // Each line of the Text becomes one entry, so the built-in names come first in
            // fieldNames; fieldNamesEx gets none of them.
            fieldNames.Text = "GIS_UID\r\n" +
                        "GIS_SELECTED\r\n" +
                        "GIS_HIDDEN\r\n" +
                        "GIS_AREA\r\n" +
                        "GIS_LENGTH\r\n" +
                        "GIS_COORD_Z\r\n" +
                        "GIS_COORD_M\r\n" +
                        "GIS_NOW\r\n" +
                        "GIS_MIN_X\r\n" +
                        "GIS_MIN_Y\r\n" +
                        "GIS_MIN_Z\r\n" +
                        "GIS_MIN_M\r\n" +
                        "GIS_MAX_X\r\n" +
                        "GIS_MAX_Y\r\n" +
                        "GIS_MAX_Z\r\n" +
                        "GIS_MAX_M\r\n" +
                        "GIS_CENTER_X\r\n" +
                        "GIS_CENTER_Y\r\n" +
                        "GIS_CENTER_Z\r\n" +
                        "GIS_CENTER_M\r\n" +
                        "GIS_CENTROID_X\r\n" +
                        "GIS_CENTROID_Y\r\n" +
                        "GIS_NUM_PARTS\r\n" +
                        "GIS_NUM_POINTS\r\n" +
                        "GIS_AGGREGATED_COUNT\r\n" +
                        "GIS_AGGREGATED_VALUE\r\n" +
                        "GIS_SHAPE_TYPE\r\n" +
                        "GIS_VIEWER_SCALE\r\n" +
                        "GIS_VIEWER_LEVEL";
            // Hidden and deleted fields are skipped; the remaining fields go into both lists in
            // field order, under their new names normalized by GisNormalizedSQLName.
            for (var i = 0; i <= lv.Fields.Count - 1; i++) {
              if ( ( lv.FieldInfo(i).Hidden ) || ( lv.FieldInfo(i).Deleted ) ) {
                 continue;
              }
              fieldNames.Add( DRAROVEL_Utils.GisNormalizedSQLName( lv.FieldInfo(i).NewName ) );
              fieldNamesEx.Add( DRAROVEL_Utils.GisNormalizedSQLName( lv.FieldInfo(i).NewName ) );
            }

            // check for join
            bool hasJoint = false;
            // hasJoint starts false, so only the JoinNET null check decides whether join columns
            // are added.
            if (!hasJoint)
              if (lv.JoinNET != null) {
                 hasJoint = true;
                // JoinNET is read as a DataTable; columns whose data type JoinFieldInfo accepts
                // are appended to both lists after the layer's own fields, named through
                // ToJoinFieldName.
                DataTable table = (lv.JoinNET as DataTable);
                for ( var i = 0; i <= table.Columns.Count - 1; i++) {
                  if ( __Global.JoinFieldInfo( table.Columns[i].DataType ) ) {
                    fieldNames.Add(__Global.ToJoinFieldName(table.Columns[i].ColumnName));
                    fieldNamesEx.Add(__Global.ToJoinFieldName(table.Columns[i].ColumnName));
                  }
                }
            }

        }
        #endregion internal
        #region public

            /// <summary>
            /// Add a new empty section.
            /// </summary>
            /// <param name="_blank">
            /// True to make blank section
            /// </param>
            public void SectionAdd(
                     bool _blank
                     )
            {
                // The count grows before the index moves, so setSectionIndex accepts Count-1 as
                // the new last index.
                sectionCount++;

                var bak = this.SectionIndex;
                // Pointing at the new last section lets each editor read it. Example: a count of 2
                // becomes 3, index 2 is read, and the old index is then restored; with a shorter
                // params list, currentSection is null during the read.
                this.SectionIndex = this.SectionCount - 1;
                // Each existing editor reads the new section, blank or not depending on _blank;
                // the General editor takes no part.
                sectionSection.SectionRead(_blank);
                section3D.SectionRead(_blank);

                if ( sectionRenderer != null ) {
                    sectionRenderer.SectionRead( _blank ) ;
                }

                if ( sectionMarker != null ) {
                    sectionMarker.SectionRead( _blank ) ;
                }

                if ( sectionLine != null ) {
                    sectionLine.SectionRead( _blank ) ;
                }

                if ( sectionArea != null ) {
                    sectionArea.SectionRead( _blank ) ;
                }

                if ( sectionLabel != null ) {
                    sectionLabel.SectionRead( _blank ) ;
                }

                if ( sectionChart != null ) {
                    sectionChart.SectionRead( _blank ) ;
                }

                if ( sectionPixel != null ) {
                    sectionPixel.SectionRead( _blank ) ;
                }

                // The caller's selection is restored, so adding a section never changes the
                // current section.
                this.SectionIndex = bak;
            }

            /// <summary>
            /// Delete current section.
            /// </summary>
            public void SectionDelete(
            )
            {
                // Every existing editor removes its data at the current index, in the same order
                // as SectionAdd.
                sectionSection.SectionDelete();
                section3D.SectionDelete();

                if ( sectionRenderer != null ) {
                    sectionRenderer.SectionDelete() ;
                }

                if ( sectionMarker != null ) {
                    sectionMarker.SectionDelete() ;
                }

                if ( sectionLine != null ) {
                    sectionLine.SectionDelete() ;
                }

                if ( sectionArea != null ) {
                    sectionArea.SectionDelete() ;
                }

                if ( sectionLabel != null ) {
                    sectionLabel.SectionDelete() ;
                }

                if ( sectionChart != null ) {
                    sectionChart.SectionDelete() ;
                }

                if ( sectionPixel != null ) {
                    sectionPixel.SectionDelete() ;
                }

                // The count drops only after the editors have acted, so they still see the old
                // range. If the removed section was the last one, the index moves back by one.
                // Example: a count of 3 with index 2 becomes a count of 2 with index 1.
                sectionCount--;
                if ( SectionIndex == SectionCount ) {
                    SectionIndex = SectionCount - 1;
                }
            }

            /// <summary>
            /// Clear Renderer control.
            /// </summary>
            public void SectionClear(
            )
            {
               bool reset  ;
               int i       ;
               DRAROVEL_ParamsSection sec ;

                // Starting at the last section means each SectionDelete removes the last section
                // and the index follows it down.
                this.SectionIndex = sectionCount - 1;

                // The loop runs once for each section counted at the start; i only counts the
                // iterations.
                for (i = sectionCount-1; i >= 0; i--){
                    SectionDelete();
                }

                 reset = false;
                // restore at least one section
                try {
                  // At least one section is kept: after clearing, a single blank section is added.
                  // currentSection is null during that add and is put back afterwards, and the
                  // index ends at 0.
                  if ( SectionCount == 0 ) {
                     sec = currentSection;
                     currentSection = null;
                     restoringSection = true;
                     SectionAdd( true );
                     currentSection = sec;
                     SectionIndex = 0;
                  }
               } finally {
                  // reset is always false, so the flag is cleared whether or not SectionAdd
                  // throws.
                  restoringSection = reset;
               }
            }

            /// <summary>
            /// Move current section one level up or down.
            /// </summary>
            /// <param name="_up">
            /// True if move up, false for move down
            /// </param>
            public void SectionMove(
                        bool _up
                        )
            {
                // Moving the first section up or the last section down does nothing. Example:
                // index 0 with _up true returns at once.
                if (
                    ( _up && ( SectionIndex == 0 ) )
                       ||
                    ( !_up && ( SectionIndex == SectionCount - 1 ) )
                ) {
                    return;
                }

                // The editors swap their own data; this method does not change SectionIndex
                // itself.
                sectionSection.SectionMove(_up);
                section3D.SectionMove(_up);

                if ( sectionRenderer != null ) {
                    sectionRenderer.SectionMove( _up ) ;
                }

                if ( sectionMarker != null ) {
                    sectionMarker.SectionMove( _up ) ;
                }

                if ( sectionLine != null ) {
                    sectionLine.SectionMove( _up ) ;
                }

                if ( sectionArea != null ) {
                    sectionArea.SectionMove( _up ) ;
                }

                if ( sectionLabel != null ) {
                    sectionLabel.SectionMove( _up ) ;
                }

                if ( sectionChart != null ) {
                    sectionChart.SectionMove( _up ) ;
                }

                if ( sectionPixel != null ) {
                    sectionPixel.SectionMove( _up ) ;
                }

            }

            /// <summary>
            /// Write all changes to layer Params.
            /// </summary>
            public void Write(
            )
            {
                int dif   ;
                int i     ;

                // dif is the number of params entries to add (positive) or remove (negative) so
                // the list matches SectionCount. Example: 2 sections and 4 params entries give dif
                // -2, so the last entry is selected and deleted twice.
                dif = SectionCount - layer.ParamsList.Count;

                if (dif > 0)
                {
                    for (i=1; i<= dif; i++)
                    {
                        // New entries are appended at the end, which matches SectionAdd placing
                        // new sections last.
                        layer.ParamsList.Add();
                    }
                }
                else if (dif < 0)
                {
                    dif = -dif;
                    for (i=1; i<= dif; i++)
                    {
                        // Delete acts on the selected entry, so the last entry is selected before
                        // each delete.
                        layer.ParamsList.Selected = layer.ParamsList.Count - 1;
                        layer.ParamsList.Delete();
                    }
                }

                // The editors write only after the resize, so every section index they write has a
                // params entry.
                sectionSection.Write();
                section3D.Write();

                if ( sectionRenderer != null ) {
                    sectionRenderer.Write() ;
                }

                if ( sectionMarker != null ) {
                    sectionMarker.Write() ;
                }

                if ( sectionLine != null ) {
                    sectionLine.Write() ;
                }

                if ( sectionArea != null ) {
                    sectionArea.Write() ;
                }

                if ( sectionLabel != null ) {
                    sectionLabel.Write() ;
                }

                if ( sectionChart != null ) {
                    sectionChart.Write() ;
                }

                if ( sectionPixel != null ) {
                    sectionPixel.Write() ;
                }

                // General settings are written last, after all per-section data.
                sectionGeneral.Write();
            }

            /// <summary>
            /// Create a temporary layer to be used for preview in the SetupLayer.
            /// </summary>
            public void PrepareLayerEx(
            )
            {
               DRAROVEL_LayerVector lvx ;
               DRAROVEL_LayerVector lvl ;
               DRAROVEL_LayerPixel lpl ;

                // Every non-vector layer gets a pixel preview.
                if ( isVector ) {
                   layerEx = new DRAROVEL_LayerVector();
                } else {
                   layerEx = new DRAROVEL_LayerPixel();
                }
                // The preview is opened before its params and properties are copied from the
                // working layer.
                layerEx.Open();
                layerEx.ParamsList.Assign( layer.ParamsList );
                layerEx.View3D   = layer.View3D;
                layerEx.Active   = layer.Active;
                layerEx.Caption  = layer.Caption;
                layerEx.Comments = layer.Comments;
                layerEx.Basemap  = layer.Basemap;
                layerEx.CachedPaint = layer.CachedPaint;
                layerEx.Transparency = layer.Transparency;
                layerEx.CodePage = layer.CodePage;
                layerEx.Addition = layer.Addition;
                layerEx.CS = layer.CS;
                layerEx.Name = layer.Name;
                layerEx.Path = layer.Path;
                layerEx.UseConfig = layer.UseConfig;

                if ( isVector ) {
                   // For vector previews the rendering options, scope and field structure are
                   // copied; a dynamic aggregator, when one exists, is copied with the preview
                   // layer passed as its argument.
                   lvx = ( layerEx as DRAROVEL_LayerVector );
                   lvl = ( layer as DRAROVEL_LayerVector );
                   lvx.MultipassRendering = lvl.MultipassRendering;
                   lvx.IgnoreShapeParams = lvl.IgnoreShapeParams;
                   lvx.Scope = lvl.Scope;
                   lvx.ImportStructure( lvl );
                   if ( lvl.DynamicAggregator != null ) {
                      lvx.DynamicAggregator = lvl.DynamicAggregator.Copy(lvx);
                   }
                } else if ( ( isPixel ) || ( isGrid ) ) {
                   // For pixel previews the height range and interpretation are copied from the
                   // working layer.
                   lpl = ( layerEx as DRAROVEL_LayerPixel );
                   lpl.MinHeight = ( layer as DRAROVEL_LayerPixel ).MinHeight;
                   lpl.MaxHeight = ( layer as DRAROVEL_LayerPixel ).MaxHeight;
                   lpl.Interpretation = ( layer as DRAROVEL_LayerPixel ).Interpretation;
                }
            }

            /// <summary>
            /// Undo PrepareLayerEx.
            /// </summary>
            public void UnPrepareLayerEx(
            )
            {
                // FreeObject takes the reference by ref, and whatever it leaves in that reference
                // is written back into layerEx.
                object tableRef = layerEx;
                RTL.__Global.FreeObject( ref tableRef ) ;
                layerEx = ( LorlaRel.RENNORIX.DRAROVEL_Layer )tableRef;
            }

            /// <summary>
            /// Manage internal things to refer LatyerEx instead of the Layer object.
            /// </summary>
            public void SwitchToLayerEx(
            )
            {
                // Without a prepared preview this call does nothing, so layer and layerOriginal
                // stay as they are.
                if ( layerEx != null ) {
                  layerOriginal = layer;
                  // Until SwitchToLayer runs, Write, setSectionIndex and the config methods use
                  // the preview's params list.
                  layer = layerEx;
                }
            }

            /// <summary>
            /// Restore reference to Layer.
            /// </summary>
            public void SwitchToLayer(
            )
            {
                // Calling this without an earlier switch leaves layer unchanged, and layerOriginal
                // is cleared in either case.
                if ( layerOriginal != null ) {
                  layer = layerOriginal;
                }
                layerOriginal = null;
            }

            /// <summary>
            /// Read configuration from.
            /// </summary>
            /// <param name="_path">
            /// path to file
            /// </param>
            public void LoadConfig(
                String _path
                )
            {
                String ext    ;
                DRAROVEL_SldFile sld   ;

                // The extension is compared exactly, so only a lowercase ".sld" takes the SLD
                // path; every other path is read as the layer's own configuration.
                ext = __Global.GetFileExt(_path);
                if ( ext == ".sld" ) {
                    sld = new DRAROVEL_SldFile( _path );
                    // The SLD reader is freed in finally, even when reading throws.
                    try {
                        sld.ReadConfig(layer);
                    }
                    finally {
                        object tmpsld = sld;
                        RTL.__Global.FreeObject( ref tmpsld ) ;
                        sld = ( DRAROVEL_SldFile )tmpsld;
                    }
                }
                else {
                    // The params list is reset to defaults before ReadConfig and LoadFromFile run
                    // on the same path.
                    layer.ConfigName = _path;
                    layer.ParamsList.ClearAndSetDefaults();
                    layer.ReadConfig();
                    layer.ParamsList.LoadFromFile(_path);
                }
            }

            /// <summary>
            /// Write configuration to.
            /// </summary>
            /// <param name="_path">
            /// path to file
            /// </param>
            public void SaveConfig(
                String _path
                )
            {
                // The params are saved to the file first, and the layer's configuration is then
                // written under the same name; the config file object is saved only when one
                // exists.
                layer.ParamsList.SaveToFile(_path);
                layer.ConfigName = _path;
                layer.WriteConfig();
                if ( layer.ConfigFile != null ) {
                   (layer.ConfigFile as DRAROVEL_Config).Save();
                }
            }

        #endregion public

    }

}//namespace

namespace LorlaRel.RENNORIX
{
    #region DRAROVEL_ControlLegendCallbackEventArgs

        /// <summary>
        /// Event data for ILayer.ControlLegendFormMVC.ControlLegendCallback event.
        /// </summary>
        public class DRAROVEL_ControlLegendCallbackEventArgs : EventArgs
        {
            /// <summary>
            /// Set once by the constructor and exposed read-only through Code.
            /// </summary>
            internal int code;

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="_code">Code (1=NewDataset, 2=SetDataset, 3=EditDataset)</param>
            public DRAROVEL_ControlLegendCallbackEventArgs( int             _code )
            {
                code               = _code            ;
            }

            /// <summary>
            /// Code (1=NewDataset, 2=SetDataset, 3=EditDataset)
            /// </summary>
            public int Code {
                      get {
                         return code ;
                      }
            }
        }
    #endregion DRAROVEL_ControlLegendCallbackEventArgs
}
