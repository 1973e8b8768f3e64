using LorlaRel.RENNORIX;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Media;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;

using LorlaRel.RTL;
using static LorlaRel.RTL.__Global;
using static LorlaRel.RENNORIX.__Global;
#pragma warning disable 1591
namespace LorlaRel.RENNORIX
{
	 public abstract partial class DRAROVEL_Shape : DRAROVEL_ShapeAbstract {
	 /* <summary>
				 * Calculate snap point (in PCS) to shape and shape distance
				 * </summary>
				 * <param name="_ptg">
				 * tested point
				 * </param>
				 * <param name="_prec">
				 * maximum allowable distance
				 * </param>
				 * <param name="_dist">
				 * distance between point and nearest shape point (closer
				 * than prec)
				 * </param>
				 * <returns>
				 * nearest snap point or tested point if above
				 * conditions are not satisfied
				 * </returns>
				 */
	 public virtual DRAROVEL_Point GetSnapPoint( DRAROVEL_Point _ptg ,
                                                 double     _prec,
                                              ref double     _dist
                                             ) {
	     double     dist ;
	     double     prec ;
	     DRAROVEL_Point result = _ptg ;
	     // Only vertices closer than |_prec| qualify, so a negative tolerance behaves like its
	     // absolute value. Each accepted vertex tightens the bound, and the loop ends at the
	     // nearest vertex under the original tolerance.
	     prec  = Abs( _prec ) ;
	     // This sentinel is overwritten on every exit path, so the caller never sees it.
	     _dist = 1.7E308 ;
	     int para_tmpvar_0 = GetNumParts() - 1 ;
	     for( int i = 0 ; i <= para_tmpvar_0 ; i++)
	     {
	         int para_tmpvar_1 = GetPartSize( i ) - 1 ;
	         for( int j = 0 ; j <= para_tmpvar_1 ; j++)
	         {
	             dist = GisPoint2Point( _ptg, GetPoint( i, j ) ) ;
	             // The comparison is strict, so a vertex exactly at the tolerance distance is not
	             // taken. On equal distances the first vertex met, by part and then by index, is
	             // kept.
	             if( dist < prec )
	             {
	                 prec   = dist ;
	                 result = GetPoint( i, j ) ;
	             }
	         }
	     }
	     // If no vertex qualified, _dist receives |_prec| rather than a real distance and the
	     // tested point is returned unchanged. With _prec = 5 and all vertices 7 away, the result
	     // is _dist = 5 and the input point.
	     _dist = prec ;
	     return result ;
	 }
	 /* <summary>
				 * Calculate snap point (in PCS) to shape and shape distance.
				 * </summary>
				 * <param name="_ptg">
				 * tested point
				 * </param>
				 * <param name="_prec">
				 * maximum allowable distance
				 * </param>
				 * <param name="_dist">
				 * distance between point and nearest shape point (closer
				 * than prec)
				 * </param>
				 * <returns>
				 * nearest snap point or tested point if above conditions
				 * are not satisfied
				 * </returns>
				 */
	 public virtual DRAROVEL_Point3D GetSnapPoint3D( DRAROVEL_Point3D _ptg ,
                                                    double       _prec,
                                                 ref double       _dist
                                                ) {
	     double       dist ;
	     double       prec ;
	     DRAROVEL_Point3D result = _ptg ;
	     // This mirrors GetSnapPoint, but distances are measured with GisPoint2Point3D, so Z and M
	     // of the vertices take part.
	     prec  = Abs( _prec ) ;
	     _dist = 1.7E308 ;
	     int para_tmpvar_0 = GetNumParts() - 1 ;
	     for( int i = 0 ; i <= para_tmpvar_0 ; i++)
	     {
	         int para_tmpvar_1 = GetPartSize( i ) - 1 ;
	         for( int j = 0 ; j <= para_tmpvar_1 ; j++)
	         {
	             dist = GisPoint2Point3D( _ptg, GetPoint3D( i, j ) ) ;
	             if( dist < prec )
	             {
	                 prec   = dist ;
	                 result = GetPoint3D( i, j ) ;
	             }
	         }
	     }
	     // As in the 2D variant, an unsuccessful search reports |_prec| and returns the tested
	     // point.
	     _dist = prec ;
	     return result ;
	 }
	 /* <summary>
				 * Returns shape as a point shape.
				 * </summary>
				 * <returns>
				 * DRAROVEL_ShapePoint.
				 * </returns>
				 */
	 public DRAROVEL_ShapePoint AsPoint(        ) {
	     // The copy keeps this shape's dimension. CopyGeometry carries only geometry, so
	     // attributes and Uid are not transferred.
	     DRAROVEL_ShapePoint tmpResult = new DRAROVEL_ShapePoint(FDimension) ;
	     tmpResult.CopyGeometry( this ) ;
	     return tmpResult;
	 }
	 /* <summary>
				 * Returns shape as a multipoint shape.
				 * </summary>
				 * <returns>
				 * DRAROVEL_ShapeMultiPoint.
				 * </returns>
				 */
	 public DRAROVEL_ShapeMultiPoint AsMultiPoint(        ) {
	     DRAROVEL_ShapeMultiPoint tmpResult = new DRAROVEL_ShapeMultiPoint(FDimension) ;
	     tmpResult.CopyGeometry( this ) ;
	     return tmpResult;
	 }
	 /* <summary>
				 * Returns shape as a polyline shape.
				 * </summary>
				 * <returns>
				 * DRAROVEL_ShapeArc
				 * </returns>
				 */
	 public DRAROVEL_ShapeArc AsArc(        ) {
	     DRAROVEL_ShapeArc tmpResult = new DRAROVEL_ShapeArc(FDimension) ;
	     tmpResult.CopyGeometry( this ) ;
	     return tmpResult;
	 }
	 /* <summary>
				 * Returns shape as a polygon shape.
				 * </summary>
				 * <returns>
				 * DRAROVEL_ShapePolygon.
				 * </returns>
				 */
	 public DRAROVEL_ShapePolygon AsPolygon(        ) {
	     DRAROVEL_ShapePolygon tmpResult = new DRAROVEL_ShapePolygon(FDimension) ;
	     tmpResult.CopyGeometry( this ) ;
	     return tmpResult;
	 }
	 /* <summary>
				 * Reset state of the shape and reloads it's geometry.
				 * </summary>
				 */
	 public virtual void Reset(        ) {
	     // The fixed flag is cleared even for an empty shape, so geometry is reloaded on next
	     // access.
	     FIsFixed = false ;
	     if( !IsEmpty )
	     {
	         object o ;
	         if( FParts != null )
	         {
	             // Buffers of a mapped shape are only released here, not reset, because their
	             // contents are not owned by this shape.
	             if( !IsMapped )
	             {
	                 ( FParts as DRAROVEL_Bytes ).Reset() ;
	             }
	             // FreeObject takes the reference by ref, and reading it back into the field
	             // leaves the field pointing at what FreeObject left, normally null.
	             o = FParts ; LorlaRel.RTL.__Global.FreeObject( ref o ) ;
	             FParts = (DRAROVEL_Bytes)o ;
	         }
	         if( FPoints != null )
	         {
	             if( !IsMapped )
	             {
	                 ( FPoints as DRAROVEL_Bytes ).Reset() ;
	             }
	             o = FPoints ; LorlaRel.RTL.__Global.FreeObject( ref o ) ;
	             FPoints = (DRAROVEL_Bytes)o ;
	         }
	         // The shape is marked empty only when both buffers are gone. With either one missing
	         // from the start it stays as is.
	         if( FParts == null && FPoints == null )
	         {
	             FIsEmpty = true ;
	         }
	     }
	     // This runs whether or not the shape was empty, so cached extent and derived data are
	     // always rebuilt.
	     InvalidateCachedData( true ) ;
	 }
	 /* <summary>
				 * Reset modification state of the shape.
				 * </summary>
				 */
	 public void ResetModified(        ) {
	     FIsModified = false ;
	 }
	 /* <summary>
				 * Assign source shape to current one.
				 * </summary>
				 * <param name="_source">
				 * source shape
				 * </param>
				 */
	 public void Assign(  DRAROVEL_Shape _source ) {
	     // Only shapes of the same type can be assigned. Otherwise an exception is raised before
	     // any state changes.
	     if( ShapeType != _source.ShapeType )
	     {
	         throw new EGIS_Exception( _rsrc( GIS_RS_ERR_WRONGSHAPE ), "", 0 ) ;
	     }
	     Recreate( _source, null, false, 0, null ) ;
	     InvalidateCachedData( true ) ;
	 }
	 /* <summary>
				 * Add the shape to a layer and increment layer shape count.
				 * </summary>
				 * <remarks>
				 * After calling this function the shape internal flag IsNew
				 * will be set and shape copy will be returned. Original
				 * shape will still be pouting to source shape.
				 * </remarks>
				 * <returns>
				 * Shape copy.
				 * </returns>
				 */
	 public DRAROVEL_Shape AddToLayer(        ) {
	     int    index ;
	     string name  ;
	     object val   ;
	     // Fields are copied by their NewName, so pending renames are honoured. Each value goes
	     // through SetField and is subject to field rules and type conversion.
	     var result = CreateCopy() ;
	     // The copy gets a fresh Uid from the layer. The original keeps its Uid and stays pointing
	     // at its source.
	     result.FUid       = Layer.GetNewUid() ;
	     result.FIsNewShape  = true ;
	     for( index = 0 ;
	          index <= Layer.FFields.Count - 1 ;
	          index ++
	        )
	     {
	              name = Layer.FieldInfo( index ).NewName ;
	              val = GetField( name ) ;
	              result.SetField( name, val ) ;
	     }
	     result.FIsEditable = true ;
	     // The copy must be in Items before it is indexed, and AddToIndex needs its final Uid,
	     // which is set above.
	     Layer.Items.Add ( result ) ;
	     result.AddToIndex() ;
	     result.InvalidateCachedData( false ) ;
	     return result ;
	 }
	 /* <summary>
				 * Delete shape form the layer and decrease layer shape count.
				 * </summary>
				 * <remarks>
				 * Only shape internal flag DEL is set. To physically delete
				 * a shape call layer.SaveData.
				 * </remarks>
				 */
	 public void Delete        (        ) {
	     // The shape stays in the layer, flagged as deleted. UpdateIndex sees IsDeleted and
	     // removes the RTree entry without reinserting it.
	     FIsDeleted = true ;
	     if( Layer != null )
	     {
	         Layer.SelectedList.Remove( Uid ) ;
	     }
	     UpdateIndex() ;
	     InvalidateCachedData( false ) ;
	 }
	 /* <summary>
				 *  Force RTree indexing of the shape. Usually it is not necessary
				 *  to call this procedure because it is done automatically by
				 *  LorlaRel.RENNORIX.DRAROVEL_LayerVector.SaveData.
				 *  </summary>
				 *  <remarks>
				 *    Ignore on DRAROVEL_LayerVector.RTreeFile read only set to true.
				 *  </remarks>
				 */
	 public void AddToIndex(        ) {
	     // A read-only RTree file turns RTree use off for the whole layer, not just for this
	     // shape.
	     if( !Layer.UseRTree )
	     {
	         return ;
	     }
	     if( Layer.RTreeFile.IsReadOnly )
	     {
	         Layer.UseRTree = false ;
	         return ;
	     }
	     // From here on UpdateIndex keeps this shape's RTree entry in step with its extent.
	     FManageRTree = true ;
	     if( !IsEmpty )
	     {
	         Layer.RTreeFile.Insert( Extent, Uid ) ;
	         InvalidateCachedData( false ) ;
	         // The indexed extent is remembered because RTree deletion needs the exact extent the
	         // entry was inserted with.
	         oldIndexExtent = Extent ;
	     }
	     else
	     {
	         // Empty shapes are indexed under a zero extent so each Uid still has exactly one
	         // entry.
	         Layer.RTreeFile.Insert( GisExtent( 0, 0, 0, 0 ), Uid ) ;
	         InvalidateCachedData( false ) ;
	         oldIndexExtent = GisExtent( 0, 0, 0, 0 ) ;
	     }
	 }
	 /* <summary>
				 *  Force RTree indexing update. Usually it is not necessary
				 *  to call this procedure because it is done automatically by
				 *  LorlaRel.RENNORIX.DRAROVEL_LayerVector.SaveData.
				 *  </summary>
				 *  <remarks>
				 *    Ignore on DRAROVEL_LayerVector.RTreeFile read only set to true.
				 *  </remarks>
				 */
	 public void UpdateIndex(        ) {
	     bool   res ;
	     // Only shapes that went through AddToIndex have an entry to maintain.
	     if( !ManageRTree )
	     {
	         return ;
	     }
	     if( Layer.RTreeFile.IsReadOnly )
	     {
	         Layer.UseRTree = false ;
	         return ;
	     }
	     if( !ManageRTree )
	     {
	         return;
	     }
	     // An unchanged, non-deleted extent needs no RTree work. A deleted shape always continues
	     // so that its entry is removed.
	     if ( !IsDeleted &&
	            GisIsSameExtent(
	              oldIndexExtent, Extent
	            )
	        )
	     {
	         return ;
	     }
	     // Parts of a complex shape are indexed through the parent, so the whole update is
	     // delegated to it.
	     if( ( ParentShape != null ) &&
	         ( ParentShape.ShapeType == DRAROVEL_ShapeType.Complex )
	       )
	     {
	         ParentShape.UpdateIndex();
	         return;
	     }
	      // Removal uses the remembered extent, not the current one, because the entry was stored
	      // under the old value.
	      res = Layer.RTreeFile.Delete( oldIndexExtent, Uid ) ;
	     if( res )
	     {
	         InvalidateCachedData( false ) ;
	     }
	     if( !IsDeleted )
	     {
	         // A shape with no world extent is stored under a zero extent, matching the empty case
	         // in AddToIndex.
	         if( GisIsSameExtent( Extent, GisNoWorld() ) )
	         {
	             Layer.RTreeFile.Insert( GisExtent( 0, 0, 0, 0 ), Uid ) ;
	             oldIndexExtent = GisExtent( 0, 0, 0, 0 ) ;
	         }
	         else
	         {
	             Layer.RTreeFile.Insert( Extent, Uid ) ;
	             oldIndexExtent = Extent ;
	         }
	         InvalidateCachedData( false ) ;
	     }
	 }
	 /* <summary>
				 * Cancel all previous modifications of Params property.
				 * </summary>
				 */
	 public virtual void RevertParams(        ) {
	     // Freeing the params section drops unsaved style changes. The field is left as FreeObject
	     // returns it, normally null.
	     object o = FParams ; LorlaRel.RTL.__Global.FreeObject( ref o ) ;
	     FParams = (DRAROVEL_ParamsSectionVector)o ;
                      }
	 /* <summary>
				 * Draw on assigned viewer.
				 * </summary>
				 * <param name="_mode">
				 * to split drawing into multiple piece
				 * </param>
				 */
	 public virtual void Draw(  DRAROVEL_RendererMultipassMode _mode) {
	     // Hidden, deleted and empty shapes draw nothing, and neither does a shape without a layer
	     // renderer.
	     if ( ( IsHidden || IsDeleted ) || IsEmpty  ) {
	         return ;
	     }
	     if ( ( Layer == null ) || ( Layer.Renderer == null ) ) {
	         return ;
	     }
	     // Rendering uses the part of the shape in view (the shape itself when it lies fully
	     // inside), and the shape itself is also passed as the source of style and identity. A
	     // clipped copy is always released in finally.
	     DRAROVEL_Shape rotated = getVisiblePart( false );
	     if(rotated == null)
                return ;
	     try {
	         ( Layer.Renderer as DRAROVEL_RendererAbstract ).RenderShape( rotated, this, false, _mode ) ;
	     } finally {
	         freeIfNotSelf( ref rotated ) ;
	     }
	 }
	 public void Draw( ) {
         Draw( DRAROVEL_RendererMultipassMode.Single);  
	 }
	 /* <summary>
				 * Draw tracking points on assigned viewer.
				 * </summary>
				 */
	 public virtual void DrawTrackingPoints(        ) {
	     int px2, lx_old, ly_old, lsh, lx, ly;
	     double px = 0;
	     double py = 0;
	     double basePx, baseSy, lzoom;
	     double nextX = 0;
	     double nextY = 0;
	     double midX = 0;
	     double midY = 0;
	     DRAROVEL_Extent curr;
	     IGIS_Editor ed;
	     IGIS_Viewer viewer;
            DRAROVEL_EditorSnapType snapType;
	     if ( (IsHidden || IsDeleted) || IsEmpty ) {
	         return;
	     }
	     // Starting far off-screen guarantees the first visible handle passes the spacing test
	     // below.
	     lx_old = -1000 ;
	     ly_old = -1000 ;
	     viewer = Viewer.Ref;
	     // Handle radius is 45 twips converted to pixels.
	     px2 = viewer.TwipsToPixels( 45 ) ;
	     curr = viewer.VisibleExtent ;
	     EnsureGeometry() ;
	     ed = viewer.Editor;
	     lzoom = viewer.Zoom ;
	     // A non-positive zoom cannot map coordinates to pixels, so drawing is aborted.
	     if( lzoom <= 0.0 ) {
	         Abort() ;
	     }
	     // These offsets combine the map extent origin and the viewport shift. Pixel x = (x +
	     // basePx) * zoom; y is flipped, giving (baseSy - y) * zoom.
	     basePx = -viewer.Extent.XMin - viewer.Viewport.X ;
	     baseSy = viewer.Extent.YMax - viewer.Viewport.Y ;
	     int para_tmpvar_0 = GetNumParts() - 1 ;
	     for( int i = 0 ; i <= para_tmpvar_0 ; i++)
	     {
	         lsh = GetPartSize( i ) - 1;
	         snapType = ed.SnapType;
	         if ( snapType == DRAROVEL_EditorSnapType.Midpoint ) {
	             // Midpoint mode pairs each vertex with the next one, so the last index is dropped
	             // to keep j + 1 inside the part. A part of n points gives n - 1 midpoints, for
	             // example 4 points give 3.
	             lsh--;
	         }
	         int para_tmpvar_1 = lsh ;
	         for( int j = 0 ; j <= para_tmpvar_1 ; j++)
	         {
	             if ( snapType == DRAROVEL_EditorSnapType.EndPoint ) {
	                 // In end-point mode only the first and last vertex of each part get a handle.
	                 if ( ( j == 0 ) || ( j == lsh )) {
	                             GetPointEx( i, j, ref px, ref py );
	                 }
	                 else {
	                     continue;
	                 }
	             }
	             else if ( snapType == DRAROVEL_EditorSnapType.Midpoint ) {
	                 GetPointEx( i, j, ref px, ref py );
	                 GetPointEx( i, j + 1, ref nextX, ref nextY );
	                 midX = ( px + nextX )/2;
	                 midY = ( py + nextY )/2;
	                 px = midX;
	                 py = midY;
	             }
	             else {
	                 GetPointEx( i, j, ref px, ref py );
	             }

	             // Handles outside the visible extent are skipped before pixel conversion.
	             if ( ( px < curr.XMin || px > curr.XMax ) ||
	                  ( py < curr.YMin || py > curr.YMax ) 
	                 ) {
	                 continue;
	             }

	             lx = (int)TruncS( ( px + basePx ) * lzoom );
	             ly = (int)TruncS( ( -py + baseSy ) * lzoom );

	             // A handle is drawn only if it lies at least one handle diameter, by Manhattan
	             // distance, from the last drawn one. This thins crowded handles; for example,
	             // with px2 = 3 the next handle must be 6 pixels away.
	             if ( Math.Abs( lx_old - lx ) + Math.Abs( ly - ly_old ) >= 2 * px2 ) {
	                 lx_old = lx;
	                 ly_old = ly;
	                   (viewer.ViewerParent.ControlRenderer() as DRAROVEL_RendererAbstract).CanvasDrawEllipse( lx - px2, ly - px2, px2 * 2, px2 * 2);
	             }
	         }
	     }
	 }
	 /* <summary>
				 * Invalidate the shape on assigned viewer.
				 * </summary>
				 */
	 public virtual void Invalidate(        ) {
	     if( IsEmpty == false && Viewer != null ) {
	         // Topmost layers repaint only the topmost overlay; other layers repaint the whole
	         // map.
	         if( Layer.IsTopmost )
	         {
	             Viewer.Ref.InvalidateTopmost();
	         }
	         else
	         {
	             Viewer.Ref.InvalidateWholeMap();
	         }
	     }
	 }
	 /* <summary>
				 * Draw shape label on assigned viewer.
				 * </summary>
				 */
	 public virtual void DrawLabel(        ) {
	     IGIS_Viewer viewer;
	     DRAROVEL_Shape rotated;
	     viewer = Viewer.Ref ;
	     if ( viewer == null ) {
	         return ;
	     }
	     if ( ( IsHidden || IsDeleted ) || IsEmpty  ) {
	         return ;
	     }
	     if ( ( Layer == null ) || ( Layer.Renderer == null ) ) {
	         return ;
	     }
	     DRAROVEL_LabelPosition pos = DRAROVEL_LabelPosition.Flow;
	     DRAROVEL_LabelPosition shpParamPos = Params.Labels.Position;
	     // Labels with the Flow position bit follow the geometry, so they are drawn from the part
	     // on the canvas. Other positions use the shape itself.
	     bool isFlow = ( pos & shpParamPos ) != 0;
	     if ( isFlow ) {
	         rotated = getCanvasPart();
	         try {
	             if(rotated == null)
	                 return ;
	             ( Layer.Renderer as DRAROVEL_RendererAbstract ).RenderLabel( rotated ) ;
	         } finally {
	             freeIfNotSelf( ref rotated ) ;
	         }
	     }
	     else {
	         // When the label anchor lies far outside the canvas, this label is skipped.
	         if ( isPointOutsideCanvas( PointOnShape() ) )
	             return;

	         ( Layer.Renderer as DRAROVEL_RendererAbstract ).RenderLabel( this ) ;
	     }
	 }
	 /* <summary>
				 * Draw shape label on assigned viewer.
				 * </summary>
				 * <param name="_points">
				 * sequence of 4 points representing a bounding box of a label
				 * </param>
				 */
	 public virtual void DrawLabel( ref System.Drawing.Point[] _points ) {
	     IGIS_Viewer viewer;
	     DRAROVEL_Shape rotated;
	     viewer = Viewer.Ref;
	     if( viewer == null ) {
	         return ;
	     }
	     if ( ( Layer == null ) || ( Layer.Renderer == null ) ) {
	         return ;
	     }
	     DRAROVEL_LabelPosition pos = DRAROVEL_LabelPosition.Flow;
	     DRAROVEL_LabelPosition shpParamPos = Params.Labels.Position;
	     bool isFlow = ( pos & shpParamPos ) != 0;
	     if ( isFlow ) {
	         // This follows the same flow and non-flow split as DrawLabel(). _points receives the
	         // label's bounding box from the renderer.
	         rotated = getCanvasPart();
	         try {
	             if(rotated == null)
	                 return ;
	             ( Layer.Renderer as DRAROVEL_RendererAbstract ).RenderLabel( rotated, ref _points ) ;
	         } finally {
	             freeIfNotSelf( ref rotated ) ;
	         }
	     }
	     else {
	         if ( isPointOutsideCanvas( PointOnShape() ) )
	             return;

	     ( Layer.Renderer as DRAROVEL_RendererAbstract ).RenderLabel( this, ref _points ) ;
	     }
	 }
	 /* <summary>
				 * Draw shape chart on assigned viewer.
				 * </summary>
				 */
	 public virtual void DrawChart(        ) {
	     IGIS_Viewer viewer;
	     DRAROVEL_Shape rotated;
	     viewer = Viewer.Ref;
	     if( viewer == null ) {
	         return ;
	     }
	     if ( ( Layer == null ) || ( Layer.Renderer == null ) ) {
	         return ;
	     }
	     DRAROVEL_LabelPosition pos = DRAROVEL_LabelPosition.Flow;
	     DRAROVEL_LabelPosition shpParamPos = Params.Labels.Position;
	     bool isFlow = ( pos & shpParamPos ) != 0;
	     if ( isFlow ) {
	         // Charts choose between the part on the canvas and the shape itself using the label
	         // position setting, not a chart setting.
	         rotated = getCanvasPart();
	         try {
	             if(rotated == null)
	                 return ;
	             ( Layer.Renderer as DRAROVEL_RendererAbstract ).RenderChart( rotated ) ;
	         } finally {
	             freeIfNotSelf( ref rotated ) ;
	         }
	     }
	     else {
	         if ( isPointOutsideCanvas( PointOnShape() ) )
	             return;

	     ( Layer.Renderer as DRAROVEL_RendererAbstract ).RenderChart( this ) ;
	     }
	 }
	 /* <summary>
				 * Returns value of a specified attribute. Calls GetFieldEx with no
				 * optional parameters.
				 * </summary>
				 * <param name="_name">
				 * field name
				 * </param>
				 * <returns>
				 * field value; Unassigned if attribute does'nt exist;
				 * </returns>
				 */
	 public virtual Object GetField(        string    _name        ) {
	     var res = GetFieldEx( _name );
	     // Null and empty values of an existing field become the type's default. Unknown names
	     // return Unassigned.
	     if( VarIsNull( res ) || VarIsEmpty( res ) ) {
	         int pos = Layer.FindField( _name );
	         if( pos >= 0 ) {
	             var fldInfo = Layer.FieldInfo( pos );
	             if( fldInfo != null ) {
	              res = GisDefaultField( fldInfo.FieldType );
	             }
	         }
	         else
	         {
	             // attribute name does not exist
	                res = Unassigned();
	         }
	     }
	     return res ;
	 }
	 /* <summary>
				 * Returns value of a specified attribute.
				 * </summary>
				 * <param name="_name">
				 * field name
				 * </param>
				 * <returns>
				 * Field value; Unassigned if attribute does'nt exist;
				 * </returns>
				 */
	 public virtual Object GetFieldEx(        string    _name        ) {
	     return GetFieldEx( _name, 0 );
	 }
	 /* <summary>
				 * Returns value of a specified attribute.
				 * </summary>
				 * <param name="_name">
				 * field name
				 * </param>
				 * <param name="_cursor">
				 * loop cursor (for TDBF layer only)
				 * </param>
				 * <returns>
				 * Field value; Unassigned if attribute does'nt exist;
				 * </returns>
				 */
	 public virtual Object GetFieldEx(        string    _name        ,
                                              int       _cursor      ) {
	     return GetFieldEx( _name, _cursor, false );
	 }
	 /* <summary>
				 * Returns value of a specified attribute.
				 * </summary>
				 * <param name="_name">
				 * field name
				 * </param>
				 * <param name="_rule">
				 * if true and a rule exist a vale will be returned
				 * resolved by a field rule
				 * </param>
				 * <returns>
				 * Field value; Unassigned if attribute does'nt exist;
				 * </returns>
				 */
	 public virtual Object GetFieldEx(        string    _name        ,
                                              bool      _rule        ) {
	     return GetFieldEx( _name, 0, _rule ) ;
	 }
	 // Field name that GetFieldEx and SetField look up.
	 internal struct Enc {
	     public string _name ;
	 }
	 // True when the looked-up name is the given special field (names compare case-insensitively).
	 internal static bool MatchFieldName( ref Enc _enc, string _field ) {
	     return CompareText( _enc._name, _field ) == 0 ;
	 }
	 /* <summary>
				 * Returns value of a specified attribute.
				 * </summary>
				 * <param name="_name">
				 * field name
				 * </param>
				 * <param name="_cursor">
				 * loop cursor (for TDBF layer only)
				 * </param>
				 * <param name="_rule">
				 * if true and a rule exist a vale will be returned
				 * resolved by a field rule
				 * </param>
				 * <returns>
				 * Field value; Unassigned if attribute does'nt exist;
				 * </returns>
				 */
	 public virtual Object GetFieldEx(        string    _name        ,
                                              int       _cursor      ,
                                              bool      _rule        ) {
	     DRAROVEL_FieldInfo info;
	     string         join_name;
	     Object         result;
	     DRAROVEL_ConfigShapeStyle cgs;
	     bool           is_join_namenet;
	     var            enc = default( Enc ) ;
	     enc._name = _name ;
	     join_name = "";
	     result = Unassigned() ;

	     if ( Layer == null ) {
	         throw new EGIS_Exception( _rsrc( GIS_RS_ERR_FIELDNOEXIST ), enc._name, 0 ) ;
	     }

	     // Hidden fields receive whether the layer coordinate system has a positive EPSG code.
	     bool isWKT = Layer.CS.EPSG > 0 ;

	     // find the right field index
	     int index = Layer.FindField( enc._name ) ;
	     // special field ORIG_ID allways not mapped (do not search for correst field index)
	     if ( ( index < 0 ) && MatchFieldName( ref enc, "ORIG_ID" ) ) {
	         result = Uid ;
	         return result ;
	     }
	     else if ( index >= 100000 ) {
	         // mapped hidden fields
	         result = GetVirtualField( index, isWKT ) ;
	         if ( !VarIsEmpty ( result ) ) {
	             return result ;
	         }
	     }

	     // GIS_STYLE, when no such field exists, returns the shape's params serialized as config
	     // text.
	     if ( ( index < 0 ) && ( enc._name == "GIS_STYLE" ) ) {
	         cgs = new DRAROVEL_ConfigShapeStyle() ;
	         try {
	             Params.SaveToConfig( cgs );
	             result = cgs.Text ;
	         }
	         finally {
	             {
	                 object o = cgs ; LorlaRel.RTL.__Global.FreeObject( ref o ) ; cgs = (DRAROVEL_ConfigShapeStyle)o ;
	             }
	         }
	     }
	     else if ( index < 0 ) {
	         try {
	             // Unknown names are looked up in the joined table at the current cursor. Any
	             // failure there is swallowed and yields Unassigned.
	             if ( locateJoinRecord( _cursor ) ) {
	                 if ( IsStringEmpty( enc._name ) )
	                 {
	                     return result ;
	                 }
	                 is_join_namenet = false ;

	                 if ( !is_join_namenet && ( Layer.JoinNET != null ) ) {
	                     is_join_namenet = true ;
	                     join_name = FromJoinFieldName( enc._name ) ;
	                             if ( Layer.JoinNET is System.Data.IDataReader ) {

	                     var reader = Layer.JoinNET as System.Data.IDataReader;
	                     int li = reader.GetSchemaTable().Rows.Count;
	                     int i;
	                     for (i = 0; i <= li; i++) {
	                         if ( reader.GetSchemaTable().Rows[i][ "ColumnName" ].ToString() == join_name ) {
	                             break;
	                         }
	                     }
	                         result =
	                             ConvertNETFieldCP(
	                                 reader, reader.GetSchemaTable().Rows[i],
	                                 Layer.JoinCodePage
	                             );
	                     }
	                     else if ( Layer.JoinNET is System.Data.DataTable ) {
	                         // For a DataTable join, the row comes from the layer's join cursor
	                         // and the column is matched by the stripped join field name.
	                         result =
	                             ConvertNETFieldCP(
	                                 ( Layer.JoinNET as System.Data.DataTable ).Rows[Layer.JoinCursor.RowNET],
	                                 ( Layer.JoinNET as System.Data.DataTable ).Columns[join_name],
	                                 Layer.JoinCodePage
	                             );
	                 }
	               }
	             }
	         }
	         catch( System.Exception ) {
	         }
	         return result ;
	     }
	     else {
	         // this is a normal field - get a value
	         info = Layer.FieldInfo( index );

	         // find if a value was mapped
	         if ( mappedFields != null ) {
	             // Values written with SetField but not yet saved take priority over stored data.
	             if ( ( index >= 0 ) && mappedFields.Exists( index ) ) {
	                 result = mappedFields[index];
	             }
	         }

	         // if not - read physically read it
	         if ( VarIsEmpty( result ) ) {
	             // A field not yet saved to storage has no physical value, so it reads as null.
	             if ( info.Saved ) {
	                 try {
	                                 result = Layer.getFieldInternal(
	                                   Uid, info.Name, FCursor
	                                 );
	                 }
	                 catch( System.Exception ) {
	                     result = Unassigned();
	                 }
	             }
	             else {
	                 result = NullVar() ;
	             }
	         }

	         // evaluate a field rule
	         if ( _rule && ( info.Rules != null ) ) {
	             // A rule transforms the value only when requested, and it is applied after the
	             // mapped or stored value is resolved.
	             result = (info.Rules as DRAROVEL_FieldRule).ResolveGet( result, info );
	         }
	     }

	     return result ;
	 }
	 /* <summary>
				 * Set value for a specific attribute.
				 * </summary>
				 * <param name="_name">
				 * field name
				 * </param>
				 * <param name="_val">
				 * new value; Unassigned and null sets field to empty;
				 * </param>
				 */
	 public void SetField(        string    _name        ,
                                   object    _val          ) {
	     var enc = default( Enc ) ;
	     enc._name = _name ;
	     Object res      ;
	     int    index    ;
	     var    info     = default( DRAROVEL_FieldInfo ) ;
	     long   lval     ;
	     string ruleDesc ;
	     res      = null ;
	     ruleDesc = null ;
	     if( Layer == null ) {
	         throw new EGIS_Exception( _rsrc( GIS_RS_ERR_FIELDNOEXIST ), enc._name, 0 ) ;
	     }

	     index = Layer.FindField( enc._name ) ;

	     if( index < 0 ) {
	         throw new EGIS_Exception( _rsrc( GIS_RS_ERR_FIELDNOEXIST ), enc._name, 0 ) ;
	     }

	     // Among hidden fields only the selection and hidden flags are writable, and _val must be
	     // a bool. Every other hidden field is read-only.
	     if ( index >= 100000 ) {
	         // mapped hidden fields
	         if ( MatchFieldName( ref enc, "GIS_SELECTED" ) ) {
	             IsSelected = (bool)_val;
	         }
	         else if ( MatchFieldName( ref enc, "GIS_HIDDEN" ) ) {
	             IsHidden = (bool)_val;
	         }
	         else {
	             throw new EGIS_Exception( _rsrc( GIS_RS_ERR_FIELDREADONLY ), enc._name, 0 ) ;
	         }

	         return;
	     }

	     // find the right field to update
	     info = Layer.FieldInfo( index ) ;
	     if( ( Layer.FieldInfo( index ).Flags & DRAROVEL_FieldInfoFlags.ReadOnly ) != 0 ) {
	         throw new EGIS_Exception( _rsrc( GIS_RS_ERR_FIELDREADONLY ), enc._name, 0 ) ;
	     }

	    // get a field value
	     if( VarIsEmpty( _val ) )
	     {
	         res = NullVar() ;
	     }
	     else if( info.Rules != null )
	     {
	         // check if value can be set
	         if( !( info.Rules as DRAROVEL_FieldRule ).ResolveSet( _val, ref res, ref ruleDesc ) ) {
	             #pragma warning disable 665
	             // A value rejected by a rule throws with the rule's description as detail.
	             throw new EGIS_Exception( _rsrc( GIS_RS_ERR_WRONGVALUE ), ruleDesc, 0 ) ;
                    #pragma warning restore 665
	         }
	     }
	     else
	     {
	         res = _val ;
	     }

	     // dump value to internal buffer
	     if( mappedFields == null ) {
	         mappedFields = new DRAROVEL_FieldList() ;
	     }

	     info = Layer.FieldInfo( index ) ;

	     if( VarIsNull( res ) ) {
	         mappedFields[index] = NullVar() ;
	     }
	     else {
	         switch( info.FieldType ) {
	             case DRAROVEL_FieldType.String : {
	                 mappedFields[index] = res ;
	                 int l = VarToString( res ).Length ;
	                 // String widths only ever grow to fit the longest written value, so the field
	                 // is not truncated on save.
	                 if( l > info.NewWidth ) {
	                     info.NewWidth = l ;
	                 }
	             } break;
	             case DRAROVEL_FieldType.Number : {
	                 try {
	                     switch( VarTypeEx( res ) ) {
	                         case LorlaRel.RTL.__Global.varString   :
	                         case LorlaRel.RTL.__Global.varOleStr : {
	                             if( VarToString( res ).Length == 0 ) {
	                                 // An empty string stored to a numeric field becomes 0.
	                                 res = 0 ;
	                             }
	                             else {
	                                 res = DotStrToFloat( VarToString( res ) ) ;
	                             }
	                         } break ;
	                     }
	                     // Fields with no decimals are stored as Int32 when the value fits. Larger
	                     // magnitudes are kept as Int64, for example 3000000000 stays long.
	                     if( info.NewDecimal == 0 ) {
	                         lval = VarToInt64( res ) ;
	                         if( Abs( lval ) > Abs( int.MaxValue ) ) {
	                             mappedFields[index] = lval ;
	                         }
	                         else {
	                             mappedFields[index] = VarToInt32( res ) ;
	                         }
	                     }
	                     else {
	                         mappedFields[index] = VarToDouble( res ) ;
	                     }
	                 }
	                 catch( System.Exception ) {
	                     // Any conversion failure is reported as a wrong float with the offending
	                     // text.
	                     throw new EGIS_Exception( _rsrc( GIS_RS_ERR_WRONGFLOAT ), VarToString( res ), 0 ) ;
	                 }
	             } break ;
	             case DRAROVEL_FieldType.Float : {
	                 try {
	                     switch( VarTypeEx( res ) ) {
	                         case LorlaRel.RTL.__Global.varString   :
	                         case LorlaRel.RTL.__Global.varOleStr : {
	                             if( VarToString( res ).Length == 0 ) {
	                                 res = 0 ;
	                             }
	                             else {
	                                 res = DotStrToFloat( VarToString( res ) ) ;
	                             }
	                         } break ;
	                     }
	                     mappedFields[index] = VarToDouble( res ) ;
	                 }
	                 catch( System.Exception ) {
	                     throw new EGIS_Exception( _rsrc( GIS_RS_ERR_WRONGFLOAT ), VarToString( res ), 0 ) ;
	                 }
	             } break ;
	             case DRAROVEL_FieldType.Boolean : {
	                 switch( VarTypeEx( res ) ) {
	                     case LorlaRel.RTL.__Global.varString   :
	                     case LorlaRel.RTL.__Global.varOleStr : {
	                         // char is allowed
	                         if( ( res as string ).Length < 1 ) {
	                             res = '0' ;
	                         }
	                         switch( UpCase( VarToString( res )[0] ) ) {
	                             case 'T' :
	                             case '1' :
	                             case 'Y' : {
	                                 mappedFields[index] = true ;
	                             } break ;
	                             case 'F' :
	                             case '0' :
	                             case 'N' : {
	                                 mappedFields[index] = false ;
	                             } break ;
	                             default : {
	                                 throw new EGIS_Exception(
	                                   _rsrc( GIS_RS_ERR_WRONGBOOLEAN ), VarToString( res ), 0
	                                 ) ;
	                             }
	                         }
	                     } break ;
	                     default : {
	                         // not char; try as boolean
	                         try {
	                             mappedFields[index] = VarToBoolean( res ) ;
	                         }
	                         catch( System.Exception ) {
	                             throw new EGIS_Exception(
	                               _rsrc( GIS_RS_ERR_WRONGBOOLEAN ), VarToString( res ), 0
	                             ) ;
	                         }
	                     } break ;
	                 }
	             } break ;
	             case DRAROVEL_FieldType.Date : {
	                 try {
	                     switch( VarTypeEx( res ) ) {
	                         case LorlaRel.RTL.__Global.varString   :
	                         case LorlaRel.RTL.__Global.varOleStr : {
	                             if( ( res as String ).Length < 1 ) {
	                                 // An empty date string is replaced with 1899-12-31 before
	                                 // being converted with the date variant type 7.
	                                 res = EncodeDate( 1899, 12, 31 ) ;
	                             }
	                             mappedFields[index] = VarAsType( res, 7 );
	                         } break ;
	                         case LorlaRel.RTL.__Global.varDate : {
	                             mappedFields[index] = VarToDateTime( res ) ;
	                         } break ;
	                         default : {
	                             mappedFields[index] = res ;
	                         } break ;
	                     }
	                 }
	                 catch( System.Exception ) {
	                     throw new EGIS_Exception( _rsrc( GIS_RS_ERR_WRONGDATE ), VarToString( res ), 0 ) ;
	                 }
	             } break ;
	         }
	     }

	     InvalidateCachedData( false ) ;

	     // The change event fires only below the internal lock level and only when a handler is
	     // set.
	     if( ( Layer != null )  && GisLockLessThan( FLock, DRAROVEL_Lock.Internal ) && ( Layer.FOnShapeFieldChange != null ) ) {
	         Layer.FOnShapeFieldChange( Layer, new DRAROVEL_ShapeFieldChangeEventArgs( this, index ) ) ;
	     }
	 }
	 /* <summary>
				 * Set field value to defaults generated by field rules.
				 * </summary>
				 */
	 public void SetFieldsDefaulRuleValue(        ) {
	     int    index ;
	     var info  = default( DRAROVEL_FieldInfo );
	     object obj;
	     for( index = 0 ;
	          index <= Layer.Fields.Count - 1 ;
	          index ++
	        )
	     {
	         info = Layer.FieldInfo( index );
	         if( info.Rules != null )
	         {
	             obj = ( info.Rules as DRAROVEL_FieldRule).Values.DefaultValue;
	             try
	             {
	                 // Rule defaults that fail validation or conversion are silently skipped, so
	                 // one bad default does not stop the rest.
	                 if( ! VarIsEmpty( obj ) && ! VarIsNull( obj ) )
	                     SetField( info.NewName, obj );
	             }
	             catch( System.Exception ) {
	             }
	         }
	     }
	 }
	 /* <summary>
				 * Check if _field was modified.
				 * </summary>
				 * <param name="_field">
				 * field name
				 * </param>
				 */
	 public bool IsFieldModified(        string    _field        ) {
	     int index;
	     bool res = false;
	     index = Layer.FindField( _field );
	     if( mappedFields != null )
	     {
	         if( (index >= 0) && mappedFields.Exists( index ) )
	         {
	             // A field counts as modified only if SetField stored a non-empty value for it,
	             // and null counts as modified.
	             res = ! VarIsEmpty( mappedFields[index] );
	         }
	     }

	     return res;

	 }
	 /* <summary>
				 * Check if a _id field was modified.
				 * </summary>
				 * <param name="_id">
				 * field index position
				 * </param>
				 */
	 public bool IsFieldModifiedEx(        int       _id        ) {
	     bool res = false;

	     if ( ( _id < 0 ) || ( _id >= Layer.Fields.Count ) ) {
	         return res;
	     }

	     if ( ( mappedFields != null ) && mappedFields.Exists( _id ) ) {
	         res = ! VarIsEmpty( mappedFields[_id] );
	     }

	     return res;

	 }
	 /* <summary>
				 * Get shape's label.
				 * </summary>
				 * <returns>
				 * Text. Empty string if there is no text.
				 * </returns>
				 */
	 public virtual string GetLabel(        ) {
	     string result = getLabel();
	     return result;
	 }
	 /* <summary>
				 * Return label assigned to current shape without
				 * any tag filtering.
				 * </summary>
				 * <param name="_all_lines">
				 * should containt text from all lines.
				 * </param>
				 * <returns>
				 * Plain text of all tags. Empty string if there is no text.
				 * </returns>
				 */
	 public virtual string GetLabelPlain(        bool      _all_lines        ) {
	     var sb = new System.Text.StringBuilder();
	     try
	     {
	         int parenth ;
	         string label ;
	         int state   ;
	         string tag  = null ;
	         bool stop   = false ;

	         state   = 0;
	         parenth = 0;
	         label = getLabel();

	         int para_tmpvar_0 = StringLast( label );
	         for( int i = 0 ; i <= para_tmpvar_0 ; i++)
	         {
	             char c = label[i];
	             // The bracket depth is counted on every character, independently of the state
	             // machine. Unbalanced text is detected afterwards.
	             if ( c == '<' ) {
	                 parenth ++;
	             } else if ( c == '>' ) {
	                 parenth--;
	             }
	             switch ( state )
	             {
	                 case 0 : { // writing normal text
	                             if ( c == '<' ) {
	                                 tag = "";
	                                 state = 1;
	                             }
	                             else {
	                                 sb.Append(c);
	                             }
	                         }
	                         break;
	                 case 1 : { // reading tag
	                             if ( c == '>' ) {
	                                 if ( parenth != 0 ) {
	                                     // A tag closed while nested brackets remain open forces
	                                     // the depth nonzero, so the raw label is returned.
	                                     parenth = 999;
	                                 }
	                                 // In single-line mode BR, HR and P end the text. Any other
	                                 // tag becomes a single space.
	                                 if (  !_all_lines &&
	                                       ( ( tag == "BR" ) || ( tag == "HR" ) || ( tag == "P" ) )
	                                     )
	                                 {
	                                     state = 0;
	                                     stop = true;
	                                 }
	                                 else {
	                                     state = 0;
	                                     sb.Append( ' ' );
	                                 }
	                             }
	                             else {
	                                 tag += new string( UpCase( c ),1 );
	                             }
	                         }
	                         break;
	             }
	             if ( stop ) {
	                 break;
	             }
	         }
	         // Malformed markup, whether unbalanced or ending inside a tag, returns the label
	         // untouched rather than partly stripped.
	         if ( ( parenth != 0 ) || ( state != 0 ) ) {
	             return label;
	         }
	         else {
	             return sb.ToString();
	         }
	     } finally {
	         {
	             object o = sb ; LorlaRel.RTL.__Global.FreeObject( ref o ) ; sb = (System.Text.StringBuilder)o ;
	         }
	     }
	 }
	 /* <summary>
				 * Calculate the minimal distance from shape to point.
				 * </summary>
				 * <param name="_ptg">
				 * point
				 * </param>
				 * <param name="_prec">
				 * precision
				 * </param>
				 * <returns>
				 * distance
				 * </returns>
				 */
	 public virtual double Distance(        DRAROVEL_Point _ptg ,
                                             double     _prec        ) {
	     int    i ;
	     double result;
	     DRAROVEL_Point pt = default( DRAROVEL_Point ) ;
	     // For a shape with no parts the result stays at this large value.
	     result = 1.7E308;
	     int para_tmpvar_0 = GetNumParts() - 1 ;
	     for( i = 0 ; i <= para_tmpvar_0 ; i++)
	     {
	         // The result is the minimum over parts. The nearest point found by each part is
	         // discarded.
	         result = Min( Distance2Part( _ptg, _prec, i, ref pt ), result );
	     }

	     return result;
	 }
	 /* <summary>
				 * Calculate a minimal distance (in PCS) from shape to point.
				 * </summary>
				 * <param name="_ptg">
				 * point
				 * </param>
				 * <param name="_prec">
				 * precision
				 * </param>
				 * <returns>
				 * distance
				 * </returns>
				 */
	 public virtual double DistanceCS(        DRAROVEL_Point _ptg ,
                                               double     _prec        ) {
	     int    i;
	     double result;
	     DRAROVEL_Point pt = default( DRAROVEL_Point ) ;
	     result = 1.7E308;
	     int para_tmpvar_0 = GetNumParts() - 1 ;
	     for( i = 0 ; i <= para_tmpvar_0 ; i++)
	     {
	         result = Min( Distance2PartCS( _ptg, _prec, i, ref pt ), result );
	     }

	     return result;
	 }
	 /* <summary>
				 * Calculate the shortest distance between points that belong to
				 * this and _shp shapes.
				 * </summary>
				 * <param name="_shp">
				 * shape which will be used for distance calculation
				 * </param>
				 * <returns>
				 * distance
				 * </returns>
				 */
	 public virtual double Distance2Shape(        DRAROVEL_Shape _shp        ) {
	     DRAROVEL_Line l2;
	     l2 = default( DRAROVEL_Line );
	     // The connecting line between the shapes is discarded; only its length is returned.
	     double result = Distance2Shape( _shp, ref l2 );
	     return result;
	 }
	}
}
