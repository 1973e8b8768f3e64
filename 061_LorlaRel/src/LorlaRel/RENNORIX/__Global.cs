//------------------------------------------------------------------------------
// file : DRAROVEL_Globals.cs
// fun  : LorlaRel global consts, types, variables and static methods.
//------------------------------------------------------------------------------

using System;
using System.Drawing ;
using System.Collections.Generic;
using System.Text ;
using System.IO ;
using System.IO.Compression ;

using LorlaRel.RTL ;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Global object for LorlaRel RENNORIX Subsystem.
	/// </summary>
	public static partial class __Global
	{


		/// <summary>
		/// Dot Product of two vector.
		/// </summary>
		/// <param name="_v1">
		/// first vector.
		/// </param>
		/// <param name="_v2">
		/// second vector.
		/// </param>
		/// <returns>
		/// result of calculations.
		/// </returns>
		public static double GisDotProduct ( double[] _v1, double[] _v2 )
		{
			// A null vector counts as length 0, so two nulls or a null and an empty array give 0.
			int i, n, len ;
			double s ;
			len = ( _v1 == null ) ? 0 : _v1.Length ;
			// Vectors of different lengths are not an error here; the result is simply 0, so
			// callers cannot tell that case from a true zero product.
			if ( len != ( ( _v2 == null ) ? 0 : _v2.Length ) ) {
					return 0 ;
				}
			s = 0.0 ;
			n = len - 1 ;
			for( i = 0 ; i <= n ; i++ ) {
				s += _v1[ i ] * _v2[ i ] ;
			}
			return s ;
		}

		/// <summary>
		/// Unzip specified stream.
		/// </summary>
		/// <param name="_source">
		/// stream to unzip.
		/// </param>
		/// <returns>
		/// Resulting MemoryStream.
		/// </returns>
        public static System.IO.Stream DecompressZipFile(System.IO.Stream _source)
        {
            ZipArchive oZip;
            System.IO.Stream oStream = null;

            System.IO.Stream result = new System.IO.MemoryStream();

            // The archive is opened in read mode; releasing it below may also affect _source,
            // because no leave-open flag is passed.
            oZip = new ZipArchive(_source);
            try
            {
                if ((oZip != null) && (oZip.Entries.Count > 0))
                {
                    oStream = oZip.Entries[0].Open();
                    oStream.CopyTo(result);
                }
            }
			finally
            {
                object obj = oZip;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
            return result;
		}

		/// <summary>
		/// Unzip specified file.
		/// </summary>
		/// <param name="_filePath">
		/// path to the file.
		/// </param>
		/// <param name="_extractTo">
		/// destination path.
		/// </param>
		/// <returns>
        /// Resulting list of file names.
		/// </returns>
        public static String[] ExtractZipFiles(String _filePath, String _extractTo)
        {
            ZipArchive oZip;
            String[] Result = null;

            oZip = ZipFile.OpenRead(_filePath);
            try
            {
                if (oZip != null)
                {
                    // Entry names are collected before extraction, so the list also holds names of
                    // directory entries.
                    int count = oZip.Entries.Count;
                    System.Array.Resize<String>(ref Result, count);
                    int i = 0;
                    foreach (ZipArchiveEntry oEntry in oZip.Entries)
                    {
                        Result[i] = oEntry.FullName;
                        i++;
                    }
                    // ExtractToDirectory throws if a file it would write already exists, after the
                    // name list has been filled.
                    oZip.ExtractToDirectory(_extractTo);
                }
            }
			finally
            {
                object obj = oZip;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
            return Result;
		}

        /// <summary>
        /// Get zip file names.
        /// </summary>
        /// <param name="_path">
        /// path to the file.
        /// </param>
        /// <returns>
        /// Resulting list of file names.
        /// </returns>
        public static String[] GetZipFilesNames(String _path)
        {
            ZipArchive oZip;
            String[] Result = null;

            oZip = ZipFile.OpenRead(_path);
            try
            {
                if (oZip != null)
                {
                    int count = oZip.Entries.Count;
                    System.Array.Resize<String>(ref Result, count);
                    int i = 0;
                    foreach (ZipArchiveEntry oEntry in oZip.Entries)
                    {
                        Result[i] = oEntry.FullName;
                        i++;
                    }
                }
            }
			finally
            {
                object obj = oZip;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
            return Result;
		}		

		/// <summary>
		/// Unzip the given stream using GZip.
		/// </summary>
		/// <param name="_source">
		/// input stream.
		/// </param>
		/// <returns>
		/// created output stream.
		/// </returns>
		public static System.IO.Stream DecompressGZipStream ( System.IO.Stream _source )
		{
			System.IO.Stream result   ;
            System.IO.Compression.GZipStream comp   ;
            const int BUF_SIZE = 4096 ;
			byte [] buffer ;
			int size ;

			result = new System.IO.MemoryStream();
            if (_source == null)
            {
                return result;
           }
           // Decompression always starts from the start of the source.
           _source.Seek(0, SeekOrigin.Begin);

            // The leave-open flag keeps _source open after the GZip stream is disposed.
            comp = new System.IO.Compression.GZipStream(_source, CompressionMode.Decompress, true) ;
		  try {
				buffer = new byte [BUF_SIZE] ;
				do {
                    size = comp.Read(buffer, 0, BUF_SIZE);
					// A final write of zero bytes is harmless; the loop ends on the read that
					// returns 0.
					result.Write ( buffer, 0, size ) ;
				} while ( size != 0 )                          ;
          } finally {
              var disposable = comp as IDisposable;
              if (disposable != null)
                  disposable.Dispose();
		  }
		  // The result's position is left at the end of the data.
		  return result ;
	    }

		/// <summary>
		/// Canonical form of OpenGIS WKT (string without any spaces).
		/// </summary>
		/// <param name="_wkt">
		/// WKT string;
		/// </param>
		/// <returns>
		/// canconical form of WKT
		/// </returns>
		public static String CanonicalWKT (String _wkt)
        {
			int i, last ;
			StringBuilder sb ;
			bool[] chars ;
			String result = "" ;

			// The builder starts with room for LS8B (255) characters; longer text still works,
			// since it grows as needed.
			sb = new StringBuilder( LS8B ) ;
			try {
				chars = PrepareCharSet( new String[] { "AZ", "az", "_", "+", "-", "/", "09" } ) ;
				last = LorlaRel.RTL.__Global.StringLast( _wkt ) ;
				// Every run of characters outside the set becomes a single underscore; underscores
				// are never added at the start, and a trailing one is removed below, so the result
				// neither starts nor ends with a separator added here.
				for ( i = 0 ; i <= last ; i++ ) {
					if ( InCharSet( _wkt[ i ], chars ) )
						sb.Append( _wkt[ i ] ) ;
					else if ( ( sb.Length > 0 ) && ( sb[ sb.Length - 1 ] != '_' ) )
						sb.Append( '_' ) ;
				}
				if ( ( sb.Length > 0 ) && ( sb[ sb.Length - 1 ] == '_' ) )
					sb.Length = sb.Length - 1 ;
				result = sb.ToString() ;
			} finally {
				object obj = sb ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			}
			return result ;
		}

		/// <summary>
		/// When on, projections that have a validity extent (set_Validity) clamp their input
		/// to it before projecting. Off by default; nothing in the kernel switches it.
		/// </summary>
		public static bool CSProjUseValidity = false;

		/// <summary>
		/// Check if projection parameter is included in a given set.
		/// </summary>
		/// <param name="_val">
		/// parameter to be checked;
		/// </param>
		/// <param name="_set">
		/// set which check should be made against;
		/// </param>
		/// <returns>
		/// True if parameter is included in a set.
		/// </returns>
		public static bool InCSProjParameterSet( DRAROVEL_CSProjParameter _val, int _set)
		{
			// _set is a bit mask with bit n for parameter value n; a value of 3 tests bit 8.
			// Values of 32 or more wrap around, because a shift on an int only uses the low 5 bits
			// of its count.
			return ( ( (1 << (int)_val) & _set ) != 0 ) ;
		}

		/// <summary>
		/// Convert into DRAROVEL_Point. Utility function provided for extended
		/// compatibility.
		/// </summary>
		/// <param name="_x">
		/// X coordinate to set
		/// </param>
		/// <param name="_y">
		/// Y coordinate to set
		/// </param>
		/// <returns>
		/// DRAROVEL_Point.
		/// </returns>
		public static DRAROVEL_Point GisPoint(double _x, double _y)
		{
			DRAROVEL_Point result  ;
			result.X = _x ;
			result.Y = _y ;
			return result ;
		}

		/// <summary>
		/// Convert into DRAROVEL_Point3DInt. Utility function provided for extended
		/// compatibility.
		/// </summary>
		/// <param name="_x">
		/// X coordinate to set
		/// </param>
		/// <param name="_y">
		/// Y coordinate to set
		/// </param>
		/// <param name="_z">
		/// Z coordinate to set
		/// </param>	  
		/// <returns>
		/// DRAROVEL_Point3DInt.
		/// </returns>
		public static DRAROVEL_Point3DInt GisPoint3DInt(int _x, int _y, int _z)
		{
			DRAROVEL_Point3DInt result  ;
			result.X = _x ;
			result.Y = _y ;
			result.Z = _z ;
			return result ;
		}

		/// <summary>
		/// Convert into DRAROVEL_Point3D. Utility function provided for extended
		/// compatibility.
		/// </summary>
		/// <param name="_x">
		/// X coordinate to set
		/// </param>
		/// <param name="_y">
		/// Y coordinate to set
		/// </param>
		/// <param name="_z">
		/// Z coordinate to set
		/// </param>
		/// <returns>
		/// DRAROVEL_Point3D.
		/// </returns>
		public static DRAROVEL_Point3D GisPoint3D(double _x, double _y, double _z)
		{
			DRAROVEL_Point3D result  ;
			result.X = _x ;
			result.Y = _y ;
			result.Z = _z ;
			// This overload always sets M to 0.
			result.M = 0;
			return result ;
		}

		/// <summary>
		/// Convert into DRAROVEL_Point3D. Utility function provided for extended
		/// compatibility.
		/// </summary>
		/// <param name="_x">
		/// X coordinate to set
		/// </param>
		/// <param name="_y">
		/// Y coordinate to set
		/// </param>
		/// <param name="_z">
		/// Z coordinate to set
		/// </param>
		/// <param name="_m">
		/// M coordinate to set
		/// </param>
		/// <returns>
		/// DRAROVEL_Point3D.
		/// </returns>
		public static DRAROVEL_Point3D GisPoint3D(double _x, double _y, double _z, double _m)
		{
			DRAROVEL_Point3D result  ;
			result.X = _x ;
			result.Y = _y ;
			result.Z = _z ;
			result.M = _m ;
			return result ;
		}

		/// <summary>
		/// Convert into DRAROVEL_Point3D from DRAROVEL_Point. Utility function provided
		/// for extended compatibility.
		/// </summary>
		/// <param name="_ptg">
		/// point to convert
		/// </param>
		/// <returns>
		/// DRAROVEL_Point3D.
		/// </returns>
		public static DRAROVEL_Point3D GisPoint3DFrom2D(DRAROVEL_Point _ptg)
		{
			DRAROVEL_Point3D result  ;
			result.X = _ptg.X ;
			result.Y = _ptg.Y ;
			// Z and M are set to 0 for a converted 2D point.
			result.Z = 0 ;
			result.M = 0 ;
			return result ;
		}


	
		/// <summary>
		/// Decompress the given stream using Deflate.
		/// </summary>
		/// <param name="_source">
		/// input stream.
		/// </param>
		/// <returns>
		/// created output stream.
		/// </returns>
        public static System.IO.Stream DecompressDeflateStream( System.IO.Stream _source )
		{
			System.IO.Stream result = null ;
			TZDecompressionStream comp ;
			int
				size       ;
			byte []
				buffer     ;

			buffer = null;

            if (_source == null)
            {
                // A null source gives null, unlike the GZip variant, which returns an empty
                // stream.
                return null;
            }
            
			result = new DRAROVEL_MemoryStream();
		  try {
			// Decompression always starts from the start of the source, whatever its current
			// position.
			_source.Seek( 0, SeekOrigin.Begin ) ;
			comp = new TZDecompressionStream ( _source  ) ;
		  try{
				// The data is copied in 8192-byte blocks until Read reports no more bytes.
				System.Array.Resize<System.Byte> ( ref buffer, 8192 ) ;
				do {
					size = comp.Read ( buffer, 0, buffer.Length )     ;
					if( size > 0 )
						result.Write ( buffer, 0, (int)size )       ;
				} while ( size != 0 )                               ;
		  } finally {
              object obj = comp ;
              LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			}
		  } catch ( Exception ) {
              // On any failure the partial output is released and result takes whatever FreeObject
              // leaves in obj, so callers must be ready for a null or an unusable stream rather
              // than an exception.
              object obj = result ;
              LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
              result = (System.IO.Stream)obj ;
			}
		  return result  ;
		}
    }
}
