/*
 * Applies per-pixel and neighbourhood filters (threshold, random noise, convolution) to a pixel
 * layer, either writing into a separate destination layer or filtering in place through a
 * temporary layer that is imported back. The abstract base's Execute walks every pixel of the
 * locked source bounds and reads the value from the grid, an RGB band, or the HSL lightness of the
 * bitmap. It then asks the subclass for a result, through procPixel for single-pixel filters or
 * procBlock for an iBlockSize-square neighbourhood gathered into aBlock, and writes it back.
 * Subclasses share state with Execute through protected fields (srcValue, srcMinVal/srcMaxVal,
 * srcNoData, aBlock, iValueCnt, oBounds, srcLock), and prepFilter runs once per band pass after
 * oBounds and srcLock are set.
 */
namespace LorlaRel.RENNORIX
{
	using System;
	using System.Text;
	using System.Windows;
	using System.Windows.Media;

    using LorlaRel.RTL;
	using LorlaRel.RENNORIX;

	/// <summary>
	/// Base filter template: subclasses choose single-pixel or block mode with bProcPixel, or take
	/// over completely with bCompound, and Execute drives the scan, progress reporting and min/max
	/// bookkeeping.
	/// </summary>
	public abstract class DRAROVEL_PixelFilterAbstract : DRAROVEL_Object
	{
		public DRAROVEL_LayerPixel SourceLayer
		{
			get { return oSourceLayer; }
			set { oSourceLayer = value; }
		}

		public DRAROVEL_LayerPixel DestinationLayer
		{
			get { return oDestinationLayer; }
			set { oDestinationLayer = value; }
		}

		/// <summary>
		/// Zero selects every band of the source; a positive value selects one band, and it must
		/// not exceed SourceLayer.BandsCount or Execute throws.
		/// </summary>
		public int Band
		{
			get { return getBand(); }
			set { setBand( value ); }
		}

		public DRAROVEL_PixelFilterColorSpace ColorSpace
		{
			get { return colorspace; }
			set { colorspace = value; }
		}

		/// <summary>
		/// Per-run working state that Execute fills before calling prepFilter, procPixel or
		/// procBlock. srcMinVal/srcMaxVal are the grid height range, 0..255 for RGB bands or 0..1
		/// for HSL lightness. iValueCnt counts the non-no-data cells read into aBlock, and
		/// iBlockSize is the odd neighbourhood side length.
		/// </summary>
		protected internal int iBlockSize;
		protected internal float srcNoData;
		protected internal float srcValue;
		protected internal float srcMinVal;
		protected internal float srcMaxVal;
		protected internal float dstNoData;
		protected internal DRAROVEL_LayerPixelLock srcLock;
		protected internal System.Drawing.Rectangle oBounds;
		protected internal float[] aBlock;
		protected internal int iValueCnt;
		protected internal bool bPrepare;
		protected internal bool bProcPixel;
		protected internal bool bCompound;

		internal DRAROVEL_LayerPixel oSourceLayer ;
		internal DRAROVEL_LayerPixel oDestinationLayer ;
		internal int band;
		internal DRAROVEL_PixelFilterColorSpace colorspace ;
		/// <summary>
		/// Backing field shared by the BusyEvent accessors and the OnBusy property, so both routes
		/// reach the same delegate.
		/// </summary>
		internal DRAROVEL_BusyEvent FOnBusy;

		public event DRAROVEL_BusyEvent BusyEvent
		{
			add { FOnBusy += value; }
			remove { FOnBusy -= value; }
		}

		/// <summary>
		/// Handler of the busy event (the one the pipeline operations set).
		/// </summary>
		public DRAROVEL_BusyEvent OnBusy
		{
			get { return FOnBusy; }
			set { FOnBusy = value; }
		}

		/// <summary>
		/// Defaults are band 1 and the HSL colour space, with all three mode flags off, so a
		/// subclass must set bProcPixel or bCompound itself if it needs them.
		/// </summary>
		public DRAROVEL_PixelFilterAbstract()
		{
			__Global.IncGC();

			Internal.TypesConverter.Init(); // static cctor

			bPrepare = false;
			bCompound = false;
			bProcPixel = false;

			oSourceLayer = null;
			oDestinationLayer = null;
			band = 1;
			colorspace = DRAROVEL_PixelFilterColorSpace.HSL;
		}

		internal int getBand()
		{
			int Result = this.band;
			return Result;
		}

		/// <summary>
		/// Negative values are silently ignored and the previous band is kept; zero is accepted and
		/// means all bands.
		/// </summary>
		internal void setBand( int value )
		{
			if ( value < 0 )
				return;

			this.band = value;
		}

		/// <summary>
		/// Called instead of the whole pixel scan when bCompound is true, after only the
		/// SourceLayer and Band checks have run.
		/// </summary>
		protected internal abstract void procCompound();

		/// <summary>
		/// Runs once per band pass, after srcLock and oBounds are set and before any pixel is read,
		/// so it may sample the source through getValue.
		/// </summary>
		protected internal abstract void prepFilter();

		/// <summary>
		/// Single-pixel mode: reads srcValue and returns the output value; it is never called for
		/// no-data input.
		/// </summary>
		protected internal abstract float procPixel();

		/// <summary>
		/// Block mode: aBlock holds iBlockSize*iBlockSize values in row-major order, centred on the
		/// current pixel, with srcNoData for cells outside the bounds.
		/// </summary>
		protected internal abstract float procBlock();

		/// <summary>
		/// Parses a comma list into a square mask and sets iBlockSize. For example,
		/// "1,1,1,1,4,1,1,1,1" gives 9 tokens, an odd count whose square root is 3, so the mask
		/// gets 9 entries and iBlockSize becomes 3. The mask and iBlockSize stay unchanged for
		/// fewer than 9 tokens, an even count, a non-square count such as 15, or any token that is
		/// not an integer.
		/// </summary>
		protected internal void prepareMask( string _str, ref float[] _mask )
		{
			DRAROVEL_Tokenizer tkn = new DRAROVEL_Tokenizer();
			try
			{
				tkn.Execute( _str, new char[] { ',' } );
				int cnt = tkn.Result.Count;

				if ( ( cnt < 9 ) || ( cnt % 2 == 0 ) )
					return;

				double size = LorlaRel.RTL.__Global.Sqrt( 1.0 * cnt );
				if ( size - 1.0 * LorlaRel.RTL.__Global.FloorS( size ) != 0 )
					return;

				int val;
				for ( int i = 0; i <= cnt - 1; i++ )
				{
					if ( !LorlaRel.RTL.__Global.TryStrToInt( tkn.Result[i], out val ) )
						return;
				}

				System.Array.Resize<float>( ref _mask, cnt );
				for ( int i = 0; i <= cnt - 1; i++ )
					_mask[i] = (float)( 1.0 * LorlaRel.RTL.__Global.StrToInt( tkn.Result[i] ) );

				iBlockSize = LorlaRel.RTL.__Global.FloorS( size );
			}
			finally
			{
				object obj = tkn;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
			}
		}

		/// <summary>
		/// Rounds each weight to an integer and joins them with commas, so {1.6, -2} becomes
		/// "2,-2"; a null mask yields an empty string.
		/// </summary>
		protected internal string maskToString( ref float[] _mask )
		{
			StringBuilder sb = new StringBuilder();
			string Result;
			try
			{
				if ( _mask != null )
				{
					for ( int i = 0; i < _mask.Length; i++ )
					{
						if ( i > 0 )
							sb.Append( ',' );
						sb.Append( LorlaRel.RTL.__Global.IntToStr( LorlaRel.RTL.__Global.RoundS( _mask[i] ) ) );
					}
				}
				Result = sb.ToString();
			}
			finally
			{
				object obj = sb;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
			}
			return Result;
		}

		/// <summary>
		/// Random-access read of one source value through srcLock, with inclusive bounds; positions
		/// outside oBounds return srcNoData. It chooses grid, band or HSL lightness from the source
		/// layer and colour space and does not depend on the Band setting.
		/// </summary>
		protected internal float getValue( int _h, int _w )
		{
			DRAROVEL_Color clr;
			double calp = 0;
			double chue = 0;
			double csat = 0;
			double clig = 0;
			float Result;

			if ( ( _h >= oBounds.Top ) && ( _h <= oBounds.Bottom ) &&
				 ( _w >= oBounds.Left ) && ( _w <= oBounds.Right ) )
			{
				if ( oSourceLayer.IsGrid() )
					Result = srcLock.Grid[ _h ][ _w ];
				else if ( colorspace == DRAROVEL_PixelFilterColorSpace.RGB )
					Result = srcLock.Band[ _h ][ _w ];
				else
				{
					clr = DRAROVEL_Color.FromARGB( (uint)srcLock.Bitmap[ srcLock.BitmapPos( _w, _h ) ] );
					clr.ToAHSL( ref calp, ref chue, ref csat, ref clig );
					Result = (float)clig;
				}
			}
			else
				Result = srcNoData;

			return Result;
		}

		protected internal override void doDestroy()
		{
			base.doDestroy();
		}

		/// <summary>
		/// Validates the inputs, picks the read/write mode and target layer, and then scans each
		/// selected band row by row. Each pixel is run through procPixel or procBlock and written
		/// to the destination lock. The busy handler can abort between rows; when it does, the
		/// method returns after updating min/max, so the finally block still unlocks both layers
		/// but a temporary destination is not imported back.
		/// </summary>
		public void Execute()
		{
			int band_first;
			int band_last;
			int bnd;
			int idx;
			bool use_hsl;
			bool use_dst;

			bool abrt = false;
			int total = 0;
			int prgs = 0;
			int h = 0;
			int w = 0;
			int hh = 0;
			int ww = 0;
			int mrgn = 0;
			float[][] ahsl = null;
			double calp = 0;
			double chue = 0;
			double csat = 0;
			double clig = 0;
			float val = 0;
			float vmin = 0;
			float vmax = 0;
			bool bgrd = false;
			DRAROVEL_LayerPixel src = null;
			DRAROVEL_LayerPixel dst = null;
			DRAROVEL_LayerPixelLock src_lck = null;
			DRAROVEL_LayerPixelLock dst_lck = null;

			if ( SourceLayer == null )
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),
										  "SourceLayer", 1 ) ;

			if ( band > SourceLayer.BandsCount )
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),
										  "Band", 1 ) ;

			// Compound filters bypass everything below, including locking and the temporary
			// destination layer.
			if ( bCompound )
			{
				procCompound();
				return;
			}

			src = SourceLayer;

			// Only band 1 of a grid layer is treated as height data; any other band number on a
			// grid goes down the band path.
			bgrd = src.IsGrid() && ( band == 1 );

			// The HSL row cache is used only for block filters on images; single-pixel filters
			// convert each pixel on the fly in readPixel.
			use_hsl = ( colorspace == DRAROVEL_PixelFilterColorSpace.HSL ) && !bgrd && !bProcPixel;

			// Layers are compared by Name, so a destination with the same name as the source is
			// treated as in-place filtering.
			use_dst = ( DestinationLayer != null ) && ( SourceLayer.Name != DestinationLayer.Name );

			if ( use_dst && ( SourceLayer.IsGrid() != DestinationLayer.IsGrid() ) )
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ),
										  "DestinationLayer", 1 ) ;

			if ( use_dst )
				dst = DestinationLayer;
			else
			{
				// In-place filtering writes into a scratch layer with the source's geometry,
				// because block filters must keep reading unmodified neighbours while results are
				// written.
				dst = new DRAROVEL_LayerPixel();

				dst.Build( src.IsGrid(), src.CS, src.Extent, src.BitWidth, src.BitHeight );
			}

			src.Open();
			dst.Open();

			// Start at the float extremes so the first valid grid value replaces both.
			vmin = 3.4e+38f;
			vmax = -3.4e+38f;
			if ( bgrd )
			{
				srcNoData = src.NoDataValue;
				srcMinVal = src.MinHeight;
				srcMaxVal = src.MaxHeight;

				dstNoData = dst.NoDataValue;
			}
			else
			{
				// Image pixels have no real no-data, so -99999 is used as a value that RGB bytes
				// and 0..1 lightness cannot take; it marks only out-of-bounds neighbours.
				srcNoData = -99999;
				if ( colorspace == DRAROVEL_PixelFilterColorSpace.RGB )
				{
					srcMinVal = 0;
					srcMaxVal = 255;
				}
				else
				{
					srcMinVal = 0;
					srcMaxVal = 1;
				}
				dstNoData = -99999;
			}

			idx = iBlockSize * iBlockSize;
			System.Array.Resize<float>( ref aBlock, idx );

			if ( bgrd )
			{
				band_first = 0;
				band_last = 0;
			}
			else if ( band == 0 )
			{
				band_first = 1;
				band_last = src.BandsCount;
			}
			else
			{
				band_first = band;
				band_last = band;
			}

			for ( bnd = band_first; bnd <= band_last; bnd++ )
			{
				// Grid and HSL modes lock the whole raster without a band number, while RGB locks
				// only the current band.
				if ( bgrd || ( colorspace == DRAROVEL_PixelFilterColorSpace.HSL ) )
				{
					src_lck = src.LockPixels( src.Extent, src.CS, false ) ;
					dst_lck = dst.LockPixels( src.Extent, src.CS, true ) ;
				}
				else
				{
					src_lck = src.LockPixels( src.Extent, src.CS, bnd, false ) ;
					dst_lck = dst.LockPixels( src.Extent, src.CS, bnd, true ) ;
				}

				try
				{
					srcLock = src_lck;
					// Half the block side, rounded down: iBlockSize 3 gives 1 and 5 gives 2, so
					// the neighbourhood spans h-mrgn..h+mrgn.
					mrgn = iBlockSize / 2;

					oBounds = LorlaRel.RTL.__Global.Rect( src_lck.Bounds.Left, src_lck.Bounds.Top,
														  src_lck.Bounds.Right, src_lck.Bounds.Bottom );

					prepFilter();
					// Progress counts every pixel of every selected band: with 3 bands over bounds
					// 0..99 by 0..199, total is 3*100*200 = 60000, and prgs below is the 1-based
					// index of the current pixel in that range.
					total = ( band_last - band_first + 1 ) * ( oBounds.Height + 1 ) * ( oBounds.Width + 1 );
					abrt = raiseBusyEvent( this, 0, total );

					prgs = 0;
					for ( h = oBounds.Top; h <= oBounds.Bottom; h++ )
					{
						abrt = raiseBusyEvent( this, prgs, total );

						if ( abrt )
						{
							updateMinMax();
							return;
						}

						if ( use_hsl )
							readHslRows();

						for ( w = oBounds.Left; w <= oBounds.Right; w++ )
						{
							// hh and ww are the coordinates readPixel uses; setting them to the
							// centre first makes this read return the pixel's own value.
							hh = h;
							ww = w;

							prgs = ( ( bnd - band_first ) * ( oBounds.Height + 1 ) * ( oBounds.Width + 1 ) ) +
								   ( ( h - oBounds.Top ) * ( oBounds.Width + 1 ) ) + ( w - oBounds.Left ) +
								   1;

							val = readPixel();

							// A no-data centre is copied as dstNoData without calling the filter
							// and is left out of min/max.
							if ( val == srcNoData )
							{
								val = dstNoData;
								writePixel();
							}
							else
							{
								srcValue = val;

								if ( bProcPixel )
									val = procPixel();
								else
								{
									// readPixel increments iValueCnt as a side effect, so the
									// counter is reset before the neighbourhood is gathered; the
									// centre read above has already bumped it.
									iValueCnt = 0;
									idx = 0;

									for ( hh = h - mrgn; hh <= h + mrgn; hh++ )
									{
										for ( ww = w - mrgn; ww <= w + mrgn; ww++ )
										{
											aBlock[idx] = readPixel();
											idx++;
										}
									}

									// If no neighbourhood cell held data, the pixel is written as
									// no-data and skips procBlock and min/max.
									if ( iValueCnt == 0 )
									{
										val = dstNoData;
										writePixel();
										continue;
									}

									val = procBlock();
								}

								writePixel();

								if ( bgrd && ( val != dstNoData ) )
								{
									vmin = Math.Min( val, vmin );
									vmax = Math.Max( val, vmax );
								}
							}
						}
					}

					// End-of-pass notification uses -1, -1; its abort result is not acted on.
					abrt = raiseBusyEvent( this, -1, -1 );
					updateMinMax();
				}
				finally
				{
					src.UnlockPixels( ref src_lck ) ;
					dst.UnlockPixels( ref dst_lck ) ;
				}
			}

			// For in-place runs the scratch layer's content is copied back into the source over
			// its full extent, and then the scratch layer is freed.
			if ( !use_dst )
			{
				src.ImportLayer( dst, src.Extent );
				object obj = dst;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
				dst = (DRAROVEL_LayerPixel)obj;
			}

			// Local functions capture Execute's locals (h, w, hh, ww, val, ahsl, src_lck and the
			// calp/chue/csat/clig scratch values), so they rely on the loop having set those
			// first. This one converts source row _y into cache slot _row as interleaved A, H, S,
			// L floats, four per pixel.
			void loadHslRow( int _row, int _y )
			{
				DRAROVEL_Color clr;
				int pos;

				for ( int x = oBounds.Left; x <= oBounds.Right; x++ )
				{
					clr = DRAROVEL_Color.FromARGB( (uint)src_lck.Bitmap[ src_lck.BitmapPos( x, _y ) ] );
					clr.ToAHSL( ref calp, ref chue, ref csat, ref clig );

					pos = 4 * ( x - oBounds.Left );
					ahsl[_row][pos] = (float)calp;
					ahsl[_row][pos + 1] = (float)chue;
					ahsl[_row][pos + 2] = (float)csat;
					ahsl[_row][pos + 3] = (float)clig;
				}
			}

			// Keeps a sliding window of iBlockSize decoded rows, in which slot mrgn always holds
			// row h. On the first row it sizes the cache, reusing rows whose length already
			// matches 4*BitWidth, and fills slots mrgn..2*mrgn. Slots above it are never read
			// because readPixel rejects hh above oBounds.Top.
			void readHslRows()
			{
				int len;
				int cnt;

				if ( h == oBounds.Top )
				{
					len = 4 * src.BitWidth;
					cnt = 0;
					if ( ahsl != null )
						cnt = ahsl.Length;

					if ( ( cnt > 0 ) && ( ahsl[0].Length != len ) )
						cnt = 0;

					System.Array.Resize<float[]>( ref ahsl, iBlockSize );

					for ( int row = cnt; row <= iBlockSize - 1; row++ )
						System.Array.Resize<float>( ref ahsl[row], len );

					for ( int d = 0; d <= mrgn; d++ )
						loadHslRow( mrgn + d, h + d );
				}
				else
				{
					// Later rows shift every slot up by one and decode only the new bottom row
					// h+mrgn; near the bottom edge nothing new is loaded, and readPixel rejects
					// those rows through its bounds check.
					for ( int d = 0; d <= iBlockSize - 2; d++ )
						ahsl[d] = LorlaRel.RTL.__Global.Copy<float>( ahsl[d + 1], 0, 4 * src.BitWidth );

					if ( h > oBounds.Bottom - mrgn )
						return;

					loadHslRow( iBlockSize - 1, h + mrgn );
				}
			}

			// Returns srcNoData outside oBounds and otherwise reads from the grid, the band, a
			// direct HSL conversion for single-pixel filters, or the cached lightness at slot
			// mrgn+hh-h. For example, with mrgn 1, hh = h-1 reads slot 0.
			float readPixel()
			{
				DRAROVEL_Color clr;
				float res;

				if ( ( hh >= oBounds.Top ) && ( hh <= oBounds.Bottom ) &&
					 ( ww >= oBounds.Left ) && ( ww <= oBounds.Right ) )
				{
					if ( bgrd )
						res = src_lck.Grid[ hh ][ ww ];
					else if ( colorspace == DRAROVEL_PixelFilterColorSpace.RGB )
						res = src_lck.Band[ hh ][ ww ];
					else if ( bProcPixel )
					{
						clr = DRAROVEL_Color.FromARGB( (uint)src_lck.Bitmap[ src_lck.BitmapPos( ww, hh ) ] );
						clr.ToAHSL( ref calp, ref chue, ref csat, ref clig );
						res = (float)clig;
					}
					else
						res = ahsl[mrgn + hh - h][4 * ( ww - oBounds.Left ) + 3];
				}
				else
					res = srcNoData;

				// Counting here lets block filters know how many real values went into aBlock.
				if ( res != srcNoData )
					iValueCnt = iValueCnt + 1;

				return res;
			}

			void writePixel()
			{
				DRAROVEL_Color clr;
				int pos;

				// Writes val at the centre (h, w), not at hh/ww.
				if ( bgrd )
					dst_lck.Grid[ h ][ w ] = val;
				else if ( colorspace == DRAROVEL_PixelFilterColorSpace.RGB )
					dst_lck.Band[ h ][ w ] = val;
				else
				{
					// Block mode takes alpha, hue and saturation from the cached centre row.
					// Single-pixel mode instead reuses calp/chue/csat, left over from readPixel's
					// conversion of this same centre pixel, so only lightness changes.
					if ( !bProcPixel )
					{
						pos = 4 * ( w - oBounds.Left );
						calp = ahsl[mrgn][pos];
						chue = ahsl[mrgn][pos + 1];
						csat = ahsl[mrgn][pos + 2];
					}
					clig = val;

					// Lightness is clamped into 0..1 before rebuilding the colour, because filters
					// such as sharpening can overshoot.
					if ( clig < 0 )
						clig = 0;
					else if ( clig > 1 )
						clig = 1;

					clr = DRAROVEL_Color.FromAHSL( (float)calp, (float)chue, (float)csat, (float)clig );
					dst_lck.Bitmap[ dst_lck.BitmapPos( w, h ) ] = (int)clr.ToARGB();
				}
			}

			// Only grid runs record a height range; image layers are left unchanged.
			void updateMinMax()
			{
				if ( !bgrd )
					return;

				dst.MinHeight = vmin;
				dst.MaxHeight = vmax;
			}
		}

		 /// <summary>
		 /// Returns true only when a handler is attached and it sets Abort on the event arguments;
		 /// with no handler the filter always runs to completion.
		 /// </summary>
		 protected internal bool raiseBusyEvent( object _sender,
											     long  _pos,
											     long  _end
		 										   )
		 {
		 	bool abort;
		 	DRAROVEL_BusyEventArgs event_args;
			bool Result;

			Result = false;

		 	if ( FOnBusy != null )
		 	{
                abort = false;
		 		event_args = new DRAROVEL_BusyEventArgs( _pos,
		 											 _end,
		 											 abort
		 										   ) ;

		 		FOnBusy( _sender, event_args ) ;
				Result = event_args.Abort ;
		 	}
			return Result;
		 }
    }



	////////////////////////////////////////////////////////////////////////////////
	// DRAROVEL_PixelFilterThreshold
	////////////////////////////////////////////////////////////////////////////////

	public class DRAROVEL_PixelFilterThreshold : DRAROVEL_PixelFilterAbstract
	{
		/// <summary>
		/// Compared against srcValue in the same units as the mode being read: grid heights, 0..255
		/// for RGB, or 0..1 lightness for HSL.
		/// </summary>
		internal float proc_threshold;

		protected internal override void procCompound()
		{
		}

		protected internal override void prepFilter()
		{

		}

		/// <summary>
		/// Binarises the value. With RGB and a threshold of 128, an input of 128 becomes srcMinVal
		/// (0) and 129 becomes srcMaxVal (255).
		/// </summary>
		protected internal override float procPixel()
		{
			float Result;

		    if ( this.srcValue <= proc_threshold )
				Result = this.srcMinVal;
			else
				Result = this.srcMaxVal;

			return Result;
		}

		protected internal override float procBlock()
		{
			return 0;
		}

		public DRAROVEL_PixelFilterThreshold()
		{
			__Global.IncGC();

			Internal.TypesConverter.Init(); // static cctor

			bProcPixel = true;
			this.proc_threshold = 0;
		}

		protected internal override void doDestroy()
		{
			base.doDestroy();
		}

		public float Threshold
		{
			get { return this.proc_threshold; }
			set { this.proc_threshold = value; }
		}

	}



	////////////////////////////////////////////////////////////////////////////////
	// DRAROVEL_PixelFilterNoise
	////////////////////////////////////////////////////////////////////////////////

	public abstract class DRAROVEL_PixelFilterNoise : DRAROVEL_PixelFilterAbstract
	{
		/// <summary>
		/// Percentage of pixels to replace; setAmount ignores values outside 0..100, so the default
		/// of 1 stays until a valid value is set.
		/// </summary>
		internal float amount;

		internal float getAmount() {
			float Result = this.amount;
			return Result;
		}

		internal void setAmount(float value) {
			if ( ( value < 0 ) || ( value > 100 ) )
				return;

			this.amount = value;
		}

		protected internal override void procCompound()
		{}

		protected internal override float procBlock()
		{
			return 0;
		}

		public DRAROVEL_PixelFilterNoise()
		{
			__Global.IncGC();

			Internal.TypesConverter.Init(); // static cctor

			bProcPixel = true;
			this.amount = 1;
		}

		protected internal override void doDestroy()
		{
			base.doDestroy();
		}

		public float Amount {
			get { return getAmount(); }
			set { setAmount(value); }
		}
	}



	////////////////////////////////////////////////////////////////////////////////
	// DRAROVEL_PixelFilterNoiseSaltPepper
	////////////////////////////////////////////////////////////////////////////////

	public class DRAROVEL_PixelFilterNoiseSaltPepper : DRAROVEL_PixelFilterNoise
	{
		protected internal override void prepFilter()
		{

		}

		/// <summary>
		/// Draws a value and divides it by 100 so it compares against Amount as a percentage. When
		/// it falls below Amount, a second draw below 50 picks srcMinVal and otherwise srcMaxVal;
		/// other pixels keep srcValue.
		/// </summary>
		protected internal override float procPixel()
		{
			float Result;
			float rnd;

            rnd = (float)(__Global.RandomGenerator().GetRndN(10000) / 100.0);

			if ( rnd < Amount )
			{
				if ( __Global.RandomGenerator().GetRndN(100) < 50 )
					Result = this.srcMinVal;
				else
					Result = this.srcMaxVal;
			}
			else
				Result = this.srcValue;

			return Result;
		}

		public DRAROVEL_PixelFilterNoiseSaltPepper()
		{
			__Global.IncGC();

			Internal.TypesConverter.Init(); // static cctor
		}

		protected internal override void doDestroy()
		{
			base.doDestroy();
		}
	}



	////////////////////////////////////////////////////////////////////////////////
	// DRAROVEL_PixelFilterNoiseGaussian
	////////////////////////////////////////////////////////////////////////////////

	public class DRAROVEL_PixelFilterNoiseGaussian : DRAROVEL_PixelFilterNoise
	{
		internal float mean;
		internal float stDev;

		/// <summary>
		/// Estimates the image statistics from 100 random positions inside the locked bounds: the
		/// mean of the samples and their sample standard deviation, dividing by 99. procPixel uses
		/// these for every pixel in the pass.
		/// </summary>
		protected internal override void prepFilter()
		{
			float[] values = null;
			int iw;
			int ih;
			float sum;
			int x;
			int y;
			int i;

            System.Array.Resize<float>(ref values, 100 );

			iw = (this.oBounds.Right - this.oBounds.Left);
			ih = (this.oBounds.Bottom - this.oBounds.Top);
			sum = 0;

			for (i = 0; i <= 99; i ++ )
			{
                x =  __Global.RandomGenerator().GetRndN(iw );
                y =  __Global.RandomGenerator().GetRndN(ih );
                values[i] = getValue(oBounds.Top+y, oBounds.Left+x );
			}

			for (i = 0; i <= 99; i ++ )
				sum = sum+ values[i];

			this.mean = (sum / 100);
			sum = 0;
			for (i = 0; i <= 99; i ++ )
				sum = sum + (values[i] - this.mean) * (values[i] - this.mean);

			sum = sum / 99;

		    this.stDev = (float)Math.Sqrt( sum );
		}

		/// <summary>
		/// Selected pixels are replaced by a Gaussian draw around the sampled mean with a third of
		/// the sampled deviation. The result, replaced or not, is then clamped to
		/// srcMinVal..srcMaxVal.
		/// </summary>
		protected internal override float procPixel()
		{
			float Result;
			float rnd;

            rnd = (float)(1.0 * __Global.RandomGenerator().GetRndN(10000) / 100);

			if ( rnd < Amount )
                Result = (float)(__Global.RandomGenerator().GetRndGaussian( this.mean, (float)(this.stDev / 3) ));
			else
				Result = this.srcValue;

			if ( Result < srcMinVal )
				Result = this.srcMinVal;
			else if ( Result > this.srcMaxVal )
				Result = this.srcMaxVal;

			return Result;
		}

		public DRAROVEL_PixelFilterNoiseGaussian()
		{
			__Global.IncGC();

			Internal.TypesConverter.Init(); // static cctor
		}

		protected internal override void doDestroy()
		{
			base.doDestroy();
		}
	}




	////////////////////////////////////////////////////////////////////////////////
	// DRAROVEL_PixelFilterConvolution
	////////////////////////////////////////////////////////////////////////////////

	public class DRAROVEL_PixelFilterConvolution : DRAROVEL_PixelFilterAbstract
	{
		/// <summary>
		/// mask holds the weights of the built-in type and mask_custom holds user weights; MaskType
		/// decides which one is used. iszero is set by prepFilter when the active mask sums to
		/// zero.
		/// </summary>
		internal float[] mask;
		internal float[] mask_custom;
		internal bool iszero;
		internal DRAROVEL_PixelFilterMaskType masktype;

		internal DRAROVEL_PixelFilterMaskType getMaskType() {
			DRAROVEL_PixelFilterMaskType Result = this.masktype;
			return Result;
		}

		/// <summary>
		/// prepareMask sets iBlockSize as a side effect, so choosing a type also sets the
		/// neighbourhood size. For Custom, the size is derived from mask_custom's length, so 25
		/// weights give 5; a null custom mask gives 0.
		/// </summary>
		internal void setMaskType(DRAROVEL_PixelFilterMaskType value) {

			switch (value) {
				case DRAROVEL_PixelFilterMaskType.LowPass3x3:
					prepareMask("1,1,1,1,4,1,1,1,1", ref mask);
				break;

				case DRAROVEL_PixelFilterMaskType.LowPass5x5:
					prepareMask("1,1,1,1,1,1,2,2,2,1,1,2,8,2,1,1,2,2,2,1,1,1,1,1,1", ref mask);
				break;

				case DRAROVEL_PixelFilterMaskType.LowPass7x7:
				prepareMask("1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,4,4,4,1,1,1,1,4,12,4,1,1,1,1,4,4,4,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1", ref mask);
				break;

				case DRAROVEL_PixelFilterMaskType.Sharpen3x3:
					prepareMask("0,-1,0,-1,5,-1,0,-1,0", ref mask);
				break;

				case DRAROVEL_PixelFilterMaskType.Sharpen5x5:
					prepareMask("0,-1,-1,-1,0,-1,2,-4,2,-1,-1,-4,13,-4,-1,-1,2,-4,2,-1,0,-1,-1,-1,0", ref mask);
				break;

				case DRAROVEL_PixelFilterMaskType.Sharpen7x7:
					prepareMask("0,0,-1,-2,-1,0,0,0,1,-2,-4,-2,1,0,-1,-2,2,-6,2,-2,-1,-2,-1,0,12,0,-1,-2,-1,-2,2,-6,2,-2,-1,0,1,-2,-4,-2,1,0,0,0,-1,-2,-1,0,0", ref mask);
				break;

				case DRAROVEL_PixelFilterMaskType.Gaussian3x3:
					prepareMask("1,4,1,4,12,4,1,4,1", ref mask);
				break;

				case DRAROVEL_PixelFilterMaskType.Gaussian5x5:
					prepareMask("0,1,2,1,0,1,4,8,4,1,2,8,16,8,2,1,4,8,4,1,0,1,2,1,0", ref mask);
				break;

				case DRAROVEL_PixelFilterMaskType.Gaussian7x7:
				prepareMask("1,1,2,2,2,1,1,1,2,2,4,2,2,1,2,2,4,8,4,2,2,2,4,8,16,8,4,2,2,2,4,8,4,2,2,1,2,2,4,2,2,1,1,1,2,2,2,1,1", ref mask);
				break;

				case DRAROVEL_PixelFilterMaskType.HighPass3x3:
					prepareMask("0,-1,0,-1,4,-1,0,-1,0", ref mask);
				break;

				case DRAROVEL_PixelFilterMaskType.HighPass5x5:
					prepareMask("-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,24,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1", ref mask);
				break;

				case DRAROVEL_PixelFilterMaskType.GradientNorth:
					prepareMask("-1,-2,-1,0,0,0,1,2,1", ref mask);
				break;

				case DRAROVEL_PixelFilterMaskType.GradientEast:
					prepareMask("1,0,-1,2,0,-2,1,0,-1", ref mask);
				break;

				case DRAROVEL_PixelFilterMaskType.GradientSouth:
					prepareMask("1,2,1,0,0,0,-1,-2,-1", ref mask);
				break;

				case DRAROVEL_PixelFilterMaskType.GradientWest:
					prepareMask("-1,0,1,-2,0,2,-1,0,1", ref mask);
				break;

				case DRAROVEL_PixelFilterMaskType.GradientNortheast:
					prepareMask("-2,-1,0,-1,0,1,0,1,2", ref mask);
				break;

				case DRAROVEL_PixelFilterMaskType.GradientSoutheast:
					prepareMask("0,-1,-2,1,0,-1,2,1,0", ref mask);
				break;

				case DRAROVEL_PixelFilterMaskType.GradientSouthwest:
					prepareMask("0,1,2,-1,0,1,-2,-1,0", ref mask);
				break;

				case DRAROVEL_PixelFilterMaskType.GradientNorthwest:
					prepareMask("2,1,0,1,0,-1,0,-1,-2", ref mask);
				break;

				case DRAROVEL_PixelFilterMaskType.Laplacian3x3:
					prepareMask("-1,-1,-1,-1,8,-1,-1,-1,-1", ref mask);
				break;

				case DRAROVEL_PixelFilterMaskType.LineDetectorHorizontal:
					prepareMask("-1,-1,-1,2,2,2,-1,-1,-1", ref mask);
				break;

				case DRAROVEL_PixelFilterMaskType.LineDetectorVertical:
					prepareMask("-1,2,-1,-1,2,-1,-1,2,-1", ref mask);
				break;

				case DRAROVEL_PixelFilterMaskType.LineDetectorLeftDiagonal:
					prepareMask("2,-1,-1,-1,2,-1,-1,-1,2", ref mask);
				break;

				case DRAROVEL_PixelFilterMaskType.LineDetectorRightDiagonal:
					prepareMask("-1,-1,2,-1,2,-1,2,-1,-1", ref mask);
				break;

				case DRAROVEL_PixelFilterMaskType.Custom:
				this.iBlockSize = LorlaRel.RTL.__Global.FloorS(
									LorlaRel.RTL.__Global.Sqrt(1.0 * ((mask_custom==null) ? 0 : mask_custom.Length))
									);
				break;
			}

			this.masktype = value;
		}

		internal string getCustomMask() {
			string Result = maskToString(ref mask_custom);
			return Result;
		}

		/// <summary>
		/// Parsing overwrites iBlockSize, so the previous size is restored unless Custom is the
		/// active type; otherwise a custom mask of another size would change the built-in filter's
		/// block. Invalid input leaves mask_custom unchanged.
		/// </summary>
		internal void setCustomMask(string value) {
			int bs = this.iBlockSize;
			prepareMask(value, ref mask_custom);
			if ( this.masktype != DRAROVEL_PixelFilterMaskType.Custom )
				this.iBlockSize = bs;
		}

		protected internal override void procCompound()
		{}

		/// <summary>
		/// Sums the active weights to decide normalisation. For HighPass3x3, 4 minus four 1s gives
		/// 0, so iszero is set.
		/// </summary>
		protected internal override void prepFilter()
		{
			float[] aMask;
			if ( MaskType == DRAROVEL_PixelFilterMaskType.Custom )
				aMask = this.mask_custom;
			else
				aMask = this.mask;

			float sum = 0;
			for (int i = 0; i <= ( iBlockSize * iBlockSize) - 1; i ++ )
				sum = sum + aMask[i];

			iszero = sum == 0;
		}

		protected internal override float procPixel()
		{
			return 0;
		}

		/// <summary>
		/// Weighted average of the neighbourhood, divided by the sum of the weights actually used.
		/// For LowPass3x3 on a flat area of value v, the result is 12v/12 = v; at an edge missing
		/// three weight-1 cells, it divides by 9 instead. No-data cells are skipped, except with
		/// zero-sum masks, where they take the centre value so every weight stays in the sum. A
		/// zero divisor returns the raw weighted sum.
		/// </summary>
		protected internal override float procBlock()
		{
			float[] aMask;
			if ( MaskType == DRAROVEL_PixelFilterMaskType.Custom )
				aMask = this.mask_custom;
			else
				aMask = this.mask;

			float val;
			float dividend;
			float divisor;
			dividend =0 ;
			divisor = 0;
			for (int i = 0; i <= (iBlockSize * iBlockSize) - 1; i ++ )
			{
				val = this.aBlock[i];

				if (val == srcNoData)
				{
					if ( iszero )
						val = this.srcValue;
					else
						continue;
				}

				dividend = dividend + (aMask[i] * val);
				divisor = Convert.ToSingle( divisor + aMask[i] );
			}

			if ( divisor == 0 )
				val = dividend;
			else
				val = dividend / divisor;

			return val;
		}

		public DRAROVEL_PixelFilterConvolution()
		{
			__Global.IncGC();

			Internal.TypesConverter.Init(); // static cctor

			// Custom defaults to a 3x3 identity mask, and the built-in mask is parsed last so
			// iBlockSize ends at 3. masktype is assigned directly, which skips a second parse.
			prepareMask("0,0,0,0,1,0,0,0,0", ref mask_custom);
			prepareMask("1,1,1,1,4,1,1,1,1", ref mask );
			this.masktype = DRAROVEL_PixelFilterMaskType.LowPass3x3;

		}

		protected internal override void doDestroy()
		{
			base.doDestroy();
		}

		public DRAROVEL_PixelFilterMaskType MaskType
		{
			get { return getMaskType(); }
			set { setMaskType(value); }
		}

		public string CustomMask
		{
			get { return getCustomMask(); }
			set { setCustomMask(value); }
		}
	}

}
