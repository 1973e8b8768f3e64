/*
 * Creates a raster file of 4-byte floats with a separate text header, and writes float grids into
 * it at cell offsets. The constructor derives a square cell size from the x extent and recomputes
 * the row count from the y extent. It then saves the header beside the data file with an .hdr
 * extension, and opens and presizes the data stream. WriteGrid seeks to each row of the target
 * block and writes the clipped values. doDestroy frees the stream before the base teardown, and
 * MetaClass exposes a shared instance whose @new overloads construct this type.
 */
using System ;
using LorlaRel.RTL ;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Binary float with text header format file.
	/// </summary>
	/// <remarks>Binary float with text header format file (flt).</remarks>
	public class DRAROVEL_FileFLT : DRAROVEL_FilePixel
	{
        /// <summary>
		/// MetaClass.
		/// </summary>
		public class MetaClass : DRAROVEL_FilePixel.MetaClass
		{
			public static readonly MetaClass Instance = new MetaClass() ;

			protected internal MetaClass()
			{
			}

			/// <inheritdoc/>
			public override Type ActualType()
			{
				return typeof(DRAROVEL_FileFLT) ;
			}

			/// <inheritdoc/>
			public override Object @new()
			{
				return new DRAROVEL_FileFLT() ;
			}

			/// <inheritdoc/>
			public override Object @new( string _path, LorlaRel.RENNORIX.DRAROVEL_Extent _ext, int _width, int _height,
										 LorlaRel.RENNORIX.DRAROVEL_LayerPixelSubFormat _subformat,
										 	int _ppi,
											LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem _cs )
			{
                return new DRAROVEL_FileFLT( _path, _ext, _width, _height,
										 _subformat,
										 _ppi,
										 _cs
									   ) ;
			}
		}

		/// <summary>
		/// Stays null after the parameterless constructor, in which case WriteGrid does nothing.
		/// </summary>
		protected internal DRAROVEL_FileStream fileStream = null ;

		#region Protected

			/// <summary>
			/// Adds one subformat to the base capabilities: custom GRID pixels without compression.
			/// </summary>
			protected internal override void prepareCapabilities()
			{
				base.prepareCapabilities() ;

				Capabilities.Add( new DRAROVEL_LayerPixelSubFormat(
										DRAROVEL_PixelFormat.Custom,
										false,
										DRAROVEL_PixelSubFormat.GRID,
										DRAROVEL_CompressionType.None, 0
									  )
				               );
			}

			/// <summary>
			/// FreeObject takes an object by ref, so the stream is copied into a local and whatever
			/// FreeObject leaves there is written back to the field.
			/// </summary>
			protected internal override void doDestroy()
			{
				if( fileStream != null )
				{
					object obj = fileStream ;
					LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
					fileStream = (DRAROVEL_FileStream)obj ;
				}

				base.doDestroy();
			}

		#endregion

		#region .ctor

			public DRAROVEL_FileFLT() : base()
			{
			}

			public DRAROVEL_FileFLT( string _path, LorlaRel.RENNORIX.DRAROVEL_Extent _ext, int _width, int _height,
								 LorlaRel.RENNORIX.DRAROVEL_LayerPixelSubFormat _subformat,
								 	int _ppi,
									LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem  _cs
								)
				: base( _path, _ext, _width, _height,
						_subformat,
						_ppi,
						_cs
					   )
			{
				// The height follows the y extent at the cell size derived from x. With x 0..100
				// and width 200, res is 0.5, and y 0..50 then gives 100 rows whatever _height
				// says.
				int height = _height ;
				double res = ( _ext.XMax - _ext.XMin ) / _width ;
				if( LorlaRel.RTL.__Global.RoundS( (_ext.YMax - _ext.YMin) / res ) != height )
					height = (int)LorlaRel.RTL.__Global.RoundS( (_ext.YMax - _ext.YMin) / res ) ;
				// Written to the header as NODATA_VALUE.
				double noval = -99999;

				FWidth = _width ;
				FExtent = _ext ;
				FHeight = height ;

				TStringList strings = new TStringList();
				try
				{
					strings.Text=LorlaRel.RTL.__Global.Format(
						"NCOLS        %d\r\nNROWS        %d\r\nXLLCORNER    %s\r\nYLLCORNER    %s\r\nCELLSIZE     %s\r\nNODATA_VALUE %s\r\nBYTEORDER LSBFIRST",
						new object[] {
						_width,
						 height,
						LorlaRel.RTL.__Global.DotFloatToStr( _ext.XMin ),
						LorlaRel.RTL.__Global.DotFloatToStr( _ext.YMin ),
						LorlaRel.RTL.__Global.DotFloatToStr( res ),
						LorlaRel.RTL.__Global.DotFloatToStr( noval ) } );
					// The header is saved next to _path with its extension replaced by .hdr; the
					// string list is freed even if saving throws.
					strings.SaveToFile(LorlaRel.RTL.__Global.GetPathNoExt(_path)+".hdr");
				}
				finally
				{
					object obj = strings ;
					LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
					strings = (TStringList)obj ;
				}

				fileStream = new DRAROVEL_FileStream( _path, 65280u );
				// Presizing to 4 bytes per cell lets WriteGrid seek to any cell of the grid.
				fileStream.Size = 4L * FWidth * FHeight ;
			}

		#endregion

		#region Public

			/// <inheritdoc/>
			public override void WriteGrid(int _x, int _y, float[][] _grd)
			{
				if( fileStream == null ) return ;

				int size=4 , h , w;
                if( _grd == null)
                    h=0;
                else
					h = _grd.Length;

                if( _grd == null || _grd.Length == 0 || _grd[0] == null)
                    w=0;
                else
				    w = _grd[0].Length;

				// Rows and columns past the file edge are dropped. A null or empty grid gives zero
				// rows or columns and writes nothing.
				if( h+_y> FHeight ) h=FHeight-_y;
				if( w+_x > FWidth )	w=FWidth-_x;

				// Byte offset of cell (_x, _y) in row order. For width 200, cell (3, 2) is at 4 *
				// (200*2 + 3) = 1612.
				long pos = (long)size*(long)FWidth*_y + size*_x;

				for( int y=0;y<h;++y)
				{
					fileStream.Position=pos;

					for (int x = 0 ; x < w ; ++x)
					{
						// BitConverter produces the bytes in the running machine's byte order.
						var bytes=BitConverter.GetBytes(_grd[y][x]);
						fileStream.Write(bytes,bytes.Length);
					}
					// Moves the start position down one full file row.
					pos+= FWidth * size;
				}
			}

			public override DRAROVEL_FilePixel.MetaClass GetMetaClass()
			{
				return MetaClass.Instance ;
			}

		#endregion
	}
}
