/*
 * Exposes a CADRG table-of-contents file as one RGB pixel layer built from many child sub-layers.
 * setUp creates a DRAROVEL_FileCADRGDecoder, either from Path or from the ReadFrameEvent handler
 * if one is attached before setUp. It then makes one global::Internal.BKL sub-layer per frame-set
 * or boundary rectangle record and merges their extents and scales into this layer's size.
 * Painting, grid sampling and point lookup pass through to the sub-layers, and each sub-layer
 * first gets this layer's viewer and parameters. Grid display state and the transparent colour are
 * also pushed down to every sub-layer.
 */
using System;
using System.Collections.Generic;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using static LorlaRel.RTL.__Global;
using static LorlaRel.RENNORIX.__Global;

namespace LorlaRel.RENNORIX
{
	public class DRAROVEL_LayerCADRG : DRAROVEL_LayerPixel
	{
		#region event (internal)
		/// <summary>
		/// Combined delegate list behind ReadFrameEvent; when non-null at setUp the decoder is
		/// built from it instead of Path, and DoReload only works while it is set.
		/// </summary>
		internal DRAROVEL_FileCADRG_ReadFrameEvent    procreadframe ;    // ReadFrame event
		#endregion

		#region other (internal)
		/// <summary>
		/// Created in setUp and released in doDestroy; the sub-layer list, map series and
		/// transparent colour all come from it.
		/// </summary>
		internal DRAROVEL_FileCADRGDecoder            cadrgDecoder ;     // subfile. frame decoder
		#endregion

		#region method (internal)

		protected internal override void setUp()
		{
			try
			{
			// Fixed three-band RGB layout; fset_GridImage uses FBandsCount to clamp the grid band
			// to 1..3.
			FBandsCount = 3; 
			Params .Pixel .RedBand = 1; 
			Params .Pixel .GreenBand = 2; 
			Params .Pixel .BlueBand = 3; 

			if ( procreadframe == null )
				cadrgDecoder = new DRAROVEL_FileCADRGDecoder( Path ) ;
			else
				cadrgDecoder = new DRAROVEL_FileCADRGDecoder( procreadframe ) ;
			SubLayers = new TObjectList<DRAROVEL_LayerAbstract>( false ) ;	
			int          i ; 
			int          len;
			global::Internal.BKL layersub ; 
			string       ch;

			// len is the last index to visit; with neither list nor records it becomes -1, so the
			// loop below is skipped.
			if (cadrgDecoder.BDSubLayersList != null)
				len = cadrgDecoder.BDSubLayersList.Count - 1;
			else
				if (cadrgDecoder.BoundaryRectangleRecords != null)
					len = cadrgDecoder.BoundaryRectangleRecords.Length - 1;
				else
					len = 0 - 1;
			// calculate subLayerInfos
			FExtent.XMin = 1.7e+308;
			// Extent starts as an inverted box so the first GisMaxExtent call takes the first
			// sub-layer's extent as it is.
			FExtent.YMin = 1.7e+308;
			FExtent.XMax = -1.7e+308;
			FExtent.YMax = -1.7e+308;
			scaleX = 1.7e+308;
			scaleY = -1.7e+308;
			// When the frame-set list is missing, boundary rectangle records are used instead. A
			// record whose scale text does not start with a digit is skipped, except when it is
			// the only record. Skipped records leave gaps, so rectangleIndex stays the record
			// index, not the position in SubLayers.
			for ( i=0; i<=len; i++ ) 
			{ 
				if (cadrgDecoder.BDSubLayersList == null)
				{
					ch = Trim(ConvertAnsiString(cadrgDecoder.BoundaryRectangleRecords[i].ScaleOrResolution));
					if (((ch[0] < '0') || (ch[0] > '9')) && (len > 0))
						continue;
				}
				// setup pixel layer; separate layer for each subfile   
				layersub = new global::Internal.BKL ( ) ;
				layersub.Path = "" ; 
			    layersub.parentLayer = this;
				layersub.rectangleIndex = i ;
				layersub.Name = IntToStr(i );           
				layersub.	Caption = IntToStr(i );             	
				layersub.setUp() ; 
			    layersub.SetCSByEPSG( 4326 ) ;
				
				Extent = GisMaxExtent(Extent , layersub.Extent);
				scaleX = Math.Min(scaleX, layersub.scaleX);
				scaleY = Math.Max(scaleY, layersub.scaleY);
				SubLayers.Add( layersub ) ; 
			}
			// Size in pixels at the finest scale found, e.g. an extent 10 units wide with scaleX
			// 0.001 gives 10000 columns; RoundS absorbs floating error.
			baseCellWidth = (int)RoundS((Extent.XMax - Extent.XMin)/scaleX);
			FCellWidth = baseCellWidth;
			FBitWidth = baseCellWidth;
			baseCellHeight = (int)RoundS((Extent.YMin -Extent.YMax)/scaleY);
			FCellHeight = baseCellHeight;
			FBitHeight = baseCellHeight;
			// Recomputes pixel size from the rounded cell counts, so it can differ slightly from
			// scaleX/scaleY.
			FPixelSize = GisPoint((FExtent.XMax - FExtent.XMin)/FBitWidth, (FExtent.YMax - FExtent.YMin)/FBitHeight);

			// Sorting happens after all sub-layers are built. The paint order, and the reverse
			// order used by Locate, follow __Global.CompareByScaleDesc rather than the TOC order.
			SubLayers.Sort( new Comparison<DRAROVEL_LayerAbstract>( __Global.CompareByScaleDesc ) ) ;
			UseConfig = false ; 
			SetCSByEPSG(4326); 
			if (__Global.SafeFileExists( Path ))
				FAge = GisFileAge( Path ) ;
			FFileInfo = "CADRG - Compressed ARC Digitized Raster Graphics (TOC)\r\nCADRG support was written by Sam Example for the Example Agency and is provided 'as-is' without warranty. The Example Agency assumes no liability for damages or financial loss incurred in the use of this software. " ; 
			}
			catch(Exception ) 
			{
                // Any failure during setup, from the decoder or a sub-layer, is reported as a
                // file-read error on Path with the original exception dropped.
                throw new EGIS_Exception(GIS_RS_ERR_FILEREAD  ,Path,0);
			}

		}

		/// <summary>
		/// Grid sets rgbAsGrid so the whole colour is read as height, and Pixel clears it. Any
		/// other value is stored as Default. In that case grid mode stays on only if a grid band is
		/// already chosen, otherwise it is turned off. The result is passed to all sub-layers
		/// through setGridImage.
		/// </summary>
		protected internal override void  fset_Interpretation( DRAROVEL_LayerPixelInterpretation  _value)
		{
			FInterpretation = _value ; 
			if (FInterpretation == DRAROVEL_LayerPixelInterpretation.Grid)
			{
				rgbAsGrid = true;
				setGridImage(rgbAsGrid);
			}
			else if (FInterpretation == DRAROVEL_LayerPixelInterpretation.Pixel)
			{
				rgbAsGrid = false;
				setGridImage(rgbAsGrid);

			}
			else
			{
				FInterpretation = DRAROVEL_LayerPixelInterpretation.Default;
				rgbAsGrid = false;
				if (GridBand == 0)
					FIsGridImage = rgbAsGrid;
				setGridImage(FIsGridImage);
			}
		}

		protected internal override void  fset_GridImage( bool  _value)
		{
            DRAROVEL_LayerCADRG pl ; 
			DRAROVEL_ParamsSectionPixel pars = Params ; 
			pl = this ; 
			// Runs only when the flag changes or the parameter grid band differs from the stored
			// FGridBand, so repeated sets with the same state do not call setupParams again.
			if ((FIsGridImage != _value) || (pars .Pixel .GridBand != FGridBand ))
			{
				FIsGridImage = _value ; 
				
				if (FIsGridImage )
				{
					// A band above FBandsCount (3) falls back to band 1; turning grid mode off
					// clears the parameter band to 0.
					if( pars .Pixel .GridBand > FBandsCount)
						pars .Pixel .GridBand = 1; 
					FGridBand = pars .Pixel .GridBand ; 
				}
				else
					pars .Pixel .GridBand = 0; 
					
				// In grid mode with no band and rgbAsGrid false, band 1 is picked so getGridData
				// has a single band to read.
				if (FIsGridImage )
					if ((pars .Pixel .GridBand == 0) && (rgbAsGrid == false))
					{
						pars .Pixel .GridBand = 1; 
						FGridBand = pars .Pixel .GridBand ; 
					}
				pl .setGridImage( FIsGridImage );
				setupParams();
			}
			// Checked on every call, even when nothing changed, so a grid image always leaves
			// View3D in Dem mode.
			if (pl.IsGridImage)
				View3D.Mode = DRAROVEL_3DLayerType.Dem;
		}

		/// <summary>
		/// Only sets the flag here and on each sub-layer; unlike fset_GridImage it does not touch
		/// the band or call setupParams.
		/// </summary>
		protected internal void  setGridImage( bool  _isgrid)
		{
            DRAROVEL_LayerCADRG pl ; 
			int          i ;
			

			pl = this ; 
			FIsGridImage = _isgrid ;


			if (pl.SubLayers != null)
                for ( i=0 ; i<=pl.SubLayers .Count -1 ; i++ )
					((global::Internal.BKL)pl.SubLayers[ i ]).IsGridImage = _isgrid;
		}

		protected internal DRAROVEL_FileCADRG_MapSeries  getMapSeries(  )
		{
			DRAROVEL_FileCADRG_MapSeries result;
				// Null when there is no decoder, e.g. before setUp or after doDestroy.
				if (cadrgDecoder != null)
					result = cadrgDecoder.MapSeriesCadrg;
				else
					result = null;
			return result;
		}

        protected internal override bool getBitmapData(  DRAROVEL_Extent _extent, 
	                                                   Int32[]       _bitmap, 
	                                                   Int32      _width , 	
                                                       Int32      _height
	                                                  )
        {
            DRAROVEL_LayerCADRG pl ;   
            DRAROVEL_Extent ll ;            
            int i;
            bool bres;
            bres = true;
            global::Internal.BKL pls;

            // paint over all layers
            pl = this ; 
            ll = pl.Extent ; 
            // Sub-layers draw into the same _bitmap in SubLayers order (sorted by
            // CompareByScaleDesc), so a later sub-layer overwrites pixels of earlier ones where
            // they overlap.
            for (i = 0; i <= pl.SubLayers.Count - 1; i++)
            {
                pls = ((global::Internal.BKL)pl.SubLayers[i]);
                // Each sub-layer's pixel cache dictionary is released on every paint, before the
                // extent test, so skipped sub-layers lose it too. FreeObject works on an object
                // reference, so the result is cast back and stored.
                object dct = pls.pixelCache.Dct;
                FreeObject(ref dct);
                pls.pixelCache.Dct = (TDictionary<uint, int>)dct;

                // property may be refreshed only now
                pls.FViewer = pl .Viewer;
                if (!GisIsCommonExtent(_extent, pls.Extent))
                    continue;
                if (!pls.Active)
                    continue;
                // Copies the parent parameters just before drawing, so changes to this layer's
                // Params reach the sub-layer at paint time.
                pls.Params.Assign(pl.Params);
                bres = pls.getBitmapData(_extent, _bitmap, _width, _height); 
            }
            // bandsMap values 0,1,2,3 are treated as the identity mapping; any other mapping is
            // applied once to the combined bitmap, not per sub-layer.
            if (!((bandsMap[0] == 0) && (bandsMap[1] == 1) && (bandsMap[2] == 2) && (bandsMap[3] == 3)))
                pl.finalARGBMap(_bitmap, _width, _height);
            return true;
        }


		protected internal override bool getGridData(  DRAROVEL_Extent _extent, 
		                                               float[][]   _grid )
		{
		    DRAROVEL_LayerCADRG pl ;   
			int          i ;
			int[]        img = null ; 
			int          w,h ; 
			int          bnd ; 
			bool         grid;
			int          xx;
			int          indx;
			float        val ; 
			
			pl = this ; 
			
			// Grid interpretation reads a weighted sum of all channels (0.35 R + 0.45 G + 0.2 B).
			// Otherwise only the selected band is read, scaled by its own weight, so band 1 spans
			// 0..89.25, band 2 0..114.75 and band 3 0..51.
			if (FInterpretation == DRAROVEL_LayerPixelInterpretation.Grid )
			{
				grid = true ; 
				bnd = 0 ; 
			}
			else
			{
				grid = false ; 
			    bnd = pl.Params.Pixel.GridBand ; 
			}
			// FMinZ >= FMaxZ means the height range is not known yet. It is found by painting the
			// whole extent at a reduced size, at most 900 rows with the width kept in proportion.
			// For example, 4000x3000 pixels gives h=900 and w=RoundS(900*4000/3000)=1200.
			if ( FMinZ >= FMaxZ ) 
			{
				if (FBitHeight > 900)
					h = 900;
				else
					h = FBitHeight;
				FMinZ = Single.MaxValue;
				FMaxZ = Single.MinValue;
				w = (int)RoundS(h * FBitWidth / (double)FBitHeight);
				indx = w * h;
				Array.Resize( ref  img , indx  ) ; 
				getBitmapData( FExtent, img, w, h);
				if (grid)
				{
					if (img != null)
                        for (i = 0; i <= img.Length - 1; i++)
                        {
							// Pixels with zero alpha are transparent and are left out of the
							// range; a fully transparent image leaves FMinZ at Single.MaxValue and
							// FMaxZ at Single.MinValue.
							if ((img[ i ] & unchecked((int)(0xFF000000))) == 0) 
								continue ;
							// Worked example: 0xFF804020 has R=128, G=64, B=32, giving 44.8 + 28.8
							// + 6.4 = 80.0.
							val =((float)((((img[ i ] >> 16) & 0xFF)* 0.35)+
								(((img[ i ] >> 8) & 0xFF)* 0.45)+
								(((img[ i ] >> 0) & 0xFF)* 0.2)));
							if  (val > FMaxZ) 
								FMaxZ = val;
							if (val < FMinZ) 
								FMinZ = val;
						}
				}
				else
				{
					// Only bands 1 to 3 are handled; any other band matches no case, and the range
					// is left unset.
					switch ( bnd )
					{
						case 1: 
							if (img != null)
                                for (i = 0; i <= img.Length - 1; i++)
									{
									if ((img[ i ] & unchecked((int)(0xFF000000))) == 0)
										continue ;
									val =((float)((((img[ i ] >> 16) & 0xFF)* 0.35)));
									if  (val > FMaxZ) 
									   FMaxZ = val;
									if (val < FMinZ) 
									   FMinZ = val;
									}
							break;
						case 2: 
							if (img != null)
                                for (i = 0; i <= img.Length - 1; i++)
									{
									if ((img[ i ] & unchecked((int)(0xFF000000)) )== 0)
										continue ;
									val =((float)((((img[ i ] >> 8) & 0xFF)* 0.45)));
									if  (val > FMaxZ) 
									   FMaxZ = val;
									if (val < FMinZ) 
									   FMinZ = val;
									}
							break;
						case 3: 
							if (img != null)
                                for (i = 0; i <= img.Length - 1; i++)
										{
										if ((img[ i ] & unchecked((int)(0xFF000000)) ) == 0)
											continue ;
										val =((float)((((img[ i ] >> 0) & 0xFF)* 0.2)));
										if  (val > FMaxZ) 
									     FMaxZ = val;
										if (val < FMinZ) 
									     FMinZ = val;
										}
							break;
					}
				}
				// The sample buffer is emptied and the found range is copied to every sub-layer so
				// their own height settings match the parent.
				Array.Resize( ref  img ,0  ) ; 
				if (pl.SubLayers != null)
                    for (i = 0; i <= pl.SubLayers.Count - 1; i++)
					{
						((global::Internal.BKL)pl.SubLayers[i]).fset_MinHeight(FMinZ) ; 
						((global::Internal.BKL)pl.SubLayers[i]).fset_MaxHeight(FMaxZ) ; 
					}
			}
			// Output size is taken from the jagged grid: rows are _grid.Length and columns the
			// length of row 0. The bitmap is painted at exactly that size, so pixel (row i, column
			// xx) is img[i * w + xx].
			w = (_grid[0] != null ? _grid[0].Length : 0) ;
			h = (_grid != null ? _grid.Length : 0) ;
			indx = w * h;
			Array.Resize( ref  img , indx  ) ; 
			getBitmapData( _extent, img, w, h);
			if (grid)
			{
				if (_grid != null)
                    for (i = 0; i <= _grid.Length - 1; i++)
		                 for (xx = 0; xx <= _grid[ 0 ].Length - 1; xx++)
		                 {
							 // Transparent pixels become -99999 in the grid; other cells get the
							 // same weighted value used for the range above.
							 if ((img[ i * w + xx ] & unchecked((int)(0xFF000000)) ) == 0)
								 _grid[ i ][ xx ] = -99999; 
                             else
								 _grid[ i ][ xx ]=((float)((((img[ i * w +xx ] >> 16) & 0xFF)* 0.35)+
										(((img[ i  * w +xx] >> 8) & 0xFF)* 0.45)+(((img[ i  * w +xx] >> 0) & 0xFF)* 0.2)));
		                 }
			 }
			 else
			 {
               // Same band selection as the range pass; with a band outside 1..3 the grid cells
               // are not written.
               switch ( bnd )
                {
                    case 1: 
						if (_grid != null)
		                            for (i = 0; i <= _grid.Length - 1; i++)
		                                for (xx = 0; xx <= _grid[ 0 ].Length - 1; xx++)
		                                {
									    if ((img[ i * w + xx ] & unchecked((int)(0xFF000000)) )== 0)
										    _grid[ i ][ xx ] = -99999; 
                                        else
										    _grid[ i ][ xx ] =((float)((((img[ i*w + xx ] >> 16) & 0xFF)* 0.35)));
		                                }
                        break;
                    case 2: 
						if (_grid != null)
		                            for (i = 0; i <= _grid.Length - 1; i++)
		                                for (xx = 0; xx <= _grid[ 0 ].Length - 1; xx++)
		                                {
									    if ((img[ i * w +xx ] & unchecked((int)(0xFF000000)) ) == 0)
										    _grid[ i ][ xx ] = -99999; 
                                        else
										    _grid[ i ][ xx ]=((float)((((img[ i * w +xx ] >> 8) & 0xFF)* 0.45)));
		                                }
                            break;
                    case 3: 
						if (_grid != null)
		                            for (i = 0; i <= _grid.Length - 1; i++)
		                                for (xx = 0; xx <= _grid[ 0 ].Length - 1; xx++)
		                                {
									    if ((img[ i *w + xx ] & unchecked((int)(0xFF000000)) )== 0)
										    _grid[ i ][ xx ] = -99999; 
                                        else
										    _grid[ i ][ xx ]=((float)((((img[ i * w + xx ] >> 0) & 0xFF)* 0.2)));
                                        }
                        break;
               }
			 }
			
		    Array.Resize( ref  img ,0  ) ; 
            
		    bool result = true;
		    return result ;
        }

		#endregion

		// destructor
		protected internal override void  doDestroy()
		{
			// Releases the decoder through an object reference and stores the result back before
			// the base teardown runs.
			object decoder = cadrgDecoder ;
			FreeObject( ref decoder ) ;
			cadrgDecoder = (DRAROVEL_FileCADRGDecoder)decoder ;
			base .doDestroy();
		}
		
		#region constructors
		
		public DRAROVEL_LayerCADRG() {
			// Sets the lowest bit of FSubType on top of any bits set by the base constructor.
			FSubType |= 1;
		}		
		#endregion

		#region method (public)

		public override void  ReadConfig()
		{
			global::Internal.BKL pl;
			base .ReadConfig();
			if (cadrgDecoder != null)
			{
				// Transparent colour comes from the decoder with alpha 0 and is copied to every
				// sub-layer, so all frames drop the same colour.
				internalTransparentColor  =  DRAROVEL_Color.FromARGB((byte)0, 
					cadrgDecoder.TransparentRed, cadrgDecoder.TransparentGreen, cadrgDecoder.TransparentBlue);
				for(int i=0 ; i<=SubLayers .Count -1 ; i++ )
				{
					pl = ((global::Internal.BKL)SubLayers[ i ]);
					pl.internalTransparentColor = internalTransparentColor;
				}
			}
		}

        public override bool Locate(   DRAROVEL_Point             _ptg,
                                       ref DRAROVEL_Color         _rgbMapped,
                                       ref Double[]            _nativesVals, 
                                       ref bool               _transparency 
                                        )
        {
            DRAROVEL_LayerCADRG pl;
            int      i;
            global::Internal.BKL pls;
            bool result = false;
            bool transp = false;

            pl = this;
            // Points outside the combined extent return false without visiting any sub-layer; the
            // bounds tests are inclusive.
            if ((_ptg.X < pl.Extent.XMin) || (_ptg.X > pl.Extent.XMax) || (_ptg.Y < pl.Extent.YMin) || (_ptg.Y > pl.Extent.YMax))
                return result;
            // Walks sub-layers from last to first, the reverse of paint order, so the sub-layer
            // drawn on top is asked first.
            for (i = pl.SubLayers.Count - 1; i >= 0; i--)
            {
                pls = ((global::Internal.BKL)pl.SubLayers[i]);
                pls.FViewer = pl.Viewer;
                if ((_ptg.X < pls.Extent.XMin) || (_ptg.X > pls.Extent.XMax) || (_ptg.Y < pls.Extent.YMin) || (_ptg.Y > pls.Extent.YMax))
                    continue;
                if (pls.Active)
                {
                    pls.Params.Assign(pl.Params);
                    result = pls.Locate(_ptg, ref _rgbMapped, ref _nativesVals, ref _transparency);
                }
                // A hit on an opaque pixel stops the search. A transparent hit keeps searching
                // lower sub-layers, but the method still returns true because a hit was seen.
                if (result)
                {
                    transp = result;
                    if (!_transparency)
                        break;
                }
            }
            result = transp;
            return result;
        }

		/// <inheritdoc/>
		public override bool LocateEx(  DRAROVEL_Point            _ptg,
                                        ref DRAROVEL_Color         _rgbMapped,
                                        ref Double[]            _nativesVals, 
                                        ref bool               _transparency ,
										double               _pixelsize
							          )
		{
			DRAROVEL_LayerCADRG pl;
			int      i;
			global::Internal.BKL pls;
			bool result = false;
			bool transp = false;

			pl = this;
			if ((_ptg.X < pl.Extent.XMin) || (_ptg.X > pl.Extent.XMax) || (_ptg.Y < pl.Extent.YMin) || (_ptg.Y > pl.Extent.YMax)) 
				return result;
			// Same walk as Locate, with _pixelsize passed on to each sub-layer's LocateEx.
			for (i = pl.SubLayers.Count - 1; i >= 0; i--)
			{
				pls = ((global::Internal.BKL)pl.SubLayers[i]);
				pls.FViewer = pl.Viewer;
				if ((_ptg.X < pls.Extent.XMin) || (_ptg.X > pls.Extent.XMax) || (_ptg.Y < pls.Extent.YMin) || (_ptg.Y > pls.Extent.YMax)) 
					continue;
				if (pls.Active)
				{
					pls.Params.Assign(pl.Params);
					result = pls.LocateEx(_ptg, ref _rgbMapped, ref _nativesVals, ref _transparency, _pixelsize);
				}
				if (result)
				{
					transp = result;
					if (!_transparency)
						break;
				}
			}
			result = transp;
			return result;
		}

		/// <summary>
		/// Reopen pixel layer.
		/// </summary>
		public void  DoReload(  )
		{
			DRAROVEL_LayerCADRG pl;
			// Without a ReadFrameEvent handler nothing is reloaded.
			if (procreadframe == null)
				return;
			pl = this;
			if (cadrgDecoder != null)
			{
				FExtent.XMin = 1.7e+308;
				FExtent.YMin = 1.7e+308;
				FExtent.XMax = -1.7e+308;
				FExtent.YMax = -1.7e+308;
				// The decoder rereads its records first, then sub-layers are rebuilt from the new
				// list. Here every record gets a sub-layer, with no scale-text filter and no Name,
				// Caption or coordinate system set. Only the extent is recomputed; cell sizes and
				// scales keep the values from setUp.
				cadrgDecoder.DoReload();
				pl.SubLayers.Clear();
                int len = (cadrgDecoder.BDSubLayersList != null) ? cadrgDecoder.BDSubLayersList.Count :
                    ((cadrgDecoder.BoundaryRectangleRecords != null) ? cadrgDecoder.BoundaryRectangleRecords.Length : 0);
                for (int i = 0; i <= len - 1; i++)
                {
                    global::Internal.BKL layersub = new global::Internal.BKL();
                    layersub.Path = "";
                    layersub.parentLayer = this;
                    layersub.rectangleIndex = i;
                    layersub.setUp();
                    pl.Extent = GisMaxExtent(pl.Extent, layersub.Extent);
                    pl.SubLayers.Add(layersub);
                }

				pl.SubLayers.Sort( new Comparison<DRAROVEL_LayerAbstract>( __Global.CompareByScaleDesc ) ) ;

			}
		}

			
			#endregion
		
		#region Properties
			
		/// <summary>
		/// Map series created by the driver.
		/// </summary>
		public DRAROVEL_FileCADRG_MapSeries  MapSeries
			{
			get
				{
				return getMapSeries();
				}
			}
		#endregion

		#region event (public)
		public event DRAROVEL_FileCADRG_ReadFrameEvent ReadFrameEvent
			{
			add
				{
					// Handlers are merged with Delegate.Combine; they must be attached before
					// setUp for the decoder to read frames through them.
					procreadframe = (DRAROVEL_FileCADRG_ReadFrameEvent ) System.Delegate.Combine(procreadframe, value);
					
				}
			remove
				{
					procreadframe = (DRAROVEL_FileCADRG_ReadFrameEvent ) System.Delegate.Remove(procreadframe, value);
				}
			}
		
		#endregion

		#region meta_class
		public class MetaClass : DRAROVEL_LayerPixel.MetaClass
		{
            #region constructors
            protected internal MetaClass()
                : base() { }

            static MetaClass()
            {
                // The single shared MetaClass is created once, when the class is first used;
                // GetMetaClass returns it and @new builds a fresh DRAROVEL_LayerCADRG.
                Instance = new MetaClass();
            }
            #endregion
			static public readonly MetaClass Instance ; 

			#region ActualType
			/// <inheritdoc/>
			public override Type ActualType()
			{
				return typeof(DRAROVEL_LayerCADRG) ;
			}
			#endregion

			#region new
			/// <inheritdoc/>
			public override object @new()
			{
				return new DRAROVEL_LayerCADRG() ;
			}
			#endregion
		}
		#endregion

        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            return DRAROVEL_LayerCADRG.MetaClass.Instance;
        }

	}
}
