/*
 * Decodes a TWKB byte array into a shape. Read passes the buffer to the inherited varint reader
 * and calls the parameterless readShape. That method parses one geometry header (type and
 * precision, metadata flags, optional extended dimensions, optional size and bounding box) into
 * instance fields and clears the coordinate accumulators. The overload taking a MUD then builds
 * the shape for the geometry type. For each point, accumulateDiff adds a delta-coded varint to a
 * running total and scales it by the precision factor. Collections call the parameterless
 * readShape again for each member, so nested headers overwrite the shared flags and accumulators.
 */
using System.Runtime.CompilerServices;

using LorlaRel.RTL;
using LorlaRel.Internal;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   TWKB Reader class.
	///   <para>
	///     Allows to read TWKB geometries.
	///   </para>
	/// </summary>
	public class DRAROVEL_TwkbReader : DRAROVEL_VarIntReader
	{
		/// <summary>
		/// Metadata flags of the header read most recently; reading a collection member replaces
		/// them.
		/// </summary>
		private bool bboxflag;
		private bool sizeflag;
		private bool idlistflag;
		private bool extflag;
		private bool emptyflag;
		private bool zflag;
		private bool mflag;
		/// <summary>
		/// Divisors for m and z, 10 raised to the precisions in the extended byte; they are zero
		/// when that byte is absent and are used only when the matching flag is set.
		/// </summary>
		private double factorMM;
		private double factorZ;
		/// <summary>
		/// Number of values per point: 2, plus one for z and one for m.
		/// </summary>
		private byte num_dims;
		/// <summary>
		/// Receives the size varint when the size flag is set.
		/// </summary>
		private ulong idlist;
		/// <summary>
		/// Running integer totals for x, y, z and m at indexes 0 to 3. Each point is stored as a
		/// difference from the previous one, so these totals carry across all points, parts and
		/// rings of one geometry and are cleared only when a header is read.
		/// </summary>
		private long[] accumulator = new long[4];

		// Per-geometry reading state

		#region MUD

		private struct MUD
		{
			/// <summary>
			/// Reader whose flags, factors and accumulators the static helpers use.
			/// </summary>
			public DRAROVEL_TwkbReader @this;
			/// <summary>
			/// Divisor for x and y, 10 raised to the header's precision.
			/// </summary>
			public double     factor    ;
			public byte       geom_type ;
			/// <summary>
			/// True when z or m is present; selects AddPoint3D instead of AddPoint.
			/// </summary>
			public bool       is3D      ;
		};

		#endregion

		/// <summary>
		/// Maps the z and m flags of the current header to a dimension type; with neither flag set
		/// the result is XY.
		/// </summary>
		private static DRAROVEL_DimensionType getDimension(
			ref MUD _data
		)
		{
			if( !_data.@this.zflag && !_data.@this.mflag )
				return DRAROVEL_DimensionType.XY;
			else
				if( _data.@this.zflag && !_data.@this.mflag )
				return DRAROVEL_DimensionType.XYZ ;
			else
				if( !_data.@this.zflag && _data.@this.mflag )
					return DRAROVEL_DimensionType.XYM ;
			else
				if( _data.@this.zflag && _data.@this.mflag )
					return DRAROVEL_DimensionType.XYZM ;
			else
				return DRAROVEL_DimensionType.XY;
		}

		/// <summary>
		/// Reads one point. For x and y, and for z and m only when their flags are set, it adds a
		/// signed varint to the running total and divides by the factor. Example: with precision 2
		/// the factor is 100, so totals 12345 and -50 give x 123.45 and y -0.5. A missing z or m
		/// comes back as 0. The read order x, y, z, m must match the writer's order.
		/// </summary>
		private static void accumulateDiff(
			ref MUD _data,
			ref double _x ,
			ref double _y ,
			ref double _z ,
			ref double _m
		)
		{
			_data.@this.accumulator[0] += _data.@this.readVarSInt64() ;
			_x
				= (double)_data.@this.accumulator[0] / _data.factor;

			_data.@this.accumulator[1] += _data.@this.readVarSInt64() ;
			_y
				= (double)_data.@this.accumulator[1] / _data.factor;

			if( _data.@this.zflag )
			{
				_data.@this.accumulator[2] += _data.@this.readVarSInt64() ;
				_z
					= (double)_data.@this.accumulator[2] / _data.@this.factorZ ;
			}
			else
			{
				_z = 0 ;
			}

			if( _data.@this.mflag )
			{
				_data.@this.accumulator[3] += _data.@this.readVarSInt64() ;
				_m
					= (double)_data.@this.accumulator[3] / _data.@this.factorMM ;
			}
			else
			{
				_m = 0 ;
			}
		}

		/// <summary>
		/// Parses one geometry header and returns the shape. It returns null when the buffer is
		/// already consumed or the empty flag is set. The header fields set here stay in effect
		/// while the body is read.
		/// </summary>
		private DRAROVEL_Shape readShape(
		)
		{
			MUD data = new MUD();
			data.@this = this;
			DRAROVEL_Shape result = null;

			if( Position < Size )
			{
				// The low nibble is the geometry type and the high nibble the precision in zigzag
				// form. For example, 0x61 is a point (type 1) whose nibble 6 stands for precision
				// 3, giving a factor of 1000.
				byte type_prec = readByte();
				sbyte precision = unzigzag8( (byte)((type_prec & 240) >> 4) );
				data.factor = LorlaRel.RTL.__Global.Power( 10d, (double)precision );
				data.geom_type = (byte)(type_prec & 15);

				// Metadata bits 0 to 4 are, in order, bbox, size, idlist, extended dimensions and
				// empty.
				byte metadata = readByte();
				bboxflag   = ( metadata & 1 ) != 0 ;
				sizeflag   = ( ( metadata & 2  ) >> 1 ) != 0 ;
				idlistflag = ( ( metadata & 4  ) >> 2 ) != 0 ;
				extflag    = ( ( metadata & 8  ) >> 3 ) != 0 ;
				emptyflag  = ( ( metadata & 16 ) >> 4 ) != 0 ;

				if( extflag )
				{
					// Extended byte: bit 0 is z, bit 1 is m, bits 2-4 the z precision and bits 5-7
					// the m precision, each from 0 to 7. For example, 0x0D sets z with precision 3
					// (factor 1000) and no m.
					byte ext = readByte();
					zflag = ( ext & 1 ) != 0 ;
					mflag = ( ( ext & 2 ) >> 1 ) != 0 ;
					double precz = ( ext & 28  ) >> 2 ;
					double precm = ( ext & 224 ) >> 5 ;
					factorZ  = LorlaRel.RTL.__Global.Power( 10d, precz );
					factorMM = LorlaRel.RTL.__Global.Power( 10d, precm );
				}
				else
				{
					// Without the extended byte the geometry is plain XY. Flags from a previous
					// header must be cleared here, because these fields outlive each call.
					zflag    = false ;
					mflag    = false ;
					factorZ  = 0 ;
					factorMM = 0 ;
				}

				num_dims = 2 ;
				if( zflag ) num_dims++ ;
				if( mflag ) num_dims++ ;

				data.is3D = zflag || mflag ;

				// The size varint is stored here; the body below is parsed by its counts, not by
				// this length.
				if( sizeflag )
					idlist = readVarUInt64() ;

				// Deltas restart from zero for every geometry, including each member of a
				// collection.
				for(int i = 0; i <= 3; i++)
					accumulator[i] = 0 ;

				// The box is read to move past it. Each dimension is a minimum plus an extent
				// added to it; x and y use the xy factor, z and m their own.
				if( bboxflag )
				{
					double xmin, xmax, ymin, ymax, zmin, zmax, mmin, mmax ;
					xmin = readDouble( data.factor ) ;
					xmax = xmin + readDouble( data.factor ) ;
					ymin = readDouble( data.factor ) ;
					ymax = ymin + readDouble( data.factor ) ;
					if( zflag )
					{
						zmin = readDouble( factorZ ) ;
						zmax = zmin + readDouble( factorZ ) ;
					}
					else
					{
						zmin = 0 ;
						zmax = 0 ;
					}
					if( mflag )
					{
						mmin = readDouble( factorMM ) ;
						mmax = mmin + readDouble( factorMM ) ;
					}
					else
					{
						mmin = 0 ;
						mmax = 0 ;
					}
				}

				// An empty geometry has no body, so null is returned right after the header.
				if( emptyflag )
					return result ;

				result = readShape( ref data ) ;
			}
			return result;
		}

		/// <summary>
		/// Builds the shape for the header's geometry type and returns null for a type outside the
		/// switch. Every count loop also stops once Position reaches Size, so truncated input gives
		/// a shape with fewer points or parts instead of reading past the end.
		/// </summary>
		private DRAROVEL_Shape readShape(
			ref MUD _data
		)
		{
			ulong num_parts, num_items, num_rings;
			ulong num_points, num_shapes;
			double x = 0, y = 0, z = 0, m = 0;
			DRAROVEL_Shape result, shp;
			result = null;

			switch( (DRAROVEL_TwkbGeometryType)_data.geom_type )
			{
				case DRAROVEL_TwkbGeometryType.Point:
				{
					// A point body is exactly one delta-coded coordinate with no count before it.
					accumulateDiff( ref _data, ref x, ref y, ref z, ref  m );

					result
						= new DRAROVEL_ShapePoint(
							null,
							null,
							false,
							-1,
							null,
							getDimension(ref _data)
						);
					result.Lock( DRAROVEL_Lock.Internal );

					result.AddPart() ;
					if( _data.is3D )
					{
						result.AddPoint3D
						(
							__Global.GisPoint3D( x, y, z, m )
						);
					}
					else
					{
						result.AddPoint
						(
							__Global.GisPoint( x, y )
						);
					}

					result.Unlock();

					break;
				}
				case DRAROVEL_TwkbGeometryType.MultiPoint :
				{
					result
						= new DRAROVEL_ShapeMultiPoint(
							null,
							null,
							false,
							-1,
							null,
							getDimension(ref _data)
						);
					result.Lock( DRAROVEL_Lock.Internal );

					result.AddPart() ;

					// A point count comes first, then an optional id per point that is skipped,
					// then the points, all placed in one part.
					num_points = readVarUInt64( ) ;
					if( idlistflag )
					{
						for(int i = 0; i < (long) num_points && Position < Size; i++ )
						{ // skip ids
							skipVarInt64() ;
						}
					}

					for(int i = 0; i < (long) num_points && Position < Size; i++ )
					{
						accumulateDiff( ref _data, ref x, ref y, ref z, ref m );
						if( _data.is3D )
						{
							result.AddPoint3D
							(
								__Global.GisPoint3D( x, y, z, m )
							);
						}
						else
						{
							result.AddPoint
							(
								__Global.GisPoint( x, y )
							);
						}
					}

					result.Unlock();

					break;
				}
				case DRAROVEL_TwkbGeometryType.LineString :
				{
					result
						= new DRAROVEL_ShapeArc(
							null,
							null,
							false,
							-1,
							null,
							getDimension(ref _data)
						);
					result.Lock( DRAROVEL_Lock.Internal );

					result.AddPart() ;

					// A single point count follows, and all points go into one part.
					num_items = readVarUInt64() ;
					for(int i = 0; i < (long) num_items && Position < Size; i++ )
					{
						accumulateDiff( ref _data, ref x, ref y, ref z, ref m );
						if( _data.is3D )
						{
							result.AddPoint3D
							(
								__Global.GisPoint3D( x, y, z, m )
							);
						}
						else
						{
							result.AddPoint
							(
								__Global.GisPoint( x, y )
							);
						}
					}

					result.Unlock();

					break;
				}
				case DRAROVEL_TwkbGeometryType.MultiLineString :
				{
					result
						= new DRAROVEL_ShapeArc(
							null,
							null,
							false,
							-1,
							null,
							getDimension(ref _data)
						);
					result.Lock( DRAROVEL_Lock.Internal );

					// Each line string becomes its own part of one arc shape, and the accumulators
					// are not reset between lines.
					num_parts = readVarUInt64() ;

					if( idlistflag )
					{
						for(int i = 0; i < (long) num_parts && Position < Size; i++ )
						{
							skipVarInt64() ;
						}
					}

					for(int j = 0; j < (long) num_parts && Position < Size; j++ )
					{
						result.AddPart() ;
						num_items = readVarUInt64() ;
						for(int i = 0; i < (long) num_items && Position < Size; i++ )
						{
							accumulateDiff( ref _data, ref x, ref y, ref z, ref m );
							if( _data.is3D )
							{
								result.AddPoint3D
								(
									__Global.GisPoint3D( x, y, z, m )
								);
							}
							else
							{
								result.AddPoint
								(
									__Global.GisPoint( x, y )
								);
							}
						}
					}

					result.Unlock();

					break;
				}
				case DRAROVEL_TwkbGeometryType.Polygon :
				{
					result
						= new DRAROVEL_ShapePolygon(
							null,
							null,
							false,
							-1,
							null,
							getDimension(ref _data)
						);
					result.Lock( DRAROVEL_Lock.Internal );

					// A ring count comes first, then for each ring a point count and its points;
					// each ring becomes a part.
					num_rings = readVarUInt64();
					for(int j = 0; j < (long) num_rings && Position < Size; j++ )
					{
						result.AddPart() ;
						num_items = readVarUInt64() ;
						for(int i = 0; i < (long) num_items && Position < Size; i++ )
						{
							accumulateDiff( ref _data, ref x, ref y, ref z, ref m );
							if( _data.is3D )
							{
								result.AddPoint3D
								(
									__Global.GisPoint3D( x, y, z, m )
								);
							}
							else
							{
								result.AddPoint
								(
									__Global.GisPoint( x, y )
								);
							}
						}
					}

					result.Unlock();

					break;
				}
				case DRAROVEL_TwkbGeometryType.MultiPolygon :
				{
					result
						= new DRAROVEL_ShapePolygon(
							null,
							null,
							false,
							-1,
							null,
							getDimension(ref _data)
						);
					result.Lock( DRAROVEL_Lock.Internal );

					num_parts = readVarUInt64();

					if( idlistflag )
					{
						for(int j = 0; j < (long) num_parts && Position < Size; j++ )
						{
							skipVarInt64();
						}
					}

					// Every ring of every member polygon becomes a part of one polygon shape, so
					// the grouping of rings into member polygons is not kept.
					for(int k = 0; k < (long) num_parts && Position < Size; k++ )
					{
						num_rings = readVarUInt64();
						for(int r = 0; r < (long) num_rings && Position < Size; r++ )
						{
							result.AddPart() ;
							num_items = readVarUInt64() ;
							for(int i = 0; i < (long) num_items && Position < Size; i++ )
							{
								accumulateDiff( ref _data, ref x, ref y, ref z, ref m );
								if( _data.is3D )
								{
									result.AddPoint3D
									(
										__Global.GisPoint3D( x, y, z, m )
									);
								}
								else
								{
									result.AddPoint
									(
										__Global.GisPoint( x, y )
									);
								}
							}
						}
					}

					result.Unlock();

					break;
				}
				case DRAROVEL_TwkbGeometryType.Collection :
				{
					result
						= new DRAROVEL_ShapeComplex(
							null,
							null,
							false,
							-1,
							null,
							getDimension(ref _data)
						);
					result.Lock( DRAROVEL_Lock.Internal );

					// A member count and skipped ids come first, then each member as a complete
					// geometry with its own header.
					num_shapes = readVarUInt64();

					if( idlistflag )
					{
						for(int i = 0; i < (long) num_shapes && Position < Size; i++ )
						{
							skipVarInt64();
						}
					}

					for(int i = 0; i < (long) num_shapes && Position < Size; i++ )
					{
						// Throws InsufficientExecutionStackException before deeply nested
						// collections can overflow the stack through this recursion.
						RuntimeHelpers.EnsureSufficientExecutionStack();
						// A member that is empty or cut off comes back null and is still passed to
						// AddShape.
						shp = readShape();
						(result as DRAROVEL_ShapeComplex).AddShape( shp );
					}

					result.Unlock();

					break;
				}
			}
			return result;
		}

		/// <summary>
		///   Read a geometry from a byte array.
		/// </summary>
		/// <param name="_buf">
		///   byte array with TWKB geometry
		/// </param>
		/// <returns>
		///   Readed geometry
		/// </returns>
		public DRAROVEL_Shape Read(
			byte[] _buf
		)
		{
			// A null buffer is passed with length 0.
			initBuffer( _buf, (uint)(_buf != null ? _buf.Length : 0 ));
			return readShape( );
		}
	}
}
