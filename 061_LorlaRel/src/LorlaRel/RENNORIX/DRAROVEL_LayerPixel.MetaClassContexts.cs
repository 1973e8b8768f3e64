/*
 * Supports a raster layer that holds pixel or grid data in memory, using static helpers that take
 * small context structs by reference and read or update fields of the owning layer (ctx.self).
 * Colouring looks up a value in the altitude zones, can blend between zone centres and then
 * applies hill shading. The shading carries state in prevShadowValue and prevShadowDelta, so cells
 * must be coloured one after another along a line. reCalculateParameters first gets validity
 * factors and then sets the cell size and pixel scale. Other helpers copy another layer tile by
 * tile through scratch buffers, write grid windows into a temporary float file, resample grids and
 * widen FMinZ/FMaxZ.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Concurrent;
    using System.Data;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.IO;
    using System.Resources;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Data.Common;
    using System.Text;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using System.Windows.Media;
    using LorlaRel.RTL;

    using Activator = System.Activator;
    using Val       = System.Convert;
    using System.Security.Policy;
    using System.Drawing.Design;
    using System.Diagnostics.Tracing;

    /// <summary>
    //  Generic raster layer handling in-memory data (pixels or grid values).
    /// </summary>
    public partial class DRAROVEL_LayerPixel : DRAROVEL_Layer
    {
        #region .refs

            /// <summary>
            /// MetaClass.
            /// </summary>
            public class MetaClass : DRAROVEL_Layer.MetaClass
            {
                /// <summary>
                /// Instance
                /// </summary>
                public readonly static DRAROVEL_LayerPixel.MetaClass Instance = new DRAROVEL_LayerPixel.MetaClass( );
                /// <summary>
                /// .ctor
                /// </summary>
                protected internal MetaClass()
                {
                }

                /// <summary>
                /// Creates instance of shape.
                /// </summary>
                /// <returns>
                /// shape object
                /// </returns>
                public override System.Type ActualType()
                {
                    // Names DRAROVEL_LayerPixel as the concrete type of this metaclass, the same
                    // type that @new builds.
                    return typeof( DRAROVEL_LayerPixel );
                }

                /// <summary>
                /// Creates instance of shape.
                /// </summary>
                /// <returns>
                /// shape object
                /// </returns>
                public override object @new()
                {
                    // Each call returns a new layer made with the parameterless constructor; only
                    // the metaclass itself is shared through Instance.
                    return new DRAROVEL_LayerPixel( );
                }
            }
        #endregion

        #region contexts
            internal struct BufferedStreamContext
            {
                public DRAROVEL_BufferedFileStream stream;
            }

            internal struct IntArrayContext
            {
                public int[]           iarr;
                public DRAROVEL_LayerPixel self;
            }

            /// <summary>
            /// Used by recalculateMinMaxZ: _lock supplies grd, bounds, bitmap_width and
            /// bitmap_height, and self is the layer whose FMinZ/FMaxZ are widened.
            /// </summary>
            internal struct LockContext
            {
                public DRAROVEL_LayerPixelLock _lock;
                public DRAROVEL_LayerPixel     self;
            }

            /// <summary>
            /// _val is the raw value of the cell being coloured; shadowColor tests it against
            /// no-data and compares it with the previous cell's value stored on self.
            /// </summary>
            internal struct ColorContext
            {
                public float           _val;
                public DRAROVEL_LayerPixel self;
            }

            internal struct ScaleContext
            {
                public int             iwidth;
                public float[]         buf;
                public DRAROVEL_LayerPixel self;
                public int             oheight;
                public int             owidth;
                public float           scalePixX;
                public float           scalePixY;
                public int             ot;
                public int             ol;
            }

            /// <summary>
            /// val_f_x and val_f_y are outputs of calculateValidityFactors that
            /// reCalculateParameters reads afterwards; do_rot selects whether the viewer's rotated
            /// extent also scales the cell size.
            /// </summary>
            internal struct ParamsContext
            {
                public double          val_f_x;
                public double          val_f_y;
                public DRAROVEL_LayerPixel self;
                public bool            do_rot;
            }

            internal struct MapZoneContext
            {
                public DRAROVEL_MapZone    mzone;
                public DRAROVEL_LayerPixel self;
            }

            /// <summary>
            /// _tstart and _lstart place the destination window inside the full destination raster;
            /// scalex1 and scaley1 are destination pixels per source pixel; currLine is the source
            /// line read by weightedValue, and weight is scratch space.
            /// </summary>
            internal struct ResampleContext
            {
                public int       _tstart;
                public int       dstHeight;
                public float     scaley1;
                public int       srcHeight;
                public int       _lstart;
                public int       dstWidth;
                public float     scalex1;
                public int       srcWidth;
                public float[][] _srcGrid;
                public float[][] _dstGrid;
                public float     weight;
                public float[]   currLine;
            }

            internal struct RgbContext
            {
                public int             r;
                public DRAROVEL_LayerPixel self;
                public int             g;
                public int             b;
            }

            /// <summary>
            /// _grid feeds updateMinMaxZ; _extent, ow, oh and wgrid describe the window for
            /// writeGridToFile, which clips ow and oh in place.
            /// </summary>
            internal struct GridContext
            {
                public float[][]       _grid;
                public DRAROVEL_LayerPixel self;
                public DRAROVEL_Extent     _extent;
                public int             ow;
                public int             oh;
                public float[][]       wgrid;
            }

            /// <summary>
            /// pix and grid are scratch tile buffers that copyTiles allocates and then sets to
            /// null; self is the target and _layer is the source; trcolor is a 24-bit RGB value;
            /// _cs is the requested coordinate system.
            /// </summary>
            internal struct CopyContext
            {
                public int[]                   pix;
                public int                     trcolor;
                public DRAROVEL_LayerPixel         self;
                public float[][]               grid;
                public DRAROVEL_LayerPixel         _layer;
                public DRAROVEL_CSCoordinateSystem _cs;
            }
        #endregion contexts

        #region altitudeZonesColor
            /// <summary>
            /// Converts to HSL, multiplies only the lightness and converts back, so hue and
            /// saturation stay the same; lightness is clamped at 0 but not capped, e.g. 0.5 with
            /// factor 0.8 becomes 0.4.
            /// </summary>
            internal static DRAROVEL_Color adjustLightness(ref DRAROVEL_LayerPixel.ColorContext ctx,DRAROVEL_Color color,double factor)
            {
                var hue=(Double)(0);
                var saturation=(Double)(0);
                var lightness=(Double)(0);
                color.ToHSL(ref hue,ref saturation,ref lightness);
                var res=DRAROVEL_Color.FromHSL(((Single)(hue)),((Single)(saturation)),((Single)(LorlaRel.RTL.__Global.Max(0d,lightness*factor))));
                return res;
            }

            internal static DRAROVEL_Color shadowColor(ref DRAROVEL_LayerPixel.ColorContext ctx,DRAROVEL_Color color)
            {
                double delta;
                double angle;
                var shaded=color;
                DRAROVEL_Color res;
                // A cell counts as data only if it differs from both FNoDataValue and the -99999
                // sentinel.
                if((ctx._val!=ctx.self.FNoDataValue)&&(ctx._val!=-99999f))
                {
                    // The first cell of a run has no previous value, so it is treated as flat.
                    if(LorlaRel.RTL.__Global.IsNan(ctx.self.prevShadowValue)){delta=0;}
                    else
                    {
                        if(LorlaRel.RTL.__Global.IsNan(ctx.self.prevShadowDelta)){delta=0;}
                        else {delta=0.6666666666666666*ctx.self.prevShadowDelta+0.3333333333333333*(ctx._val-ctx.self.prevShadowValue);}
                        ctx.self.prevShadowDelta=delta;
                    }
                    // Slope angle in degrees of delta over sizeShadow, scaled by FShadowAngle,
                    // with falling slopes scaled 1.5 times harder. With delta equal to sizeShadow
                    // and FShadowAngle 90, the angle is 45 and gives 0.5, so the lightness factor
                    // is 1.3. The mirrored case gives -0.75, so the factor is 0.05. Flat ground
                    // gets 0.8.
                    angle=LorlaRel.RTL.__Global.RadToDeg(LorlaRel.RTL.__Global.ArcTan2(delta,ctx.self.sizeShadow));
                    if(delta>0){angle=angle/ctx.self.FShadowAngle;}
                    else if(delta<0){angle=angle/ctx.self.FShadowAngle*3/2;}
                    else {angle=0;}
                    shaded=adjustLightness(ref ctx,shaded,0.8+angle);
                    res=DRAROVEL_Color.FromARGB(shaded.A,shaded.R,shaded.G,shaded.B);
                }
                else
                {
                    // A no-data cell breaks the run: the delta is reset so that the next data cell
                    // restarts its smoothing, and the colour passes through unshaded.
                    ctx.self.prevShadowDelta=Double.NaN;
                    res=shaded;
                }
                // Stored for every cell, no-data included, because the next call depends on this
                // value.
                ctx.self.prevShadowValue=ctx._val;
                return res;
            }

            // Get color depending on altitude zones
            //  val         processed value
            //  idx         index

            internal static DRAROVEL_Color altitudeZonesColor(ref DRAROVEL_LayerPixel.ColorContext ctx,Single val,ref Int32 idx)
            {
                // Zones are searched as sorted ranges, each running from MinVal (inclusive) to
                // MaxVal (exclusive).
                var count=(Int32)(ctx.self.altitudeZones!=null?ctx.self.altitudeZones.Length:0);
                var last=count-1;
                var mid=0;
                var below=false;
                var above=false;
                var minVal=(Single)(0);
                var maxVal=(Single)(0);
                var lo=0;
                var hi=last;
                while(lo<=hi)
                {
                    // idx works as a hint: a non-negative value, such as the previous cell's zone,
                    // is probed first and then cleared so that later probes halve the range. On a
                    // hit, idx is set to the found zone for the caller to pass in again.
                    if(idx>=0){mid=idx;idx=-1;}else {mid=(hi+lo)/2;}
                    minVal=ctx.self.altitudeZones[mid].MinVal;
                    maxVal=ctx.self.altitudeZones[mid].MaxVal;
                    // unchanged value
                    if(__Global.GisIsSameValue(minVal,maxVal,ctx.self.FZTolerance)&&__Global.GisIsSameValue(minVal,val,ctx.self.FZTolerance)){below=false;above=false;break;}
                    below=val<minVal;above=val>=maxVal;
                    if(below){hi=mid-1;}else {if(above){lo=mid+1;}else {break;}}
                }
                DRAROVEL_Color res;
                // Accepts a value inside a zone, or one equal to the top of the last zone within
                // tolerance, so the highest bound is inclusive. Any other value gets colorNoData.
                if((!below&&!above)||(__Global.GisIsSameValue(val,maxVal,ctx.self.FZTolerance)&&(mid==last)))
                {
                    idx=mid;
                    if(ctx.self.u5fC)
                    {
                        var center=(minVal+maxVal)/2;
                        int fromIdx;
                        int toIdx;
                        Single fromVal;
                        Single toVal;
                        // Below the zone centre, the colour blends from the previous zone's centre
                        // to this centre; above it, from this centre to the next zone's centre. At
                        // either end the index clamps, so both ends share one colour. For example,
                        // zones [0,10) and [10,20) with val 12 blend between 5 and 15.
                        if(val<center)
                        {
                            fromIdx=LorlaRel.RTL.__Global.Max(0,mid-1);
                            toIdx=mid;
                            fromVal=(ctx.self.altitudeZones[fromIdx].MinVal+ctx.self.altitudeZones[fromIdx].MaxVal)/2;
                            toVal=center;
                        }
                        else
                        {
                            fromIdx=mid;
                            toIdx=LorlaRel.RTL.__Global.Min(last,mid+1);
                            fromVal=center;
                            toVal=(ctx.self.altitudeZones[toIdx].MinVal+ctx.self.altitudeZones[toIdx].MaxVal)/2;
                        }
                        res=__Global.GradientColor(ctx.self.altitudeZones[fromIdx].@Color,ctx.self.altitudeZones[toIdx].@Color,fromVal,toVal,val,DRAROVEL_ColorInterpolationMode.@RGB,1);
                    }else {res=ctx.self.altitudeZones[mid].@Color;}
                    // Shading is applied after the zone colour or the blend is chosen.
                    if(ctx.self.isShadow){res=shadowColor(ref ctx,res);}
                }else {res=ctx.self.colorNoData;}
                return res;
            }
        #endregion altitudeZonesColor

        #region reCalculateParameters
            //
            // Takes parameters of the blank BitMap - _ this and recalculates them.
            // 
            internal static void reCalculateParameters(ref DRAROVEL_LayerPixel.ParamsContext ctx)
            {
                // horizontal and vertical resizing (captures the area outside the validity extent)
                double val_f;
                DRAROVEL_Extent Val_extGRS;
                double GRS_val_f_x, GRS_val_f_y;

                // The extent size comes from FProjectedExtent; if either side is zero or negative
                // the method returns and leaves every parameter unchanged.
                var extentwidth  = ctx.self.FProjectedExtent.XMax - ctx.self.FProjectedExtent.XMin;
                var extentheight = ctx.self.FProjectedExtent.YMax - ctx.self.FProjectedExtent.YMin;

                if (( extentwidth <= 0 ) || ( extentheight <= 0 ))
                    return ;

                // Must run first, because val_f_x and val_f_y feed the cell and bitmap sizes
                // below.
                calculateValidityFactors(ref ctx);

                if (ctx.do_rot)
                {
                    // Each factor is the rotated bounding box size divided by the base extent
                    // size, so a rotation that widens the box enlarges the cells in proportion.
                    Val_extGRS = ctx.self.Viewer.Ref.RotatedExtent( ctx.self.baseProjectedExtent ) ;
                    GRS_val_f_x = ( Val_extGRS.XMax - Val_extGRS.XMin ) / ( ctx.self.baseProjectedExtent.XMax - ctx.self.baseProjectedExtent.XMin ) ;
                    GRS_val_f_y = ( Val_extGRS.YMax - Val_extGRS.YMin ) / ( ctx.self.baseProjectedExtent.YMax - ctx.self.baseProjectedExtent.YMin ) ;
                } 
                else
                {
                    GRS_val_f_x = 1;
                    GRS_val_f_y = 1;
                }

                double gcw = 0.0;
                double gch = 0.0;
                double bmpw = 0.0;
                double bmph = 0.0;

                // A non-positive base cell width sets both the cell and bitmap widths to 1 instead
                // of scaling them.
                if (ctx.self.baseCellWidth > 0)
                {
                    gcw = ctx.self.baseCellWidth * ctx.val_f_x * GRS_val_f_x;
                    bmpw = ctx.self.FBitWidth * ctx.val_f_x * GRS_val_f_x;
                } 
                else
                {
                    gcw = 1;
                    bmpw = 1;
                }

                if (ctx.self.baseCellHeight > 0)
                {
                    gch = ctx.self.baseCellHeight * ctx.val_f_y * GRS_val_f_y;
                    bmph = ctx.self.FBitHeight * ctx.val_f_y * GRS_val_f_y;
                } 
                else
                {
                    gch = 1;
                    bmph = 1;
                }

                var gcs    = gcw * gch;
                var bmpsize = bmpw * bmph;

                // Keeps the cell area but reshapes it to match the extent's aspect ratio. For
                // example, area 100 on a 200x100 extent gives width sqrt(200) = 14.14, which
                // rounds to 14, and height 100/14.14 = 7.07, which rounds to 7.
                val_f = LorlaRel.RTL.__Global.Sqrt( (gcs * extentwidth / extentheight)  );
                double cbmp = LorlaRel.RTL.__Global.Sqrt((bmpsize * extentwidth / extentheight)  );

                ctx.self.FCellWidth = (Int32)( LorlaRel.RTL.__Global.RoundS( val_f ) ) ;
                ctx.self.FCellHeight = (Int32)( LorlaRel.RTL.__Global.RoundS( gcs / val_f ) );
                // Map units per pixel. scaleY is negative because rows run from top to bottom. For
                // example, a bitmap area of 20000 on a 200x100 extent gives 200x100 pixels, so
                // scaleX is 1 and scaleY is -1.
                ctx.self.scaleX = extentwidth / LorlaRel.RTL.__Global.RoundS( cbmp );
                ctx.self.scaleY = -extentheight / LorlaRel.RTL.__Global.RoundS( bmpsize / cbmp );
            }

            internal static void calculateValidityFactors(ref DRAROVEL_LayerPixel.ParamsContext ctx)
            {
                // Both factors default to 1 and stay 1 when there is no viewer or the layer's CS
                // is unknown.
                ctx.val_f_x = 1;
                ctx.val_f_y = 1;

                if (ctx.self.Viewer == null)
                    return;

                if (ctx.self.CS is DRAROVEL_CSUnknownCoordinateSystem)
                    return;

                DRAROVEL_CSCoordinateSystem grs = ctx.self.Viewer.Ref.CS;

                // Applies only when no transform is active and the viewer uses a projected system.
                if ((!ctx.self.activeTransform) &&
                    (grs is DRAROVEL_CSProjectedCoordinateSystem))
                {
                    DRAROVEL_CSProjectedCoordinateSystem ctr = grs as DRAROVEL_CSProjectedCoordinateSystem;

                    var validity = ctr.ValidityExtentWGS;
                    var layerExt = ctx.self.CS.ExtentToWGS(ctx.self.FExtent);

                    // The factor is the share of the layer's WGS extent that lies inside the
                    // projection's validity area. For example, a 20° wide layer with a 10° overlap
                    // gets 0.5. If the overlap has no width on an axis, that axis keeps 1.
                    validity = __Global.GisCommonExtent(validity, layerExt);

                    if (validity.XMax != validity.XMin)
                        ctx.val_f_x = (validity.XMax - validity.XMin) / (layerExt.XMax - layerExt.XMin);

                    if (validity.YMax != validity.YMin)
                        ctx.val_f_y = (validity.YMax - validity.YMin) / (layerExt.YMax - layerExt.YMin);
                }
            }
        #endregion


        #region drawPixel


            //
            // Clears pixels of the transparent color.
            // 
            internal static void makePixelsTransparent(ref DRAROVEL_LayerPixel.CopyContext ctx)
            {
                // A null buffer gives last = -1, so the loop does nothing.
                var last=(Int32)((ctx.pix!=null?ctx.pix.Length:0)-1);
                for(var i=0;i<=last;i++)
                {    
                    // convert pixels of the transparent color to transparent
                    if((ctx.pix[i]&16777215)==ctx.trcolor){ctx.pix[i]=0;}
                }
            }
            // Copies the layer data in tiles of at most 1024x1024.
            internal static void copyTiles(ref DRAROVEL_LayerPixel.CopyContext ctx)
            {
                // Without a temporary file stream there is nowhere to store the copy, so the
                // method does nothing.
                if(ctx.self.tempFileStream==null){return;}

                // Dims
                var tileHeight=(Int32)(ctx.self.FBitHeight>1024?1024:ctx.self.FBitHeight);
                // Tiles are at most 1024 pixels on a side, and a partial remainder adds one more
                // full-size tile. For example, a width of 2500 gives 2 full tiles plus one more, 3
                // columns, and the last one extends past the right edge.
                var tileWidth=(Int32)(ctx.self.FBitWidth>1024?1024:ctx.self.FBitWidth);
                var cols=(Int32)(ctx.self.FBitWidth/tileWidth);
                var restWidth=(Int32)(ctx.self.FBitWidth%tileWidth);
                if(restWidth>0){restWidth=0;cols++;}
                var rows=(Int32)(ctx.self.FBitHeight/tileHeight);
                var restHeight=(Int32)(ctx.self.FBitHeight%tileHeight);
                if(restHeight>0){rows++;}
                var live_ext=(DRAROVEL_Extent)(new DRAROVEL_Extent());
                // Map units per pixel of this layer; tile extents step from the top-left corner by
                // whole tiles in these units.
                var cw=(Double)((ctx.self.FExtent.XMax-ctx.self.FExtent.XMin)/ctx.self.FBitWidth);
                var ch=(Double)((ctx.self.FExtent.YMax-ctx.self.FExtent.YMin)/ctx.self.FBitHeight);

                // one tile for whole layer
                if(cols==0){cols=1;tileWidth=restWidth;}

                try
                {
                    // One grid buffer is allocated and reused for every tile.
                    if(ctx.self.FIsGridImage)
                    {
                        ctx.grid=new Single[tileHeight][];
                        for(var line=0;line<=tileHeight-1;line++){ctx.grid[line]=new Single[tileWidth];}
                        for(var row=0;row<=rows-1;row++)
                        {                            
                            live_ext.YMax=ctx.self.FExtent.YMax-row*(tileHeight*ch);
                            live_ext.YMin=live_ext.YMax-tileHeight*ch;
                            for(var col=0;col<=cols-1;col++)
                            {                        
                                live_ext.XMin=ctx.self.FExtent.XMin+col*(tileWidth*cw);
                                live_ext.XMax=live_ext.XMin+tileWidth*cw;
                                // For each tile: fill it with no-data, read this layer's own
                                // values first if it has been modified, then read the source
                                // layer's values into the same buffer, and PutGrid stores the
                                // result.
                                ctx.self.setNoDataTable(ctx.grid);
                                if(ctx.self.FIsModified)
                                {
                                    ctx.self.getGridData(live_ext,ctx.grid);
                                }
                                ctx._layer.getGridData(live_ext,ctx.grid);
                                ctx.self.PutGrid(live_ext,ctx.grid);
                            }
                        }
                    }
                    else
                    {
                        // One buffer of a single tile's size is reused for every bitmap tile.
                        System.Array.Resize<Int32>(ref ctx.pix,tileWidth*tileHeight);
                        for(var row=0;row<=rows-1;row++)
                        {
                            live_ext.YMax=ctx.self.FExtent.YMax-row*(tileHeight*ch);
                            live_ext.YMin=live_ext.YMax-tileHeight*ch;
                            for(var col=0;col<=cols-1;col++)
                            {
                                live_ext.XMin=ctx.self.FExtent.XMin+col*(tileWidth*cw);
                                live_ext.XMax=live_ext.XMin+tileWidth*cw;
                                // At this point the buffer still holds the previous tile's pixels,
                                // or zeros for the first tile.
                                makePixelsTransparent(ref ctx);
                                ctx.self.getBitmapData(live_ext,ctx.pix,tileWidth,tileHeight);
                                ctx._layer.getBitmapData(live_ext,ctx.pix,tileWidth,tileHeight);
                                ctx.self.putBitmapRawData(live_ext,ctx.pix,tileWidth,tileHeight);
                            }
                        }
                    }
                }
                finally
                {
                    // Releases the scratch buffer of whichever branch ran, even when copying
                    // throws.
                    if(ctx.self.FIsGridImage)
                    {
                        ctx.grid=null;
                    }else 
                    {
                        ctx.pix = null;
                    }
                }
            }
            // Copies properties of the source layer.
            // Sets CS to the first on the following list:
            //  1. Parameter CS (not null)
            //  2. DRAROVEL_LayerPixel.outCS (not null)
            //  3. Viewer.Ref.CS (viewer is not null)
            //  4. layer's current CS.
            internal static void copyParameters(ref DRAROVEL_LayerPixel.CopyContext ctx)
            {
                // The requested CS is taken only if the source CS can convert to it; otherwise the
                // fallbacks listed above apply in order.
                if((ctx._cs!=null)&&(ctx._layer.CS.CanConvert(ctx._cs)))
                {
                    ctx.self.CS=ctx._cs;
                }else {if(ctx._layer.outCS!=null){
                    ctx.self.CS=ctx._layer.outCS;}else {if(ctx._layer.Viewer!=null){
                    ctx.self.CS=ctx._layer.Viewer.Ref.CS;}else {
                    ctx.self.CS=ctx._layer.CS;}}}
                ctx.self.isHistogram=false;
                ctx.self.isInverted=ctx._layer.isInverted;
                ctx.self.makeTransparent=ctx._layer.makeTransparent;
                ctx.self.makeTransparent=true;
                ctx.self.isShadow=ctx._layer.isShadow;
                ctx.self.realBitCount=24;
                Int32 i=0;
                var last=(Int32)(255);
                // Copies the 256-entry per-channel transparency tables and the corRGB table
                // element by element; both layers must hold at least 256 entries.
                for(i=0;i<=last;i++){ctx.self.redTransp[i]=ctx._layer.redTransp[i];}
                last=255;
                for(i=0;i<=last;i++){ctx.self.greenTransp[i]=ctx._layer.greenTransp[i];}
                last=255;
                for(i=0;i<=last;i++){ctx.self.blueTransp[i]=ctx._layer.blueTransp[i];}
                last=255;
                for(i=0;i<=last;i++){ctx.self.corRGB[i]=ctx._layer.corRGB[i];}
            }
        #endregion drawPixel

        #region undoChange
            internal static void updateMinMaxZ(ref DRAROVEL_LayerPixel.GridContext ctx)
            {
                // A null grid is a no-op. The column count comes from the first row, so every row
                // must be at least that long.
                if(ctx._grid==null){return;}
                var rows=(Int32)(ctx._grid.Length);
                var cols=(Int32)(ctx._grid[0]!=null?ctx._grid[0].Length:0);
                for(var row=0;row<=rows-1;row++)
                {
                    var line=ctx._grid[row];
                    for(var col=0;col<=cols-1;col++)
                    {
                        // Skips no-data and -99999 cells. The range is only widened from the
                        // current FMinZ/FMaxZ and never reset.
                        if((line[col]!=ctx.self.FNoDataValue)&&(line[col]!=-99999f))
                        {
                            if(line[col]<ctx.self.FMinZ)
                            {
                                ctx.self.FMinZ=line[col];
                            }
                            if(line[col]>ctx.self.FMaxZ)
                            {
                                ctx.self.FMaxZ=line[col];
                            }
                        }
                    }
                }
            }

            // Adds value to the Temporary File.
            internal static void writeGridToFile(ref DRAROVEL_LayerPixel.GridContext ctx)
            {
                if(ctx.self.tempFileStream==null){return;}
                long pos=0;
                int fileRow,gridRow;
                // If the window starts below the layer's top, the file row is offset; otherwise
                // the skipped grid rows are. -scaleY is the positive pixel height. For example, a
                // layer YMax of 1000, a window YMax of 990 and scaleY -2 give fileRow 5.
                if(ctx.self.FExtent.YMax>=ctx._extent.YMax)
                {fileRow=(Int32)(LorlaRel.RTL.__Global.RoundS((ctx.self.FExtent.YMax-ctx._extent.YMax)/(-(ctx.self.scaleY))));gridRow=0;
                }else {fileRow=0;gridRow=(Int32)(LorlaRel.RTL.__Global.RoundS((ctx._extent.YMax-ctx.self.FExtent.YMax)/(-(ctx.self.scaleY))));}
                int fileCol,gridCol;
                // Columns follow the same rule using XMin and scaleX.
                if(ctx._extent.XMin>=ctx.self.FExtent.XMin)
                {fileCol=(Int32)(LorlaRel.RTL.__Global.RoundS((ctx._extent.XMin-ctx.self.FExtent.XMin)/ctx.self.scaleX));gridCol=0;
                }else {fileCol=0;gridCol=(Int32)(LorlaRel.RTL.__Global.RoundS((ctx.self.FExtent.XMin-ctx._extent.XMin)/ctx.self.scaleX));}
                // Clips the window so that it does not run past the layer's right or bottom edge;
                // the clipped sizes are written back into ctx.
                if(ctx.ow+fileCol>ctx.self.FBitWidth)
                {ctx.ow=ctx.self.FBitWidth-fileCol;}
                if(ctx.oh+fileRow>ctx.self.FBitHeight)
                {ctx.oh=ctx.self.FBitHeight-fileRow;}
                if((ctx.ow>0)&&(ctx.oh>0))
                {
                    // The file holds FBitWidth floats of 4 bytes per row, in row-major order;
                    // 64-bit arithmetic keeps large rasters from overflowing. For example, width
                    // 3000, row 5 and column 10 give 4*15010 = 60040.
                    pos=4L*(((Int64)ctx.self.FBitWidth)*((Int64)fileRow)+fileCol);
                    var lastRow=(Int32)(gridRow+ctx.oh-1);
                    for(var row=gridRow;row<=lastRow;row++)
                    {
                        // Seeks to each row's start, then writes ow floats one after another.
                        ctx.self.tempFileStream.Position=pos;
                        var lastCol=(Int32)(gridCol+ctx.ow-1);
                        for(var col=gridCol;col<=lastCol;col++)
                        {
                            // Four bytes per float, in the machine's byte order.
                            var bytes=System.BitConverter.GetBytes(ctx.wgrid[row][col]);
                            ctx.self.tempFileStream.Write(bytes,(bytes!=null?bytes.Length:0));
                        }
                        // Moves to the same column in the next file row.
                        pos+=ctx.self.FBitWidth*4;
                    }
                }
            }
        #endregion undoChange

        #region resample

            internal static void resampleNearest(ref DRAROVEL_LayerPixel.ResampleContext ctx)
            {
                Int32 srcRow=0;
                Int32 srcCol=0;
                // Rows and columns count in full-destination coordinates starting at
                // _tstart/_lstart; the source index is trunc(index / scale), clamped to the last
                // source row or column. For example, scale 2.5 and row 7 give 2.8, so source row
                // 2.
                var lastRow=(Int32)(ctx.dstHeight+ctx._tstart-1);
                for(var row=ctx._tstart;row<=lastRow;row++)
                {
                    srcRow=(Int32)(LorlaRel.RTL.__Global.TruncS(((Double)(row))/((Double)(ctx.scaley1))));
                    if(srcRow>=ctx.srcHeight)
                    {srcRow=ctx.srcHeight-1;}
                    var lastCol=(Int32)(ctx.dstWidth+ctx._lstart-1);
                    for(var col=ctx._lstart;col<=lastCol;col++)
                    {
                        srcCol=(Int32)(LorlaRel.RTL.__Global.TruncS(((Double)(col))/((Double)(ctx.scalex1))));
                        if(srcCol>=ctx.srcWidth)
                        {srcCol=ctx.srcWidth-1;}
                        // A -99999 source cell leaves the destination cell as it was.
                        if(ctx._srcGrid[srcRow][srcCol]!=-99999f)
                        {
                            ctx._dstGrid[row-ctx._tstart][col-ctx._lstart]=ctx._srcGrid[srcRow][srcCol];
                        }
                    }
                }
            }
            // weighted value of the current line; -99999 when no data prevails
            internal static Single weightedValue(ref DRAROVEL_LayerPixel.ResampleContext ctx,Int32 count,TGridContributor[] contributors)
            {
                var sum=(Single)(0);
                var validWeight=(Single)(0);
                var noDataWeight=(Single)(0);
                for(var i=0;i<=count-1;i++)
                {
                    ctx.weight=contributors[i].weight;
                    var pixel=(Int32)(contributors[i].pixel_idx);
                    // Contributors with a negative pixel index are ignored.
                    if(pixel>=0)
                    {
                        if(ctx.currLine[pixel]==-99999f)
                        {
                            noDataWeight+=ctx.weight;
                        }else {validWeight+=ctx.weight;sum+=ctx.currLine[pixel]*ctx.weight;}
                    }
                }
                Single res;
                // No-data wins ties: weights of 0.5 valid and 0.5 no-data give -99999. Weights of
                // 0.6 on value 10 and 0.4 on value 20 give 14 after dividing by the valid weight
                // of 1.
                if(noDataWeight<validWeight)
                {
                    // A zero valid weight can only get here with negative no-data weights; the raw
                    // sum is then returned.
                    if(validWeight==0)
                    {res=sum;}else {res=sum/validWeight;}
                }else {res=-99999f;}
                return res;
            }
        #endregion resample
        #region recalculateMinMaxZ

            // Updates the Z range from the locked area.

            internal static void recalculateMinMaxZ(ref DRAROVEL_LayerPixel.LockContext ctx)
            {
                var initialized=(Boolean)(false);
                // grd must have at least one row, since its first line sets the width.
                var firstLine=ctx._lock.grd[0];
                var width=(Int32)(firstLine!=null?firstLine.Length:0);
                int left,right;
                // A lock buffer spanning the full layer width is addressed in layer columns, so
                // only the bounds columns are scanned, up to bitmap_width - 1. Otherwise columns 0 to bitmap_width -
                // 1 are scanned.
                if(width==ctx.self.FBitWidth)
                {
                    left=ctx._lock.bounds.Left;
                    if(ctx._lock.bounds.Right<ctx._lock.bitmap_width){right=ctx._lock.bounds.Right;}else {right=ctx._lock.bitmap_width-1;}
                }else {left=0;right=ctx._lock.bitmap_width-1;}
                var lines=ctx._lock.grd;
                var height=(Int32)(lines!=null?lines.Length:0);
                int top,bottom;
                // Rows follow the same rule, with bitmap_height as the limit.
                if(height==ctx.self.FBitHeight)
                {
                    top=ctx._lock.bounds.Top;
                    if(ctx._lock.bounds.Bottom<ctx._lock.bitmap_height){bottom=ctx._lock.bounds.Bottom;}else {bottom=ctx._lock.bitmap_height-1;}
                }else {top=0;bottom=ctx._lock.bitmap_height-1;}
                for(var row=top;row<=bottom;row++)
                {
                    for(var col=left;col<=right;col++)
                    {
                        // Only cells equal to NoDataValue are skipped; the -99999 sentinel is not
                        // tested here.
                        if(ctx._lock.grd[row][col]!=ctx.self.NoDataValue)
                        {
                            // The first valid cell is still compared with the existing
                            // FMinZ/FMaxZ, so this only widens the current range. Later cells use
                            // else-if, which needs min ≤ max.
                            if(!initialized)
                            {
                                if(ctx._lock.grd[row][col]<ctx.self.FMinZ)
                                {
                                    ctx.self.FMinZ=ctx._lock.grd[row][col];
                                }
                                if(ctx._lock.grd[row][col]>ctx.self.FMaxZ)
                                {
                                    ctx.self.FMaxZ=ctx._lock.grd[row][col];
                                }
                                initialized=true;
                            }else {if(ctx._lock.grd[row][col]<ctx.self.FMinZ)
                                {
                                    ctx.self.FMinZ=ctx._lock.grd[row][col];
                                }else {if(ctx._lock.grd[row][col]>ctx.self.FMaxZ)
                                {
                                    ctx.self.FMaxZ=ctx._lock.grd[row][col];
                                }}}
                        }
                    }
                }
            }
        #endregion recalculateMinMaxZ

    }

}
