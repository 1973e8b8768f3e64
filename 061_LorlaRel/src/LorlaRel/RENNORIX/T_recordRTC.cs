/*
 * Parses one fixed-width text line into the named fields of a record whose layout depends on the
 * release version held by the base class. readLine first lets the base class take the line, then
 * reads each field in turn with a set width, so the order and widths of the calls fix which
 * characters land in which field. Census2002 and Census2003 share one layout, and Census2000 uses
 * a shorter one.
 */
using System;

namespace LorlaRel.RENNORIX
{
	public class T_recordRTC : T_record
	{
		public char         RT       ;
		public int          VERSION  ;
		public String 		STATE    ;
		public String 		COUNTY   ;
		public String       DATAYR   ;
		public String		FIPS     ;
		public String 		FIPSCC   ;
		public char         PLACEDC  ;
		public String       LSADC    ;
		public char			ENTITY   ;
		public String 		MA       ;
		public String 		SD       ;
		public String 		AIANHH   ;
		public String 		VTDTRACT ;
		public String 		UAUGA    ;
		public String		AITSCE   ;
		public String		CSACNECTA ;
		public String		CBSANECTA  ;
		public char         COMMREG ;
		public String		RSC2 ;
		public String       NAME     ;
		protected internal override void readLine(DRAROVEL_Stream _file)
		{
			base.readLine(_file);
			// Versions whose case has no reads, or that have no case at all, leave every field at
			// its earlier value.
			switch (FReleaseVersion)
			{
				case T_listReleaseVersion.Census2003:
					RT = readChar();
					VERSION = readInteger(4);
					STATE = readString(2);
					COUNTY = readString(3);
					DATAYR = readString(4);
					FIPS = readString(5);
					FIPSCC = readString(2);
					PLACEDC = readChar();
					LSADC = readString(2);
					ENTITY = readChar();
					MA = readString(4);
					SD = readString(5);
					AIANHH = readString(4);
					VTDTRACT = readString(6);
					UAUGA = readString(5);
					AITSCE = readString(3);
					CSACNECTA = readString(3);
					CBSANECTA = readString(5);
					COMMREG = readChar();
					// RSC2 is a string but takes a single character, wrapped into a one-character
					// string. The widths in this branch add up to 122 characters: 62 for the
					// fields before NAME plus 60 for NAME.
					RSC2 = new String(readChar(), 1);
					NAME = readString(60);
					break;
				case T_listReleaseVersion.Census2002:
					RT = readChar();
					VERSION = readInteger(4);
					STATE = readString(2);
					COUNTY = readString(3);
					DATAYR = readString(4);
					FIPS = readString(5);
					FIPSCC = readString(2);
					PLACEDC = readChar();
					LSADC = readString(2);
					ENTITY = readChar();
					MA = readString(4);
					SD = readString(5);
					AIANHH = readString(4);
					VTDTRACT = readString(6);
					UAUGA = readString(5);
					AITSCE = readString(3);
					CSACNECTA = readString(3);
					CBSANECTA = readString(5);
					COMMREG = readChar();
					RSC2 = new String(readChar(), 1);
					NAME = readString(60);
				break;
				case T_listReleaseVersion.Census2000CD108th:

				break;
				case T_listReleaseVersion.UACensus2000:

				break;
				case T_listReleaseVersion.Census2000:

					RT = readChar();
					VERSION = readInteger(4);
					STATE = readString(2);
					COUNTY = readString(3);
					DATAYR = readString(4);
					FIPS = readString(5);
					FIPSCC = readString(2);
					PLACEDC = readChar();
					LSADC = readString(2);
					ENTITY = readChar();
					MA = readString(4);
					SD = readString(5);
					AIANHH = readString(4);
					VTDTRACT = readString(6);
					UAUGA = readString(5);
					AITSCE = readString(3);
					// This layout has no CSACNECTA, CBSANECTA, COMMREG or RSC2, so NAME follows
					// AITSCE directly at 52 characters in, and those four fields are not set here.
					NAME = readString(60);


				break;
				case T_listReleaseVersion.RedistrictingCensus2000:

				break;
			}
		}

		protected internal override void setShape(DRAROVEL_Shape _shp)
		{
		}
	}
}
