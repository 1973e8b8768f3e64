/*
 * Encodes a shape as TWKB bytes. Write creates a state object and calls writeGeometry. That method
 * resets the per-geometry accumulators and box, lets type_get choose the type code, and has
 * writeShape send the body through the flat writers into a separate stream. It then writes the
 * header, optional size, optional box and body to the enclosing stream. writePoint scales each
 * coordinate by 10 to the configured precision, rounds it, writes the difference from the previous
 * point and widens the box when enabled. Collections call writeGeometry for each member, swapping
 * state.gbuffer so the streams nest.
 */
using System;

using LorlaRel.RTL;
using LorlaRel.Internal;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   TWKB Writer class.
	///   <para>
	///     Allows to write TWKB encoding.
	///   </para>
	/// </summary>
	public partial class DRAROVEL_TwkbWriter
	{
		/// <summary>
		/// Scale factors and running totals indexed 0 x, 1 y, 2 z, 3 m; writeGeometry resets them
		/// at the start of each geometry.
		/// </summary>
		internal double[] factors    ;
		internal long  [] accumulator;
		/// <summary>
		/// Box of the current geometry in scaled integers. It starts at long.MinValue and
		/// long.MaxValue so the first point sets both ends.
		/// </summary>
		internal long  [] maximums   ;
		internal long  [] minimums   ;
		/// <summary>
		/// Dimensions of the geometry being written, taken from its Dimension. They choose 3D point
		/// reads and decide which deltas writePoint emits.
		/// </summary>
		internal bool hasz ;
		internal bool hasm ;
		internal DRAROVEL_VarInt varint ;
		/// <summary>
		/// Number of accumulator slots that calcBbox and the box output cover: 2, plus one for z
		/// and one for m.
		/// </summary>
		internal int  varsize    ;
		internal bool flagbbox   ;
		internal bool flagsize   ;
		internal bool flagidlist ;
		/// <summary>
		/// Decimal digits kept: a coordinate is multiplied by 10 to this power and rounded. The xy
		/// precision is stored in 4 bits in zigzag form and z and m in 3 bits each, so only -8 to 7
		/// and 0 to 7 survive intact.
		/// </summary>
		internal int  precxy     ;
		internal int  precz      ;
		internal int  precm      ;

		/// <summary>
		///   Write 'bbox' flag in memory;
		/// </summary>
		public bool WriteBBox { get{ return flagbbox  ; } set{ flagbbox   = value ;} }
		/// <summary>
		///   Write 'size' flag in memory;
		/// </summary>
		public bool WriteSize { get{ return flagsize  ; } set{ flagsize   = value ;} }
		/// <summary>
		///   Write 'idlist' flag in memory;
		/// </summary>
		public bool WriteIdList { get{ return flagidlist; } set{ flagidlist = value ;} }

		/// <summary>
		///   Precision of x and y coordinates in the geometry
		/// </summary>
		public int PrecisionXY  { get{ return precxy ; } set{ precxy = value ;} }
		/// <summary>
		///   Precision of z coordinate in the geometry
		/// </summary>
		public int PrecisionZ   { get{ return precz ; } set{ precz = value ;} }
		/// <summary>
		///   Precision of m coordinate in the geometry
		/// </summary>
		public int PrecisionM   { get{ return precm ; } set{ precm = value ;} }

		/// <summary>
		/// Returns the TWKB type code: 1 point, 2 line, 3 polygon, 4 multipoint, 5 multiline, 6
		/// multipolygon, 7 collection, and 0 for other shape types. An arc with one part is a line.
		/// A polygon with several parts is a multipolygon only when GisPolygonPartsStatus says so.
		/// That call also fills state.parts, which writeFlatMultiPolygon reads, so this must run
		/// before the body is written.
		/// </summary>
		private byte type_get(
			DRAROVEL_Shape _shp, DRAROVEL_TwkbState _state
		)
		{
			int[] part_types = null ;
			switch( _shp.ShapeType )
			{
				case DRAROVEL_ShapeType.Point      : return 1 ;
				case DRAROVEL_ShapeType.MultiPoint : return 4 ;
				case DRAROVEL_ShapeType.Arc        :
					if( _shp.GetNumParts() == 1 ) return 2 ;
					else return 5 ;
				case DRAROVEL_ShapeType.Polygon    :
				case DRAROVEL_ShapeType.MultiPatch :
					if( _shp.GetNumParts() == 1) { _state.ismultip = false; return 3; }
					else
					{
						_state.ismultip = DRAROVEL_GeometryFactory.GisPolygonPartsStatus(_shp, ref _state.parts, ref part_types);
						if (_state.ismultip)
							return 6;
						else
							return 3;
					}
				case DRAROVEL_ShapeType.Complex    : return 7 ;
				default                        : return 0 ;
			}
		}

		/// <summary>
		/// Dispatches on shape type to the body writers; shape types not listed write no body.
		/// </summary>
		private void writeShape(
			DRAROVEL_Shape _shp, DRAROVEL_TwkbState _state
		)
		{
			switch( _shp.ShapeType )
			{
				case DRAROVEL_ShapeType.Point :
					writeFlatPoint( _shp, _state );
					break;
				case DRAROVEL_ShapeType.MultiPoint :
					writeFlatMultiPoint( _shp, _state );
					break;
				case DRAROVEL_ShapeType.Arc :
					writeFlatMultiLine( _shp, _state );
					break;
				case DRAROVEL_ShapeType.Polygon :
				case DRAROVEL_ShapeType.MultiPatch :
					writeFlatMultiPolygon( _shp, _state );
					break;
				case DRAROVEL_ShapeType.Complex :
					writeCollection( _shp, _state );
					break;
			}
		}

		/// <summary>
		/// Only the first point of the first part is written, with no count.
		/// </summary>
		private void writeFlatPoint(
			DRAROVEL_Shape _shp, DRAROVEL_TwkbState _state
		)
		{
			if( hasz || hasm )
			{
				writePoint( _shp.GetPoint3D(0,0), _state ) ;
			}
			else
			{
				writePoint( _shp.GetPoint(0,0), _state ) ;
			}
		}

		private void writeFlatMultiPoint(
			DRAROVEL_Shape _shp, DRAROVEL_TwkbState _state
		)
		{
			ulong numpoints  ;

			// Only part 0 is written; with the id list on, each id is written as 0.
			numpoints = (ulong)_shp.GetPartSize(0);
			writeVarUInt64( _state.gbuffer, numpoints );
			if( flagidlist )
			{
				for(int i = 0; i < (long) numpoints; i++)
				{
					writeVarInt64( _state.gbuffer, (long)0 );
				}
			}

			for(int i = 0; i < (long) numpoints; i++)
			{
				if( hasz || hasm )
				{
					writePoint( _shp.GetPoint3D(0, i), _state );
				}
				else
				{
					writePoint( _shp.GetPoint(0, i), _state );
				}
			}
		}

		private void writeFlatMultiLine(
			DRAROVEL_Shape _shp, DRAROVEL_TwkbState _state
		)
		{
			ulong numparts, numpoints;

			numparts = (ulong)_shp.GetNumParts();
			// A one-part arc was typed 2, so its body is just a point count and the points, with
			// no part count or ids.
			if( numparts == 1 )
			{
				numpoints = (ulong)_shp.GetPartSize(0);
				writeVarUInt64( _state.gbuffer, numpoints );
				for(int i = 0; i < (long) numpoints; i++)
				{
					if( hasz || hasm )
						writePoint( _shp.GetPoint3D(0, i), _state );
					else
						writePoint( _shp.GetPoint(0, i), _state );
				}
				return;
			}

			writeVarUInt64( _state.gbuffer, numparts );

			if( flagidlist )
			{
				for(int i = 0; i < (long) numparts; i++)
				{
					writeVarInt64( _state.gbuffer, (long)0 );
				}
			}

			for(int i = 0; i < (long) numparts; i++)
			{
				numpoints = (ulong)_shp.GetPartSize(i);
				writeVarUInt64( _state.gbuffer, numpoints );
				for(int j = 0; j < (long) numpoints; j++)
				{
					if( hasz || hasm )
						writePoint( _shp.GetPoint3D(i, j), _state );
					else
						writePoint( _shp.GetPoint(i, j), _state );
				}
			}
		}

		private void writeFlatMultiPolygon(
			DRAROVEL_Shape _shp, DRAROVEL_TwkbState _state
		)
		{
			ulong numrings, numpoints;

			// Multipolygon path. In state.parts, a 0 marks a part that starts a new polygon and a
			// nonzero entry marks a hole belonging to the polygon before it; n_rings counts the
			// zeros.
			if ( _state.ismultip == true )
			{
				uint n_rings = 0;
				int tmplen = _state.parts != null ? _state.parts.Length : 0 ;
				for(int i = 0; i < tmplen; i++)
					if( _state.parts[i] == 0 ) n_rings++;
				writeVarUInt64( _state.gbuffer, n_rings );
				if( flagidlist )
				{
					for(int i = 0; i < (long) n_rings; i++)
					{
						writeVarInt64( _state.gbuffer, (long)0 );
					}
				}
				uint i_tmp = 0;
				uint m_rings = 0;
				numrings = 0;
				// For each polygon, m_rings counts the nonzero entries right after its first part,
				// and parts numrings to numrings + m_rings are written as its rings. Example:
				// parts [0,1,1,0] gives n_rings 2. The first polygon writes 3 rings (parts 0-2),
				// numrings moves to 3, and the second writes 1 ring (part 3).
				for(int n = 1; n <= (long) n_rings; n++)
				{
					m_rings = 0;
					int i = 1;
					while( (long) numrings + i < tmplen &&
						   _state.parts[(int)((long) numrings + i)] != 0 )
					{
						m_rings ++;
						i ++;
					}
					if ( m_rings == 0 )
						writeVarUInt64( _state.gbuffer, 1 );
					else
						writeVarUInt64( _state.gbuffer, m_rings + 1);

					i_tmp = (uint) (numrings + m_rings);
					for(int k = (int) numrings; k <= (long) i_tmp; k++)
					{
						numpoints = (ulong)_shp.GetPartSize(k);
						writeVarUInt64( _state.gbuffer, numpoints ) ;
						for(int j = 0; j < (long) numpoints; j++)
						{
							if( hasz || hasm )
								writePoint( _shp.GetPoint3D(k, j), _state ) ;
							else
								writePoint( _shp.GetPoint(k, j), _state ) ;
						}
					}
					numrings += m_rings+1 ;
				}
			}
			else
			{
				// Single polygon: every part is written as one of its rings.
				numrings = (ulong)_shp.GetNumParts();
				writeVarUInt64( _state.gbuffer, numrings );
				for(int i = 0; i < (long) numrings; i++)
				{
					numpoints = (ulong)_shp.GetPartSize(i);
					writeVarUInt64( _state.gbuffer, numpoints );
					for(int j = 0; j < (long) numpoints; j++)
					{
						if( hasz || hasm )
							writePoint( _shp.GetPoint3D(i, j), _state ) ;
						else
							writePoint( _shp.GetPoint(i, j), _state ) ;
					}
				}
			}
		}


		private void writeCollection(
			DRAROVEL_Shape _shp, DRAROVEL_TwkbState _state
		)
		{
			ulong numshapes ;

			DRAROVEL_ShapeComplex shp =  _shp as DRAROVEL_ShapeComplex ;

			// A member count comes first, then a 0 for each id when enabled, then each member as a
			// full geometry with its own header.
			numshapes = (ulong)shp.ShapesCount;
			writeVarUInt64( _state.gbuffer, numshapes );

			if( flagidlist )
			{
				for(int i = 0; i < (long) numshapes; i++)
				{
					writeVarInt64( _state.gbuffer, (long)0 );
				}
			}

			for(int i = 0; i < (long) numshapes; i++)
			{
				writeGeometry( shp.GetShape(i), _state ) ;
			}
		}

		/// <summary>
		/// Writes one geometry: its header (type and precision, metadata flags, extended
		/// dimensions, optional size and bounding box) followed by its body. The body goes first
		/// into a buffer of its own, so that the size and the box can precede it. The box of a
		/// geometry is added into the box of the geometry that holds it (a collection).
		/// </summary>
		private void writeGeometry(
			DRAROVEL_Shape _shp, DRAROVEL_TwkbState _state
		)
		{
			DRAROVEL_MemoryStream outer ;
			DRAROVEL_MemoryStream body  ;
			DRAROVEL_MemoryStream rest  ;
			// The box built so far belongs to the enclosing geometry. It is saved here because the
			// reset below clears it, and it is merged back at the end.
			long[] outer_max = (long[])maximums.Clone() ;
			long[] outer_min = (long[])minimums.Clone() ;
			byte   type ;
			byte   meta ;
			byte[] buf  ;
			int    i    ;

			// Dimensions, factors and counters are per geometry, so each collection member resets
			// them.
			hasz = ( _shp.Dimension == DRAROVEL_DimensionType.XYZ  ) ||
			       ( _shp.Dimension == DRAROVEL_DimensionType.XYZM ) ;
			hasm = ( _shp.Dimension == DRAROVEL_DimensionType.XYM  ) ||
			       ( _shp.Dimension == DRAROVEL_DimensionType.XYZM ) ;
			varsize = 2 ;
			if( hasz ) varsize++ ;
			if( hasm ) varsize++ ;

			factors[0] = LorlaRel.RTL.__Global.Power( 10d, (double)precxy ) ;
			factors[1] = factors[0] ;
			factors[2] = LorlaRel.RTL.__Global.Power( 10d, (double)precz ) ;
			factors[3] = LorlaRel.RTL.__Global.Power( 10d, (double)precm ) ;
			for( i = 0; i < 4; i++ )
			{
				accumulator[i] = 0 ;
				maximums[i] = long.MinValue ;
				minimums[i] = long.MaxValue ;
			}

			type = type_get( _shp, _state ) ;

			// the body
			outer = _state.gbuffer ;
			body  = new DRAROVEL_MemoryStream() ;
			rest  = new DRAROVEL_MemoryStream() ;
			try
			{
				_state.gbuffer = body ;
				writeShape( _shp, _state ) ;
				// Restores the outer stream before the header is written. The type byte puts the
				// zigzag xy precision in its high nibble: precxy 3 gives 6, so a point becomes
				// 0x61, and precxy -1 gives 1.
				_state.gbuffer = outer ;

				// the header
				outer.Write( new byte[] { (byte)( type | ( ( ( precxy << 1 ) ^ ( precxy >> 31 ) ) & 15 ) << 4 ) }, 1 ) ;
				// Metadata bits: 1 box, 2 size, 4 id list (only for types 4 and up), 8 extended
				// byte. Types 1 to 3 take body paths that write no ids, so the bit matches the
				// body.
				meta = 0 ;
				if( flagbbox   ) meta |= 1 ;
				if( flagsize   ) meta |= 2 ;
				if( flagidlist && ( type >= 4 ) ) meta |= 4 ;
				if( hasz || hasm ) meta |= 8 ;
				outer.Write( new byte[] { meta }, 1 ) ;
				// Extended byte: bit 0 is z, bit 1 is m, the z precision is in bits 2-4 and the m
				// precision in bits 5-7.
				if( hasz || hasm )
					outer.Write( new byte[] { (byte)( ( hasz ? 1 : 0 ) | ( hasm ? 2 : 0 ) |
					                                  ( ( precz & 7 ) << 2 ) | ( ( precm & 7 ) << 5 ) ) }, 1 ) ;

				// The box goes into rest ahead of the body, each dimension as a minimum and an
				// extent. A dimension that saw no points still has its minimum above its maximum
				// and is written as 0 and 0.
				if( flagbbox )
				{
					for( i = 0; i < varsize; i++ )
					{
						if( minimums[i] > maximums[i] )
						{
							minimums[i] = 0 ;
							maximums[i] = 0 ;
						}
						writeVarInt64( rest, minimums[i] ) ;
						writeVarInt64( rest, maximums[i] - minimums[i] ) ;
					}
				}
				buf = new byte[ (int)body.Size() ] ;
				body.Position = 0 ;
				body.Read( buf, buf.Length ) ;
				rest.Write( buf, buf.Length ) ;

				// The size counts the box and body together, not the header.
				if( flagsize )
					writeVarUInt64( outer, (ulong)rest.Size() ) ;
				buf = new byte[ (int)rest.Size() ] ;
				rest.Position = 0 ;
				rest.Read( buf, buf.Length ) ;
				outer.Write( buf, buf.Length ) ;
			}
			finally
			{
				// Runs even on failure, so the caller's stream is back in place for the enclosing
				// geometry.
				_state.gbuffer = outer ;
				object obj = body ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				obj = rest ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			}

			// the box of an enclosing geometry takes this one in
			for( i = 0; i < 4; i++ )
			{
				// Merging here lets a collection's box cover all of its members.
				maximums[i] = Math.Max( outer_max[i], maximums[i] ) ;
				minimums[i] = Math.Min( outer_min[i], minimums[i] ) ;
			}
		}

		private void writePoint(
			DRAROVEL_Point _pt, DRAROVEL_TwkbState _state
		)
		{
			long diff;

			// Example: with precxy 2, X 1.234 scales to 123.4 and RoundS gives 123. After a
			// previous total of 100 the written delta is 23, and the total becomes 123.
			diff = LorlaRel.RTL.__Global.RoundS(factors[0] * _pt.X) - accumulator[0];
			accumulator[0] += diff;
			writeVarInt64( _state.gbuffer, diff );

			diff = LorlaRel.RTL.__Global.RoundS(factors[1] * _pt.Y) - accumulator[1];
			accumulator[1] += diff;
			writeVarInt64( _state.gbuffer, diff );

			if( flagbbox ) calcBbox(_state);
		}

		/// <summary>
		/// Same as the 2D form, with z and m deltas written only when the geometry has them, in the
		/// order the reader expects.
		/// </summary>
		private void writePoint(
			DRAROVEL_Point3D _pt, DRAROVEL_TwkbState _state
		)
		{
			long diff;

			diff = LorlaRel.RTL.__Global.RoundS(factors[0] * _pt.X) - accumulator[0];
			accumulator[0] += diff;
			writeVarInt64( _state.gbuffer, diff );

			diff = LorlaRel.RTL.__Global.RoundS(factors[1] * _pt.Y) - accumulator[1];
			accumulator[1] += diff;
			writeVarInt64( _state.gbuffer, diff );

			if( hasz )
			{
				diff = LorlaRel.RTL.__Global.RoundS(factors[2] * _pt.Z) - accumulator[2];
				accumulator[2] += diff;
				writeVarInt64( _state.gbuffer, diff );
			}

			if( hasm )
			{
				diff = LorlaRel.RTL.__Global.RoundS(factors[3] * _pt.M) - accumulator[3];
				accumulator[3] += diff;
				writeVarInt64( _state.gbuffer, diff );
			}

			if( flagbbox ) calcBbox(_state);
		}

		/// <summary>
		/// Widens the box with the current totals of the first varsize slots; the totals are scaled
		/// integers, so the box is in the same units.
		/// </summary>
		private void calcBbox(
			DRAROVEL_TwkbState _state
		)
		{
			for(int i = 0; i < (long) varsize; i++)
			{
				if (accumulator[i] > maximums[i]) maximums[i] = accumulator[i];
				if (accumulator[i] < minimums[i]) minimums[i] = accumulator[i];
			}
		}

		private void writeVarInt64(
			DRAROVEL_MemoryStream _state, long _value
		)
		{
			// Encodes the value through varint into an 8-byte scratch array and writes as many
			// bytes as the encoder reports.
			uint len;
			byte[] temp = null;
			System.Array.Resize(ref temp, 8);

			len = varint.varint_s64_encode_buf(_value, temp);

			_state.Write( temp, (int)len);
		}

		private void writeVarUInt64(
			DRAROVEL_MemoryStream _state, ulong _value
		)
		{
			uint len;
			byte[] temp = null;
			System.Array.Resize(ref temp, 8);

			len = varint.varint_u64_encode_buf(_value, temp);

			_state.Write( temp, (int)len);
		}

		/// <summary>
		///   Write a geometry to a byte array
		/// </summary>
		/// <param name="_shp">
		///   shape to be encoded
		/// </param>
		/// <returns>
		///   byte array in TWKB format
		/// </returns>
		public byte[] Write(
			DRAROVEL_Shape _shp
		)
		{
			DRAROVEL_TwkbState res = null ;
			byte[] result = null ;

			// A null shape gives null instead of an empty array.
			if( _shp == null )
				return result ;

			res = new DRAROVEL_TwkbState();
			try
			{
				writeGeometry( _shp, res ) ;
				// The result is taken from the state before the state is freed in the finally
				// block.
				result = res.GetBufer() ;
			}
			finally
			{
				object obj = res ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				res = (DRAROVEL_TwkbState)obj ;
			}
			return result;
		}

		/// <summary>
		/// The four arrays are allocated once with four slots each, and writeGeometry resets their
		/// contents for every geometry.
		/// </summary>
		public DRAROVEL_TwkbWriter(
		) : base()
		{
			factors     = new double[4] ;
			accumulator = new long  [4] ;
			maximums    = new long  [4] ;
			minimums    = new long  [4] ;
		}
	}
}
