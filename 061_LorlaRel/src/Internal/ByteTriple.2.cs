/*
 * Groups three separate bytes, Value1 to Value3, into one small value type.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using LorlaRel.RENNORIX;

namespace Internal {
	internal struct ByteTriple
	{
		internal Byte Value1 ;
		internal Byte Value2 ;
		internal Byte Value3 ;
	}
}
