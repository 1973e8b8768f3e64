/*
 * Writes an uncompressed BMP raster file. The constructor takes RGB or ARGB input and sets the bit
 * count and the padded row width. It writes a world file and then the 14-byte file header and
 * 40-byte info header. writeLine then writes each pixel row at its bottom-up position in the file,
 * using the row width and image size the constructor stored. On destruction, a write-mode file
 * gets trailing zero bytes appended before the stream is freed.
 */
using System;

namespace LorlaRel.RENNORIX {

	#region DRAROVEL_FileBMP
	/// <summary>
	/// DRAROVEL_FileBMP class is a windows BMP files read/write implementation.
	/// </summary>
	public class DRAROVEL_FileBMP : DRAROVEL_FilePixel {

		/// <inheritdoc />
		protected internal DRAROVEL_FileStream fileStream;
		/// <inheritdoc />
		protected internal DRAROVEL_BitmapFileHeader fileHeader;
		/// <inheritdoc />
		protected internal DRAROVEL_BitmapInfoHeader infoHeader;
		/// <inheritdoc />
		protected internal int bitLineWidth;
		/// <inheritdoc />
		protected internal bool writeMode;


		/// <inheritdoc />
		protected internal override int writeLine(
		   byte[] _buffer,
		   int _idx,
		   int   _linenr,
		   int   _start,
		   int   _bytes
   ) {
			try {
				fileStream.Seek((long)fileHeader.bfOffBits + infoHeader.biSizeImage + _start - ( _linenr + 1 ) * bitLineWidth, System.IO.SeekOrigin.Begin );
				byte[] line = _buffer;
				// Write takes bytes from the start of the array, so a nonzero _idx needs the slice
				// copied out first.
				if ( _idx != 0 ) {
					line = new byte[ _bytes ];
					Array.Copy( _buffer, _idx, line, 0, _bytes );
				}
				fileStream.Write(line, _bytes);

				return _bytes;
			}
			catch ( Exception ) {
				// Any exception from seeking, copying or writing is rethrown as a bad-pixel-format
				// error.
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPIXELFORMAT ), "", 0 );
			}
		}



		/// <inheritdoc />
		protected internal override void prepareCapabilities() {
			// The base capabilities come first; four uncompressed entries are then added, RGB and
			// ARGB, each with the None and BMP subformats.
			base.prepareCapabilities();

			// few predefined defaults
			Capabilities.Add( new DRAROVEL_LayerPixelSubFormat(
			   DRAROVEL_PixelFormat.RGB, false, DRAROVEL_PixelSubFormat.None, DRAROVEL_CompressionType.None, 0
		   )
			);
			Capabilities.Add( new DRAROVEL_LayerPixelSubFormat(
			   DRAROVEL_PixelFormat.RGB, false, DRAROVEL_PixelSubFormat.BMP, DRAROVEL_CompressionType.None, 0
		   )
			);
			Capabilities.Add( new DRAROVEL_LayerPixelSubFormat(
			   DRAROVEL_PixelFormat.ARGB, false, DRAROVEL_PixelSubFormat.None, DRAROVEL_CompressionType.None, 0
		   )
			);
			Capabilities.Add( new DRAROVEL_LayerPixelSubFormat(
			   DRAROVEL_PixelFormat.ARGB, false, DRAROVEL_PixelSubFormat.BMP, DRAROVEL_CompressionType.None, 0
		   )
			);

		}

		/// <inheritdoc />
		protected internal override void doDestroy() {
			int i;
			byte[] dummy;
			uint FSize, Align, FAlign;
			dummy = new byte[1];
			// Padding only happens when the object was built by the writing constructor and still
			// holds a stream.
			if(  writeMode  && fileStream != null ) {
				dummy[ 0 ] = 0;  // filled with zero bits;
				FSize = (uint)fileStream.Size;
				// The count of zero bytes written is the file size modulo four, or four when that
				// is zero. A 214-byte file gets 2 bytes, and a 216-byte file gets 4.
				Align = FSize % 4;
				if( Align == 0 ) { Align = 4; }
				fileStream.Position= fileStream.Size;
				FAlign  = Align;
				for (i = 1; i <= FAlign; i++) {
					fileStream.Write(dummy, 1);
				}
			}
			// FreeObject works on an object reference, so the field is passed through a local and
			// the result is cast back into it.
			object stream = fileStream;
			LorlaRel.RTL.__Global.FreeObject( ref stream );
			fileStream = (DRAROVEL_FileStream)stream;
			base.doDestroy();
		}

		/// <inheritdoc />
		/// <param name="_path">See DRAROVEL_LayerPixel.Path</param>
		/// <param name="_ext">See DRAROVEL_LayerPixel.Extent</param>
		/// <param name="_width">See DRAROVEL_LayerPixel.Width</param>
		/// <param name="_height">See DRAROVEL_LayerPixel.Height</param>
		/// <param name="_subformat">See DRAROVEL_LayerPixel.SubFormat</param>
		/// <param name="_ppi">See DRAROVEL_LayerPixel.Ppi</param>
		/// <param name="_cs">See DRAROVEL_LayerPixel.CS</param>
		public DRAROVEL_FileBMP(
		   string                        _path,
		   DRAROVEL_Extent                   _ext,
		   int                           _width,
		   int                           _height,
		   DRAROVEL_LayerPixelSubFormat      _subformat,
		   int                           _ppi,
		   DRAROVEL_CSCoordinateSystem       _cs
   )
			: base( _path, _ext, _width, _height, _subformat, _ppi, _cs ) {
			writeMode = true;
			if( SubFormat.PixelFormat == DRAROVEL_PixelFormat.RGB) {
				infoHeader.biBitCount = 24;
				// 24-bit rows are padded up to a multiple of four bytes; width 10 needs 30 bytes
				// and is stored as 32. 32-bit rows are already multiples of four.
				bitLineWidth = (((Width * 3) + 3) / 4) * 4;
			} else {
			if( SubFormat.PixelFormat == DRAROVEL_PixelFormat.ARGB) {
				infoHeader.biBitCount = 32;
				bitLineWidth = Width * 4;
				} else {
				 // Any pixel format other than RGB or ARGB is rejected before a file is created.
				 throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPIXELFORMAT ), "", 0 );
				}
			}
			FPixelFormat = SubFormat.PixelFormat ;

			writeWorldFile(
			   _ext,
			   ".bpw",
			   _cs
		   );

			uint szInfoHeader;
			uint szFileHeader;

			// These sizes put pixel data at byte 54, directly after the two headers.
			szInfoHeader = 40; // header.SizeOf;
			szFileHeader = 14;

			infoHeader.biSize = szInfoHeader;
			infoHeader.biPlanes = 1;
			infoHeader.biHeight = Height;
			infoHeader.biWidth = Width;
			// The image size comes from the _height argument, while biHeight above comes from the
			// Height property.
			infoHeader.biSizeImage = (uint)(bitLineWidth * _height );
			infoHeader.biClrUsed = 0;
			// The factor converts pixels per inch to pixels per metre; 96 ppi gives about 3780.
			infoHeader.biXPelsPerMeter = (int)LorlaRel.RTL.__Global.RoundS( _ppi * 39.37085375696372 ) ;
			infoHeader.biYPelsPerMeter = infoHeader.biXPelsPerMeter;
			infoHeader.biCompression = 0;

			fileHeader.bfOffBits = szInfoHeader + szFileHeader;
			fileHeader.bfType = 19778 ;
			// The declared file size is only the header length; pixel bytes are not counted here.
			fileHeader.bfSize = fileHeader.bfOffBits;


			fileStream = new DRAROVEL_FileStream( _path, 65280u );

			// Fields are written one by one in header order, so 54 bytes precede the first row
			// that writeLine writes.
			fileStream.WriteWord(fileHeader.bfType );
			fileStream.WriteCardinal((uint)fileHeader.bfSize);
			fileStream.WriteWord(fileHeader.bfReserved1);
			fileStream.WriteWord(fileHeader.bfReserved2);
			fileStream.WriteCardinal((uint)fileHeader.bfOffBits);

			fileStream.WriteCardinal((uint)infoHeader.biSize);
			fileStream.WriteInteger(infoHeader.biWidth);
			fileStream.WriteInteger(infoHeader.biHeight);
			fileStream.WriteWord(infoHeader.biPlanes);
			fileStream.WriteWord(infoHeader.biBitCount);
			fileStream.WriteCardinal(infoHeader.biCompression);
			fileStream.WriteCardinal((uint)infoHeader.biSizeImage);
			fileStream.WriteInteger(infoHeader.biXPelsPerMeter);
			fileStream.WriteInteger(infoHeader.biYPelsPerMeter);
			fileStream.WriteCardinal((uint)infoHeader.biClrUsed);
			fileStream.WriteCardinal((uint)infoHeader.biClrImportant);
		}

		/// <inheritdoc />
		public override DRAROVEL_FilePixel.MetaClass GetMetaClass(){
			return DRAROVEL_FileBMP.MetaClass.Instance ;
		}


		/// <summary>
		/// DRAROVEL_FileBMP Metaclass
		/// </summary>
		new public class MetaClass : DRAROVEL_FilePixel.MetaClass {

			/// <summary>
			/// Global MetaClass instance.
			/// </summary>
			public static readonly MetaClass Instance = new MetaClass() ;

			/// <summary>
			/// Create new MetaClass instance.
			/// </summary>
			protected internal MetaClass(){
				Capabilities = DRAROVEL_FormatCapabilities.ReadWrite | DRAROVEL_FormatCapabilities.Zoom ;
				FormatDescription = __Global._rsrc( __Global.GIS_RS_TGISPIXELS_DESC ) ;
				DefaultFilter = __Global.GIS_FILE_EXTENSION_BMP;
				// Besides BMP, the extension list joins JPG, JPEG and PNG, separated by "|".
				Extension = __Global.GIS_FILE_EXTENSION_BMP + "|"
				+ __Global.GIS_FILE_EXTENSION_JPG + "|"
				+ __Global.GIS_FILE_EXTENSION_JPEG + "|"
				+ __Global.GIS_FILE_EXTENSION_PNG ;

			}

			/// <inheritdoc />
			public override System.Type ActualType(){
				return typeof( DRAROVEL_FileBMP ) ;
			}

			/// <inheritdoc />
			public override object @new(){
				return new DRAROVEL_FileBMP() ;
			}

			/// <inheritdoc />
			public override object @new(
				string                        _path,
				DRAROVEL_Extent                   _ext,
				int                           _width,
				int                           _height,
				DRAROVEL_LayerPixelSubFormat      _subformat,
				int                           _ppi,
				DRAROVEL_CSCoordinateSystem       _cs
			){
				return new DRAROVEL_FileBMP(_path, _ext, _width, _height, _subformat, _ppi, _cs );
			}


		}

		/// <summary>
		/// Create empty instance.
		/// </summary>
		public DRAROVEL_FileBMP() {
		  
		}
	}
    #endregion
}
