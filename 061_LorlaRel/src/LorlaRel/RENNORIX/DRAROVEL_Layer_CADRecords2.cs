/*
 * Parses fixed-width record lines into typed record objects and turns their coordinates into shape
 * points. T_recordRT2 reads its fields only for the 2000–2003 release versions. setShape then
 * converts up to ten stored longitude/latitude pairs with __Global.GisPoint and appends them to
 * the given shape. The other record classes add no members to T_record.
 */
using System.Windows;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// One parsed line carrying up to ten coordinate pairs; fields are declared in the order
	/// readLine consumes them.
	/// </summary>
	internal class T_recordRT2 : T_record {
		 public char   RT;
		 public int    VERSION;
		 public string TLID;
		 public int    RTSQ;
		 public double LONG1, LAT1;
		 public double LONG2, LAT2;
		 public double LONG3, LAT3;
		 public double LONG4, LAT4;
		 public double LONG5, LAT5;
		 public double LONG6, LAT6;
		 public double LONG7, LAT7;
		 public double LONG8, LAT8;
		 public double LONG9, LAT9;
		 public double LONG10, LAT10;

		 /// <summary>
		 /// The base reads first, then each read call takes the next fixed-width slice, so the call
		 /// order must match the line layout: one char, 4 digits, 10 chars, 3 digits, then ten
		 /// longitude/latitude pairs. Releases in the second case group, and any release not listed
		 /// (there is no default), read nothing, so the fields keep their earlier values.
		 /// </summary>
		 protected internal override void readLine(DRAROVEL_Stream _file) {
			 base.readLine( _file ) ;

			 switch( FReleaseVersion ) {
				 case T_listReleaseVersion.Census2003       :
				 case T_listReleaseVersion.Census2002       :
				 case T_listReleaseVersion.Census2000CD108th  :
				 case T_listReleaseVersion.RedistrictingCensus2000    :
				 case T_listReleaseVersion.UACensus2000   :
				 case T_listReleaseVersion.Census2000   :
															RT     = readChar() ;
															VERSION= readInteger(4);
															TLID   = readString(10);
															RTSQ   = readInteger(3);
															LONG1  = readLongitude() ;
															LAT1   = readLatitude() ;
															LONG2  = readLongitude() ;
															LAT2   = readLatitude() ;
															LONG3  = readLongitude() ;
															LAT3   = readLatitude() ;
															LONG4  = readLongitude() ;
															LAT4   = readLatitude() ;
															LONG5  = readLongitude() ;
															LAT5   = readLatitude() ;
															LONG6  = readLongitude() ;
															LAT6   = readLatitude() ;
															LONG7  = readLongitude() ;
															LAT7   = readLatitude() ;
															LONG8  = readLongitude() ;
															LAT8   = readLatitude() ;
															LONG9  = readLongitude() ;
															LAT9   = readLatitude() ;
															LONG10 = readLongitude() ;
															LAT10  = readLatitude() ;
															break ;
				 case T_listReleaseVersion.Census1990       :
				 case T_listReleaseVersion.Census1990CP    :
				 case T_listReleaseVersion.Census1990CD118th  :
				 case T_listReleaseVersion.TigerLine94    :
				 case T_listReleaseVersion.TigerLine92    :
				 case T_listReleaseVersion.TigerLine90      :
															break ;
			 }
		 }

		 /// <summary>
		 /// Adds the pairs in order 1 to 10 and stops at the first converted point whose X is 0, so
		 /// later pairs are dropped even if they are nonzero; for example, if pair 4 gives X 0,
		 /// only three points are added.
		 /// </summary>
		 protected internal override void setShape(DRAROVEL_Shape _shp) {
					DRAROVEL_Point p ;

					p = __Global.GisPoint( LONG1  , LAT1  ) ;
					if (p.X == 0) return;
					_shp.AddPoint( p ) ;

					p = __Global.GisPoint( LONG2  , LAT2  ) ;
					if (p.X == 0) return;
					_shp.AddPoint( p ) ;

					p = __Global.GisPoint( LONG3  , LAT3  ) ;
					if (p.X == 0) return;
					_shp.AddPoint( p ) ;

					p = __Global.GisPoint( LONG4  , LAT4  ) ;
					if (p.X == 0) return;
					_shp.AddPoint( p ) ;

					p = __Global.GisPoint( LONG5  , LAT5  ) ;
					if (p.X == 0) return;
					_shp.AddPoint( p ) ;

					p = __Global.GisPoint( LONG6  , LAT6  ) ;
					if (p.X == 0) return;
					_shp.AddPoint( p ) ;

					p = __Global.GisPoint( LONG7  , LAT7  ) ;
					if (p.X == 0) return;
					_shp.AddPoint( p ) ;

					p = __Global.GisPoint( LONG8  , LAT8  ) ;
					if (p.X == 0) return;
					_shp.AddPoint( p ) ;

					p = __Global.GisPoint( LONG9  , LAT9  ) ;
					if (p.X == 0) return;
					_shp.AddPoint( p ) ;

					p = __Global.GisPoint( LONG10 , LAT10 ) ;
					if (p.X == 0) return;
					_shp.AddPoint( p ) ;
		 }
	}

	/// <summary>
	/// RT3 through RT9 declare no members and behave exactly as T_record.
	/// </summary>
	internal class T_recordRT3 : T_record {

	}

	internal class T_recordRT4 : T_record {

	}

	internal class T_recordRT5 : T_record {

	}

	internal class T_recordRT6 : T_record {

	}

	internal class T_recordRT7 : T_record {

	}

	internal class T_recordRT8 : T_record {

	}

	/// <summary>
	/// Like the classes above, this adds nothing to T_record.
	/// </summary>
	internal class T_recordRT9 : T_record {

	}

}
