/*
 * Reads one fixed-width record of six fields, 26 characters in all, from the line the base class
 * has just loaded, in the order and widths given below.
 */
using System;

namespace LorlaRel.RENNORIX
{
	public class T_recordRTZ : T_record
	{
		public char         RT      ;
		public int          VERSION ;
		public String       TLID ;
		public int          RTSQ    ;
		public int          ZIP4L   ;
		public int          ZIP4R   ;
		protected internal override void readLine(DRAROVEL_Stream _file)
		{
			base.readLine(_file);
			RT = readChar();
			VERSION = readInteger(4);
			TLID = readString(10);
			RTSQ = readInteger(3);
			ZIP4L = readInteger(4);
			ZIP4R = readInteger(4);
		}

		protected internal override void setShape(DRAROVEL_Shape _shp)
		{
		}
	}
}
