/**
 * @file JPEGDecoder.cs
 * GIS JPEG sub-format implementation.
 */
using System;
using System.IO;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	/** \addtogroup GIS_PUBLIC_API
	 *	@{
	 */

	/// <summary>
	/// <para>Primary class for JPEG internal decoder.</para>
	/// </summary>
	public class DRAROVEL_JPEGDecoder : DRAROVEL_ObjectDisposable
	{
		/// <summary>
		/// Holds a JpegDecoderEngine from construction until doDestroy frees it; every accessor
		/// casts it back with "as".
		/// </summary>
		internal object decoder;

		#region Common

		/// <inheritdoc/>
		protected internal override void doDestroy()
		{
			// FreeObject takes a ref object, so the field is copied out and the result written
			// back, which leaves decoder in whatever state FreeObject sets.
			object tmp_decoder_ = decoder ;
			LorlaRel.RTL.__Global.FreeObject( ref tmp_decoder_ );
			decoder = tmp_decoder_ ;
			base.doDestroy();
		}

		#endregion Common

		#region Properties

		//  Set Scale setter

		#pragma warning disable 1591

		protected internal void fset_Scale                ( int     _sc )
		{
			// The null guard lets a setter run after doDestroy without effect; fset_decodeMode and
			// fset_NativeRequsted have no such guard.
			if( decoder != null )
				(decoder as Internal.JpegDecoderEngine).Scale                =  _sc
			  ;
		}

		#pragma warning restore 1591


		//  Get Scale getter

		#pragma warning disable 1591

		protected internal int  fget_Scale                (  )
		{
			// With no engine the getter reports a scale of 1.
			if( decoder != null )
				return (decoder as Internal.JpegDecoderEngine).Scale
				   ;
			else
				return 1
				   ;
		}

		#pragma warning restore 1591


		//  Getter for Precision.

		#pragma warning disable 1591

		protected internal int  fget_Precision            (  )
		{
			// With no engine the getter reports a precision of 8.
			if( decoder != null )
				return (decoder as Internal.JpegDecoderEngine).Precision
				   ;
			else
				return 8
				   ;
		}

		#pragma warning restore 1591


		//  Setter for JpegInTiff.

		#pragma warning disable 1591

		protected internal void fset_JpegInTiff           ( bool     _it )
		{
			if( decoder != null )
				(decoder as Internal.JpegDecoderEngine).SetJpegInTiff             (  _it);
		}

		#pragma warning restore 1591


		//  Setter for MemoryThreshold.

		#pragma warning disable 1591

		protected internal void fset_MemoryThreshold      ( int      _mt )
		{
			if( decoder != null )
				(decoder as Internal.JpegDecoderEngine).MemoryThreshold            =  _mt;
		}

		#pragma warning restore 1591


		//  Getter for MemoryThreshold.

		#pragma warning disable 1591

		protected internal int  fget_MemoryThreshold      (  )
		{
			// Twelve matches the threshold the constructor gives a new engine, so the value read
			// is the same before and after destruction.
			if( decoder != null )
				return  (decoder as Internal.JpegDecoderEngine).MemoryThreshold
				    ;
			else
				return 12
				   ;
		}

		#pragma warning restore 1591


		//  Getter for JpegInitialized.

		#pragma warning disable 1591

		protected internal bool fget_JpegInitialized      (  )
		{
			// With no engine the decoder always reports itself as not initialized.
			if( decoder != null )
				return (decoder as Internal.JpegDecoderEngine).IsInitialized()
				   ;
			else
				return false
				   ;
		}

		#pragma warning restore 1591


		//  Setter for ComponentsJpeg.

		#pragma warning disable 1591

		protected internal void fset_ComponentsJpeg       ( int      _componentsJpeg )
		{
			if( decoder != null )
				(decoder as Internal.JpegDecoderEngine).SetComponentsJpeg            (  _componentsJpeg);
		}

		#pragma warning restore 1591


		//  Setter for decodeMode.

		#pragma warning disable 1591

		protected internal void fset_decodeMode           ( int      _mode )
		{
			(decoder as Internal.JpegDecoderEngine).SetDecodeMode                (  _mode);
		}

		#pragma warning restore 1591


		//  Setter for NativeRequested.

		#pragma warning disable 1591

		protected internal void fset_NativeRequsted       ( bool     _nrq )
		{
			(decoder as Internal.JpegDecoderEngine).NativeRequested            =  _nrq;
		}
		#pragma warning restore 1591

		#endregion Properties

		#region Properties

		//  Getter for Scale.

		/// <summary>
		/// Scale the image by the power of 2.
		/// </summary>
		public int  Scale
		{	get {return fget_Scale();}
			set {        fset_Scale(value);}
		}

		/// <summary>
		/// Get used precision.
		/// </summary>
		public int  Precision
		{	get {return fget_Precision();}
		}

		/// <summary>
		/// Getter for MemoryThreshold.
		/// </summary>
		public int  MemoryThreshold
		{	get {return fget_MemoryThreshold();}
			set {        fset_MemoryThreshold(value);}
		}

		/// <summary>
		/// Set componentsJpeg.
		/// </summary>
		public int ComponentsJpeg
		{
			set {        fset_ComponentsJpeg(value);}
}
		/// <summary>
		/// Enable or Disable NativeRequested.
		/// </summary>
		public bool NativeRequested
		{
			set {        fset_NativeRequsted(value);}
		}
		/// <summary>
		/// Enable or Disable JpegInTiff.
		/// </summary>
		public bool JpegInTiff
		{
			set {        fset_JpegInTiff(value);}
		}
		#pragma warning restore 1591

		/// <summary>
		/// Set decode mode setter.
		/// </summary>
		public int DecodeMode
		{
			set {        fset_decodeMode(value);}
		}

		/// <summary>
		/// Getter for JpegInitialized.
		/// </summary>
		public bool JpegInitialized
		{	get {return fget_JpegInitialized();}
		}

		#endregion Properties

		/// <summary>
		/// Default constructor.
		/// </summary>
		public DRAROVEL_JPEGDecoder(
		) : base()
		{
			// The engine is created before MemoryThreshold and NativeRequested are set because
			// both are written straight onto it.
			decoder = new Internal.JpegDecoderEngine();
			(decoder as Internal.JpegDecoderEngine).MemoryThreshold = 12;
			(decoder as Internal.JpegDecoderEngine).NativeRequested = false;
		}


		/// <summary>
		/// Initialize the decoder.
		/// </summary>
		/// <param name="_mode">Layer's dormant mode</param>
		/// <returns>
		/// Non zero if operation compled with success.
		/// </returns>
		public int Initialize( DRAROVEL_LayerDormantMode        _mode
		) { int result ;

			// The return value is passed through from the engine; non-zero means success.
			result = (decoder as Internal.JpegDecoderEngine).Initialize( _mode ) ;
			return result;
		}

		/// <summary>
		/// Reinitialize the decoder.
		/// </summary>
		/// <param name="_mode">Layer's dormant mode</param>
		/// <returns>
		/// Non zero if operation compled with success.
		/// </returns>
		public int Reinitialize( DRAROVEL_LayerDormantMode        _mode
		) { int result ;

			result = (decoder as Internal.JpegDecoderEngine).Reinitialize( _mode ) ;
			return result;
		}

		/// <summary>
		/// Get image width.
		/// </summary>
		/// <returns>
		/// Image width in pixels.
		/// </returns>
		public int Width(
		) { int result ;

			// This reads Info.ImageWidth rather than ScaledWidth, so the value does not depend on
			// Scale.
			result = (decoder as Internal.JpegDecoderEngine).Info.ImageWidth;
			return result;
		}

		/// <summary>
		/// Get image height.
		/// </summary>
		/// <returns>
		/// Image height in pixels.
		/// </returns>
		public int Height(
		) { int result ;

			result = (decoder as Internal.JpegDecoderEngine).Info.ImageHeight;
			return result;
		}

		/// <summary>
		/// Get captions of subformats.
		/// </summary>
		/// <returns>
		/// Captions as text.
		/// </returns>
		public string SubFormatInfo(
		) { string result = null ;

			if( decoder != null ) {
				// Engine colour-space codes 0 to 5 map to captions; any other code leaves the
				// result null, while a missing engine gives an empty string.
				switch ( (decoder as Internal.JpegDecoderEngine).ColorSpace( ) ) {
					case 0 :
						result = "YBR" ;
						break;
					case 1 :
						result = "BGR" ;
						break;
					case 2 :
						result = "RGB" ;
						break;
					case 3 :
						result = "Grayscale" ;
						break;
					case 4 :
						result = "ARGB" ;
						break;
					case 5 :
						result = "CMYK" ;
						break;
				}
			}
			else
				result = "" ;

			return result;
		}

		/// <summary>
		/// Read and decode an scanline.
		/// </summary>
		/// <param name="_buffer">Output buffer for decoded content</param>
		/// <param name="_buferIndex">Index for buffer to start writing</param>
		/// <param name="_line">Current scanline</param>
		/// <param name="_lskip">Line skip to match buffer</param>
		/// <param name="_pixels">Number of pixels to decode</param>
		/// <returns>
		/// Decoding status.
		/// </returns>
		public int DecodeLine( byte[] _buffer,
							   int _buferIndex,
							   int _line,
							   int _lskip,
							   int _pixels
		) { int result ;

			// The call is forwarded unchanged; buffer bounds and line order are left to the
			// engine.
			result = (decoder as Internal.JpegDecoderEngine).DecodeLine( _buffer, 
										  _buferIndex, 
										  _line, 
										  _lskip, 
										  _pixels ) ;
			return result;
		}

		/// <summary>
		/// Load from file.
		/// </summary>
		/// <param name="_path">Path</param>
		public void LoadFromFile( string _path
		) {
			// Any previous stream is freed before the new one is attached, so loading a second
			// time does not keep the first source open.
			Internal.JpegDecoderEngine local = (decoder as Internal.JpegDecoderEngine) ;
			object tmp_stream_ = local.Stream ;
			LorlaRel.RTL.__Global.FreeObject( ref tmp_stream_ );
			local.Stream = (DRAROVEL_BaseStream)tmp_stream_ ;
			// The file is read through a buffered stream opened in read mode.
			local.Stream = new DRAROVEL_BufferedFileStream(
								 _path,
								 DRAROVEL_StreamMode.Read
							   ) ;
		}

		/// <summary>
		/// Load from stream.
		/// </summary>
		/// <param name="_strm">Stream</param>
		public void LoadFromStream( Stream _strm
		) {
			// The old stream is released first, as in LoadFromFile.
			Internal.JpegDecoderEngine local = (decoder as Internal.JpegDecoderEngine) ;
			object tmp_stream_ = local.Stream ;
			LorlaRel.RTL.__Global.FreeObject( ref tmp_stream_ );
			local.Stream = (DRAROVEL_BaseStream)tmp_stream_ ;
			local.Stream = new DRAROVEL_MemoryStream(   ) ;
			// Only the bytes from the current position to the end are copied, so a caller that has
			// already advanced _strm loses the skipped part. For example, Size 1000 at Position
			// 200 copies 800 bytes.
			local.Stream.CopyFrom( _strm, _strm.Size() - _strm.Position );
			// The copy is rewound so decoding starts at the first copied byte.
			local.Stream.Position = 0 ;
		}

		/// <summary>
		/// Helper function to load HUFF tables.
		/// </summary>
		/// <param name="_quality">Quality in 0..1 range.
		/// </param>
		public void LoadDefaultTables( double _quality
		) {
			( decoder as Internal.JpegDecoderEngine ).LoadDefaultTables( _quality );
		}

		/// <summary>
		/// Impose the decoder to user more memory.
		/// </summary>
		public void Alive(
		) {
			(decoder as Internal.JpegDecoderEngine).Alive( );
		}

		/// <summary>
		/// Inform the decoder the memory may be used for other purposes.
		/// </summary>
		public void Dormant(
		) {
			(decoder as Internal.JpegDecoderEngine).Dormant() ;
		}

	}
	/** @} */ // end of group GIS_PUBLIC_API
}// end of namespace
