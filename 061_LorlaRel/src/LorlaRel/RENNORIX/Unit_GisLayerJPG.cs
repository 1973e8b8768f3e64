/*
 * Registers JPEG and Pictometry PSI files as raster layers and GeoJSON as a vector layer, and
 * implements the JPEG raster layer. Reading goes through the decoder: setUp opens the file or
 * stream and sizes the layer, setFileScale picks a power-of-two decoder scale, and getLine decodes
 * lines at that scale. When antialiasing is on, a resampled copy of the whole image is kept in
 * zoomBuffer and served by getScaledLine until the scaled size changes. importPixelData and
 * SaveData write through DRAROVEL_FileJPEG in tiles of at most 1024x1024 pixels.
 */
namespace LorlaRel.RENNORIX {
	/// <summary>
	/// Pair of cardinal values read from a stream.
	/// </summary>
	internal struct T_JPGHeader {
		internal uint imageSize;
		internal uint jpgCount;
        /// <summary>
        /// Reads imageSize and then jpgCount, each as a 4-byte cardinal, and returns the sum of the
        /// two ReadCardinal results.
        /// </summary>
        public int Read(LorlaRel.RTL.DRAROVEL_BaseStream stream)
        {
            int wTmp;
            wTmp =
                stream.ReadCardinal( ref imageSize, 4) +
                stream.ReadCardinal( ref jpgCount, 4);
            return wTmp;
        }
	} // internal T_JPGHeader

} // namespace LorlaRel.RENNORIX
namespace LorlaRel.RENNORIX {
	using System;

	using LorlaRel.RTL;

	/// <summary>
	/// Unit registration for JPEG.
	/// </summary>
	public class Unit_GisLayerJPG
	{
		/// <summary>
		/// Self registration.
		/// </summary>
		public static void SelfRegisterLayer() {
			// Both registrations share the same MetaClass, so .jpg, .jpeg and .psi files all open
			// as DRAROVEL_LayerJPG; only the JPEG entry is flagged as savable.
			LorlaRel.RENNORIX.__Global.RegisterLayer( "DK-JPEG", "JPEG File Interchange Format",
				                    DRAROVEL_LayerJPG.MetaClass.Instance,
									".jpg;.jpeg",
									DRAROVEL_RegisteredLayerType.Pixel,
									DRAROVEL_RegisteredFormatType.Local,
									7,
									true //can save
								  );

			LorlaRel.RENNORIX.__Global.RegisterLayer( "DK-PSI", "Pictometry Oblique Images",
									DRAROVEL_LayerJPG.MetaClass.Instance,
									".psi",
									DRAROVEL_RegisteredLayerType.Pixel,
									DRAROVEL_RegisteredFormatType.Local,
									1,
									false //can save
								  );
			}
		} // class Unit_GisLayerJPG

	/// <summary>
	/// JPEG Exif Layer. For internal use only.
	/// </summary>
	public class DRAROVEL_LayerJPG : LorlaRel.RENNORIX.DRAROVEL_LayerPixel
	{
			/// <summary>
			/// Cached resampled image, one packed int per pixel, sized zoomWidth x zoomHeight; it
			/// is filled by buildZoomBuffer, read by getScaledLine, and emptied by Dormant and
			/// doDestroy.
			/// </summary>
			internal int[] zoomBuffer;
			internal int zoomWidth;
			internal int zoomHeight;

		/// <summary>
		/// JPEG decoder to handle decompression.
		/// </summary>
		internal DRAROVEL_JPEGDecoder decoder;  // JPEG decoder

		/// <inheritdoc/>
		override protected internal bool importPixelData( DRAROVEL_LayerPixel _layer )
		{
			DRAROVEL_Extent tmpExt = new DRAROVEL_Extent() ;
			DRAROVEL_LayerJPG self = this;
			int  i, j, jj, ii, ll, hh, height, width ;
			DRAROVEL_FileJPEG bmp ;
			int[] bmp_data = null ;
			DRAROVEL_PixelFormat pf;
			double w, h;
			bool limit = false;
			int number, count;
			bool result = false;

			if ( LorlaRel.RTL.__Global.IsStringEmpty( self.Path ) )
				return result;
			bmp = new DRAROVEL_FileJPEG( self.Path,
									 FExtent,
									 FBitWidth,
									 FBitHeight,
									 FSubFormat,
									 96,
									 self.CS
								   );

			if ( FOnBusy != null )
				FOnBusy( this, new DRAROVEL_BusyEventArgs( -1, -1, limit ) );
			try
			{

				if ( bmp == null ) return result;


				// Tile size is capped at 1024 in each direction; e.g. a 2500x1500 image gives
				// 1024x1024 tiles.
				if ( FBitHeight<=1024 )
					hh = FBitHeight ;
				else
					hh = 1024 ;
				if ( FBitWidth<=1024 )
					ii = FBitWidth ;
				else
					ii = 1024 ;

				// Tile counts round up: for width 2500, 2500/1024 = 2 with remainder 452, so ll
				// becomes 3; for height 1500, j becomes 2, giving 6 tiles. Edge tiles keep the
				// full tile size.
				ll = FBitWidth / ii ;
				jj = FBitWidth % ii ;
				if ( jj>0 ) {jj=0; ll++; }
				j = FBitHeight / hh ;
				height = FBitHeight % hh ;
				if ( height>0 ) j++ ;

				// Map units per pixel, used to turn each tile's pixel offset into the extent
				// requested from the source layer.
				w = (FExtent.XMax-FExtent.XMin) / FBitWidth ;
				h = (FExtent.YMax-FExtent.YMin) / FBitHeight ;

				if ( ll==0 ) { ll=1; ii=jj; }

				try
				{
					if ( !isBuilt ) {
						_layer.Alive();
						Array.Resize<int>( ref bmp_data, ii*hh );

						pf = DRAROVEL_PixelFormat.RGB ;

						// number is the total tile count reported in busy events; count advances
						// after each tile is written.
						number = j*ll;
						count  = 0;
						for ( i=0; i<=j-1; i++ ) {
							// Rows are walked from the top of the extent downward, so row i starts
							// at YMax minus i tile heights.
							tmpExt.YMax = FExtent.YMax - i*(hh*h);
							tmpExt.YMin = tmpExt.YMax - hh*h ;
							for ( jj=0; jj<=ll-1; jj++ ) {
								tmpExt.XMin = FExtent.XMin + jj*(ii*w) ;
								tmpExt.XMax = tmpExt.XMin + ii*w ;
								// The buffer is reset before every fetch, so each tile starts from
								// the same state instead of holding the previous tile's pixels.
								setBmpTransparent(bmp_data);
								_layer.GetBitmap(tmpExt, bmp_data, ii, hh );
								bmp.Write( jj*ii, i*hh, bmp_data, pf, ii, hh );
		
								if( FOnBusy != null )
									FOnBusy( this, new DRAROVEL_BusyEventArgs( count,number, limit ) );
					
								++count ;
							}
						}
					}
					else {
						// A built layer is written as one block covering the whole image, reusing
						// oBitmap directly when it exists instead of fetching from the source.
						ii = FBitWidth  ;
						hh = FBitHeight ;
						if( oBitmap == null ) {
							Array.Resize<int>(ref bmp_data, ii * hh );
							_layer.GetBitmap( FExtent, bmp_data, ii, hh );
						}
						else
							bmp_data = oBitmap;
						pf = DRAROVEL_PixelFormat.RGB ;
						bmp.Write( 0, 0, bmp_data, pf, ii, hh) ;
						if( bmp_data != oBitmap)
							bmp_data = null;
                    }   
				} // try
				finally
				{
					if( bmp_data != oBitmap)
						bmp_data = null;
				}
				// Reached only if no exception was thrown, so false is returned on any failure;
				// the finally block still releases the writer and sends the closing (-1, -1) busy
				// event.
				result = true;
			} // try
			finally
			{
				object obj = bmp ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				bmp = (DRAROVEL_FileJPEG)obj ;
				if ( FOnBusy != null )
					FOnBusy( this, new DRAROVEL_BusyEventArgs( -1, -1, limit ) );
			}
			return result ;

		}

		/// <inheritdoc/>
		override protected internal void setUp()
		{
			DRAROVEL_LayerJPG self = this;

			if (isBuilt)
				return;

			ushort res = 0;

			try
			{
				if (self.Stream != null)
				{
					// The stream is rewound so decoding starts at its first byte even if it was
					// read before.
					self.Stream.Position = 0;
					decoder.LoadFromStream(self.Stream);
				}
				else decoder.LoadFromFile( self.Path );
			
				// A non-zero status is thrown here, but the catch below replaces every exception,
				// including this one, with a file-read error that carries res.
				res = (ushort)decoder.Initialize( FDormantMode );
				if (res != 0)
					throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEBADFORMAT),
						                     self.Path, res);
				realBitCount = 24;

				FBitHeight = decoder.Height();
				FBitWidth = decoder.Width();

				// Integer arithmetic keeps the result a multiple of 4; e.g. width 100 gives 3*101
				// = 303, 303/4 = 75, 75*4 = 300.
				realLineWidth = 3 * (FBitWidth + 1) / 4 * 4;
				
                FBandsCount = 3 ;

				// World files are tried in this order, .jgw, .jfw, .jpgw, .piw, and the search
				// stops at the first one that yields an extent.
				self.setWorldFile( ".jgw" );
				if ( __Global.GisIsNoWorld( self.Extent ) )
					self.setWorldFile( ".jfw" );

				if ( __Global.GisIsNoWorld( self.Extent ) )
					self.setWorldFile( ".jpgw" );

				if ( __Global.GisIsNoWorld( self.Extent ) )
					self.setWorldFile( ".piw" );
	
				
				// Runs after the world file lookup, so the base setup sees the extent found there.
				base.setUp();

				if ( __Global.SafeFileExists(self.Path) )
					FAge = __Global.GisFileAge( self.Path ) ;

				FFileInfo = LorlaRel.RTL.__Global.Format( "JPEG File Interchange Format (JPG)\r\n"+
									"%d x %d; %d bit (%s)",
									 new object[] {
									 FBitWidth,
									 FBitHeight,
									 decoder.Precision * 3,
									 decoder.SubFormatInfo()
									 }
								   );
			}
            catch (Exception)
			{				
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEREAD ),
					                     self.Path, res );
			}
		}

		/// <inheritdoc/>
		override protected internal bool bandsMappingChanging()
		{
			// True when any of the first three band indices differs from identity, or the fourth
			// is neither 3 nor -1; bandsMap must therefore have at least four entries.
			bool result = false;
			if (bandsMap[0] != 0)
				result = true;
			if (bandsMap[1] != 1)
				result = true;
			if (bandsMap[2] != 2)
				result = true;
			if ((bandsMap[3] != 3) && (bandsMap[3] != -1))
				result = true;
			return result;
		}

		/// <inheritdoc/>
		override protected internal int getLine( byte[] _buffer, int _offset,
									    int _linenr, int _start, int _bytes)
		{
			int result = 0 ;
			// A built layer serves lines from the base class and returns 0 for lines past
			// FBitHeight.
			if (isBuilt)
			{
				if (_linenr < FBitHeight)
					result = base.getLine(_buffer, _offset, _linenr, _start, _bytes);
			}
			else result = decoder.DecodeLine(_buffer, _offset, _linenr * decoder.Scale, _start / 3, _bytes / 3);
			return result ;
		} // getLine

		/// <inheritdoc/>
		override protected internal bool getNativeValue( System.Drawing.Point _pt, double[] _ar )
		{
			int res ;
			float[] f_ar = null;
			// A null _ar yields an empty float array, so the copy loop does nothing; otherwise one
			// pixel's values at (_pt.X, _pt.Y) are read and copied into _ar.
			Array.Resize<float>( ref f_ar, _ar?.Length ?? 0 );
			res = getNativeLine( f_ar, _pt.Y, _pt.X, 1 );
			for ( int k = 0; k < f_ar.Length; k++ )
				_ar[k] = f_ar[k];

			return (res > 0);
		}

		protected internal int getScaledLine(byte[] _buffer, int _offset,
									  int _linenr, int _start, int _bytes)
		{
			int n, i, val, ln;


			int linenr = _linenr ;
			int bytes =  _bytes  ;
			int start = _start   ;

			// With no scaled size yet, a zoom of exactly 1 initialises it through setFileScale(1,
			// 1); any other zoom returns 0 bytes.
			if (scaledWidth == 0 || scaledHeight == 0)
				if (extZoom == 1)
					setFileScale(1, 1);
				else
					return 0;

			// The zoom buffer is rebuilt when it is empty (as after Dormant) or when the scaled
			// size no longer matches the size it was built at.
			if( zoomBuffer == null || zoomBuffer.Length == 0 ) 
                buildZoomBuffer() ;
            else
                if( zoomWidth != scaledWidth || zoomHeight != scaledHeight ) { //scaled
                    Array.Resize<int>( ref zoomBuffer, 0 );
                    buildZoomBuffer() ;
                }
			
			
			// check line number and total image height
			if (linenr >= scaledHeight)
				linenr = scaledHeight - 1;

			// Each row holds 3 bytes per pixel.
			ln = scaledWidth * 3;

			// check start position, total line size and data
			if ((start + bytes) > ln)
			{
				if (start > 0)
				{
					start = ln - bytes;
					if (start < 0)
					{
						start = 0;
						bytes = ln;
					}
				}
				else bytes = ln - start;
			}

			if (bytes <= 0)
				return 0;

			// Index of the first pixel: the row offset uses zoomWidth, and start is converted from
			// bytes to pixels.
			i = zoomWidth * linenr;
			i += (start / 3);
			ln = bytes / 3;

			// scale image it's a pretty fast operation thanks to data
            // mapping only
			val = _offset;

			for( n = 0; n<=ln-1; ++n)
			{
				// Each packed pixel is written lowest byte first, then bits 8-15, then bits 16-23;
				// the top byte is not copied.
				_buffer[val]   = (byte)( zoomBuffer[i+n] & 0xFF);
				++val;
				_buffer[val]   = (byte)((zoomBuffer[i+n] >> 8)  & 0xFF);
				++val;
				_buffer[val]   = (byte)((zoomBuffer[i+n] >> 16) & 0xFF);
				++val;
			}
			return bytes;

		} // getScaledLine

		/// <inheritdoc/>
		override protected internal double setFileScale( double _dwidth, double _swidth)
		{
			DRAROVEL_LayerJPG self = this;
			double tmp_d;
			int n_scale = 1;
			double scale;

			// The decoder scale is the power of two n for which 1/n is the largest step not above
			// the requested ratio; e.g. ratio 0.2 goes past 0.5 and 0.25, stops at 0.125, and
			// gives n = 4 and zoom 0.25. Ratios of 0.5 and above, non-positive ratios and _swidth
			// = 0 keep n = 1.
			if (_swidth != 0)
			{
				scale = _dwidth / _swidth;
				if ((scale > 0) && (scale < 1))
				{
					for (tmp_d = 0.5; scale < tmp_d; tmp_d /= 2)
					{
						n_scale *= 2;
					}
				}
			}

			decoder.Scale = n_scale;
			double mz = (1.0 / decoder.Scale);

			int w, h;
			if (self.Antialias)
			{
				double zx;

				// With antialiasing, the ratio is clamped to [0.0125, 2.0], the scaled size
				// becomes the base cell size times that ratio (at least 1x1), and the clamped
				// ratio is returned instead of 1/Scale.
				tmp_d = _dwidth / _swidth;
				if (tmp_d < 0.0125) tmp_d = 0.0125;
				else if (tmp_d > 2.0) tmp_d = 2.0;

				w = (int)( LorlaRel.RTL.__Global.RoundS( (double)baseCellWidth * tmp_d ) );
				if (w < 1) w = 1;
				h = (int)( LorlaRel.RTL.__Global.RoundS( (double)baseCellHeight * tmp_d ) );
				if (h < 1) h = 1;

				scaledWidth = w;
				scaledHeight = h;
				zx = tmp_d;
				mz = zx;
			}

			extZoom = mz;
			return mz;
		} // setFileScale

		/// <inheritdoc/>
		override protected internal double setFileScaleXY( double _dwidth, double _swidth,
															   double _dheight, double _sheight )
		{
			DRAROVEL_LayerJPG self = this;
			double tmp_d;
			int n_scale = 1;
			double scale;

			// The decoder scale comes from the horizontal ratio only, using the same halving
			// search as setFileScale.
			if (_swidth != 0)
			{
				scale = _dwidth / _swidth;
				
				if ((scale > 0) && (scale < 1))
				{
					for (tmp_d = 0.5; scale < tmp_d; tmp_d /= 2)
					{
						n_scale *= 2;
					}
				}
			}

			decoder.Scale = n_scale;
			double mzx = (1.0 / decoder.Scale);
			double mzy = mzx;

			int w, h;
			if (self.Antialias)
			{
				double zx, zy;

				zx = _dwidth / _swidth;
				zy = _dheight / _sheight;
				// Whichever axis ratio is larger is capped at 2.0, and the other is reduced in
				// proportion; e.g. zx = 1, zy = 4 becomes zx = 0.5, zy = 2. There is no lower
				// clamp here.
				if (zx <= zy) {
					if (zy > 2.0) {
						zx = 2.0 * (zx / zy);
						zy = 2.0;
					}
				} else {
					if (zx > 2.0) {
						zy = 2.0 * (zy / zx);
						zx = 2.0;
					}
					extZoomX = zx;
					extZoomY = zy;
				}
				w = (int)(LorlaRel.RTL.__Global.RoundS( (double)baseCellWidth * zx ));
				if (w < 1) w = 1;
				h = (int)(LorlaRel.RTL.__Global.RoundS( (double)baseCellHeight * zy ));
				if (h < 1) h = 1;

				scaledWidth = w;
				scaledHeight = h;
				mzx = zx;
				mzy = zy;
			}
				
			// The X ratio is also stored as extZoom and returned.
			extZoomX = mzx;
			extZoomY = mzy;
			extZoom = mzx;
			return mzx;
		} // setFileScaleXY

		/// <inheritdoc/>
		override protected internal void fset_Antialias( bool _value )
		{
			// Only the flag is stored; nothing is rebuilt here, and the zoom buffer methods switch
			// it off and on around their source fetch.
			if (FAntialias != _value)
			{
				FAntialias = _value;
			}
		}

		/// <inheritdoc/>
		override protected internal LorlaRel.RTL.TList<DRAROVEL_LayerPixelSubFormat> fget_Capabilities()
		{
			LorlaRel.RTL.TList<DRAROVEL_LayerPixelSubFormat> result;
			DRAROVEL_FileJPEG tmp_bmp ;
			result = base.fget_Capabilities();
			tmp_bmp = new DRAROVEL_FileJPEG();
			try {
			
				// The base list is emptied and refilled with copies of the temporary writer's
				// capabilities, so no entries from the released writer stay in the list.
				result.Clear();
				if ( tmp_bmp.Capabilities != null )
					foreach ( DRAROVEL_LayerPixelSubFormat entry in tmp_bmp.Capabilities )
						result.Add( entry.CreateCopy() );
			}
			finally {
				object obj = tmp_bmp ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				tmp_bmp = (DRAROVEL_FileJPEG)obj ;
			}
			return result;
		}

		/// <inheritdoc/>
		public override void Alive() {
			decoder.Alive();
		}

		/// <inheritdoc/>
		public override int DormantGain() {

			// A gain of 10 is reported whenever dormant mode is not Off.
			return ( ( DormantMode == DRAROVEL_LayerDormantMode.Off )
						? 0
						: 10
					);
		}

		
		/// <inheritdoc/>
		public override void Dormant() {
			DRAROVEL_LayerJPG self = this;

			if( DormantMode == DRAROVEL_LayerDormantMode.Off ) return ;

			// Emptying the zoom buffer makes the next getScaledLine rebuild it.
			Array.Resize<int>( ref zoomBuffer, 0 );
			decoder.Dormant();
			base.Dormant();
		}

		/// <inheritdoc/>
		public override void Build(	string _path, bool _grid,
									DRAROVEL_CSCoordinateSystem _cs, DRAROVEL_Extent _ext,
									int _width, int _height, DRAROVEL_LayerPixelSubFormat _subformat)
		{
			// This check is outside the try, so an existing file raises an error to the caller,
			// while failures in base.Build are caught and only reset the dimensions to 0.
			if (__Global.SafeFileExists(_path))
				throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEEXIST), _path, 0);
			try
			{
				// The dimensions are set before base.Build runs, so the base build sees the
				// requested size.
				FBitWidth = _width;
				FBitHeight = _height;
				base.Build( _path, _grid, _cs, _ext, _width, _height, _subformat);
			}
            catch (Exception)
			{
				FBitWidth = 0;
				FBitHeight = 0;
			}
		}

		/// <inheritdoc/>
		override public void SaveData()
		{
			DRAROVEL_LayerJPG self = this;
			int  i, j, jj, ii, ll, hh, height, width ;
			DRAROVEL_FileJPEG bmp;
			int[] bmp_data = null;

			if ( LorlaRel.RTL.__Global.IsStringEmpty( self.Path ) )
				return ;

			if ( !MustSave() )
				return ;

			DRAROVEL_Extent tmpExt = new DRAROVEL_Extent() ;
			double w, h;
			DRAROVEL_PixelFormat pf;
			DRAROVEL_LayerPixelSubFormat subf;
			string tmp_path = "";
			// A built layer is written to a sibling file whose name is the original with "2" put
			// in front. It uses a fixed RGB JPEG subformat, and the finally block hands that file
			// to replaceWorkingFiles.
			if ( isBuilt )
			{
				subf = new DRAROVEL_LayerPixelSubFormat(
							DRAROVEL_PixelFormat.RGB, false,
							DRAROVEL_PixelSubFormat.JPEG,DRAROVEL_CompressionType.JPEG,
							60 ) ;
				tmp_path = __Global.GetFilePath( (string)(self.Path) ) +
							"2" + __Global.GetFileName( (string)(self.Path) );
				bmp = new DRAROVEL_FileJPEG( tmp_path,
										 FExtent,
										 FBitWidth,
										 FBitHeight,
										 subf,
										 96,
										 self.CS
									   );
			}
			else
			{
				tmp_path = "";
				bmp = new DRAROVEL_FileJPEG( self.Path,
										 FExtent,
										 FBitWidth,
										 FBitHeight,
										 FSubFormat,
										 96,
										 self.CS
									   );
			}

			try
			{

				if ( bmp == null ) return ;

				// With oBitmap present, the whole image is one tile written straight from that
				// buffer; otherwise tiles of up to 1024 pixels are fetched through getBitmapData.
				if ( oBitmap != null )
				{
					ii = FBitWidth;
					hh = FBitHeight;
				}
				else
				{
					if ( FBitHeight<=1024 )
						hh = FBitHeight ;
					else
						hh = 1024 ;
					if ( FBitWidth<=1024 )
						ii = FBitWidth ;
					else
						ii = 1024 ;
				}

				ll = FBitWidth / ii ;
				jj = FBitWidth % ii ;
				if ( jj>0 ) {jj=0; ll++; }
				j = FBitHeight / hh ;
				height = FBitHeight % hh ;
				if ( height>0 ) j++ ;

				w = (FExtent.XMax-FExtent.XMin) / FBitWidth ;
				h = (FExtent.YMax-FExtent.YMin) / FBitHeight ;

				if ( ll==0 ) { ll=1; ii=jj; }

				try
				{
					if ( oBitmap == null ) {
						Array.Resize<int>(ref bmp_data, ii*hh);
					}
					else
						bmp_data = oBitmap;

					pf = DRAROVEL_PixelFormat.RGB ;

					for ( i=0; i<=j-1; i++ ) {
						tmpExt.YMax = FExtent.YMax - i*(hh*h);
						tmpExt.YMin = tmpExt.YMax - hh*h ;
						for ( jj=0; jj<=ll-1; jj++ ) {
							tmpExt.XMin = FExtent.XMin + jj*(ii*w) ;
							tmpExt.XMax = tmpExt.XMin + ii*w ;

							if( oBitmap == null )
								getBitmapData(tmpExt, bmp_data, ii, hh);

							bmp.Write( jj*ii, i*hh, bmp_data, pf, ii, hh);
						}
					}
			
				} // try
				finally
				{
					if( bmp_data != oBitmap)
						bmp_data = null;
				}
			} // try
			finally
			{
				object obj = bmp ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				bmp = (DRAROVEL_FileJPEG)obj ;

				// This runs in the finally block, so it is reached whether or not the tile loop
				// finished.
				if (tmp_path != "")
					self.replaceWorkingFiles(tmp_path);
			}
		}

		/// <inheritdoc/>
		override protected internal void doDestroy()
		{
			// The decoder is released first, then the zoom buffer, and the base class is destroyed
			// last.
			object obj = decoder ;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			decoder = (DRAROVEL_JPEGDecoder)obj ;

			Array.Resize<int>( ref zoomBuffer, 0 );

			base.doDestroy();
		}

		/// <summary>
		/// Create object Layer.
		/// </summary>
		public DRAROVEL_LayerJPG() : base()
		{
			FSubType |= (int)( DRAROVEL_LayerSubType.Raster
						  | DRAROVEL_LayerSubType.Treeless
						) ;
			FBitmapFormat = DRAROVEL_BitmapFormat.ARGB ;
			FBitmapLinesOrder = DRAROVEL_BitmapLinesOrder.Down;

			// Every read, scale and dormant method uses this decoder, so it must exist before any
			// of them is called.
			decoder = new DRAROVEL_JPEGDecoder();
		}

		#region MetaClass

		/// <summary>
		/// Return a MetaClass for actual layer. FOR INTERNAL USE ONLY.
		/// </summary>
		///<returns>
		/// MetaClass
		///</returns>
		override public LorlaRel.RENNORIX.DRAROVEL_Layer.MetaClass GetMetaClass()
		{
			// Registration passes this same singleton, so the registry and the layer report one
			// shared MetaClass.
			return DRAROVEL_LayerJPG.MetaClass.Instance;
		}

		/// <summary>
		/// Metaclass for the class.
		/// </summary>
		public class MetaClass : DRAROVEL_LayerPixel.MetaClass
		{
			/// <summary>
			/// Singleton variable.
			/// </summary>
			public static readonly MetaClass Instance = new MetaClass() ;

			/// <summary>
			/// Constructor for singleton variable.
			/// </summary>
			protected internal MetaClass() :
				base()
			{

			}

			/// <summary>
			/// Return a type of actual class.
			/// </summary>
			///<returns>System.Type</returns>
			override public Type ActualType() {
				return typeof( DRAROVEL_LayerJPG ) ;
			}

			/// <summary>
			/// Create an actual layer.
			/// </summary>
			///<returns>Layer</returns>
			override public object @new() {
				return new DRAROVEL_LayerJPG() ;
			}
		}

		#endregion MetaClass

		#region JPEG Zoom right

			internal void prepareZoomBuffer()
			{
				int[] tmpBufferImg = null;
				int imgW, imgH, destImgW, destImgH;
				int count;
				// The target size is the current scaled size; the source size is the base cell
				// size divided by the decoder scale, e.g. 4000x3000 at scale 4 gives a 1000x750
				// fetch.
				imgW = scaledWidth;
				imgH = scaledHeight;

				double max = decoder.Scale;
		
				destImgW = (int)LorlaRel.RTL.__Global.RoundS((double)(baseCellWidth / max));
				destImgH = (int)LorlaRel.RTL.__Global.RoundS((double)(baseCellHeight / max));
		
				count = destImgW * destImgH;
				Array.Resize<int>(ref tmpBufferImg, count);

				// The whole extent is fetched with antialiasing off, and the flag is set to true
				// afterwards whatever its earlier value.
				fset_Antialias(false);

				getBitmapData(FExtent, tmpBufferImg, destImgW, destImgH);

				fset_Antialias(true);
		
				count = imgW * imgH;
				Array.Resize<int>(ref zoomBuffer, count);

				// The scaled size and the recorded zoom size are both set from the values read at
				// the start, so getScaledLine sees them equal and reuses this buffer.
				scaledWidth = imgW;
				scaledHeight = imgH;
				zoomWidth = imgW;
				zoomHeight = imgH;

				// Resamples the fetched image into zoomBuffer with the layer's antialias filter.
				DRAROVEL_Bitmap.ScaleBitmap(tmpBufferImg, destImgW, destImgH, zoomBuffer, imgW, imgH,FAntialiasFilter)			;

			}

			internal void buildZoomBuffer()
			{
				int[] tmpBufferImg = null;
				int imgW, imgH, destImgW, destImgH;
				int count;
				// Same steps as prepareZoomBuffer: fetch at decoder resolution with antialiasing
				// off, then resample to the scaled size; getScaledLine calls this one.
				imgW = scaledWidth;
				imgH = scaledHeight;

				double max = decoder.Scale;
		
				destImgW = (int)LorlaRel.RTL.__Global.RoundS((double)(baseCellWidth / max));
				destImgH = (int)LorlaRel.RTL.__Global.RoundS((double)(baseCellHeight / max));
		
				count = destImgW * destImgH;
				Array.Resize<int>(ref tmpBufferImg, count);

				// The flag is switched off for the fetch only and is left on once the method ends.
				fset_Antialias(false);

				getBitmapData(FExtent, tmpBufferImg, destImgW, destImgH);

				fset_Antialias(true);
		
				count = imgW * imgH;
				Array.Resize<int>(ref zoomBuffer, count);

				scaledWidth = imgW;
				scaledHeight = imgH;
				// Recording the built size lets getScaledLine detect when a later scale change
				// makes this buffer stale.
				zoomWidth = imgW;
				zoomHeight = imgH;

				DRAROVEL_Bitmap.ScaleBitmap(tmpBufferImg, destImgW, destImgH, zoomBuffer, imgW, imgH, FAntialiasFilter);
			}


		#endregion
	}
	/// <summary>
	/// Unit registration for JSON.
	/// </summary>
	public class Unit_GisLayerJSON
	{
		/// <summary>
		/// Self registration.
		/// </summary>
		public static void SelfRegisterLayer() {
			// GeoJSON files with .json or .geojson extensions are registered as a local vector
			// format that cannot be saved.
			LorlaRel.RENNORIX.__Global.RegisterLayer( "DK-JSON", "GeoJSON",
				                    DRAROVEL_LayerJSON.MetaClass.Instance,
									".json;.geojson",
									DRAROVEL_RegisteredLayerType.Vector,
									DRAROVEL_RegisteredFormatType.Local,
									7,
									false //can save
								  );
		}
		} // class Unit_GisLayerJSON

	/// <summary>
	/// Store TopoJSON specific parameters.
	/// </summary>
	public  struct DRAROVEL_TopoJSONTransform
	{
		/// <summary>
		/// Scale.
		/// </summary>
		public double[] scale;

		/// <summary>
		/// Translate.
		/// </summary>
		public double[] translate;

		/// <summary>
		/// Create the parameters with three-element arrays.
		/// </summary>
		public DRAROVEL_TopoJSONTransform()
		{
			// Only this constructor allocates the three-element arrays; a
			// default(DRAROVEL_TopoJSONTransform) value or a new struct array element leaves both
			// fields null.
			scale = new double[3];
			translate = new double[3];
		}
	}

}
