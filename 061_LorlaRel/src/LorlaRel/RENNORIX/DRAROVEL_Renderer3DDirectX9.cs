/*
 * Turns map shapes into cached Direct3D 9 geometry and labels. addShapeToCache does most of the
 * work for one shape. It thins and culls points, recurses into complex shapes, clips and
 * simplifies geometry, and copies style settings into a DRAROVEL_Renderer3DShape descriptor. It
 * then either builds multipatch meshes through drawMultiPatchFromCache or hands the descriptor to
 * prepareShapeGeometry and drawShapeFromCache. Labels are rendered by prepareLabelTexture, which
 * mapToScreen places on screen, and are collected in X6k. saveVTLBufT flushes a textured
 * triangle-list buffer into a mesh tile. Instance fields such as labelMode, falseMultiPatch,
 * iVectorSmartSize, PuT, Quc and currentVL carry state between these steps, so addShapeToCache
 * must set labelMode and falseMultiPatch before drawMultiPatchFromCache reads them.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Runtime.CompilerServices;
    using System.Timers;
    using System.Drawing;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using System.Windows.Media;
    using System.Linq;
    using LorlaRel.RTL;
    using LorlaRel.RTL.SharpDX;
    using Microsoft.Win32;
    using SharpDX;
    using global::SharpDX.Mathematics;
    using global::SharpDX.Mathematics.Interop;
    using global::SharpDX.Direct3D9;
    using global::SharpDX.Direct3D;
    using global::SharpDX.Direct3D11;
    using global::SharpDX.DXGI;
    using global::SharpDX.Collections;
    
    /// <summary>
    /// Direct3D 9 renderer.
    /// Inherits from: DRAROVEL_Renderer3DDirectXAbstract.
    /// </summary>
    public partial class DRAROVEL_Renderer3DDirectX9 : DRAROVEL_Renderer3DDirectXAbstract
    {
        /// <summary>
        /// Filters, clips, simplifies and styles one shape, then passes it to the cache drawing
        /// routines. _shp belongs to the caller and is never freed here; only clipped or simplified
        /// copies made inside are freed. The early exits before the style step leave _abort
        /// untouched. The later early exits set it to false. It becomes true only when multipatch
        /// building fails, or when drawShapeFromCache sets it.
        /// </summary>
        protected internal void addShapeToCache(
            DRAROVEL_Shape     _shp,
            ref  Boolean   _abort
          )
        {
            // typ is the type used for rendering, which can become MultiPatch for a polygon on a
            // TIN layer; artyp keeps the initial zero value.
            DRAROVEL_ShapeType typ, artyp;
            DRAROVEL_Shape  shp, shp2 ;
            DRAROVEL_ShapeComplex comp;
            int n;
            DRAROVEL_ParamsSectionVector vparams;
            DRAROVEL_Renderer3DShape    shp_lt;
            // mindist is passed by reference to isShpVisible during the culling step.
            int mindist;
            // Label heights returned by drawMultiPatchFromCache; for every other type they stay 0.
            double labelz, labelb ;
            DRAROVEL_Point ptg ;
            System.Drawing.Point ptg_ ;
            DRAROVEL_Point3D ptg3d;
            System.Drawing.Color outlinecolor ;
            typ   = (DRAROVEL_ShapeType)0;
            artyp = typ;
            mindist = 0;
            labelz = 0 ;
            labelb = 0 ;

            // Shapes that are hidden, deleted or on an inactive layer are skipped entirely, and
            // _abort keeps whatever value the caller passed.
            if (!_shp.IsHidden && !_shp.IsDeleted && _shp.Layer.Active)
            {
                // Point thinning: points outside the visible window, or too close to the last kept
                // point, are dropped before any other work is done.
                if ( (_shp.ShapeType == DRAROVEL_ShapeType.Point ) ||
                     (artyp         == DRAROVEL_ShapeType.MultiPoint ) )
                { // cut off points

                  // n is the marker smart size in pixels; a negative value turns thinning off for
                  // this point.
                  n = oGIS.TwipsToPixels( _shp.Params.Marker.SmartSize ) ;
                  // Quc is incremented before it is tested, so the setup branch below runs only
                  // when Quc held -1 on entry.
                  Quc ++ ;
                  if ( n >= 0 )
                  {
                    ptg3d = _shp.GetPoint3D(0, 0) ;
                    if ( Quc == 0 )
                    {
                        // Euq is the minimum spacing in map units, equal to the pixel size times
                        // n; for example, pixSize 0.5 and n 4 give 2.0.
                        Euq = pixSize * n ;

                        // WuV starts as the layer's 3D extent, keeping its Z bounds, and its XY
                        // bounds are then replaced by a window around the origin point. For
                        // example, origin X 100, vectorCoeff 1, windowWidth 800 and pixSize 0.5
                        // give XMin -100 and XMax 300.
                        WuV = _shp.Layer.Extent3D ;
                        ptg3d = GetOriginPoint() ;
                        WuV.XMin = ptg3d.X - 0.5 * vectorCoeff * windowWidth  * pixSize ;
                        WuV.XMax = ptg3d.X + 0.5 * vectorCoeff * windowWidth  * pixSize ;
                        WuV.YMin = ptg3d.Y - 0.5 * vectorCoeff * windowHeight * pixSize ;
                        WuV.YMax = ptg3d.Y + 0.5 * vectorCoeff * windowHeight * pixSize ;
                        // Intersecting the window with the layer extent keeps it inside the
                        // layer's data.
                        WuV = __Global.GisCommonExtent3D( _shp.Layer.Extent3D,
                          WuV) ;
                    }
                    // Points outside the window are dropped in XY only; Z is not tested.
                    if ( (ptg3d.X < WuV.XMin)    || (ptg3d.X > WuV.XMax) ||
                         (ptg3d.Y < WuV.YMin)    || (ptg3d.Y > WuV.YMax) )
                    {
                        return ; // point outside visible tile of extent
                    }

                    // vuN is the planar distance from the last kept point PuT.
                    vuN =
                      Utils.Sqrt( Utils.Sqr(PuT.X - ptg3d.X) +
                                  Utils.Sqr(PuT.Y - ptg3d.Y) )  ;
                    // With Euq 2, a last kept point at (0,0) and a new point at (1,1), the
                    // distance is about 1.41, so the new point is dropped.
                    if ( vuN < Euq )
                    {
                        return;
                    }

                    // PuT moves only when a point is kept, so spacing is always measured from the
                    // last accepted point, not the last one seen.
                    PuT = ptg3d ;

                  }
                }

                outlinecolor = System.Drawing.Color.Maroon ;
                _abort = false;

                vparams = _shp.Params;
                shp2 = null ;
                shp = null ;
                typ = _shp.ShapeType;
                // currentSHP is set before the complex-shape recursion, so nested calls overwrite
                // it with each subshape in turn.
                currentSHP = _shp ;

                // Reset for every shape. It is set again only for TIN polygons, and
                // drawMultiPatchFromCache reads it to avoid treating such a polygon as real
                // multipatch data.
                falseMultiPatch = false ;

                // labelMode is true only when labels are visible and the shape has a non-empty
                // label; drawMultiPatchFromCache also reads it.
                labelMode = vparams.Labels.Visible &&
                            !(Utils.IsStringEmpty(_shp.GetLabel()));

                // A complex shape is not drawn itself: each subshape runs through this method with
                // the same _abort flag, and then the method returns.
                if (typ == DRAROVEL_ShapeType.Complex)
                {
                    // subshapes
                    comp = _shp as DRAROVEL_ShapeComplex;
                    n = comp.ShapesCount;
                    // The loop runs from 0 to ShapesCount-1, so a complex shape with no subshapes
                    // adds nothing.
                    for ( var i = 0 ; i <= n-1 ; i ++ )
                    {
                        // add subshapes to cache
                        addShapeToCache( comp.GetShape(i), ref _abort);
                    }
                    return ;
                }
                else if (
                    typ == DRAROVEL_ShapeType.Arc &&
                    oGIS.TwipsToPixels(_shp.Params.Line.Width) == 0
                  )
                {
                    // Arcs whose width rounds to zero pixels would be invisible, so they are
                    // skipped.
                    _abort = false;
                    return;
                }
                else if (typ == DRAROVEL_ShapeType.Polygon)
                {
                    // Polygons that fail isPolygonValid are skipped without touching the cache.
                    if (!isPolygonValid(_shp))
                    {
                        _abort = false;
                        return;
                    }
                    // On a TIN layer a polygon is rendered through the multipatch path;
                    // falseMultiPatch marks it so that no multipatch part descriptors or normals
                    // are read from it.
                    if (shpIsTin)
                    {
                        typ = DRAROVEL_ShapeType.MultiPatch;
                        falseMultiPatch = true;
                    }
                }

                // n keeps the current iVectorSmartSize. The layer's area or line smart size
                // replaces it while culling and simplification run, and it is restored after
                // doSimplify.
                n = iVectorSmartSize;
                if (typ == DRAROVEL_ShapeType.Polygon)
                {
                    iVectorSmartSize = oGIS.TwipsToPixels(currentVL.Params.Area.SmartSize);
                }
                else if (typ == DRAROVEL_ShapeType.Arc)
                {
                    iVectorSmartSize = oGIS.TwipsToPixels(currentVL.Params.Line.SmartSize);
                }

                // Extent culling applies only when simplification is on and the layer is not a
                // TIN.
                if ( !shpIsTin && bVectorSimplification ) // cut off
                {
                  if (
                      (typ != DRAROVEL_ShapeType.Point) &&
                      (typ != DRAROVEL_ShapeType.MultiPoint)
                     )
                  {   // it is not a point
                      // Non-point shapes whose 3D extent fails isShpVisible are dropped here.
                      if ( !isShpVisible( _shp.Extent3D, ref mindist )
                         )
                      {
                          return;
                      }
                  } 
                }

                // Polygons are clipped to cutVectExtentV only when not fully inside it; a polygon
                // fully inside is used as is, without a copy.
                if (typ == DRAROVEL_ShapeType.Polygon)
                {
                    // intersection
                    if ( !_shp.IsInsideExtent( cutVectExtentV, DRAROVEL_InsideType.Full ) )
                    {
                        shp = _shp.GetIntersection( cutVectExtentV, true ) ;
                    }
                    else
                    {
                        shp = _shp ;
                    }
                }
                else
                {
                    // Other types are clipped in the same way.
                    if ( !_shp.IsInsideExtent( cutVectExtentV, DRAROVEL_InsideType.Full ) )
                    {
                        shp = _shp.GetIntersection( cutVectExtentV, true ) ;
                    }
                    else
                    {
                        shp = _shp ;
                    }
                    if (shp == null)
                    {
                        if (shp != _shp)
                            Utils.FreeObject(ref shp);
                        _abort = false;
                        return;
                    }
                }

                // A polygon whose clip returned null falls back to the unclipped original, so it
                // is still drawn.
                if ( shp == null )
                    shp = _shp ;

                // Only arcs and polygons are simplified, and only when vector simplification is
                // enabled; other shapes pass through unchanged.
                if ( ((typ == DRAROVEL_ShapeType.Arc) ||
                      (typ == DRAROVEL_ShapeType.Polygon)) &&
                     bVectorSimplification )
                {
                    shp2 = doSimplify(shp) ;
                }
                else
                  shp2 = shp ;

                // Restores the smart size saved before the type-specific override.
                iVectorSmartSize = n;
               
                // The clipped copy is freed once simplification has produced a different object;
                // if shp2 is the clipped copy itself, it is kept until the end of the method.
                if ((shp != _shp) && (shp != shp2))
                    Utils.FreeObject(ref shp);
                if (shp2 == null)
                {
                    if (shp2 != _shp)
                        Utils.FreeObject(ref shp2);

                    return;
                }

                // The descriptor is built from the effective type, which may be MultiPatch for a
                // TIN polygon, together with the shape uid and the current layer.
                shp_lt = new DRAROVEL_Renderer3DShape(typ, _shp.Uid, currentVL );
                if (shp_lt == null)
                {
                    if (shp2 != _shp)
                        Utils.FreeObject(ref shp2);

                    return;
                }

                // shpNo counts the shapes that reached descriptor creation.
                ++ shpNo;

                // Ground and basement come from the layer parameters, and the Z/M scale and offset
                // come from the shape's own parameters.
                shp_lt.Ground = currentVL.Params.Ground;
                shp_lt.Basement = currentVL.Params.Basement;
                shp_lt.ScaleZ = _shp.Params.ScaleZ;
                shp_lt.FalseZ = _shp.Params.FalseZ;
                shp_lt.ScaleM = _shp.Params.ScaleM;
                shp_lt.FalseM = _shp.Params.FalseM;
                shp_lt.IsSelected = _shp.IsSelected;
                // The bitmap starts null, so the label step at the end runs only if
                // prepareLabelTexture fills it.
                shp_lt.LabelBitmap = null;

                // The label anchor is a point on the shape; it is projected to screen only when
                // visible within the clip extent.
                if (labelMode)
                {
                    ptg = _shp.PointOnShape();
                    if ( isPntVisibleShp3D(ptg, cutVectExtentV) )
                    {
                        ptg_ = mapToScreen(ptg);
                        // When rendering for print, screen coordinates are rescaled from the
                        // window to the output bitmap; for example, window width 800, output width
                        // 1600 and X 200 give 400.
                        if (printBmpImgSize != 0)
                        {
                            ptg_ = LorlaRel.RTL.__Global.Point((int)Utils.TruncS((printBmpOutSize.X * (double)ptg_.X) / (double)windowWidth),
                                                      (int)Utils.TruncS((printBmpOutSize.Y * (double)ptg_.Y) / (double)windowHeight));
                        }
                        prepareLabelTexture(ptg_, _shp, shp_lt);
                    }
                }
                // Style comes from the area parameters for MultiPatch and Polygon, the line
                // parameters for Arc and the marker parameters for points. A Clear pattern hides
                // the ceiling, a Clear outline pattern hides the walls, and textures load only for
                // non-empty bitmaps.
                switch (typ)
                {
                    case DRAROVEL_ShapeType.MultiPatch:
                        #region MultiPatch
                        shp_lt.Color        = vparams.Area.Color;
                        shp_lt.OutlineColor = vparams.Area.OutlineColor;
                        if (vparams.Area.Pattern == DRAROVEL_BrushStyle.Clear)
                            shp_lt.ShowCeiling  = false;
                        else
                            shp_lt.ShowCeiling  = true;
                        if (vparams.Area.OutlinePattern == DRAROVEL_BrushStyle.Clear)
                            shp_lt.ShowWalls    = false;
                        else
                            shp_lt.ShowWalls    = true;
                        if (DRAROVEL_Bitmap.IsNilOrEmpty(vparams.Area.Bitmap))
                        {
                        }
                        else
                        {
                            shp_lt.Texture = (oTextureHelper as DRAROVEL_RendererTextureHelper).loadTexture(e6J,
                                              vparams.Area.Bitmap);
                        }
                        if (DRAROVEL_Bitmap.IsNilOrEmpty(vparams.Area.OutlineBitmap))
                        {
                        }
                        else
                        {
                        shp_lt.OutlineTexture = (oTextureHelper as DRAROVEL_RendererTextureHelper).loadTexture(e6J,
                                              vparams.Area.OutlineBitmap);
                        }
                        #endregion MultiPatch
                        break;
                    case DRAROVEL_ShapeType.Polygon:
                        #region Polygon
                        shp_lt.Color        = vparams.Area.Color;
                        shp_lt.OutlineColor = vparams.Area.OutlineColor;
                        if (vparams.Area.Pattern == DRAROVEL_BrushStyle.Clear)
                            shp_lt.ShowCeiling  = false;
                        else
                            shp_lt.ShowCeiling  = true;
                        if (vparams.Area.OutlinePattern == DRAROVEL_BrushStyle.Clear)
                            shp_lt.ShowWalls    = false;
                        else
                            shp_lt.ShowWalls    = true;
                        if (DRAROVEL_Bitmap.IsNilOrEmpty(vparams.Area.Bitmap))
                        {
                        }
                        else
                        {
                            shp_lt.Texture = (oTextureHelper as DRAROVEL_RendererTextureHelper).loadTexture(e6J,
                                              vparams.Area.Bitmap);
                        }
                        if (DRAROVEL_Bitmap.IsNilOrEmpty(vparams.Area.OutlineBitmap))
                        {
                        }
                        else
                        {
                            shp_lt.OutlineTexture =
                                (oTextureHelper as DRAROVEL_RendererTextureHelper).loadTexture(e6J,
                                                                                           vparams.Area.OutlineBitmap);
                        }
                        #endregion Polygon
                        break;
                    case DRAROVEL_ShapeType.Arc:
                        #region Arc
                        shp_lt.Color        = vparams.Line.Color;
                        shp_lt.OutlineColor = vparams.Line.OutlineColor;
                        // Arc size is the line width converted from twips to pixels.
                        shp_lt.Size         = oGIS.TwipsToPixels(vparams.Line.Width);
                        if (vparams.Line.Pattern == DRAROVEL_BrushStyle.Clear)
                            shp_lt.ShowCeiling  = false;
                        else
                            shp_lt.ShowCeiling  = true;
                        if (vparams.Line.OutlinePattern == DRAROVEL_BrushStyle.Clear)
                            shp_lt.ShowWalls    = false;
                        else
                            shp_lt.ShowWalls    = true;
                        if (DRAROVEL_Bitmap.IsNilOrEmpty(vparams.Line.Bitmap))
                        {
                        }
                        else
                        {
                            shp_lt.Texture = (oTextureHelper as DRAROVEL_RendererTextureHelper).loadTexture(e6J,
                                              vparams.Line.Bitmap);
                        }
                        if (DRAROVEL_Bitmap.IsNilOrEmpty(vparams.Line.OutlineBitmap))
                        {
                        }
                        else
                        {
                            shp_lt.OutlineTexture =
                                (oTextureHelper as DRAROVEL_RendererTextureHelper).loadTexture(e6J,
                                                                                           vparams.Line.OutlineBitmap);
                        }
                        #endregion Arc
                        break;
                    case DRAROVEL_ShapeType.MultiPoint:
                        #region MultiPoint
                        shp_lt.Color        = vparams.Marker.Color;
                        shp_lt.OutlineColor = vparams.Marker.OutlineColor;
                        // Marker size is converted from twips to pixels, and the marker style is
                        // copied.
                        shp_lt.Size         = oGIS.TwipsToPixels(vparams.Marker.Size);
                        shp_lt.MarkerStyle  = vparams.Marker.Style;
                        if (vparams.Marker.Pattern == DRAROVEL_BrushStyle.Clear)
                            shp_lt.ShowCeiling = false;
                        else
                            shp_lt.ShowCeiling = true;
                        if (vparams.Marker.OutlinePattern == DRAROVEL_BrushStyle.Clear)
                            shp_lt.ShowWalls = false;
                        else
                            shp_lt.ShowWalls = true;

                        if (DRAROVEL_Bitmap.IsNilOrEmpty(vparams.Marker.Bitmap))
                        {
                        }
                        else
                        {
                            shp_lt.Texture = (oTextureHelper as DRAROVEL_RendererTextureHelper).loadTexture(e6J,
                                              vparams.Marker.Bitmap);
                        }
                        if (DRAROVEL_Bitmap.IsNilOrEmpty(vparams.Marker.OutlineBitmap))
                        {
                        }
                        else
                        {
                        shp_lt.OutlineTexture = (oTextureHelper as DRAROVEL_RendererTextureHelper).loadTexture(e6J,
                                              vparams.Marker.OutlineBitmap);
                        }
                        // Point clouds carry per-vertex colors into the descriptor.
                        if (_shp is DRAROVEL_ShapePointCloud)
                        {
                            shp_lt.VertexColors = (shp2 as DRAROVEL_ShapePointCloud).VertexColors ;
                        }
                        #endregion MultiPoint
                        break;
                    case DRAROVEL_ShapeType.Point:
                        #region Point
                        shp_lt.Color        = vparams.Marker.Color;
                        shp_lt.OutlineColor = vparams.Marker.OutlineColor;
                        shp_lt.Size         = oGIS.TwipsToPixels(vparams.Marker.Size);
                        shp_lt.MarkerStyle  = vparams.Marker.Style;
                        if (vparams.Marker.Pattern == DRAROVEL_BrushStyle.Clear)
                            shp_lt.ShowCeiling = false;
                        else
                            shp_lt.ShowCeiling = true;
                        if (vparams.Marker.OutlinePattern == DRAROVEL_BrushStyle.Clear)
                            shp_lt.ShowWalls = false;
                        else
                            shp_lt.ShowWalls = true;
                        if (DRAROVEL_Bitmap.IsNilOrEmpty(vparams.Marker.Bitmap))
                        {
                        }
                        else
                        {
                        shp_lt.Texture = (oTextureHelper as DRAROVEL_RendererTextureHelper).loadTexture(e6J,
                                              vparams.Marker.Bitmap);
                        }
                        if (DRAROVEL_Bitmap.IsNilOrEmpty(vparams.Marker.OutlineBitmap))
                        {
                        }
                        else
                        {
                        shp_lt.OutlineTexture = (oTextureHelper as DRAROVEL_RendererTextureHelper).loadTexture(e6J,
                                              vparams.Marker.OutlineBitmap);
                        }
                        #endregion Point
                        break;
                    // Any other type keeps the descriptor's default style.
                    default:
                        break;
                }

                #region 3d-render
                // Multipatch geometry is read straight from _shp, not from the clipped or
                // simplified shp2; a false result sets _abort. The label heights it returns are
                // stored on the descriptor.
                if (typ == DRAROVEL_ShapeType.MultiPatch)
                {
                    if (!drawMultiPatchFromCache(_shp, ref labelz, ref labelb))
                        _abort = true;
                    shp_lt.LabelZ = labelz;
                    shp_lt.LabelB = labelb;
                }
                else
                {
                    // Other types fill the descriptor from the clipped and simplified geometry and
                    // then draw it; drawShapeFromCache may set _abort.
                    prepareShapeGeometry(shp2, ref shp_lt);
                    drawShapeFromCache(shp_lt, ref _abort);
                }
                #endregion 3d-render

                // label
                if (shp_lt.LabelBitmap != null)
                {
                    // X6k grows by one entry for each labelled shape; for example, with 3 entries
                    // it is resized to 4 and index 3 is filled.
                    n = X6k == null ? 0 : X6k.Length;

                    if (n - 1 < 0) { Array.Resize(ref X6k, 1); }
                    else { var twres = n + 1; Array.Resize(ref X6k, twres); }

                    // The label record copies the values it needs, because the descriptor is freed
                    // right after.
                    X6k[n].Centroid = _shp.Centroid();
                    X6k[n].LabelZ = shp_lt.LabelZ;
                    X6k[n].LabelB = shp_lt.LabelB;
                    X6k[n].LabelSize = shp_lt.LabelSize;
                    X6k[n].LabelPos = _shp.Params.Labels.Position;
                    X6k[n].BitmapSize = shp_lt.BitmapSize;
                    // The texture size is computed on the device e6J from the label bitmap.
                    X6k[n].LabelTextureDX = __Global.GetTexSize(e6J,
                                                                shp_lt.LabelBitmap);
                } // labeling

                // The descriptor is always freed here; shp2 is freed only if it is a copy.
                Utils.FreeObject(ref shp_lt);
                if (shp2 != _shp)
                    Utils.FreeObject(ref shp2);
            }
        }

        /// <summary>
        /// Renders the label shield for _shp at the screen position _org and stores it on the
        /// descriptor. It returns without changing the descriptor when the label is empty, a
        /// duplicate is suppressed, the allocator refuses space, measuring yields nothing or
        /// rendering returns null.
        /// </summary>
        protected internal override void prepareLabelTexture(
            System.Drawing.Point _org,
            DRAROVEL_Shape     _shp,
            object _shp_lt /*DRAROVEL_Renderer3DShape*/
        )
        {
            DRAROVEL_ParamsLabel lp;
            String lab;
            DRAROVEL_Bitmap bmp;
            DRAROVEL_Renderer3DShape shplt;
            object shield;
            System.Drawing.Point shield_size;

            shield_size = LorlaRel.RTL.__Global.Point(0, 0);
            lp = _shp.Params.Labels;
            lab = _shp.GetLabel();

            if (Utils.IsStringEmpty(lab))
                return;
            // When duplicates are off, the first shape with a given text registers it in the
            // global label list; later shapes with the same text return here.
            if (!lp.Duplicates)
            {
                if (__Global.GisLabels().IsDuplicated(lab))
                    return;
                __Global.GisLabels().AddDuplicated(lab);
            }
            // Measuring comes first: shield_size receives the label size in pixels, and a null
            // result means there is nothing to render.
            shield =
                (oGIS.ViewerParent.ControlRenderer() as
                 DRAROVEL_RendererAbstract).MeasureShieldTexture(
                    _shp, ref shield_size);
            if (shield != null)
            {
                // The allocator reserves the screen rectangle from _org extended by the measured
                // size, keyed by the layer hash and shape uid; the last argument shrinks as Zoom
                // grows.
                if (lp.Allocator)
                {
                    if (!__Global.GisLabels().Allocate(
                            __Global.GisExtent(_org.X, _org.Y, _org.X + shield_size.X, _org.Y + shield_size.Y), _shp.Layer.GetHashCode(),
                            _shp.Uid, 1.5/oGIS.Zoom))
                    {
                      // FreeObject takes an object by reference, so the measured shield goes
                      // through a local variable and is freed when placement is refused.
                      object dispValue = shield;
                      Utils.FreeObject(ref dispValue);
                      shield = dispValue;

                        return;
                    }
                }

                // Rendering reuses the measured shield object and size from the step above.
                bmp = (oGIS.ViewerParent.ControlRenderer() as
                       DRAROVEL_RendererAbstract)
                .RenderShieldTexture(_shp, true, shield_size, shield);

                if (bmp == null)
                {
                    return;
                }
                // The signature types the descriptor as object, so it is cast back. BitmapSize
                // holds the bitmap's actual pixel size, while LabelSize holds the measured shield
                // size.
                shplt                   = _shp_lt as DRAROVEL_Renderer3DShape;
                shplt.BitmapSize        = LorlaRel.RTL.__Global.Point(bmp.Width, bmp.Height);
                shplt.LabelSize         = shield_size;
                shplt.LabelBitmap       = bmp;
            }
        }

        /// <summary>
        /// Projects a map point to screen pixels. The point is first placed in DEM frame units
        /// within gridsExt, then converted to scene coordinates spanning plus or minus baseSize in
        /// X and plus or minus baseSize*grdRatio in Y and shifted by dTurn and dFly. Finally it is
        /// projected through the device viewport and the matrices W6F, h62 and x6D.
        /// </summary>
        protected internal System.Drawing.Point mapToScreen(
            DRAROVEL_Point _ptg
            )
        {
            RawVector3 t, res;
            SharpDX.Viewport viewport;
            double minx, maxx, miny, maxy, wratio, hratio;
            System.Drawing.Point res2;
            double xx, yy;

            res2                = new System.Drawing.Point ();

            minx = -baseSize;
            maxx =  baseSize;
            miny =  -baseSize*grdRatio;
            maxy =  baseSize*grdRatio;
            // The ratios convert the dTurn and dFly scene offsets into frame units, so after
            // rescaling the offsets are added in scene units; scene X works out to -baseSize +
            // xx*2*baseSize/demFrameSize + dTurn.
            wratio = demFrameSize / (2.0*baseSize);
            hratio = demFrameSize / (2.0*maxy);

            // xx runs from 0 at XMin to demFrameSize at XMax. yy is 0 at YMax and demFrameSize at
            // YMin, so map north ends at the negative scene Y edge. Example: grid X 0..1000, frame
            // 512 and X 250 give xx 128; with baseSize 1 and dTurn 0, scene X is -0.5.
            xx = demFrameSize*(_ptg.X-gridsExt.XMin)/(gridsExt.XMax-gridsExt.XMin);
            yy = -demFrameSize*(_ptg.Y-gridsExt.YMax)/(gridsExt.YMax-gridsExt.YMin);

            t.X = (float)(minx+(xx + dTurn*wratio)*(maxx-minx)/(double)demFrameSize);
            t.Y  = (float)(miny+(yy + dFly*hratio)*(maxy-miny)/(double)demFrameSize);
            // Z is fixed at 0, so the label position is projected on the base plane and ignores
            // elevation.
            t.Z =  0.0f;
            LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.GetViewport(e6J, out viewport);
            __Global.Vec3Project(out res, t, viewport, W6F, h62, x6D);
            // Projected coordinates are rounded to the nearest pixel.
            res2.X = (int)(Utils.RoundS(res.X));
            res2.Y = (int)(Utils.RoundS(res.Y));

            return res2 ;
        }

        /// <summary>
        /// Builds mesh data for each multipatch part. For every part it converts the points to
        /// vertices with color, texture coordinates and normals, computes the part area, and passes
        /// the vertices to the add routine for the part type. It writes the label height to _lbz
        /// and _lbb. It returns true only for a real multipatch that has part descriptors;
        /// false-multipatch polygons and shapes without descriptors return false.
        /// </summary>
        protected internal Boolean drawMultiPatchFromCache(
            DRAROVEL_Shape _shp,
            ref double _lbz,
            ref double _lbb
          )
        {

            int part_no;
            DRAROVEL_Point3D p3d1, p3d2;
            DRAROVEL_Point ptg;
            Boolean result;
            int _hs, numNormals;
            RawVector3 norm; 
            // mdps carries all per-shape and per-part state, and is passed by reference to every
            // helper routine.
            var mdps = new T_multiPatchData();

            mdps._shp = _shp;
            mdps.dw = this;

            p3d1 = new DRAROVEL_Point3D();
            p3d2 = new DRAROVEL_Point3D();

            mdps.triMode = 0;
            // _hs starts at -1, so the first vertex gets index 0.
            _hs = -1;
            numNormals = 0;
            mdps.isnormal = false;
            mdps.isedge = false;
            result = false;
            mdps.isgdbtex = false;

            initMultiPatchData(ref mdps);

            if (falseMultiPatch)
            {
                result = false;
            }
            else
            {
                if ((mdps._shp as DRAROVEL_ShapeMultiPatch).HasPartDescriptors)
                {
                    result = true;
                }
                else
                {
                    // Without part descriptors the texture-coordinate branch never runs.
                    result = false;
                    mdps.isgdbtex = false;
                }
            }

            mdps.lparams = mdps._shp.Params;
            mdps.lp_falseZ = mdps.lparams.FalseZ;
            mdps.lp_falseM = mdps.lparams.FalseM;

            // The base color is the selection color for selected shapes, otherwise the area color.
            if (mdps._shp.IsSelected)
                mdps.cl = oGIS.SelectionGisColor;
            else
                mdps.cl = mdps._shp.Params.Area.Color;

            // The shape stays locked in projection mode while its points are read, and it is
            // unlocked after the part loop.
            mdps._shp.Lock(DRAROVEL_Lock.Projection);
            // Explicit ARGB colors are computed when descriptors exist or the layer ignores shape
            // parameters. Alpha comes from the selection transparency for selected shapes (50
            // gives 127). Otherwise a layer transparency other than 100 scales the color alpha (40
            // with alpha 200 gives 80). The outline color reuses the same alpha.
            if (result || mdps._shp.Layer.IgnoreShapeParams)
            {
                if (mdps._shp.IsSelected)
                    mdps.cl = oGIS.SelectionGisColor;
                else
                    mdps.cl = mdps._shp.Params.Area.Color;

                if (mdps._shp.IsSelected)
                    mdps.a = (Byte)Utils.TruncS((oGIS.SelectionTransparency / 100.0) * 255.0);
                else if (currentVL.Transparency != 100)
                    mdps.a = (UInt32)Utils.TruncS((currentVL.Transparency / 100.0) * mdps.cl.A);
                else
                    mdps.a = mdps.cl.A;
                mdps.r = mdps.cl.R;
                mdps.g = mdps.cl.G;
                mdps.b = mdps.cl.B;
                mdps.ar_color = (Int32)color2ARGB(mdps.a, mdps.r, mdps.g, mdps.b);
                mdps.cl = mdps._shp.Params.Area.OutlineColor;
                mdps.r = mdps.cl.R;
                mdps.g = mdps.cl.G;
                mdps.b = mdps.cl.B;
                mdps.ou_color = (Int32)color2ARGB(mdps.a, mdps.r, mdps.g, mdps.b);
            }
            // Zero colors fall back: the area color to cl, which holds the area color when the
            // branch above was skipped, and the outline color to the edges color.
            if (mdps.ar_color == 0)
                mdps.ar_color = (Int32)color2ARGB(mdps.cl.A, mdps.cl.R, mdps.cl.G, mdps.cl.B);
            if (mdps.ou_color == 0)
                mdps.ou_color = (Int32)color2ARGB(GetEdgesColor().A, GetEdgesColor().R, GetEdgesColor().G,
                                                     GetEdgesColor().B);

            // With descriptors, normals are enabled whenever the shape has them. Without
            // descriptors, per-part normals apply only when their count equals the part count, for
            // example 4 normals for 4 parts.
            if (result)
            {
                mdps.num_parts = (mdps._shp as DRAROVEL_ShapeMultiPatch).PartDescriptors.NumPartDescriptors;
                if ((mdps._shp as DRAROVEL_ShapeMultiPatch).HasNormals)
                {
                    mdps.isnormal = true;
                    numNormals = (mdps._shp as DRAROVEL_ShapeMultiPatch).Normals.NumNormals;
                }
            }
            else
            {
                mdps.num_parts = mdps._shp.GetNumParts();

                if (!falseMultiPatch)
                {
                    numNormals = (mdps._shp as DRAROVEL_ShapeMultiPatch).Normals.NumNormals;
                    if (numNormals > 0 && numNormals == mdps.num_parts)
                        mdps.isnormal = true;
                }
            }

            for (part_no = 0; part_no < mdps.num_parts; part_no++)
            {
                mdps.part_no = part_no;
                if (result)
                    readPartDescriptor(ref mdps, part_no);

                // Each part gets a buffer info entry, kind 10 for textured fill and 9 for plain
                // fill, with a material from partMaterial.
                if (mdps.isgdbtex)
                {
                    fillBufferInfoEntry(10 /*VectMeshTexFill*/, mdps._shp.Uid, part_no,
                                  partMaterial(ref mdps, (uint)mdps.ar_color));
                }
                else
                {
                    fillBufferInfoEntry(9 /*VectMeshFill*/, mdps._shp.Uid, part_no,
                                  partMaterial(ref mdps, (uint)mdps.ar_color));
                }

                mdps.ptype = mdps._shp.GetPartType(part_no);
                mdps.num_points = mdps._shp.GetPartSize(part_no);

                // The vertex array is reused across parts and resized to each part's point count.
                Array.Resize(ref mdps.pardata, mdps.num_points);
                // The area accumulators restart for every part.
                mdps.area = 0.0;
                mdps.arXY = 0.0;
                mdps.arXZ = 0.0;
                mdps.arYZ = 0.0;
                for (var point_no = 0; point_no < mdps.num_points; point_no++)
                {
                    mdps.ptg = mdps._shp.GetPoint3D(part_no, point_no);
                    // _hs is the vertex index across all parts. It indexes per-vertex normals, while
                    // the isnormal branch below indexes normals per part.
                    _hs++;
                    // M and Z values beyond plus or minus 1e30 are treated as no-data and zeroed
                    // before vertex conversion.
                    if ( (mdps.ptg.M<-1.0e30) || (mdps.ptg.M>1.0e30) )
                        mdps.ptg.M = 0 ;
                    if ( (mdps.ptg.Z<-1.0e30) || (mdps.ptg.Z>1.0e30) )
                        mdps.ptg.Z = 0 ;
                    // For ring-like parts, the cross products of consecutive points are summed in
                    // the XY, XZ and YZ planes; each sum is twice the signed projected area. A
                    // unit square from (0,0) via (1,0), (1,1) and (0,1) sums to 2 in XY. p3d2
                    // keeps the first point for the closing edge.
                    if ((mdps.ptype != DRAROVEL_PartType.TriangleStrip) &&
                        (mdps.ptype != DRAROVEL_PartType.TriangleFan) &&
                        (mdps.ptype != DRAROVEL_PartType.Triangle)
                        )
                    {
                        if (point_no == 0)
                        {
                            p3d2 = mdps.ptg;
                        }
                        else
                        {
                            mdps.arXY = mdps.arXY + (p3d1.X *mdps. ptg.Y - mdps.ptg.X * p3d1.Y);
                            mdps.arXZ = mdps.arXZ + (p3d1.X * mdps.ptg.Z - mdps.ptg.X * p3d1.Z);
                            mdps.arYZ = mdps.arYZ + (p3d1.Y * mdps.ptg.Z - mdps.ptg.Y * p3d1.Z);
                        }
                        p3d1 = mdps.ptg;
                    }
                    

                    // color setting
                    #region color

                    mdps.pardata[point_no] = pointToVertex(ref mdps, mdps.ptg);

                    // With descriptors and layer transparency at 100, stored vertex colors are
                    // used when present; otherwise every vertex gets ar_color.
                    if (result)
                    {
                        if (currentVL.Transparency != 100)
                        {
                            mdps.pardata[point_no].Color = (uint)mdps.ar_color;
                        }
                        else
                        {
                            if ((mdps._shp as DRAROVEL_ShapeMultiPatch).HasVertexColors)
                            {
                                mdps.pardata[point_no].Color
                                    =
                                    ((uint)(mdps._shp as
                                          DRAROVEL_ShapeMultiPatch).VertexColors.GetVertexColor(
                                        part_no, point_no));
                            }
                            else
                                mdps.pardata[point_no].Color = (uint)mdps.ar_color;
                        }
                    }
                    else
                    {
                        mdps.pardata[point_no].Color = (uint)mdps.ar_color;
                    }


                    if (result)
                    {
                        // Texture coordinates are read with a per-vertex stride td; for example,
                        // td 2 and point 3 read indices 6 and 7.
                        if (mdps.isgdbtex)
                        {
                            mdps.pardata[point_no].Tu =
                                (float)(mdps._shp as DRAROVEL_ShapeMultiPatch).Textures.GetTextureCoord(part_no,
                                                                                                        mdps.td * point_no);
                            mdps.pardata[point_no].Tv =
                                (float)
                                (mdps._shp as DRAROVEL_ShapeMultiPatch).Textures.GetTextureCoord(part_no, mdps.td * point_no + 1);
                        }

                        // Per-vertex normals are used while the normal count exceeds the running
                        // index. They are flipped when bLightVector is false and then normalized.
                        if (numNormals > _hs)
                        {
                            mdps.pardata[point_no].N.X =
                                (float)(mdps._shp as DRAROVEL_ShapeMultiPatch).Normals[_hs].X;
                            mdps.pardata[point_no].N.Y =
                                (float)(mdps._shp as DRAROVEL_ShapeMultiPatch).Normals[_hs].Y;
                            mdps.pardata[point_no].N.Z =
                                (float)(mdps._shp as DRAROVEL_ShapeMultiPatch).Normals[_hs].Z;
                            if (!bLightVector)
                            {
                                mdps.pardata[point_no].N.X = -mdps.pardata[point_no].N.X;
                                mdps.pardata[point_no].N.Y = -mdps.pardata[point_no].N.Y;
                                mdps.pardata[point_no].N.Z = -mdps.pardata[point_no].N.Z;
                            }

                            norm = mdps.pardata[point_no].N;
                            __Global.Vec3Normalize(out norm, norm);
                            mdps.pardata[point_no].N = norm;
                        }
                    }

                    // normal x,y,z position
                    if (!falseMultiPatch)
                    {
                        // When isnormal is set, the part's normal replaces the vertex normal; with
                        // descriptors and normals present, both blocks run and the part normal is
                        // the one kept.
                        if (mdps.isnormal)
                        {
                            mdps.pardata[point_no].N.X =
                                (float)(mdps._shp as DRAROVEL_ShapeMultiPatch).Normals[part_no].X;
                            mdps.pardata[point_no].N.Y =
                                (float)(mdps._shp as DRAROVEL_ShapeMultiPatch).Normals[part_no].Y;
                            mdps.pardata[point_no].N.Z =
                                (float)(mdps._shp as DRAROVEL_ShapeMultiPatch).Normals[part_no].Z;
                            if (!bLightVector)
                            {
                                mdps.pardata[point_no].N.X = -mdps.pardata[point_no].N.X;
                                mdps.pardata[point_no].N.Y = -mdps.pardata[point_no].N.Y;
                                mdps.pardata[point_no].N.Z = -mdps.pardata[point_no].N.Z;
                            }
                            norm = mdps.pardata[point_no].N;
                            __Global.Vec3Normalize(out norm, norm);
                            mdps.pardata[point_no].N = norm;
                        }
                    }
                    #endregion color
                }

                // An open ring gets its closing edge, from the last point back to the first,
                // before computePartArea runs.
                if ((mdps.ptype != DRAROVEL_PartType.TriangleStrip) &&
                    (mdps.ptype != DRAROVEL_PartType.TriangleFan) &&
                    (mdps.ptype != DRAROVEL_PartType.Triangle)
                    )
                {
                    if (!isPartClosed(ref mdps, mdps.num_points))
                    {
                        mdps.arXY = mdps.arXY + (mdps.ptg.X * p3d2.Y - p3d2.X * mdps.ptg.Y);
                        mdps.arXZ = mdps.arXZ + (mdps.ptg.X * p3d2.Z - p3d2.X * mdps.ptg.Z);
                        mdps.arYZ = mdps.arYZ + (mdps.ptg.Y * p3d2.Z - p3d2.Y * mdps.ptg.Z);
                    }
                    computePartArea(ref mdps);
                }

                // Triangle counts: a complete strip of n points gives n-2 triangles, otherwise
                // n-3; a fan of 6 points gives 4. Ring types go to the ring routines, and any
                // other type goes to addPolygonPart.
                switch(mdps.ptype)
                {
                    case DRAROVEL_PartType.InnerRing: // ring for multipatch
                        addInnerRing(ref mdps, mdps.num_points);
                        break;
                    case DRAROVEL_PartType.FirstRing: // ring for multipatch
                        addFirstRing(ref mdps, mdps.num_points);
                        break;
                    case DRAROVEL_PartType.Ring: // ring for multipatch
                        addRing(ref mdps, mdps.num_points);
                        break;
                    case DRAROVEL_PartType.TriangleStrip:
                        if (isStripComplete(ref mdps, mdps.num_points))
                            addTriangleStrip(ref mdps, mdps.num_points - 2);
                        else
                            addTriangleStrip(ref mdps, mdps.num_points - 3);
                        break;
                    case DRAROVEL_PartType.TriangleFan:
                        addTriangleFan(ref mdps, mdps.num_points - 2);
                        break;
                    case DRAROVEL_PartType.Triangle:
                        addTriangles(ref mdps, mdps.num_points);
                        break;
                    default:
                        addPolygonPart(ref mdps, mdps.num_points);
                        break;
                }
            }
            mdps._shp.Unlock();

            // text preparation for labels

            if (labelMode)
            {
                // The label anchor is the centroid raised to the shape's maximum Z; its vertex Z
                // is used for both label values.
                ptg = mdps._shp.Centroid();
                mdps.ptg = __Global.GisPoint3D(ptg.X, ptg.Y, mdps._shp.PointsZMax);
                _lbz = pointToVertex(ref mdps, mdps.ptg).P.Z;
                _lbb = _lbz;
            } else
            {
                _lbz = 0 ;
                _lbb = 0 ;
            }

            // The material list is emptied so that it does not carry over to the next shape.
            Array.Resize(ref mdps.mtrlinfo, 0);
            return result;
        }

        /// <summary>
        /// Uploads a filled textured triangle-list buffer as a mesh tile. _part selects the TR set
        /// (O6B, PTTR, info kind 4) or the TW set (N6i, PTTW, kind 3). The empty check and the
        /// final reset act on _buf, while the upload reads vTLBufTR or vTLBufTW directly. It
        /// returns 0, or throws on failure.
        /// </summary>
        protected internal int saveVTLBufT (
            Boolean _part,
            ref DRAROVEL_Renderer3DTextureTriangleListBuffer _buf
         )
        {
            int res;

            // An empty buffer creates no tile and leaves the counters unchanged.
            if (_buf.NumObjects == 0)
            {
                res = 0;
                return res;
            }

            if (_part)
            {
                res = addVectMeshTileT(ref meshVectTilesCounterTR, ref O6B, ref vTLBufTR,
                    (uint)vTLBufTR.NumObjects);
                // On failure the buffer is emptied, safeRendering is set and an exception is
                // thrown; the code reports this particular result as "Out of memory".
                if (res != 0)
                {
                  safeRendering = true ;
                  vTLBufTR.NumPoints = 0;
                  vTLBufTR.NumObjects = 0;
                  Array.Resize(ref vTLBufTR.TriLst, 0);
                    if (res == -2147024882)
                        throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_3D_FAIL), "Out of memory", 1);
                    else
                        throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_3D_FAIL), "saveVTLBufT", 1);
                }

                // The transparency array grows to the tile count, and the new last slot gets the
                // layer transparency scaled to 0..255; for example, 40 gives 102.
                Array.Resize(ref transpInfo.PTTR, meshVectTilesCounterTR) ;
                transpInfo.PTTR[meshVectTilesCounterTR-1] = (uint)(Utils.TruncS(currentVL.Transparency/100.0*255.0)) ;
                // The new tile is registered by its zero-based index.
                addVectorTilesInfo(4, meshVectTilesCounterTR-1) ;
            }
            else
            {
                res = addVectMeshTileT(ref meshVectTilesCounterTW, ref N6i, ref vTLBufTW,
                        (uint)vTLBufTW.NumObjects);
                if (res != 0)
                {
                    safeRendering = true;
                    vTLBufTW.NumPoints = 0;
                    vTLBufTW.NumObjects = 0;
                    Array.Resize(ref vTLBufTW.TriLst, 0);
                    if (res == -2147024882)
                        throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_3D_FAIL), "Out of memory", 1);
                    else
                        throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_3D_FAIL), "saveVTLBufT", 1);
                }
                Array.Resize(ref transpInfo.PTTW, meshVectTilesCounterTW);
                transpInfo.PTTW[meshVectTilesCounterTW - 1] = (uint)(Utils.TruncS(currentVL.Transparency / 100.0 * 255.0));
                addVectorTilesInfo(3, meshVectTilesCounterTW - 1);
            }

            // Only the counts are reset after a successful upload; the triangle array keeps its
            // allocation for reuse.
            _buf.NumPoints = 0;
            _buf.NumObjects = 0;

            res = 0;
            return res;
        }
    } 
} // namespace 
