/*
 * Reads and writes one symbol primitive's kind, brush and pen attributes and point count through a
 * DRAROVEL_BaseStream. Read and Write walk the fields in one fixed order: Kind, BrushColor, brush
 * style code, PenColor, PenWidth, pen style code, Points. Because the order matches, a record
 * written by Write is read back by Read field for field. Both style enums pass through explicit
 * integer code tables rather than casts, so the stored codes depend on these tables and not on the
 * enums' declared values. Each method returns the sum of the sizes the stream calls report.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   Geometry.
	/// </summary>
	internal class T_SymbolCgmPrimitive
	{
		/// <summary>
		///   Kind.
		/// </summary>
		public int Kind;

		/// <summary>
		///   Color.
		/// </summary>
		public uint BrushColor;

		/// <summary>
		///   Style1.
		/// </summary>
		public DRAROVEL_BrushStyle BrushStyle;

		/// <summary>
		///   Color.
		/// </summary>
		public uint PenColor;

		/// <summary>
		///   Width.
		/// </summary>
		public int PenWidth;

		/// <summary>
		///   Style2.
		/// </summary>
		public DRAROVEL_PenStyle PenStyle;

		/// <summary>
		///   Number of points.
		/// </summary>
		public int Points;

		/// <summary>
		///   Read from stream.
		/// </summary>
		/// <param name="_stream">
		///   where to read from
		///  </param>
		/// <returns>
		///   readed size
		/// </returns>
		public int Read( DRAROVEL_BaseStream _stream )
		{
			// ret adds up the sizes reported by each stream call, and n holds the style codes,
			// first for the brush and then for the pen.
			int ret;
			int n = 0;

			ret = _stream.ReadInteger( ref Kind );

			ret += _stream.ReadCardinal( ref BrushColor );

			ret += _stream.ReadInteger( ref n );
			// Maps the stored brush code to a style, for example 4 gives FDiagonal; this table
			// must stay the inverse of the one in Write.
			switch ( n )
			{
				case 0:
					BrushStyle = DRAROVEL_BrushStyle.Solid;
					break;
				case 1:
					BrushStyle = DRAROVEL_BrushStyle.Clear;
					break;
				case 2:
					BrushStyle = DRAROVEL_BrushStyle.Horizontal;
					break;
				case 3:
					BrushStyle = DRAROVEL_BrushStyle.Vertical;
					break;
				case 4:
					BrushStyle = DRAROVEL_BrushStyle.FDiagonal;
					break;
				case 5:
					BrushStyle = DRAROVEL_BrushStyle.BDiagonal;
					break;
				case 6:
					BrushStyle = DRAROVEL_BrushStyle.Cross;
					break;
				case 7:
					BrushStyle = DRAROVEL_BrushStyle.DiagCross;
					break;
				// Any code outside 0 to 7 falls back to Solid, so an unknown code such as 9 is
				// written back later as 0.
				default:
					BrushStyle = DRAROVEL_BrushStyle.Solid;
					break;
			}

			ret += _stream.ReadCardinal( ref PenColor );

			ret += _stream.ReadInteger( ref  PenWidth );

			ret += _stream.ReadInteger( ref n );
			// Pen codes run from 0 to 5, with Clear last; any other value becomes Solid.
			switch ( n )
			{
				case 0:
					PenStyle = DRAROVEL_PenStyle.Solid;
					break;
				case 1:
					PenStyle = DRAROVEL_PenStyle.Dash;
					break;
				case 2:
					PenStyle = DRAROVEL_PenStyle.Dot;
					break;
				case 3:
					PenStyle = DRAROVEL_PenStyle.DashDot;
					break;
				case 4:
					PenStyle = DRAROVEL_PenStyle.DashDotDot;
					break;
				case 5:
					PenStyle = DRAROVEL_PenStyle.Clear;
					break;
				default:
					PenStyle = DRAROVEL_PenStyle.Solid;
					break;
			}

			ret += _stream.ReadInteger( ref Points );

			return ret;
		}

		/// <summary>
		///   Write to stream.
		/// </summary>
		/// <param name="_stream">
		///   where to write
		///  </param>
		/// <returns>
		///   wrote size
		/// </returns>
		public int Write( DRAROVEL_BaseStream _stream )
		{
			int    n;
			int    ret;

			ret = 0;

			ret += _stream.WriteInteger(Kind);

			ret += _stream.WriteCardinal(BrushColor);

			// This is the inverse of the brush table in Read, for example Vertical is stored as 3.
			switch ( BrushStyle )
			{
				case DRAROVEL_BrushStyle.Solid:
					n = 0;
					break;
				case DRAROVEL_BrushStyle.Clear:
					n = 1;
					break;
				case DRAROVEL_BrushStyle.Horizontal:
					n = 2;
					break;
				case DRAROVEL_BrushStyle.Vertical:
					n = 3;
					break;
				case DRAROVEL_BrushStyle.FDiagonal:
					n = 4;
					break;
				case DRAROVEL_BrushStyle.BDiagonal:
					n = 5;
					break;
				case DRAROVEL_BrushStyle.Cross:
					n = 6;
					break;
				case DRAROVEL_BrushStyle.DiagCross:
					n = 7;
					break;
				// An enum value with no code here is stored as 0, which Read turns back into
				// Solid.
				default:
					n = 0;
					break;
			}
			ret += _stream.WriteInteger( n );

			ret += _stream.WriteCardinal( PenColor );

			ret += _stream.WriteInteger( PenWidth );

			switch ( PenStyle )
			{
				case DRAROVEL_PenStyle.Solid:
					n = 0;
					break;
				case DRAROVEL_PenStyle.Dash:
					n = 1;
					break;
				case DRAROVEL_PenStyle.Dot:
					n = 2;
					break;
				case DRAROVEL_PenStyle.DashDot:
					n = 3;
					break;
				case DRAROVEL_PenStyle.DashDotDot:
					n = 4;
					break;
				case DRAROVEL_PenStyle.Clear:
					n = 5;
					break;
				default:
					n = 0;
					break;
			}
			ret += _stream.WriteInteger( n );

			// Points is written last, in the position where Read expects it.
			ret += _stream.WriteInteger( Points );

			return ret;
		}
	}
}
