/*
 * Reads records from a DRAROVEL_Stream into public fields and turns them into shape attributes and
 * points. Each record class overrides nKCq, which calls base.nKCq(file) and then fills its fields
 * through inherited helpers that take only a width. Each class also overrides iKCX, which copies
 * those fields into a DRAROVEL_Shape. The inherited JVsE value picks the layout branch, and for A
 * records the same value picks the column set in AddLayerFields; each branch's names match those
 * written by iKCX. A records give attributes and two endpoints, C records give up to ten more
 * points, and V, W and X records are read but add nothing; two EventArgs classes hold data for the
 * shape-geometry and layer-extent events.
 */
namespace Internal
{
	using System;

	using LorlaRel.RENNORIX;

	/////////////////////////////////////////////////////////////////////////////
	/// Tiger record A file support

	/// This class holds a single A record from the TIGER census data.
	/// Each A record describes an edge of the TIGER network.  The edge
	/// is assigned an ID called the TLID. The FromX/FromY and ToX/ToY
	/// pairs describe the endpoints of the edge.
	/// </para>

	internal class TigerRecordA : TigerRecord
	{
		public char             RecordType ;        //  record type
		/// <summary>
		/// Read as a 4-wide integer in every A branch, but iKCX never writes it to the shape.
		/// </summary>
		public int              Version;            //  version
		/// <summary>
		/// Read as a 10-wide string; AddLayerFields declares the TLID column with the same width of
		/// 10.
		/// </summary>
		public string           Tlid ;              //  TLID
		/// <summary>
		/// Read as a 1-wide integer and written to the one-digit number column SIDE1.
		/// </summary>
		public int              Side ;              //  side
		public char             Source ;            //  source code
		public string           FeatureDirPrefix ;  //  feature direction prefix
		public string           FeatureName ;       //  feature name (street)
		public string           FeatureType ;       //  feature type suffix
		public string           FeatureDirSuffix ;  //  feature direction suffix
		public string           Cfcc ;              //  MAF/TIGER Feature Classification Code
		public string           FromAddrLeft ;      //  Beginning address range, left side
		public string           ToAddrLeft ;        //  ending address range, left side
		public string           FromAddrRight ;     //  Beginning address range, right side
		public string           ToAddrRight ;       //  ending address range, right side
		public bool             FromAddrLeftFlag ;  //  flag for beginning address range, left side
		public bool             ToAddrLeftFlag ;    //  flag for ending address range, left side
		public bool             FromAddrRightFlag ; //  flag for beginning address range, right side
		public bool             ToAddrRightFlag ;   //  flag for ending address range, right side
		public string           ZipLeft ;           //  ZIP code, left side
		public string           ZipRight ;          //  ZIP code, right side
		/// <summary>
		/// Filled only by the branch that includes LODES_HOME. The other branch fills AianhhFpLeft
		/// instead, so this keeps whatever it already held (0 on a fresh instance).
		/// </summary>
		public int              AianhhLeft;         //  AIANHH, left
		/// <summary>
		/// Filled only by the branch that includes LODES_JOBS; the other branch leaves it at its
		/// prior value and fills AianhhLeft.
		/// </summary>
		public int              AianhhFpLeft;       //  AIANHHFP, left
		public int              AianhhRight;        //  AIANHH, right
		public int              AianhhFpRight;      //  AIANHHFP, right
		public char             AihhTliLeft ;       //  AIANHH type (trust land) indicator, left
		public char             AihhTliRight ;      //  AIANHH type (trust land) indicator, right
		public char             Census1 ;           //  census use 1
		public char             Census2 ;           //  census use 2
		public int              StateLeft;          //  state FIPS code, left
		public int              StateRight;         //  State FIPS code, right
		public int              CountyLeft;         //  county FIPS code, left
		public int              CountyRight;        //  County FIPS code, right
		public string           CouSubLeft;         //  county subdivision FIPS code, left
		public string           CouSubRight;        //  county subdivision FIPS code, right
		public int              SubMcdLeft;         //  subminor civil division FIPS code, left
		public int              SubMcdRight;        //  subminor civil division FIPS code, right
		public string           PlaceLeft;          //  place FIPS code, left
		public string           PlaceRight;         //  place FIPS code, right
		public int              TractLeft;          //  census tract FIPS code, left
		public int              TractRight;         //  census tract FIPS code, right
		public string           BlockLeft;          //  census block number, left
		public string           BlockRight;         //  census block number, right
		/// <summary>
		/// Paired with FromY through GisPoint in iKCX to make the first of the two endpoints added
		/// to the shape.
		/// </summary>
		public double           FromX;              //  start point X
		public double           FromY;              //  start point Y
		/// <summary>
		/// Paired with ToY to make the second endpoint, which is added after the From point.
		/// </summary>
		public double           ToX;                //  end point X
		public double           ToY;                //  end point Y
		/// <summary>
		/// Never read from the stream: every branch of nKCq sets it to an empty string.
		/// </summary>
		public string           NameLeft ;          //  name from left side
		public string           NameRight ;         //  name from right side

		/// <summary>
		/// Like the name fields, nKCq does not read this; both branches set it to an empty string.
		/// </summary>
		public string           Zip4Left ;          // left postal ZIP+4 code
		public string           Zip4Right ;         // right postal ZIP+4 code

		/// <summary>
		/// The base call runs first with the stream, and only then do the width-based helpers fill
		/// fields. JVsE then chooses one of two sequences. The order of calls fixes which value
		/// lands in which field, so inserting or moving a line shifts every later field. For a JVsE
		/// value outside both case groups, nothing past the base call is assigned.
		/// </summary>
		protected internal override void nKCq(         LorlaRel.RENNORIX.DRAROVEL_Stream file
												  )
		{
			// CALLING SUPER NO NEED TO DUPLICATE CODE
			base.nKCq(file);

			// CALLING SUPER DONE
			switch (JVsE)
			{
				// This sequence matches the branch below in every call except the pair of 5-wide
				// integers after the ZIP codes, which go here to AianhhFpLeft and AianhhFpRight.
				case DRAROVEL_TigerType.TIGER_2009_2017:
				case DRAROVEL_TigerType.LODES_JOBS  :
					// bVsL results are cast to char, jVs6 results to int with the given width, and
					// YVsu with a width gives the string fields.
					RecordType        = ( char   )bVsL() ;
					Version           = ( int    )jVs6(       4  )        ;
					Tlid              = YVsu( 10 )         ;
					Side              = ( int    )jVs6(       1  )        ;
					Source            = ( char   )bVsL() ;
					FeatureDirPrefix  = YVsu(  2 )         ;
					FeatureName       = YVsu( 30 )         ;
					FeatureType       = YVsu(  4 )         ;
					FeatureDirSuffix  = YVsu(  2 )         ;
					Cfcc              = YVsu(  3 )         ;
					// The four address ends are kept as 11-wide strings, matching the 11-wide
					// string columns declared in AddLayerFields.
					FromAddrLeft      = YVsu( 11 )         ;
					ToAddrLeft        = YVsu( 11 )         ;
					FromAddrRight     = YVsu( 11 )         ;
					ToAddrRight       = YVsu( 11 )         ;
					// tVsJ results are cast to bool for the four address flags, which map to the
					// 1-wide Boolean columns.
					FromAddrLeftFlag  = ( bool   )tVsJ()        ;
					ToAddrLeftFlag    = ( bool   )tVsJ()        ;
					FromAddrRightFlag = ( bool   )tVsJ()        ;
					ToAddrRightFlag   = ( bool   )tVsJ()        ;
					ZipLeft           = YVsu(  5 )         ;
					ZipRight          = YVsu(  5 )         ;
					// The AianhhLeft and AianhhRight fields are not touched in this branch.
					AianhhFpLeft      = ( int    )jVs6(       5  )        ;
					AianhhFpRight     = ( int    )jVs6(       5  )        ;
					AihhTliLeft       = ( char   )bVsL() ;
					AihhTliRight      = ( char   )bVsL() ;
					Census1           = ( char   )bVsL() ;
					Census2           = ( char   )bVsL() ;
					StateLeft         = ( int    )jVs6(       2  )        ;
					StateRight        = ( int    )jVs6(       2  )        ;
					CountyLeft        = ( int    )jVs6(       3  )        ;
					CountyRight       = ( int    )jVs6(       3  )        ;
					CouSubLeft        = YVsu(  5 )         ;
					CouSubRight       = YVsu(  5 )         ;
					SubMcdLeft        = ( int    )jVs6(       5  )        ;
					SubMcdRight       = ( int    )jVs6(       5  )        ;
					PlaceLeft         = YVsu(  5 )         ;
					PlaceRight        = YVsu(  5 )         ;
					TractLeft         = ( int    )jVs6(       6  )        ;
					TractRight        = ( int    )jVs6(       6  )        ;
					BlockLeft         = YVsu(  4 )         ;
					BlockRight        = YVsu(  4 )         ;
					// X and Y values come from two different helpers, EVsd for X and TVsy for Y,
					// called alternately From X, From Y, To X, To Y.
					FromX             = ( double )EVsd()     ;
					FromY             = ( double )TVsy()     ;
					ToX               = ( double )EVsd()     ;
					ToY               = ( double )TVsy()     ;
					// These four are assigned rather than left null, so iKCX always passes an
					// empty string for NAMEL, NAMER, ZIP4L and ZIP4R.
					NameLeft          = ""                ;
					NameRight         = ""                ;
					Zip4Left          = ""                ;
					Zip4Right         = ""                ;
					break;
				// These four cases share one sequence, which differs from the branch above only in
				// storing the 5-wide integer pair in AianhhLeft and AianhhRight.
				case DRAROVEL_TigerType.LODES_SPAN  :
				case DRAROVEL_TigerType.TIGER_2007  :
				case DRAROVEL_TigerType.TIGER_2008  :
				case DRAROVEL_TigerType.LODES_HOME  :
					RecordType        = ( char   )bVsL() ;
					Version           = ( int    )jVs6(       4  )        ;
					Tlid              = YVsu( 10 )         ;
					Side              = ( int    )jVs6(       1  )        ;
					Source            = ( char   )bVsL() ;
					FeatureDirPrefix  = YVsu(  2 )         ;
					FeatureName       = YVsu( 30 )         ;
					FeatureType       = YVsu(  4 )         ;
					FeatureDirSuffix  = YVsu(  2 )         ;
					Cfcc              = YVsu(  3 )         ;
					FromAddrLeft      = YVsu( 11 )         ;
					ToAddrLeft        = YVsu( 11 )         ;
					FromAddrRight     = YVsu( 11 )         ;
					ToAddrRight       = YVsu( 11 )         ;
					FromAddrLeftFlag  = ( bool   )tVsJ()        ;
					ToAddrLeftFlag    = ( bool   )tVsJ()        ;
					FromAddrRightFlag = ( bool   )tVsJ()        ;
					ToAddrRightFlag   = ( bool   )tVsJ()        ;
					ZipLeft           = YVsu(  5 )         ;
					ZipRight          = YVsu(  5 )         ;
					// In this branch AianhhFpLeft and AianhhFpRight are not assigned.
					AianhhLeft        = ( int    )jVs6(       5  )        ;
					AianhhRight       = ( int    )jVs6(       5  )        ;
					AihhTliLeft       = ( char   )bVsL() ;
					AihhTliRight      = ( char   )bVsL() ;
					Census1           = ( char   )bVsL() ;
					Census2           = ( char   )bVsL() ;
					StateLeft         = ( int    )jVs6(       2  )        ;
					StateRight        = ( int    )jVs6(       2  )        ;
					CountyLeft        = ( int    )jVs6(       3  )        ;
					CountyRight       = ( int    )jVs6(       3  )        ;
					CouSubLeft        = YVsu(  5 )         ;
					CouSubRight       = YVsu(  5 )         ;
					SubMcdLeft        = ( int    )jVs6(       5  )        ;
					SubMcdRight       = ( int    )jVs6(       5  )        ;
					PlaceLeft         = YVsu(  5 )         ;
					PlaceRight        = YVsu(  5 )         ;
					TractLeft         = ( int    )jVs6(       6  )        ;
					TractRight        = ( int    )jVs6(       6  )        ;
					BlockLeft         = YVsu(  4 )         ;
					BlockRight        = YVsu(  4 )         ;
					FromX             = ( double )EVsd()     ;
					FromY             = ( double )TVsy()     ;
					ToX               = ( double )EVsd()     ;
					ToY               = ( double )TVsy()     ;
					// As in the first branch, names and ZIP+4 values are set empty rather than
					// read.
					NameLeft          = ""                ;
					NameRight         = ""                ;
					Zip4Left          = ""                ;
					Zip4Right         = ""                ;
				break ;
			}
		}

		/// <summary>
		/// Copies the parsed fields into shp as attributes, then adds the two endpoints. The switch
		/// uses the same case groups as nKCq, so the attribute names written here (AIANHHFPL/R in
		/// one branch, AIANHHL/R in the other) match the fields that branch filled. A JVsE value
		/// outside both groups leaves shp untouched: no attributes and no points.
		/// </summary>
		protected internal override void iKCX(         LorlaRel.RENNORIX.DRAROVEL_Shape  shp
													 )
		{
			switch (JVsE)
			{
				case DRAROVEL_TigerType.TIGER_2009_2017:
				case DRAROVEL_TigerType.LODES_JOBS  :
					// Field names here match, one for one, the names AddLayerFields declares for
					// the same branch.
					shp.SetField("TLID",     Tlid);
					shp.SetField("SIDE1",    Side);
					shp.SetField("SOURCE",   Source);
					shp.SetField("FEDIRP",   FeatureDirPrefix);
					shp.SetField("FENAME",   FeatureName);
					shp.SetField("FETYPE",   FeatureType);
					shp.SetField("FEDIRS",   FeatureDirSuffix);
					shp.SetField("CFCC",     Cfcc);
					shp.SetField("FRADDL",   FromAddrLeft);
					shp.SetField("TOADDL",   ToAddrLeft);
					shp.SetField("FRADDR",   FromAddrRight);
					shp.SetField("TOADDR",   ToAddrRight);
					shp.SetField("FRIADDL",  FromAddrLeftFlag);
					shp.SetField("TOIADDL",  ToAddrLeftFlag);
					shp.SetField("FRIADDR",  FromAddrRightFlag);
					shp.SetField("TOIADDR",  ToAddrRightFlag);
					shp.SetField("ZIPL",     ZipLeft);
					shp.SetField("ZIPR",     ZipRight);
					// This branch writes the FP pair, which AddLayerFields declares as 5-wide
					// numbers only in its own first branch.
					shp.SetField("AIANHHFPL",AianhhFpLeft);
					shp.SetField("AIANHHFPR",AianhhFpRight);
					shp.SetField("AIHHTLIL", AihhTliLeft);
					shp.SetField("AIHHTLIR", AihhTliRight);
					shp.SetField("CENSUS1",  Census1);
					shp.SetField("CENSUS2",  Census2);
					shp.SetField("STATEL",   StateLeft);
					shp.SetField("STATER",   StateRight);
					shp.SetField("COUNTYL",  CountyLeft);
					shp.SetField("COUNTYR",  CountyRight);
					shp.SetField("COUSUBL",  CouSubLeft);
					shp.SetField("COUSUBR",  CouSubRight);
					shp.SetField("SUBMCDL",  SubMcdLeft);
					shp.SetField("SUBMCDR",  SubMcdRight);
					shp.SetField("PLACEL",   PlaceLeft);
					shp.SetField("PLACER",   PlaceRight);
					shp.SetField("TRACTL",   TractLeft);
					shp.SetField("TRACTR",   TractRight);
					shp.SetField("BLOCKL",   BlockLeft);
					shp.SetField("BLOCKR",   BlockRight);
					shp.SetField("NAMEL",    NameLeft);
					shp.SetField("NAMER",    NameRight);
					shp.SetField("ZIP4L",    Zip4Left);
					shp.SetField("ZIP4R",    Zip4Right);

					// Both endpoints go through GisPoint before being added, From first and then
					// To, so the shape's point order follows the edge direction as stored.
					shp.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint(FromX,FromY));
					shp.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint(ToX,ToY));
				break;
				case DRAROVEL_TigerType.LODES_SPAN  :
				case DRAROVEL_TigerType.TIGER_2007  :
				case DRAROVEL_TigerType.TIGER_2008  :
				case DRAROVEL_TigerType.LODES_HOME  :
					// The second branch writes the same attributes as the first except AIANHHL and
					// AIANHHR, which replace the FP pair.
					shp.SetField("TLID",    Tlid);
					shp.SetField("SIDE1",   Side);
					shp.SetField("SOURCE",  Source);
					shp.SetField("FEDIRP",  FeatureDirPrefix);
					shp.SetField("FENAME",  FeatureName);
					shp.SetField("FETYPE",  FeatureType);
					shp.SetField("FEDIRS",  FeatureDirSuffix);
					shp.SetField("CFCC",    Cfcc);
					shp.SetField("FRADDL",  FromAddrLeft);
					shp.SetField("TOADDL",  ToAddrLeft);
					shp.SetField("FRADDR",  FromAddrRight);
					shp.SetField("TOADDR",  ToAddrRight);
					shp.SetField("FRIADDL", FromAddrLeftFlag);
					shp.SetField("TOIADDL", ToAddrLeftFlag);
					shp.SetField("FRIADDR", FromAddrRightFlag);
					shp.SetField("TOIADDR", ToAddrRightFlag);
					shp.SetField("ZIPL",    ZipLeft);
					shp.SetField("ZIPR",    ZipRight);
					// AianhhLeft and AianhhRight are only filled by nKCq in this same case group.
					shp.SetField("AIANHHL", AianhhLeft);
					shp.SetField("AIANHHR", AianhhRight);
					shp.SetField("AIHHTLIL",AihhTliLeft);
					shp.SetField("AIHHTLIR",AihhTliRight);
					shp.SetField("CENSUS1", Census1);
					shp.SetField("CENSUS2", Census2);
					shp.SetField("STATEL",  StateLeft);
					shp.SetField("STATER",  StateRight);
					shp.SetField("COUNTYL", CountyLeft);
					shp.SetField("COUNTYR", CountyRight);
					shp.SetField("COUSUBL", CouSubLeft);
					shp.SetField("COUSUBR", CouSubRight);
					shp.SetField("SUBMCDL", SubMcdLeft);
					shp.SetField("SUBMCDR", SubMcdRight);
					shp.SetField("PLACEL",  PlaceLeft);
					shp.SetField("PLACER",  PlaceRight);
					shp.SetField("TRACTL",  TractLeft);
					shp.SetField("TRACTR",  TractRight);
					shp.SetField("BLOCKL",  BlockLeft);
					shp.SetField("BLOCKR",  BlockRight);
					shp.SetField("NAMEL",   NameLeft);
					shp.SetField("NAMER",   NameRight);
					shp.SetField("ZIP4L",   Zip4Left);
					shp.SetField("ZIP4R",   Zip4Right);

					// The endpoints are added exactly as in the first branch, From then To.
					shp.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint(FromX,FromY));
					shp.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint(ToX,ToY));
				break;
			}
		}

		/// <summary>
		/// Declares the attribute columns for a layer that will receive A-record shapes, switching
		/// on JVsE with the same case groups as nKCq and iKCX. Each call gives a name, type, width
		/// and zero decimals. The widths follow the read widths, for example TLID 10 from YVsu(10),
		/// TRACTL 6 from jVs6(6) and STATEL 2 from jVs6(2). A JVsE value outside both groups adds
		/// no columns.
		/// </summary>
		protected internal void AddLayerFields(           LorlaRel.RENNORIX.DRAROVEL_LayerVector layer
										)
		{
			switch (JVsE)
			{
				case DRAROVEL_TigerType.TIGER_2009_2017:
				case DRAROVEL_TigerType.LODES_JOBS  :
					layer.AddField( "TLID",     DRAROVEL_FieldType.String  , 10, 0 );
					// A 1-wide number column holds the single digit read by jVs6(1).
					layer.AddField( "SIDE1",    DRAROVEL_FieldType.Number  , 1 , 0 );
					layer.AddField( "SOURCE",   DRAROVEL_FieldType.String  , 1 , 0 );
					layer.AddField( "FEDIRP",   DRAROVEL_FieldType.String  , 2 , 0 );
					layer.AddField( "FENAME",   DRAROVEL_FieldType.String  , 30, 0 );
					layer.AddField( "FETYPE",   DRAROVEL_FieldType.String  , 4 , 0 );
					layer.AddField( "FEDIRS",   DRAROVEL_FieldType.String  , 2 , 0 );
					layer.AddField( "CFCC",     DRAROVEL_FieldType.String  , 3 , 0 ) ;
					layer.AddField( "FRADDL",   DRAROVEL_FieldType.String  , 11, 0 );
					layer.AddField( "TOADDL",   DRAROVEL_FieldType.String  , 11, 0 );
					layer.AddField( "FRADDR",   DRAROVEL_FieldType.String  , 11, 0 );
					layer.AddField( "TOADDR",   DRAROVEL_FieldType.String  , 11, 0 );
					// Each of the four address flags gets a 1-wide Boolean column.
					layer.AddField( "FRIADDL",  DRAROVEL_FieldType.Boolean , 1 , 0 );
					layer.AddField( "TOIADDL",  DRAROVEL_FieldType.Boolean , 1 , 0 );
					layer.AddField( "FRIADDR",  DRAROVEL_FieldType.Boolean , 1 , 0 );
					layer.AddField( "TOIADDR",  DRAROVEL_FieldType.Boolean , 1 , 0 );
					layer.AddField( "ZIPL",     DRAROVEL_FieldType.String  , 5 , 0 );
					layer.AddField( "ZIPR",     DRAROVEL_FieldType.String  , 5 , 0 );
					// Only this branch declares the FP columns; the other branch declares AIANHHL
					// and AIANHHR at the same width of 5.
					layer.AddField( "AIANHHFPL",DRAROVEL_FieldType.Number  , 5 , 0 );
					layer.AddField( "AIANHHFPR",DRAROVEL_FieldType.Number  , 5 , 0 );
					// The char fields (trust-land indicators and the census-use codes) are stored
					// in 1-wide string columns.
					layer.AddField( "AIHHTLIL", DRAROVEL_FieldType.String  , 1 , 0 );
					layer.AddField( "AIHHTLIR", DRAROVEL_FieldType.String  , 1 , 0 );
					layer.AddField( "CENSUS1",  DRAROVEL_FieldType.String  , 1 , 0 );
					layer.AddField( "CENSUS2",  DRAROVEL_FieldType.String  , 1 , 0 );
					layer.AddField( "STATEL",   DRAROVEL_FieldType.Number  , 2 , 0 );
					layer.AddField( "STATER",   DRAROVEL_FieldType.Number  , 2 , 0 );
					layer.AddField( "COUNTYL",  DRAROVEL_FieldType.Number  , 3 , 0 );
					layer.AddField( "COUNTYR",  DRAROVEL_FieldType.Number  , 3 , 0 );
					layer.AddField( "COUSUBL",  DRAROVEL_FieldType.String  , 5 , 0 );
					layer.AddField( "COUSUBR",  DRAROVEL_FieldType.String  , 5 , 0 );
					layer.AddField( "SUBMCDL",  DRAROVEL_FieldType.Number  , 5 , 0 );
					layer.AddField( "SUBMCDR",  DRAROVEL_FieldType.Number  , 5 , 0 );
					layer.AddField( "PLACEL",   DRAROVEL_FieldType.String  , 5 , 0 );
					layer.AddField( "PLACER",   DRAROVEL_FieldType.String  , 5 , 0 );
					layer.AddField( "TRACTL",   DRAROVEL_FieldType.Number  , 6 , 0 );
					layer.AddField( "TRACTR",   DRAROVEL_FieldType.Number  , 6 , 0 );
					layer.AddField( "BLOCKL",   DRAROVEL_FieldType.String  , 4 , 0 );
					layer.AddField( "BLOCKR",   DRAROVEL_FieldType.String  , 4 , 0 );
					// The name columns are 60 wide, though nKCq always sets NameLeft and NameRight
					// to empty strings.
					layer.AddField( "NAMEL",    DRAROVEL_FieldType.String  , 60, 0 );
					layer.AddField( "NAMER",    DRAROVEL_FieldType.String  , 60, 0 );
					// ZIP+4 columns are 4 wide, and nKCq sets their source fields to empty
					// strings.
					layer.AddField( "ZIP4L",    DRAROVEL_FieldType.String  , 4 , 0 );
					layer.AddField( "ZIP4R",    DRAROVEL_FieldType.String  , 4 , 0 );
				break;
				case DRAROVEL_TigerType.LODES_SPAN  :
				case DRAROVEL_TigerType.TIGER_2007  :
				case DRAROVEL_TigerType.TIGER_2008  :
				case DRAROVEL_TigerType.LODES_HOME  :
					// This column set is the same as the first branch except for the AIANHHL and
					// AIANHHR pair.
					layer.AddField( "TLID",     DRAROVEL_FieldType.String  , 10, 0 );
					layer.AddField( "SIDE1",    DRAROVEL_FieldType.Number  , 1 , 0 );
					layer.AddField( "SOURCE",   DRAROVEL_FieldType.String  , 1 , 0 );
					layer.AddField( "FEDIRP",   DRAROVEL_FieldType.String  , 2 , 0 );
					layer.AddField( "FENAME",   DRAROVEL_FieldType.String  , 30, 0 );
					layer.AddField( "FETYPE",   DRAROVEL_FieldType.String  , 4 , 0 );
					layer.AddField( "FEDIRS",   DRAROVEL_FieldType.String  , 2 , 0 );
					layer.AddField( "CFCC",     DRAROVEL_FieldType.String  , 3 , 0 );
					layer.AddField( "FRADDL",   DRAROVEL_FieldType.String  , 11, 0 );
					layer.AddField( "TOADDL",   DRAROVEL_FieldType.String  , 11, 0 );
					layer.AddField( "FRADDR",   DRAROVEL_FieldType.String  , 11, 0 );
					layer.AddField( "TOADDR",   DRAROVEL_FieldType.String  , 11, 0 );
					layer.AddField( "FRIADDL",  DRAROVEL_FieldType.Boolean , 1 , 0 );
					layer.AddField( "TOIADDL",  DRAROVEL_FieldType.Boolean , 1 , 0 );
					layer.AddField( "FRIADDR",  DRAROVEL_FieldType.Boolean , 1 , 0 );
					layer.AddField( "TOIADDR",  DRAROVEL_FieldType.Boolean , 1 , 0 );
					layer.AddField( "ZIPL",     DRAROVEL_FieldType.String  , 5 , 0 );
					layer.AddField( "ZIPR",     DRAROVEL_FieldType.String  , 5 , 0 );
					// These replace the FP columns of the first branch and match the AIANHHL and
					// AIANHHR names written by iKCX for this case group.
					layer.AddField( "AIANHHL",  DRAROVEL_FieldType.Number  , 5 , 0 );
					layer.AddField( "AIANHHR",  DRAROVEL_FieldType.Number  , 5 , 0 );
					layer.AddField( "AIHHTLIL", DRAROVEL_FieldType.String  , 1 , 0 );
					layer.AddField( "AIHHTLIR", DRAROVEL_FieldType.String  , 1 , 0 );
					layer.AddField( "CENSUS1",  DRAROVEL_FieldType.String  , 1 , 0 );
					layer.AddField( "CENSUS2",  DRAROVEL_FieldType.String  , 1 , 0 );
					layer.AddField( "STATEL",   DRAROVEL_FieldType.Number  , 2 , 0 );
					layer.AddField( "STATER",   DRAROVEL_FieldType.Number  , 2 , 0 );
					layer.AddField( "COUNTYL",  DRAROVEL_FieldType.Number  , 3 , 0 );
					layer.AddField( "COUNTYR",  DRAROVEL_FieldType.Number  , 3 , 0 );
					layer.AddField( "COUSUBL",  DRAROVEL_FieldType.String  , 5 , 0 );
					layer.AddField( "COUSUBR",  DRAROVEL_FieldType.String  , 5 , 0 );
					layer.AddField( "SUBMCDL",  DRAROVEL_FieldType.Number  , 5 , 0 );
					layer.AddField( "SUBMCDR",  DRAROVEL_FieldType.Number  , 5 , 0 );
					layer.AddField( "PLACEL",   DRAROVEL_FieldType.String  , 5 , 0 );
					layer.AddField( "PLACER",   DRAROVEL_FieldType.String  , 5 , 0 );
					layer.AddField( "TRACTL",   DRAROVEL_FieldType.Number  , 6 , 0 );
					layer.AddField( "TRACTR",   DRAROVEL_FieldType.Number  , 6 , 0 );
					layer.AddField( "BLOCKL",   DRAROVEL_FieldType.String  , 4 , 0 );
					layer.AddField( "BLOCKR",   DRAROVEL_FieldType.String  , 4 , 0 );
					layer.AddField( "NAMEL",    DRAROVEL_FieldType.String  , 60, 0 );
					layer.AddField( "NAMER",    DRAROVEL_FieldType.String  , 60, 0 );
					layer.AddField( "ZIP4L",    DRAROVEL_FieldType.String  , 4 , 0 );
					layer.AddField( "ZIP4R",    DRAROVEL_FieldType.String  , 4 , 0 );
				break;
			}
		}
	}

	/////////////////////////////////////////////////////////////////////////////
	/// Tiger record C file support

	/// This class holds a single C record from the TIGER census data.
	/// Each C record carries up to ten shape points of an edge.
	/// </para>
	internal class TigerRecordC : TigerRecord
	{
		public char   RecordType;  // record type
		public int    Version;     // version
		public string Tlid;        // TLID
		/// <summary>
		/// Read as a 3-wide integer but not used by iKCX, which adds points only.
		/// </summary>
		public int    Sequence;    // record sequence number
		/// <summary>
		/// The ten coordinate pairs are consumed in order by iKCX, and the first pair whose
		/// converted X is 0 ends the list.
		/// </summary>
		public double Point1X;     // shape point 1 X
		public double Point1Y;     // shape point 1 Y
		public double Point2X;     // shape point 2 X
		public double Point2Y;     // shape point 2 Y
		public double Point3X;     // shape point 3 X
		public double Point3Y;     // shape point 3 Y
		public double Point4X;     // shape point 4 X
		public double Point4Y;     // shape point 4 Y
		public double Point5X;     // shape point 5 X
		public double Point5Y;     // shape point 5 Y
		public double Point6X;     // shape point 6 X
		public double Point6Y;     // shape point 6 Y
		public double Point7X;     // shape point 7 X
		public double Point7Y;     // shape point 7 Y
		public double Point8X;     // shape point 8 X
		public double Point8Y;     // shape point 8 Y
		public double Point9X;     // shape point 9 X
		public double Point9Y;     // shape point 9 Y
		public double Point10X;    // shape point 10 X
		public double Point10Y;    // shape point 10 Y

		/// <summary>
		/// All six listed JVsE values share one layout: a record type character, a 4-wide version,
		/// a 10-wide TLID and a 3-wide sequence, then ten X/Y pairs read alternately with EVsd and
		/// TVsy. Any other JVsE value leaves every field at its prior value after the base call.
		/// </summary>
		protected internal override void nKCq(          LorlaRel.RENNORIX.DRAROVEL_Stream file
											  )
		{
			//  CALLING SUPER
			base.nKCq(file);
			switch (JVsE)
			{
				case DRAROVEL_TigerType.TIGER_2009_2017:
				case DRAROVEL_TigerType.LODES_SPAN  :
				case DRAROVEL_TigerType.TIGER_2007  :
				case DRAROVEL_TigerType.TIGER_2008  :
				case DRAROVEL_TigerType.LODES_HOME  :
				case DRAROVEL_TigerType.LODES_JOBS  :
					// Each pair is read X first, then Y, matching the pair order iKCX uses.
					RecordType= ( char   )bVsL()      ;
					Version=    ( int    )jVs6(       4);
					Tlid=       YVsu( 10)      ;
					Sequence=   ( int    )jVs6(       3);
					Point1X=    ( double )EVsd()                 ;
					Point1Y=    ( double )TVsy()                 ;
					Point2X=    ( double )EVsd()                 ;
					Point2Y=    ( double )TVsy()                 ;
					Point3X=    ( double )EVsd()                 ;
					Point3Y=    ( double )TVsy()                 ;
					Point4X=    ( double )EVsd()                 ;
					Point4Y=    ( double )TVsy()                 ;
					Point5X=    ( double )EVsd()                 ;
					Point5Y=    ( double )TVsy()                 ;
					Point6X=    ( double )EVsd()                 ;
					Point6Y=    ( double )TVsy()                 ;
					Point7X=    ( double )EVsd()                 ;
					Point7Y=    ( double )TVsy()                 ;
					Point8X=    ( double )EVsd()                 ;
					Point8Y=    ( double )TVsy()                 ;
					Point9X=    ( double )EVsd()                 ;
					Point9Y=    ( double )TVsy()                 ;
					Point10X=   ( double )EVsd()                 ;
					Point10Y=   ( double )TVsy()                 ;
				break;
			}
		}

		/// <summary>
		/// Adds only points to shp, never attributes. Each pair is converted with GisPoint and
		/// added in order from Point1 to Point10. The first converted point whose X is exactly 0
		/// stops the method, and neither it nor any later point is added.
		/// </summary>
		protected internal override void iKCX(         LorlaRel.RENNORIX.DRAROVEL_Shape  shp
												   )
		{
			// The same variable is reused for each of the ten conversions.
			DRAROVEL_Point pt;

			pt = LorlaRel.RENNORIX.__Global.GisPoint(Point1X, Point1Y);
			// For example, if points 1 and 2 convert to nonzero X and point 3 converts to X 0,
			// only two points are added, even if points 4 to 10 are nonzero.
			if ( pt.X == 0 ) return;
			shp.AddPoint(pt);
			pt = LorlaRel.RENNORIX.__Global.GisPoint(Point2X, Point2Y);
			if ( pt.X == 0 ) return;
			shp.AddPoint(pt);
			pt = LorlaRel.RENNORIX.__Global.GisPoint(Point3X, Point3Y);
			if ( pt.X == 0 ) return;
			shp.AddPoint(pt);
			pt = LorlaRel.RENNORIX.__Global.GisPoint(Point4X, Point4Y);
			if ( pt.X == 0 ) return;
			shp.AddPoint(pt);
			pt = LorlaRel.RENNORIX.__Global.GisPoint(Point5X, Point5Y);
			if ( pt.X == 0 ) return;
			shp.AddPoint(pt);
			pt = LorlaRel.RENNORIX.__Global.GisPoint(Point6X, Point6Y);
			if ( pt.X == 0 ) return;
			shp.AddPoint(pt);
			pt = LorlaRel.RENNORIX.__Global.GisPoint(Point7X, Point7Y);
			if ( pt.X == 0 ) return;
			shp.AddPoint(pt);
			pt = LorlaRel.RENNORIX.__Global.GisPoint(Point8X, Point8Y);
			if ( pt.X == 0 ) return;
			shp.AddPoint(pt);
			pt = LorlaRel.RENNORIX.__Global.GisPoint(Point9X, Point9Y);
			if ( pt.X == 0 ) return;
			shp.AddPoint(pt);
			pt = LorlaRel.RENNORIX.__Global.GisPoint(Point10X, Point10Y);
			// The check also runs on the tenth pair, so a full record can still add only nine
			// points.
			if ( pt.X == 0 ) return;
			shp.AddPoint(pt);
		}
	}
	/////////////////////////////////////////////////////////////////////////////
	/// Tiger record I file support
	internal class TigerRecordI : TigerRecord
	{
		/// <summary>
		/// Declares no fields and overrides nothing, so all its behaviour comes from TigerRecord.
		/// </summary>
		public TigerRecordI()
		{
		}
	}
	/////////////////////////////////////////////////////////////////////////////
	/// Tiger record P file support
	internal class TigerRecordP : TigerRecord
	{
		/// <summary>
		/// Empty constructor; no fields or overrides of its own.
		/// </summary>
		public TigerRecordP()
		{
		}
	}
	/////////////////////////////////////////////////////////////////////////////
	/// Tiger record L file support
	internal class TigerRecordL : TigerRecord
	{
		/// <summary>
		/// Empty constructor; the class adds nothing beyond TigerRecord.
		/// </summary>
		public TigerRecordL()
		{
		}
	}
	/////////////////////////////////////////////////////////////////
	/// Tiger record N file support
	internal class TigerRecordN : TigerRecord
	{
		/// <summary>
		/// Empty constructor; no reading or shape logic is defined here.
		/// </summary>
		public TigerRecordN()
		{
		}
	}
	/////////////////////////////////////////////////////////////////////////////
	/// Tiger record R file support
	internal class TigerRecordR : TigerRecord
	{
		/// <summary>
		/// Empty constructor; TigerRecord supplies everything.
		/// </summary>
		public TigerRecordR()
		{
		}
	}
	/////////////////////////////////////////////////////////////
	/// Tiger record S file support
	internal class TigerRecordS : TigerRecord
	{
		/// <summary>
		/// Empty constructor; nothing is read or written by this class itself.
		/// </summary>
		public TigerRecordS()
		{
		}
	}
	/////////////////////////////////////////////////////////////////////////////
	/// Tiger record T file support
	internal class TigerRecordT : TigerRecord
	{
		/// <summary>
		/// Empty constructor; the class declares no members besides it.
		/// </summary>
		public TigerRecordT()
		{
		}
	}
	/////////////////////////////////////////////////////////////////////////////
	/// Tiger record V file support

	/// This class holds a single V record from the TIGER census data.
	/// The record is read but adds nothing to the shape.
	/// </para>
	internal class TigerRecordV : TigerRecord
	{
		public char   RecordType;  // record type
		public int    Version;     // version
		public string Tlid;        // TLID
		/// <summary>
		/// Value1, Value2 and Value3 are read as 4-, 10- and 10-wide integers. Neither they nor the
		/// text fields are passed on to the shape.
		/// </summary>
		public int    Value1;
		public string Code;
		public string Text1;
		public int    Value2;
		public string Text2;
		public int    Value3;
		public char   Flag;

		/// <summary>
		/// Unlike the A, C and W readers, this one does not switch on JVsE, so the same ten-value
		/// sequence is read for every JVsE value after the base call.
		/// </summary>
		protected internal override void nKCq(            LorlaRel.RENNORIX.DRAROVEL_Stream file
												 )
		{
			// CALLING SUPER NO NEED TO DUPLICATE CODE
			base.nKCq(file);

			// CALLING SUPER DONE
			RecordType= ( char   )bVsL();
			Version=    ( int    )jVs6(       4);
			Tlid=       YVsu( 10);
			Value1=     ( int    )jVs6(       4);
			// The single character is appended to an empty string, so Code is always a
			// one-character string, not a char like Flag.
			Code=       "" + ( char )bVsL() ;
			Text1=      YVsu(  5);
			Value2=     ( int    )jVs6(      10);
			Text2=      YVsu(  5);
			Value3=     ( int    )jVs6(      10);
			Flag=       ( char   )bVsL()  ;
		}

		/// <summary>
		/// Leaves shp unchanged, so a V record adds neither points nor attributes.
		/// </summary>
		protected internal override void iKCX(          LorlaRel.RENNORIX.DRAROVEL_Shape  shp
											   )
		{
		}
	}

	/////////////////////////////////////////////////////////////////////////////
	/// Tiger record W file support

	/// This class holds a single W record from the TIGER census data.
	/// The record is read but adds nothing to the shape.
	/// </para>
	internal class TigerRecordW : TigerRecord
	{
		/// <summary>
		/// These fields are filled only by the reading branches of nKCq, and iKCX never writes any
		/// of them to the shape.
		/// </summary>
		public char   RecordType;
		public int    Version;
		public string Field1;
		public string Field2;
		public string Field3;
		public string Field4;
		public string Field5;
		public char   Field6;
		public string Field7;
		public char   Field8;
		public string Field9;
		public string Field10;
		public string Field11;
		public string Field12;
		public string Field13;
		public string Field14;
		public string Field15;
		public string Field16;
		public char   Field17;
		public string Field18;
		public string Field19;

		/// <summary>
		/// Switches on JVsE to choose among three reading sequences and three cases that read
		/// nothing after the base call. In the two full sequences the string widths add up to 113
		/// (2+3+4+5+2+2+4+5+4+6+5+3+3+5+60), plus four single-character reads.
		/// </summary>
		protected internal override void nKCq(             LorlaRel.RENNORIX.DRAROVEL_Stream file
												  )

		{
			base.nKCq(file);

			switch (JVsE)
			{
				case DRAROVEL_TigerType.LODES_JOBS  :
					RecordType= ( char   )bVsL() ;
					Version=    ( int    )jVs6(       4);
					// Field1 to Field5 are read as strings of width 2, 3, 4, 5 and 2.
					Field1  =   YVsu( 2)   ;
					Field2  =   YVsu( 3)   ;
					Field3  =   YVsu( 4)   ;
					Field4  =   YVsu( 5)   ;
					Field5  =   YVsu( 2)   ;
					Field6  =   ( char   )bVsL() ;
					Field7  =   YVsu( 2)   ;
					Field8  =   ( char   )bVsL() ;
					Field9  =   YVsu( 4)   ;
					Field10 =   YVsu( 5)   ;
					Field11 =   YVsu( 4)   ;
					Field12 =   YVsu( 6)   ;
					Field13 =   YVsu( 5)   ;
					Field14 =   YVsu( 3)   ;
					Field15 =   YVsu( 3)   ;
					Field16 =   YVsu( 5)   ;
					Field17 =   ( char   )bVsL();
					// Field18 is made into a one-character string by appending to an empty string,
					// while Field17 stays a char.
					Field18 =   "" + ( char )bVsL();
					Field19 =   YVsu(60)   ;
					break;

				// This branch reads exactly the same sequence as the LODES_JOBS branch above.
				case DRAROVEL_TigerType.TIGER_2009_2017:
					RecordType= ( char   )bVsL() ;
					Version=    ( int    )jVs6(       4);
					Field1  =   YVsu( 2)   ;
					Field2  =   YVsu( 3)   ;
					Field3  =   YVsu( 4)   ;
					Field4  =   YVsu( 5)   ;
					Field5  =   YVsu( 2)   ;
					Field6  =   ( char   )bVsL();
					Field7  =   YVsu( 2)   ;
					Field8  =   ( char   )bVsL();
					Field9  =   YVsu( 4)   ;
					Field10 =   YVsu( 5)   ;
					Field11 =   YVsu( 4)   ;
					Field12 =   YVsu( 6)   ;
					Field13 =   YVsu( 5)   ;
					Field14 =   YVsu( 3)   ;
					Field15 =   YVsu( 3)   ;
					Field16 =   YVsu( 5)   ;
					Field17 =   ( char   )bVsL();
					Field18 =   "" + ( char )bVsL() ;
					Field19 =   YVsu(60 )  ;
					break;

				// Nothing is read for this case, so every W field keeps whatever value it held
				// before.
				case DRAROVEL_TigerType.LODES_HOME  :
					break;
				case DRAROVEL_TigerType.TIGER_2008  :
					break;
				// This sequence reads Field1 to Field14 as above but goes straight to the 60-wide
				// Field19. Field15 to Field18 are not assigned, so they keep their prior values.
				case DRAROVEL_TigerType.TIGER_2007  :
					RecordType= ( char   )bVsL() ;
					Version=    ( int    )jVs6(       4);
					Field1  =   YVsu( 2)   ;
					Field2  =   YVsu( 3)   ;
					Field3  =   YVsu( 4)   ;
					Field4  =   YVsu( 5)   ;
					Field5  =   YVsu( 2)   ;
					Field6  =   ( char   )bVsL()  ;
					Field7  =   YVsu( 2)   ;
					Field8  =   ( char   )bVsL()  ;
					Field9  =   YVsu( 4)   ;
					Field10 =   YVsu( 5)   ;
					Field11 =   YVsu( 4)   ;
					Field12 =   YVsu( 6)   ;
					Field13 =   YVsu( 5)   ;
					Field14 =   YVsu( 3)   ;
					Field19 =   YVsu(60)   ;
					break;
				// Like the two empty cases above, this reads nothing beyond the base call.
				case DRAROVEL_TigerType.LODES_SPAN   :
						break;
			}

		}

		/// <summary>
		/// Leaves shp unchanged, so W records contribute nothing to the output.
		/// </summary>
		protected internal override void iKCX(          LorlaRel.RENNORIX.DRAROVEL_Shape  shp
												  )
		{
		}
	}

	/////////////////////////////////////////////////////////////////////////////
	/// Tiger record X file support

	/// This class holds a single X record from the TIGER census data.
	/// The record is read but adds nothing to the shape.
	/// </para>
	internal class TigerRecordX : TigerRecord
	{
		public char   RecordType;	// record type
		public int    Version;		// version
		public string Tlid;			// TLID
		/// <summary>
		/// Sequence, Value1 and Value2 are read as 3-, 4- and 4-wide integers and are not written
		/// to the shape.
		/// </summary>
		public int    Sequence;
		public int    Value1;
		public int    Value2;

		/// <summary>
		/// Does not switch on JVsE: after the base call, the same six values are read in one fixed
		/// order for every record.
		/// </summary>
		protected internal override void nKCq(          LorlaRel.RENNORIX.DRAROVEL_Stream file
													)
		{
			base.nKCq(file);

			RecordType= ( char   )bVsL()  ;
			Version=    ( int    )jVs6(       4) ;
			Tlid=       YVsu( 10) ;
			Sequence=   ( int    )jVs6(       3) ;
			Value1=     ( int    )jVs6(       4) ;
			Value2=     ( int    )jVs6(       4) ;
		}

		/// <summary>
		/// Leaves shp unchanged, so an X record adds neither points nor attributes.
		/// </summary>
		protected internal override void iKCX(        LorlaRel.RENNORIX.DRAROVEL_Shape  shp
												   )
		{
		}
	}

}
namespace LorlaRel.RENNORIX
{
	using System;


	/////////////////////////////////////////////////////////////////////////////
	/// <summary>
    ///   Provides data for the GetShapeGeometry event.
	/// </summary>
	public class DRAROVEL_GetShapeGeometryEventArgs :
		System.EventArgs
	{
		//internal members
				internal long                                 FUid ;
				/// <summary>
				/// Set once in the constructor and exposed read-only through InMemory.
				/// </summary>
				internal bool                                 FInMemory ;
				/// <summary>
				/// Set once in the constructor and exposed read-only through Cursor.
				/// </summary>
				internal int                                  FCursor ;
				/// <summary>
				/// The only member with a setter, so it is the one value a handler can pass back
				/// through these arguments.
				/// </summary>
				internal DRAROVEL_Shape                           FShape ;

		#region Public Methods
		
			/// <summary>
			/// Default constructor.
            /// </summary>
			/// <param name="_uid">
			/// record unique number
			/// </param>
			/// <param name="_inMemory">
			/// when true: record is already stored in memory;<br />
			/// when false: record must be read from dynamic file
			/// </param>
			/// <param name="_cursor">
			/// DynamicFile cursor    
			/// </param> 
			public DRAROVEL_GetShapeGeometryEventArgs(long _uid,  bool _inMemory, int _cursor)
			{
			  FUid = _uid ;
			  FInMemory = _inMemory ;
			  FCursor = _cursor ;
			  // Shape reads null until something assigns it through the Shape setter.
			  FShape = null ;
			}
		#endregion

		#region Public Properties

			/// <summary>
			///   Record unique number.
			/// </summary>
			public long Uid
			{
				// Returns the value given to the constructor; no setter exists, so it cannot
				// change afterwards.
				get { return FUid ; }
			}

			/// <summary>
			///  <para>
			///    True when record is already stored in memory.
			///  </para>
			///  <para>
			///    False when record must be read from dynamic file.
			///  </para>
			/// </summary>
			public bool InMemory
			{
				// Fixed at construction like Uid; the constructor docs tie Cursor to the case
				// where this is false.
				get { return FInMemory ; }
			}

			/// <summary>
			///   DynamicFile cursor.
			/// </summary>
			public int Cursor
			{
				// Returns the constructor's value unchanged; this class never reads or checks it.
				get { return FCursor ; }
			}
			
			/// <summary>
			///   Shape to be returned.
			/// </summary>
			public DRAROVEL_Shape Shape
			{
				// Returns null if no assignment was made after construction.
				get { return FShape; }
				// No check is made on the value, so null may be assigned back.
				set { FShape = value; }
			}
		#endregion
	}


	/////////////////////////////////////////////////////////////////////////////
	/// <summary>
	///   Provides data for the GetLayerExtent event.
	/// </summary>
	public class DRAROVEL_GetLayerExtentEventArgs :
		System.EventArgs
	{
	//internal members
			internal DRAROVEL_Extent                          FExtent ;

		#region Public Methods
		
			/// <summary>
			/// Default constructor.
			/// </summary>
			/// <param name="_extent">
			/// extent of layer
			/// </param>
			public DRAROVEL_GetLayerExtentEventArgs( DRAROVEL_Extent _extent )
			{
				// Holds whatever extent was passed in until the Extent setter replaces it.
				FExtent = _extent ;
			}
			
		#endregion

		#region Public Properties

			/// <summary>
			///   Extent of layer.
			/// </summary>
			public DRAROVEL_Extent Extent
			{
				// Returns the constructor's extent or the last value given to the setter.
				get { return FExtent; }
				// Assigns without any check, so any extent, including null for a reference type,
				// can be stored.
				set { FExtent = value; }
			}
		#endregion
	}
}
