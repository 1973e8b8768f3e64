/*
 * Loads font files into memory so DirectWrite can build a private font collection from them. It
 * also moves pixel data between Direct3D 10 textures, GDI+ bitmaps and Direct2D bitmaps.
 * DxFontCollection creates a DataStreamFontFileLoader, which reads every listed file into a
 * DataStream and registers itself with the factory as both the file loader and the collection
 * loader. The loader also exposes a key stream of sequential int indices. DirectWrite asks the
 * loader for an enumerator over that key, and for each four-byte key it asks for the
 * DataStreamFontFileStream holding that file's bytes. The bitmap helpers read GPU textures through
 * a CPU-readable staging copy and build Direct2D bitmaps from raw premultiplied BGRA bytes, while
 * DxColorInfo keeps one color as both bytes and normalized floats.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;

namespace Internal
{
	#region DirectWrite fonts

	/// <summary>
	/// Owns the loader and the DirectWrite collection built through it, and tears both down
	/// together when destroyed.
	/// </summary>
	internal class DxFontCollection : LorlaRel.RTL.DRAROVEL_ObjectDisposable
	{
		internal DataStreamFontFileLoader loader;
		internal SharpDX.DirectWrite.FontCollection fontCollection;

		#region DxFontCollection

		/// <summary>
		/// Removes both of the loader's factory registrations first, then disposes the collection
		/// that was enumerated through them.
		/// </summary>
		protected internal override void doDestroy()
		{
			loader.Unregister();
			fontCollection.Dispose();
		}
		#endregion

		/// <summary>
		/// The loader is created, and registers itself, before the FontCollection constructor runs.
		/// That constructor builds the collection by calling back into the registered collection
		/// loader with the key stream.
		/// </summary>
		public DxFontCollection( SharpDX.DirectWrite.Factory factory, string[] fontList ) : base() {
			loader = new DataStreamFontFileLoader( factory, fontList );
			fontCollection = new SharpDX.DirectWrite.FontCollection( factory, loader, loader.GetKeyStream() );				
		}
		
		public SharpDX.DirectWrite.FontCollection GetFontCollection()
		{
			return fontCollection;
		} 
	}

	/// <summary>
	/// A DirectWrite FontCollectionLoader pulling font data from FontFileStream objects. Used to register fonts loaded from files.
	/// </summary>
	internal class DataStreamFontFileLoader : SharpDX.CallbackBase,  SharpDX.DirectWrite.FontCollectionLoader, SharpDX.DirectWrite.FontFileLoader
	{
		internal SharpDX.DirectWrite.Factory fontFactory;

		/// <summary>
		/// One in-memory stream per input file, in the order given; each font key is an int index
		/// into this list.
		/// </summary>
		internal List<DataStreamFontFileStream> fontStreams;

		/// <summary>
		/// Collection key handed to DirectWrite: the ints 0 to n-1, four bytes each, so three files
		/// give a 12-byte key.
		/// </summary>
		internal SharpDX.DataStream keyStream;

		/// <summary>
		/// Every enumerator returned by CreateEnumeratorFromKey is appended here.
		/// </summary>
		internal List<DataStreamFontFileEnumerator> enumerators;


		public DataStreamFontFileLoader( SharpDX.DirectWrite.Factory factory, string[] filesArray ) {
			this.fontFactory = factory;
			this.fontStreams = new List<DataStreamFontFileStream>();
			this.enumerators = new List<DataStreamFontFileEnumerator>();

			// Each file is opened read-only with read sharing, read fully into a byte array, then
			// copied into a readable and writable DataStream. If a file cannot be opened, the
			// constructor throws before anything is registered with the factory.
			for ( int i = 0; i < filesArray.Length; ++i ) {					
				SharpDX.IO.NativeFileStream stream = new SharpDX.IO.NativeFileStream( filesArray[i], SharpDX.IO.NativeFileMode.Open, SharpDX.IO.NativeFileAccess.Read, SharpDX.IO.NativeFileShare.Read );
				byte[] bytes = SharpDX.Utilities.ReadStream( stream );

				SharpDX.DataStream data = new SharpDX.DataStream( bytes.Length, true, true );
				data.Write( bytes, 0, bytes.Length );
				
				// Rewinds after the write so the stream starts at the first byte of the font file.
				data.Position = 0;					

				fontStreams.Add( new DataStreamFontFileStream( data ) );
			}

			// Sized to exactly one int per font; with an empty file list the key has zero length
			// and the enumerator yields no files.
			keyStream = new SharpDX.DataStream( sizeof( int ) * fontStreams.Count, true, true );

			// Fill it with sequential indices
			for ( int i = 0; i < fontStreams.Count; ++i )
				keyStream.Write( i );
			// Rewound so the collection constructor reads the key from its first index.
			keyStream.Position = 0;

			// Both registrations are needed: collection creation calls CreateEnumeratorFromKey,
			// and font file access calls CreateStreamFromKey.
			this.fontFactory.RegisterFontFileLoader( this );
			this.fontFactory.RegisterFontCollectionLoader( this );
		}

		/// <summary>
		/// The key is the four bytes the enumerator passed to its FontFile, holding an index that
		/// was written into keyStream.
		/// </summary>
		public SharpDX.DirectWrite.FontFileStream CreateStreamFromKey( SharpDX.DataPointer key ) {
			// FontFace object incrementally requests 
			//   multiple FontFileStreams for font file refercences in the current font face.
			int index = SharpDX.Utilities.Read<int>( key.Pointer );

			// The index selects a stream directly, so a value outside the list throws
			// ArgumentOutOfRangeException.
			return this.fontStreams[index];
		}
		
		public SharpDX.DirectWrite.FontFileEnumerator CreateEnumeratorFromKey( SharpDX.DirectWrite.Factory factory, SharpDX.DataPointer collectionKey ) {
			// Every enumerator walks the collection key it is given and uses this object as the
			// file loader for the FontFiles it creates.
			DataStreamFontFileEnumerator result = new DataStreamFontFileEnumerator( factory, this, collectionKey );
			this.enumerators.Add( result );
			return result;
		}

		/// <summary>
		/// Unregisters this loader from the factory.
		/// </summary>
		public void Unregister() {
			// <msdn-id>dd368196</msdn-id>
			// <unmanaged>HRESULT IDWriteFactory::UnregisterFontFileLoader([In] IDWriteFontFileLoader* fontFileLoader)</unmanaged>
			// <unmanaged-short>IDWriteFactory::UnregisterFontFileLoader</unmanaged-short>
			this.fontFactory.UnregisterFontFileLoader( this );

			// <msdn-id>dd371479</msdn-id>
			// <unmanaged>HRESULT IDWriteFactory::UnregisterFontCollectionLoader([In] IDWriteFontCollectionLoader* fontCollectionLoader)</unmanaged>
			// <unmanaged-short>IDWriteFactory::UnregisterFontCollectionLoader</unmanaged-short>
			this.fontFactory.UnregisterFontCollectionLoader( this );
		}
		
		public SharpDX.DataStream GetKeyStream()
		{
			return keyStream;
		}
	}

	/// <summary>
	/// Gives DirectWrite one font file's bytes straight from memory. A fragment is a pointer into
	/// the DataStream, not a copy.
	/// </summary>
	internal class DataStreamFontFileStream : SharpDX.CallbackBase, SharpDX.DirectWrite.FontFileStream
	{
		internal SharpDX.DataStream stream;

		#region DataStreamFontFileStream

		public long GetFileSize()
		{
			long result =  stream.Length;
			return result;
		}

		/// <summary>
		/// Always 0; the in-memory bytes carry no timestamp.
		/// </summary>
		public long GetLastWriteTime()
		{
			long result =  0L;
			return result;
		}

		/// <summary>
		/// Moves the stream to fileOffset and returns the pointer at that position as the fragment
		/// start. fragmentSize is not used here.
		/// </summary>
		public  void ReadFileFragment( out System.IntPtr fragmentStart, long fileOffset, long fragmentSize, out System.IntPtr fragmentContext )
		{
			LorlaRel.RTL.TCriticalSection iObj = new LorlaRel.RTL.TCriticalSection();

			iObj.Enter();
			try
			{
				// Zero context, since ReleaseFileFragment has nothing to free for a pointer into
				// memory this object keeps.
				fragmentContext = System.IntPtr.Zero;

				stream.Position = fileOffset;
				fragmentStart = stream.PositionPointer;
			}
			finally
			{
				iObj.Leave();
				object oObj = iObj; LorlaRel.RTL.__Global.FreeObject( ref oObj ); iObj = ( LorlaRel.RTL.TCriticalSection )oObj;
			}
		}

		public  void ReleaseFileFragment( System.IntPtr fragmentContext )
		{
		}
		#endregion
	
		public DataStreamFontFileStream( SharpDX.DataStream inputStream )
		{
			this.stream = inputStream;
		}
	}

	/// <summary>
	/// Implementing FontFileEnumerator.
	/// </summary>
	/// <unmanaged>IDWriteFontFileEnumerator</unmanaged>
	internal class DataStreamFontFileEnumerator : SharpDX.CallbackBase, SharpDX.DirectWrite.FontFileEnumerator
	{
		internal SharpDX.DirectWrite.Factory factory;

		internal SharpDX.DirectWrite.FontFileLoader loader;

		/// <summary>
		/// Read-only view over the collection key memory passed in by DirectWrite, advanced four
		/// bytes per font file.
		/// </summary>
		internal SharpDX.DataStream keyStream;

		/// <summary>
		/// FontFile for the key most recently read by MoveNext; the previous one is disposed on
		/// each advance.
		/// </summary>
		internal SharpDX.DirectWrite.FontFile currentFile;


		internal SharpDX.DirectWrite.FontFile getCurrentFontFile()
		{
			((object)this.currentFile as SharpDX.IUnknown).AddReference();
			return this.currentFile;
		}

		public DataStreamFontFileEnumerator( SharpDX.DirectWrite.Factory factory, SharpDX.DirectWrite.FontFileLoader loader, SharpDX.DataPointer fontFilesData ) {
			this.factory = factory;
			this.loader = loader;
			// Wraps the key bytes as readable but not writable; they are read in place, four bytes
			// at a time.
			this.keyStream = new SharpDX.DataStream( fontFilesData.Pointer, fontFilesData.Size, true, false );
		}

		/// <summary>
		/// </summary>
		/// <unmanaged>HRESULT IDWriteFontFileEnumerator::MoveNext([Out] BOOL* hasCurrentFile)</unmanaged>
		public bool MoveNext() {
			// Each four-byte slice is one font. With a 12-byte key, MoveNext returns true three
			// times and then false.
			if ( this.keyStream.RemainingLength > 0 ) {
				if ( this.currentFile != null )
					this.currentFile.Dispose();

				// Otherwise, access the next item and return true
				this.currentFile = new SharpDX.DirectWrite.FontFile( this.factory, this.keyStream.PositionPointer, 4, this.loader );
				this.keyStream.Position += 4;
				return true;
			}

			return false;
		}

		public SharpDX.DirectWrite.FontFile CurrentFontFile { get { return this.getCurrentFontFile(); } }
	}
	#endregion

	#region DxBitmapUtils

	internal static partial class DxBitmapUtils
	{		
		#region Private Helper Methods

		/// <summary>
		/// Builds a staging texture the CPU can map for reading, in B8G8R8A8 format, with the
		/// source's width, height, array size, mip levels and sample description, then copies the
		/// source into it. The caller must dispose the returned texture.
		/// </summary>
		internal static SharpDX.Direct3D10.Texture2D Resample( SharpDX.Direct3D10.Texture2D source )
		{
			// BGRA = 4 channels
			SharpDX.Direct3D10.Texture2DDescription virtualDesc = new SharpDX.Direct3D10.Texture2DDescription();

			virtualDesc.Usage = SharpDX.Direct3D10.ResourceUsage.Staging;
			virtualDesc.BindFlags = SharpDX.Direct3D10.BindFlags.None;
			virtualDesc.CpuAccessFlags = SharpDX.Direct3D10.CpuAccessFlags.Read;

			virtualDesc.Format = SharpDX.DXGI.Format.B8G8R8A8_UNorm;
			virtualDesc.OptionFlags = SharpDX.Direct3D10.ResourceOptionFlags.None;

			virtualDesc.ArraySize = source.Description.ArraySize;
			virtualDesc.Width = source.Description.Width;
			virtualDesc.Height = source.Description.Height;
			virtualDesc.MipLevels = source.Description.MipLevels;
			virtualDesc.SampleDescription = source.Description.SampleDescription;

			using( SharpDX.Direct3D10.Device device = source.Device ) {
				SharpDX.Direct3D10.Texture2D temp = new SharpDX.Direct3D10.Texture2D( device, virtualDesc );

				device.CopyResource( source, temp );

				return temp;
			}
		}


		/// <summary>
		/// Reads the texture through a mapped staging copy and writes its pixels into the locked
		/// GDI+ bitmap as 32bpp premultiplied ARGB, which has the same byte order in memory as
		/// B8G8R8A8.
		/// </summary>
		public static void CopyToBitmap( SharpDX.Direct3D10.Texture2D surface, Bitmap bitmap ) {
			byte[] data = null;

			using( SharpDX.Direct3D10.Texture2D tempSurface = Resample( surface ) ) {
				using( SharpDX.DXGI.Surface resource = tempSurface.AsSurface() ) {
					SharpDX.DataRectangle map = resource.Map( SharpDX.DXGI.MapFlags.Read );

					int pitch = map.Pitch;
					int height = surface.Description.Height;
					// The buffer holds every padded row: at height 50 with pitch 512 it is 25,600
					// bytes.
					int size = height * pitch;

					Array.Resize<byte>( ref data, size );

					BitmapData surfaceData = bitmap.LockBits( new Rectangle( 0, 0, bitmap.Width, bitmap.Height ), ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppPArgb );

					System.Runtime.InteropServices.Marshal.Copy( map.DataPointer, data, 0, ( height * map.Pitch ) );

					// Equal row sizes allow one block copy. Otherwise each row is copied
					// separately. For example, with a width of 100 the stride is 400; with a pitch
					// of 512, row i is read from offset i*512 and written at Scan0 + i*400.
					if ( map.Pitch == surfaceData.Stride )
						System.Runtime.InteropServices.Marshal.Copy( data, 0, surfaceData.Scan0, ( bitmap.Height * surfaceData.Stride ) );
					else {
						for ( int i = 0; i < bitmap.Height; ++i )
							System.Runtime.InteropServices.Marshal.Copy( data, ( i * map.Pitch ), surfaceData.Scan0 + ( i * surfaceData.Stride ), surfaceData.Stride );
					}

					bitmap.UnlockBits( surfaceData );
					Array.Resize<byte>( ref data, 0 );
					// Unmapped only after the bytes are copied, because map.DataPointer is valid
					// only while the surface is mapped.
					resource.Unmap();
				}
			}
		}

		/// <summary>
		/// Direct2D SharpDX.Direct2D1.Bitmap.
		/// </summary>
		/// <param name="RenderTarget">Direct2D render target to create the bitmap object.</param>
		/// <param name="Image">GDI+ System.Drawing.Bitmap.</param>
		/// <returns>SharpDX Bitmap1.</returns>
		public static SharpDX.Direct2D1.Bitmap CreateFromGdiBitmap( SharpDX.Direct2D1.RenderTarget RenderTarget, Bitmap Image ) {
			// Any format other than 32bpp premultiplied ARGB is first cloned into that format. Its
			// memory order is B, G, R, A, which matches Direct2D's premultiplied B8G8R8A8.
			Bitmap source;

			if ( Image.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppPArgb )
				source = Image;
			else
				source = Image.Clone( new Rectangle( 0, 0, Image.Width, Image.Height ), System.Drawing.Imaging.PixelFormat.Format32bppPArgb );

			byte[] data = null;
			int DataLength;

			// Four bytes per pixel: a 10 by 5 image needs 200 bytes.
			DataLength = source.Width * Image.Height * 4;
			Array.Resize<byte>( ref data, DataLength );

			BitmapData img = source.LockBits( new Rectangle( 0, 0, source.Width, source.Height ), ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppPArgb );
			System.Runtime.InteropServices.Marshal.Copy( img.Scan0, data, 0, source.Height * img.Stride );
			source.UnlockBits( img );

			// Only the temporary clone is freed; the caller's Image is never released here.
			if ( Image.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppPArgb ) {
				object oObj = source; LorlaRel.RTL.__Global.FreeObject( ref oObj ); source = ( Bitmap )oObj;
			}

			// The pixels are already in managed memory, so the Direct2D bitmap is built from the
			// buffer after the GDI+ lock has been released.
			SharpDX.Direct2D1.Bitmap result = CreateBitmapFromData( RenderTarget, new Point( Image.Width, Image.Height ), data, 0, false );
			Array.Resize<byte>( ref data, 0 );

			return result;
		}

		public static SharpDX.Direct2D1.Bitmap CreateBitmap( SharpDX.Direct2D1.RenderTarget RenderTarget, Point Size ) {
			// Premultiplied B8G8R8A8 is the layout that the byte buffers in the other helpers are
			// laid out in.
			SharpDX.Direct2D1.BitmapProperties properties = new SharpDX.Direct2D1.BitmapProperties( new SharpDX.Direct2D1.PixelFormat( SharpDX.DXGI.Format.B8G8R8A8_UNorm, SharpDX.Direct2D1.AlphaMode.Premultiplied ) );
			SharpDX.Direct2D1.Bitmap bitmap = new SharpDX.Direct2D1.Bitmap( RenderTarget, new SharpDX.Size2( Convert.ToInt32( Size.X ), Convert.ToInt32( Size.Y ) ), properties );

			return bitmap;
		}

		/// <summary>
		/// Reads the texture through a staging copy, in the same way as CopyToBitmap. It then keeps
		/// the raw bytes and the mapped row pitch and passes both to CreateBitmapFromData.
		/// </summary>
		public static SharpDX.Direct2D1.Bitmap CreateFromTexture( SharpDX.Direct2D1.RenderTarget RenderTarget, SharpDX.Direct3D10.Texture2D Image ) {
			int Pitch;
			byte[] data = null;

			using( SharpDX.Direct3D10.Texture2D texture = Resample( Image ) ) {
				using( SharpDX.DXGI.Surface surface = texture.AsSurface() ) {
					SharpDX.DataRectangle map = surface.Map( SharpDX.DXGI.MapFlags.Read );

					Pitch = map.Pitch;

					int height = Image.Description.Height;
					int size = height * Pitch;
					Array.Resize<byte>( ref data, size );

					// Copies whole padded rows; the width in bytes may be smaller than Pitch.
					System.Runtime.InteropServices.Marshal.Copy( map.DataPointer, data, 0, ( height * Pitch ) );

					surface.Unmap();
				}
			}

			SharpDX.Direct2D1.Bitmap bitmap1;
			bitmap1 = CreateBitmapFromData( RenderTarget, new Point( Image.Description.Width, Image.Description.Height ), data, Pitch, false );

			return bitmap1;
		}

		/// <summary>
		/// Direct2D SharpDX.Direct2D1.Bitmap.
		/// </summary>
		/// <param name="RenderTarget">Direct2D render target to create the bitmap object.</param>
		/// <param name="Bitmap">The bitmap.</param>
		/// <param name="Size">The size.</param>
		public static SharpDX.Direct2D1.Bitmap ResizeBitmap( SharpDX.Direct2D1.RenderTarget RenderTarget, SharpDX.Direct2D1.Bitmap Bitmap, Point Size ) {
			// Scales by drawing the source stretched into an offscreen target of the new size,
			// then copying that result into a new bitmap. The target is freed in the finally block
			// even if drawing throws.
			SharpDX.Direct2D1.BitmapRenderTarget bRT = new SharpDX.Direct2D1.BitmapRenderTarget( RenderTarget, SharpDX.Direct2D1.CompatibleRenderTargetOptions.None, new SharpDX.Size2F( Size.X, Size.Y ) );
			SharpDX.Direct2D1.Bitmap bitmap;

			try {
				bRT.BeginDraw();

				// Default interpolation mode is linear. For resampling using .NET set NearestNeighbor
				// Linear gives jagged highlights when resampling already smoothened line styles 
				bRT.DrawBitmap( Bitmap,
								new SharpDX.RectangleF( 0, 0, Size.X, Size.Y ),
								1,
								SharpDX.Direct2D1.BitmapInterpolationMode.NearestNeighbor );
				bRT.EndDraw();

				// A separate bitmap receives the pixels because bRT, which owns bRT.Bitmap, is
				// freed below.
				bitmap = CreateBitmap( RenderTarget, Size );
				bitmap.CopyFromBitmap( bRT.Bitmap, new SharpDX.Point( 0, 0 ), new SharpDX.Rectangle( 0, 0, Size.X, Size.Y ) );
			}
			finally {
				object oObj = bRT; LorlaRel.RTL.__Global.FreeObject( ref oObj ); bRT = ( SharpDX.Direct2D1.BitmapRenderTarget )oObj;
			}

			return bitmap;
		}

		public static SharpDX.Direct2D1.Bitmap CreateClearBitmap( SharpDX.Direct2D1.RenderTarget RenderTarget, Point Size ) {
			byte[] data = null;

			// A new byte array is zero-filled, so every pixel becomes premultiplied 0,0,0,0, which
			// is transparent.
			SharpDX.Direct2D1.Bitmap bitmap = CreateBitmap( RenderTarget, Size );
			Array.Resize<byte>( ref data, Size.X * Size.Y * 4 );
			
			try {
				// Copy our local bitmap data to the Direct2D bitmap object we have created.
				bitmap.CopyFromMemory( data, Size.X * 4 );
			}
			finally {
				Array.Resize<byte>( ref data, 0 );
			}

			return bitmap;
		}
		#endregion
	}
	#endregion

	#region DxColorInfo
	/// <summary>
	/// Keeps a color both as its byte channels and as a Color4 for Direct2D calls.
	/// </summary>
	internal struct DxColorInfo
	{
		public LorlaRel.RENNORIX.DRAROVEL_Color Value;
		public SharpDX.Color4 DxValue;
		public byte R;
		public byte G;
		public byte B;
		public byte A;

		public DxColorInfo( LorlaRel.RENNORIX.DRAROVEL_Color value )
		{
			Value = value;
			R = value.R;
			G = value.G;
			B = value.B;
			A = value.A;
			// Each byte is divided by 255 to fit Color4's 0 to 1 range: 255 gives 1.0 and 128
			// gives about 0.502.
			DxValue = new SharpDX.Color4( ( float ) ( ( double ) ( ( uint ) R ) / 255.0 ),
								( float ) ( ( double ) ( ( uint ) G ) / 255.0 ),
								( float ) ( ( double ) ( ( uint ) B ) / 255.0 ),
								( float ) ( ( double ) ( ( uint ) A ) / 255.0 ) );
		}
	}
	#endregion
}
