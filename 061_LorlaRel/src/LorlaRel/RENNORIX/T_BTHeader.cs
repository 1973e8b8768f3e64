/*
 * Describes a fixed-layout binary header and fills it from a DRAROVEL_BaseStream field by field,
 * in declaration order. Read returns the sum of the counts reported by the stream's read calls.
 */
namespace LorlaRel.RENNORIX
{

	using System;
	using LorlaRel.RTL;

	/// <summary>
	/// BT header structure.
	/// </summary>
	public struct T_BTHeader
	{
		public byte[] btMarker;
		public int columns;
		public int rows;

		public UInt16 dataSize;
		public UInt16 isFlPoint;
		public UInt16 eHUnits;

		public short utmZone;
		public short datum;

		public double xLeft;
		public double xRight;
		public double yBottom;
		public double yTop;

		public UInt16 extProj;
		public float vScale;

		public int Read(DRAROVEL_BaseStream _stream ) {
			if ( btMarker == null ) {
				// A 10-byte marker buffer is created only when none exists, so an array already
				// assigned is reused as is.
				System.Array.Resize( ref btMarker, 10 );
			}
			int ls_result = 0;
			// The order and widths of these calls fix the byte layout: 10 marker bytes, two 4-byte
			// ints, five 2-byte values, four 8-byte doubles, then 2 and 4 bytes. That totals 66
			// when each call reports its full width.
			ls_result = 0 + _stream.Read( btMarker, 10 ) + _stream.ReadInteger( ref columns, 4 ) + _stream.ReadInteger( ref rows, 4 ) + _stream.ReadWord( ref dataSize, 2 ) + _stream.ReadWord( ref isFlPoint, 2 ) + _stream.ReadWord( ref eHUnits, 2 ) + _stream.ReadSmallInt( ref utmZone, 2 ) + _stream.ReadSmallInt( ref datum, 2 ) + _stream.ReadDouble( ref xLeft, 8 ) + _stream.ReadDouble( ref xRight, 8 ) + _stream.ReadDouble( ref yBottom, 8 ) + _stream.ReadDouble( ref yTop, 8 ) + _stream.ReadWord( ref extProj, 2 ) + _stream.ReadSingle( ref vScale, 4 );
			return ls_result;
		}

	}
}
