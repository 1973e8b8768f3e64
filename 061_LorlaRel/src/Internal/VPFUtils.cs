namespace Internal {

	using System;
	using LorlaRel.RENNORIX;
	using LorlaRel.RTL;
	using Global = LorlaRel.RTL.__Global;

	/// <summary>
	///   VPF utilities class. Lookup table for VPF typecasting, etc.
	/// </summary>
	internal class VPFUtils
	{
		/// <summary>
		///   Simple ReverseBytes implementation.
		/// </summary>
		/// <param name="a">
		///   bytes
		/// </param>
		/// <returns>
		///   reversed bytes
		/// </returns>
		public static byte[] ReverseBytes( byte[] a )
		{
			int i ;
			int len ;
			byte[] result = null ;

			// A null array gives an empty result rather than an exception.
			len = (a != null) ? a.Length : 0 ;
			System.Array.Resize<byte>( ref result, len ) ;
			for( i = 0; i < len; i++ )
			{
				result[ i ] = a[ len - ( i + 1 ) ] ;
			}
			return result ;
		}

		/// <summary>
		///   converts 2 bytes (big-endian) to UInt16
		/// </summary>
		/// <param name="a">
		///   bytes
		/// </param>
		/// <returns>
		///   converted value
		/// </returns>
		public static UInt16 BytesToUInt16( byte[] a )
		{
			// convert 2 bytes (big-endian) into UInt16
			UInt16 temp ;
			int i ;
			int cnt ;
			int len ;

			temp = 0 ;
			// The first byte is taken as the high byte. Bytes past the second are ignored, and a
			// single byte lands in the high half, so {0x12} gives 0x1200.
			cnt = 8 ;
			i = 0 ;
			len = (a != null) ? a.Length : 0 ;
			while( i < len && cnt >= 0 )
			{
				temp = (UInt16)( temp | ( ( a[ i ] & 0xff ) << cnt ) ) ;
				cnt -= 8 ;
				i++ ;
			}
			return temp ;
		}


		/// <summary>
		///   converts 4 bytes (big-endian) to Int32
		/// </summary>
		/// <param name="a">
		///   bytes
		/// </param>
		/// <returns>
		///   converted value
		/// </returns>
		public static int BytesToInt32( byte[] a )
		{
			// convert 4 bytes (big-endian) into Int32
			Int32 temp ;
			int i ;
			int cnt ;
			int len ;

			temp = 0 ;
			// The shift starts at 24 so the first byte is the most significant.
			// {0x00,0x00,0x01,0x02} gives 258. Bytes past the fourth are ignored.
			cnt = 24 ;
			i = 0 ;
			len = (a != null) ? a.Length : 0 ;
			while( i < len && cnt >= 0 )
			{
				temp = temp | ( ( a[ i ] & 0xff ) << cnt ) ;
				cnt -= 8 ;
				i++ ;
			}
			return temp ;
		}


		/// <summary>
		///   converts 8 bytes (big-endian) to Float64
		/// </summary>
		/// <param name="a">
		///   bytes
		/// </param>
		/// <returns>
		///   converted value
		/// </returns>
		public static double BytesToFloat64( byte[] a )
		{
			// convert 8 bytes (big-endian) into Int64
			Int64 ival ;
			int i ;
			int cnt ;
			int len ;

			ival = 0 ;
			cnt = 56 ;
			i = 0 ;
			len = (a != null) ? a.Length : 0 ;
			while( i < len && cnt >= 0 )
			{
				// The cast to Int64 comes before the shift, because a shift of an int by 56 would
				// wrap modulo 32.
				ival = ival | ( (Int64)( a[ i ] & 0xff ) << cnt ) ;
				cnt -= 8 ;
				i++ ;
			}

			// The assembled bits are reinterpreted as an IEEE double, not converted numerically.
			return System.BitConverter.Int64BitsToDouble( ival ) ;
		}

		/// <summary>
		///   converts 4 bytes (big-endian) to Float32
		/// </summary>
		/// <param name="a">
		///   bytes
		/// </param>
		/// <returns>
		///   converted value
		/// </returns>
		public static float BytesToFloat32( byte[] a )
		{
			// convert 4 bytes (big-endian) to int and then get single
			int ival ;
			int i ;
			int cnt ;
			int len ;
			float result;

			ival = 0 ;
			cnt = 24 ;
			i = 0 ;
			len = (a != null) ? a.Length : 0 ;
			while( i < len && cnt >= 0 )
			{
				ival = ival | ( ( a[ i ] & 0xff ) << cnt ) ;
				cnt -= 8 ;
				i++ ;
			}

			// GetBytes and ToSingle use the same machine byte order, so this round trip
			// reinterprets the int's bits as a float.
			result = System.BitConverter.ToSingle( System.BitConverter.GetBytes( ival ), 0 );
			return result;
		}


		/// <summary>
		///   converts 14 bytes (big-endian) to Date
		/// </summary>
		/// <param name="a">
		///   bytes
		/// </param>
		/// <returns>
		///   converted value
		/// </returns>
		public static System.DateTime BytesToDate( byte[] a )
		{
			string s;
			System.DateTime dt;
			System.DateTime dd;
			System.DateTime result;

			try
			{
				// convert bytes into YYYYMMDDHHMMSS.SSSSS
				s = Global.Trim( Global.ConvertAnsiString( a ) );
				// An all-zero date maps to the same 1899-12-30 base that is used for short or
				// failed input.
				if( Global.CompareText( s, "00000000000000.00000" ) == 0 )
					result = new System.DateTime(1899, 12, 30, 0, 0, 0);
				else
				{
					// The time part is read only when at least 14 characters are present. Shorter
					// text gives midnight.
					if( ( (s!=null) ? ((System.String)s).Length : 0 ) >= 14 )
						dt = Global.EncodeTime(
												(ushort)Global.StrToIntDef( Global.Copy( s, 8, 2 ), 0 ), // hh
												(ushort)Global.StrToIntDef( Global.Copy( s, 10, 2 ), 0 ), // mm
												(ushort)Global.StrToIntDef( Global.Copy( s, 12, 2 ), 0 ), // ss
												(ushort)0
											   );
					else
						dt = new System.DateTime(1899, 12, 30, 0, 0, 0);
					dd = Global.EncodeDate(
										   (ushort)Global.StrToIntDef( Global.Copy( s, 0, 4 ), 0 ), // yyyy
										   (ushort)Global.StrToIntDef( Global.Copy( s, 4, 2 ), 0 ), // mm
										   (ushort)Global.StrToIntDef( Global.Copy( s, 6, 2 ), 0 )  // dd
									  );
					// The time of day is added to the date on both sides of the base, since the
					// timeline here is linear.
					if (dd < new System.DateTime(1899, 12, 30, 0, 0, 0))
					{
						dd = dd.AddHours(dt.Hour);
						dd = dd.AddMinutes(dt.Minute);
						result = dd.AddSeconds(dt.Second);
					}
					else
					{
						dd = dd.AddHours(dt.Hour);
						dd = dd.AddMinutes(dt.Minute);
						result = dd.AddSeconds(dt.Second);
					}
				}
			}
			catch (System.Exception) // System.IndexOutOfRangeException, System.ArgumentException
			{
				// Any parse or range failure yields the base date instead of propagating.
				result = new System.DateTime(1899, 12, 30, 0, 0, 0);
			}
			return result ;
		}

		/// <summary>
		///   converts bytes to a value of specified datatype
		/// </summary>
		/// <param name="a">
		///   bytes
		/// </param>
		/// <param name="b">
		///   datatype
		/// </param>
		/// <returns>
		///   converted value
		/// </returns>
		public static object BytesToValue( byte[] a, char b )
		{
			int i ;
			bool bb ;
			string s;
			object result;

			switch( b )
			{
				case 'T' : // Char [text]
				case 'L' : // Char [logical]
				case 'N' : // Char [null-terminated]
				case 'M' : // Long (4-byte binary) [member ID]
					s = Global.Trim( Global.ConvertAnsiString( a ) );
					bb = false ;
					// The trimmed text is compared with the three entries of STRING_NULL_VALUES. A match makes
					// the value null instead of text.
					for( i = 0; i <= 2; i++ )
					{
						bb = bb ? true : Global.CompareText( s, global::LorlaRel.RENNORIX.__Global.STRING_NULL_VALUES[i] ) == 0 ;
					}
					if( bb )
						result = Global.NullVar() ;
					else
						result = s ;
					break ;

				case 'F' : // Float32
					result = BytesToFloat32( a ) ;
					break ;

				case 'R' : // Float64
					result = BytesToFloat64( a ) ;
					break ;

				case 'S' : // uInt16
					result = BytesToUInt16( a ) ;
					break ;

				case 'I' : // Int32 [Coord-Buffer ID]
					result = BytesToInt32( a ) ;
					break ;

				case 'D' : // Date [YYYYMMDDHHmmSS.ddddd]
					result = BytesToDate( a ) ;
					break ;

				// Types with no scalar decoding here, such as coordinates and keys, give
				// Unassigned.
				default : // Unassigned
					result = Global.Unassigned() ;
					break ;
			}
			return result ;
		}

		/// <summary>
		///   get length of specified datatype
		/// </summary>
		/// <param name="a">
		///   datatype
		/// </param>
		/// <returns>
		///   length
		/// </returns>
		public static int TypeLength( char a )
		{
			int result ;

			switch( a )
			{
				case 'T' : // Text [Char X n]
				case 'L' :
				case 'N' :
				case 'M' :
					// Text types count one byte per character, so the declared count is the byte
					// length.
					result = 1;
					break;

				case 'F' : // Float32
					result = 4;
					break;

				case 'R' : // Float64
					result = 8;
					break;

				case 'S' : // uInt16
					result = 2;
					break;

				case 'I' : // Int32
					result = 4;
					break;

				case 'C' : // Complex128
					result = 8;
					break;

				case 'B' : // Complex256
					result = 16;
					break;

				case 'Z' : // Integer3
					result = 12;
					break;

				case 'Y' : // Real3
					result = 24;
					break;

				case 'D' : // Date
					// A date is 20 characters, as in YYYYMMDDHHMMSS.SSSSS.
					result = 20;
					break;

				case 'X' : // NULL
					result = 0;
					break;

				case 'K' : // Map Foreign Key (unsupported)
					// -2 marks the key type, whose size comes from the data. -1 marks any unlisted
					// type as dynamic.
					result = -2;
					break;

				default :
					result = -1; // dynamic
					break;
			}
			return result ;
		}
	}
}
