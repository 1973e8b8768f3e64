/**
 * @file FileJPEG.cs
 * Support for JPEG file format.
 */
using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Primary class for JPEG format.
	/// </summary>
	public class DRAROVEL_FileJPEG : DRAROVEL_FilePixel
	{
		#region .NET

		/// <summary>
		/// MetaObject for DRAROVEL_FileJPEG.
		/// </summary>
		public class MetaClass: DRAROVEL_FilePixel.MetaClass
		{
			/// <summary>
			/// Shared Instance internal meta class
			/// </summary>
			public static readonly DRAROVEL_FileJPEG.MetaClass Instance = new DRAROVEL_FileJPEG.MetaClass() ;

			/// <inheritdoc/>
			protected internal MetaClass () : base() { }

			/// <inheritdoc/>
			override public Type ActualType()
			{
				return typeof( DRAROVEL_FileJPEG ) ;
			}

			/// <inheritdoc/>
			override public Object @new()
			{
				return new DRAROVEL_FileJPEG(  ) ;
			}

			/// <inheritdoc/>
			override public Object @new (
				string                             _path     ,
				DRAROVEL_Extent                         _ext      ,
				int                                _width    ,
				int                                _height   ,
				DRAROVEL_LayerPixelSubFormat            _subformat  ,
				int                                _ppi      ,
				DRAROVEL_CSCoordinateSystem             _cs
			)
			{
				return new DRAROVEL_FileJPEG(
						   _path    ,
						   _ext     ,
						   _width   ,
						   _height  ,
						   _subformat  ,
						   _ppi     ,
						   _cs
					   ) ;
			}
		}
		#endregion

#pragma warning disable 1591

		/// <summary>
		/// Whole-image bitmap held in memory; Write copies pixels into jpegPixels, and the file is
		/// encoded only in doDestroy, gated by jpegAccess and isJpegOk.
		/// </summary>
		internal DRAROVEL_Bitmap     jpegBitmap;
		internal int[]           jpegPixels;
		internal bool            jpegAccess;
		internal bool            isJpegOk  ;
		protected internal DRAROVEL_FileStream jpgFileStream;
		#region for .NET
		/// <summary>
		/// Adds two JPEG subformats, RGB and Bit8, both with compression value 90.
		/// </summary>
		protected internal override void prepareCapabilities( ) {

			base.prepareCapabilities();

			Capabilities.Add ( new DRAROVEL_LayerPixelSubFormat (
									DRAROVEL_PixelFormat.RGB,
									false,
									DRAROVEL_PixelSubFormat.JPEG,
									DRAROVEL_CompressionType.JPEG,
									90
								)
							 ) ;
			Capabilities.Add ( new DRAROVEL_LayerPixelSubFormat (
									DRAROVEL_PixelFormat.Bit8,
									true,
									DRAROVEL_PixelSubFormat.JPEG,
									DRAROVEL_CompressionType.JPEG,
									90
								)
							 ) ;
		}
		#endregion for .NET
		/// <summary>
		/// All encoding happens at teardown: the bitmap is saved into a memory stream using the
		/// current subformat and CompressionLevel, and those bytes are then written to the file at
		/// Path.
		/// </summary>
		protected internal override void doDestroy()
		{

			DRAROVEL_MemoryStream mstrm = null ;

			try {
				if( isJpegOk && jpegAccess ) {
					jpgFileStream = new DRAROVEL_FileStream( Path, 65280u ) ;
					#region for .net

					mstrm = new DRAROVEL_MemoryStream();
					// The pixels locked in Write are unlocked before SaveToStream reads the
					// bitmap.
					jpegBitmap.UnlockPixels();
					jpegBitmap.SaveToStream(mstrm, FSubFormat.PixelFormat, FSubFormat.Subformat, CompressionLevel ) ;
					// The stream is rewound and its size taken as the byte count that is copied
					// into the file.
					mstrm.Position = 0;
					var size = mstrm.Size();

					var mmstrm = mstrm.Memory;
					#endregion for .net
					jpgFileStream.Write( mmstrm, (int) size );

				}
			}
			finally {
				// Both streams are freed under the same condition that created them; the bitmap is
				// freed and base teardown runs even when saving throws.
				if( isJpegOk && jpegAccess ) {
					object tmp_mstrm_ = mstrm ;
					LorlaRel.RTL.__Global.FreeObject( ref tmp_mstrm_ );
					mstrm = (DRAROVEL_MemoryStream)tmp_mstrm_ ;
					object tmp_jpgFileStream_ = jpgFileStream ;
					LorlaRel.RTL.__Global.FreeObject( ref tmp_jpgFileStream_ );
					jpgFileStream = (DRAROVEL_FileStream)tmp_jpgFileStream_ ;
				}
				object tmp_jpegBitmap_ = jpegBitmap ;
				LorlaRel.RTL.__Global.FreeObject( ref tmp_jpegBitmap_ );
				jpegBitmap = (DRAROVEL_Bitmap)tmp_jpegBitmap_ ;
				base.doDestroy();
			}
		}
#pragma warning restore 1591

		/// <summary>
		/// Constructor required by VCL.
		/// </summary>
		public DRAROVEL_FileJPEG() {}

		/// <summary>
		/// Create class instance .
		///
		/// </summary>
		/// <param name="_path">path to create file</param>
		/// <param name="_ext">full bitmap extent</param>
		/// <param name="_width">width on file (in pixels)</param>
		/// <param name="_height">height on file (in pixels, if not 0 then
		///   _ext.YMin and Result.Bounds.Top may be adjusted)</param>
		/// <param name="_subformat">
		///   expected pixels subformat</param>
		/// <param name="_ppi">writing resolution</param>
		/// <param name="_cs">
		///    coordinate system of image (may define coordinate
		///    system of containing layer)
		///  </param>
		public DRAROVEL_FileJPEG( String                        _path    ,
							 DRAROVEL_Extent                    _ext     ,
							 int                           _width   ,
							 int                           _height  ,
							 DRAROVEL_LayerPixelSubFormat       _subformat,
							 int                           _ppi     ,
							 DRAROVEL_CSCoordinateSystem        _cs
		): base( _path, _ext, _width, _height, _subformat, _ppi, _cs ) {
			// Both flags start true; a failed lock in Write clears isJpegOk, so doDestroy then
			// skips saving.
			isJpegOk = true ;
			jpegAccess = true ;
			FPixelFormat = DRAROVEL_PixelFormat.RGB;

			// Writes the world file with the .jgw extension from the extent and coordinate system.
			writeWorldFile( _ext, ".jgw", _cs ) ;

			// The bitmap is created at full size here, but its pixels are locked lazily on the
			// first Write.
			jpegBitmap = new DRAROVEL_Bitmap( _width, _height ) ;
			jpegPixels = null ;
		}

		/// <inheritdoc/>
		override public void Write( int                     _x      ,
									int                     _y      ,
									int[]                   _pixels ,
									DRAROVEL_PixelFormat        _pformat,
									int                    _width  ,
									int                    _height
		) {
			int c_width  ;
			int c_height ;
			int row, num, num2;

			// On the first call the bitmap pixels are locked; if that fails, saving is disabled
			// and a too-big-image error is thrown.
			if( jpegPixels == null ) {
				try {
					jpegBitmap.LockPixels( ref jpegPixels, true );
				}
				catch(Exception) {
					isJpegOk = false;
					throw new EGIS_Exception(
									__Global._rsrc( __Global.GIS_RS_ERR_IMAGETOBIG )
									, "", 0
								 );
				}
			}

			// Clips to the right edge, e.g. Width 100, _x 90 and _width 20 leave 10 columns.
			if( _x + _width > Width )
				c_width = Width - _x ;
			else
				c_width = _width;

			if( _y + _height > Height )
				c_height = Height - _y ;
			else
				c_height = _height;

			// continuous memory block ;
			// only one Array.Copy call needed ;
			if( ( c_width == Width ) && ( c_width == _width ) ) {
				// When the block spans the full width, its rows are contiguous in both arrays,
				// e.g. Width 100, _y 5 and 3 rows copy 300 values starting at index 500.
				num = _y * c_width;
				num2 = c_width * c_height;

				System.Array.Copy( _pixels, 0, jpegPixels, num, num2 );

				return ;
			}

			// Otherwise each row is copied separately, with source stride _width and destination
			// stride Width, e.g. row 2 with _y 5, _x 90 and Width 100 lands at index 790.
			row = c_height - 1;
			for( int i = 0 ; i <= row ; ++i )
			{
				num2 = i * _width;
				int dst = ( _y + i ) * Width + _x;
				System.Array.Copy( _pixels, num2, jpegPixels, dst, c_width );
			}
		}

		#region for .NET

		/// <inheritdoc/>
		override public DRAROVEL_FilePixel.MetaClass GetMetaClass(
		)
		{
			// Returns the shared MetaClass instance, not a new object.
			return DRAROVEL_FileJPEG.MetaClass.Instance ;
		}
		#endregion for .NET
	}
}
