/*
 * Reads a fixed-width record of ten fields after the base class has taken the line, each call
 * consuming the next run of characters. The widths add up to 51 characters.
 */
using System;

namespace LorlaRel.RENNORIX
{
	internal class T_recordRTI : T_record
	{
		public char         RT       ;
		public int          VERSION  ;
		public String       TLID ;
		public int          FILECODE ;
		public string       RTLINK ;
		public string		CENIDL ;
		public int          POLYIDL ;
		public string		CENIDR ;
		public int          POLYIDR  ;
		public char         FILLER   ;
		protected internal override void readLine(DRAROVEL_Stream _file)
		{
			base.readLine(_file);
			RT = readChar();
			VERSION = readInteger(4);
			TLID = readString(10);
			FILECODE = readInteger(4);
			// RTLINK is stored as a string but holds one character.
			RTLINK = new String(readChar(), 1);
			CENIDL = readString(5);
			POLYIDL = readInteger(10);
			CENIDR = readString(5);
			POLYIDR = readInteger(10);
			FILLER = readChar();
		}

		protected internal override void setShape(DRAROVEL_Shape _shp)
		{
		}
	}
}
