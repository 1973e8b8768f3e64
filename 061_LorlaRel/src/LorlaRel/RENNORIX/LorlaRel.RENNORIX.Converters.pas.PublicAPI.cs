using System;
using System.Runtime.InteropServices;
using System.Security;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	#region T_GpkgHeader

	/// <summary>
	/// Definition of gpkg binary header.
	/// </summary>
	internal struct T_GpkgHeader
	{
		#region Fields
			/// <summary>
			/// Srs id.
			/// </summary>
			public int srs_id;

			/// <summary>
			/// Envelope.
			/// </summary>
			public DRAROVEL_Extent3D envelope;

			/// <summary>
			/// Geometry Type.
			/// </summary>
			public DRAROVEL_ShapeType shpType ;

			/// <summary>
			/// Is geometry empty flag.
			/// </summary>
			public bool flag_Empty;

			/// <summary>
			/// Specifies that adition fields are present.
			/// </summary>
			public bool flag_Extended ;

			/// <summary>
			/// 0: none 1: x,y 2:x,y,z 3:x,y,m 4:x,y,z,m.
			/// </summary>
			public int flag_Dims ;

			/// <summary>
			/// Header size.
			/// </summary>
			public int header_size;
		#endregion (fields)

		#region public methods
			/// <summary>
			/// Read header and load parameters from binary buffer.
			/// </summary>
			/// <param name="_buf">
			/// binary buffer
			/// </param>
			/// <returns>
			/// True if successful
			/// </returns>
			public bool Read( byte[] _buf )
			{
				bool Result = false ;
				byte DefValue ;
				int i;
				int envSize;

				if ( _buf == null ) {
					return Result;
				}

				if ( _buf.Length < 4 ) {
					return Result;
				}

				if ( ( _buf[0] != (byte)'G' ) ||
					 ( _buf[1] != (byte)'P' ) ) {
					return Result;
				}

				DefValue = _buf[3];

				flag_Empty   = (DefValue & 0x10 ) == 0x10;
				flag_Extended = (DefValue & 0x20 ) == 0x20;
				// Bits 1-3 of the flags byte give the envelope kind, e.g. 0x05 -> (0x04)>>1 = 2
				// (x,y,z). Bit 0 gives the byte order of the srs id and envelope values
				// (1 = little-endian, 0 = big-endian).
				flag_Dims    = ( (DefValue & 0x0E ) >> 1 );

				// Envelope size: kind 1 gives 32 bytes (four doubles), kinds 2 and 3 give 48, kind
				// 4 gives 64. Kinds 5-7 fall into the first branch only and are treated as 32
				// bytes.
				envSize = 0;
				if ( flag_Dims > 0 )
					envSize = 32;
				if ( ( flag_Dims == 2 ) || ( flag_Dims == 3 ) )
					envSize += 16;
				else if ( flag_Dims == 4 )
					envSize += 32;

				// The 8 fixed bytes are magic, version, flags and the srs id. A buffer shorter
				// than header plus envelope is rejected before any double is read.
				if ( _buf.Length < 8 + envSize ) {
					return Result;
				}

				if ( ( ( DefValue & 0x01 ) == 0x01 ) != BitConverter.IsLittleEndian ) {
					_buf = (byte[])_buf.Clone();
					Array.Reverse( _buf, 4, 4 );
					for ( i = 8; i < 8 + envSize; i += 8 )
						Array.Reverse( _buf, i, 8 );
				}

				srs_id = BitConverter.ToInt32( _buf, 4 );

				// Starts from the "no world" extent, so axes the header omits keep that value
				// rather than stale data from an earlier Read.
				envelope = __Global.GisNoWorld3D();

				i = 8;
				if ( flag_Dims > 0 ){
					envelope.XMin = BitConverter.ToDouble( _buf, i );
					i+=8;
					envelope.XMax = BitConverter.ToDouble( _buf, i );
					i+=8;
					envelope.YMin = BitConverter.ToDouble( _buf, i );
					i+=8;
					envelope.YMax = BitConverter.ToDouble( _buf, i );
					i+=8;
				}

				if ( flag_Dims == 2 ){
					envelope.ZMin = BitConverter.ToDouble( _buf, i );
					i+=8;
					envelope.ZMax = BitConverter.ToDouble( _buf, i );
					i+=8;
				}
				else if ( flag_Dims == 3 ){
					envelope.MMin = BitConverter.ToDouble( _buf, i );
					i+=8;
					envelope.MMax = BitConverter.ToDouble( _buf, i );
					i+=8;
				}
				else if ( flag_Dims == 4 ){
					envelope.ZMin = BitConverter.ToDouble( _buf, i );
					i+=8;
					envelope.ZMax = BitConverter.ToDouble( _buf, i );
					i+=8;
					envelope.MMin = BitConverter.ToDouble( _buf, i );
					i+=8;
					envelope.MMax = BitConverter.ToDouble( _buf, i );
					i+=8;
				}
				// header_size is the offset where the extension code or the WKB starts, e.g. 8 +
				// 48 = 56 for kind 2.
				header_size = i;

				Result = true ;
				return Result ;
			}
		#endregion
	}
	#endregion

	#region T_StandardGpkgBinary

	/// <summary>
	/// Definition of Standard binary header.
	/// </summary>
	internal struct T_StandardGpkgBinary
	{
		#region Fields

			/// <summary>
			/// Header;
			/// </summary>
			public T_GpkgHeader header ;

			/// <summary>
			/// Geometry.
			/// </summary>
			public byte[] geometry ;

			/// <summary>
			/// Optional extension.
			/// </summary>
			public byte[] extension_code ;
		#endregion (fields)

		#region public methods

			/// <summary>
			/// Read Standard binary geopackage from binary buffer.
			/// </summary>
			/// <param name="_buf">
			/// Binary buffer
			/// </param>
			/// <returns>
			/// True if successful
			/// </returns>
			public bool ReadGpkg( byte[] _buf )
			{
				bool Result ;
				int offset;

				Result = ReadHeader( _buf );

				if ( Result ) {
					offset = header.header_size;
					if ( header.flag_Extended) {
						// With the extended flag set but fewer than 4 bytes left, the read fails
						// even though the header itself was valid.
						if ( _buf.Length - offset < 4 ) {
							geometry = null;
							return false;
						}
						// The extension code is the 4 bytes right after the header. The WKB then
						// starts at header_size + 4.
						Array.Resize( ref extension_code, 4 ) ;
						Buffer.BlockCopy( _buf, offset, extension_code, 0, 4 ) ;
						offset += 4 ;
					}

					geometry = LorlaRel.RTL.__Global.Copy( _buf, offset, ((_buf != null) ? (_buf.Length) : (0)) - offset );
				}
				else {
					geometry = null;
				}

				return Result ;
			}

			/// <summary>
			/// Read header part of standard binary geopackage from binary buffer.
			/// </summary>
			/// <param name="_buf">
			/// binary buffer
			/// </param>
			/// <returns>
			/// True if successful
			/// </returns>
			public bool ReadHeader( byte[] _buf )
			{
				bool Result ;
				Result = header.Read( _buf );
				return Result ;
			}

			/// <summary>
			/// Read header and Extents of geometry part of standard binary geopackage from binary buffer.
			/// </summary>
			/// <param name="_buf">
			/// Binary buffer
			/// </param>
			/// <returns>
			/// True if successful
			/// </returns>
			public bool ReadExtent( byte[] _buf )
			{
				bool Result ;
				DRAROVEL_Shape shp ;

				Result = ReadHeader( _buf ) ;
				if ( !Result ) 
					return Result ;

				// Kind 0 means the header carries no envelope, so the WKB is parsed into a
				// temporary shape only to take its 3D extent and type. An empty or unparsable
				// geometry makes the result false.
				if ( header.flag_Dims == 0 ) {
					geometry = LorlaRel.RTL.__Global.Copy( _buf, header.header_size, ((_buf != null) ? (_buf.Length) : (0)) - header.header_size ) ;

					shp = DRAROVEL_GeometryFactory.GisCreateShapeFromWKB( geometry, null, null, false, -1, null );

					try {
						if (shp != null && !shp.IsEmpty ) {
							header.envelope = shp.Extent3D;
							header.shpType = shp.ShapeType;
							Result = true;
						}
						else {
							Result = false;
						}

					} finally {
						object obj = shp;
						LorlaRel.RTL.__Global.FreeObject( ref obj );
						shp = (DRAROVEL_Shape)obj;
					}
				}
				else {
					// When the header has an envelope, it is used as is and shpType is left unset.
					Result = true;
				}

				return Result ;
			}

			/// <summary>
			/// Read standard binary geopackage from binary buffer.
			/// </summary>
			/// <param name="_buf">
			/// binary buffer
			/// </param>
			/// <returns>
			/// Shape if successful or null
			/// </returns>
			public DRAROVEL_Shape GpkgToShape( byte[] _buf )
			{
				DRAROVEL_Shape Result ;

				if ( ReadGpkg( _buf ) ) {
					// Returns null when the header or extension cannot be read. Otherwise the
					// result depends on the WKB parse.
					Result = DRAROVEL_GeometryFactory.GisCreateShapeFromWKB( geometry, null, null, false, -1, null );
				}
				else
					Result = null;

				return Result ;
			}
		#endregion
	}
	#endregion
}
