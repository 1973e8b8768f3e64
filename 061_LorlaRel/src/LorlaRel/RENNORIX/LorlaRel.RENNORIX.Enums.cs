/*
 * Declares the int enums this namespace shares: text alignment, renderer choice, search options,
 * raster-expression operators and item kinds, pixel operations, parser and tokenizer states,
 * database field types, SQL operators, mesh and PLY formats, geometry edge classification, and DWG
 * sections, versions, entity and color kinds. Enums marked public are visible outside the
 * assembly, and the others default to internal. Every member has an explicit value, so reordering
 * members does not change their numbers.
 */
#pragma warning restore 1591

namespace LorlaRel.RENNORIX
{
	enum DRAROVEL_TextHAlign : int
	{
		HLeft = 0x00,
		HCenter = 0x01,
		HRight = 0x02,
		HAligned = 0x03,
		HMiddle = 0x04,
		HFit = 0x05
	}
	enum DRAROVEL_TextVAlign : int
	{
		VBaseLine = 0x00,
		VBottom = 0x01,
		VMiddle = 0x02,
		VTop = 0x03
	}
	enum TRenderer3D : int
	{
		DX9 = 0x00,
		OGL = 0x01,
		FMX = 0x02
	}
	/// <summary>
	/// soDown is 0 and carries no bit, so OR-ing it in changes nothing and HasFlag(soDown) is true
	/// for any value; soMatchCase | soWholeWord gives 3.
	/// </summary>
	[System.FlagsAttribute]
	enum TStringSearchOptions : int
	{
		soDown = 0x00,
		soMatchCase = 0x01,
		soWholeWord = 0x02
	}
	/// <summary>
	/// Its 25 members run from 0x00 to 0x18 with no gaps, so a value v is defined exactly when 0
	/// &lt;= v &lt;= 0x18.
	/// </summary>
	public enum T_raOperatorType : int
	{
		raNULL = 0x00,
		raNotNULL = 0x01,
		raError = 0x02,
		raLess = 0x03,
		raLessEqual = 0x04,
		raEqual = 0x05,
		raGreaterEqual = 0x06,
		raGreater = 0x07,
		raNotEqual = 0x08,
		raAdd = 0x09,
		raSubtract = 0x0A,
		raMultiply = 0x0B,
		raDivide = 0x0C,
		raDivInt = 0x0D,
		raModulo = 0x0E,
		raPower = 0x0F,
		raNOT = 0x10,
		raAND = 0x11,
		raOR = 0x12,
		raXOR = 0x13,
		raNoData = 0x14,
		raLBracket = 0x15,
		raRBracket = 0x16,
		raComma = 0x17,
		raSign = 0x18
	}
	public enum T_raItemType : int
	{
		raOperator = 0x00,
		raNumber = 0x01,
		raVector = 0x02,
		raPixel = 0x03,
		raFunction = 0x04,
		raStatistic = 0x05
	}
	public enum T_raOperatorAssociativity : int
	{
		raAssociative = 0x00,
		raLeftAssociative = 0x01,
		raRightAssociative = 0x02,
		raNotAssociative = 0x03
	}
	enum T_pixelOperationType : int
	{
		Add = 0x00,
		Subtract = 0x01,
		Multiply = 0x02,
		Divide = 0x03,
		Power = 0x04
	}
	enum T_elsParserState : int
	{
		Command = 0x00,
		Open = 0x01,
		Close = 0x02,
		Comment = 0x03,
		Value = 0x04,
		IgnoreOut = 0x05,
		IgnoreIn = 0x06,
		Error = 0x07
	}
	/// <summary>
	/// Several names are aliases of one value, such as Int16 and Smallint at 3 and Int32 and
	/// Integer at 4; the enum cannot tell aliases apart, and ToString on such a value returns only
	/// one of the names. Values jump from 32 to 100 and from 123 to 200, so casting a number in a
	/// gap, such as 50, gives a value that Enum.IsDefined rejects.
	/// </summary>
	enum TDataType : int
	{
		Unknown = 0,
		String = 1,
		Int8 = 2,
		Int16 = 3,
		Smallint = 3,
		Int32 = 4,
		Integer = 4,
		Float = 5,
		Date = 6,
		Time = 7,
		DateTime = 8,
		UInt16 = 9,
		Word = 9,
		Boolean = 10,
		Int64 = 11,
		Largeint = 11,
		Currency = 12,
		Blob = 13,
		Memo = 14,
		Object = 15,
		Reference = 16,
		Array = 17,
		Table = 18,
		Variant = 19,
		ExtString = 20,
		Bytes = 21,
		VarBytes = 22,
		ExtVarBytes = 23,
		UInt32 = 24,
		Longword = 24,
		WideString = 25,
		ExtWideString = 26,
		BCD = 27,
		FMTBCD = 28,
		Guid = 29,
		WideMemo = 30,
		SQLTimeStamp = 31,
		Cursor = 32,
		RowId = 100,
		OraBlob = 102,
		OraClob = 103,
		BFILE = 104,
		CFILE = 105,
		Label = 106,
		FixedChar = 107,
		Undefined = 108,
		TimeStamp = 109,
		TimeStampTZ = 110,
		TimeStampLTZ = 111,
		IntervalYM = 112,
		IntervalDS = 113,
		URowId = 114,
		Number = 115,
		XML = 116,
		FixedWideChar = 117,
		BFloat = 118,
		BDouble = 119,
		NString = 120,
		NWideString = 121,
		NClob = 122,
		WideOraClob = 123,
		SdoGeometry = 200,
		SdoDimArray = 201
	}
	public enum T_TABAccess : int
	{
		Read = 0x00,
		Write = 0x01,
		ReadWrite = 0x02
	}
	public enum T_DescriptorType : int
	{
		gdtPrevious = 0x00,
		gdtNext = 0x01
	}
	/// <summary>
	/// UNKNOWN is 0, so default(T_PlyFormat) and an unset field read as UNKNOWN.
	/// </summary>
	public enum T_PlyFormat : int
	{
		UNKNOWN = 0x00,
		ASCII = 0x01,
		BINARY_LITTLE_ENDIAN = 0x02,
		BINARY_BIG_ENDIAN = 0x03
	}
	enum T_listReleaseVersion : int
	{
		RedistrictingCensus2000 = 0x00,
		Census2000 = 0x01,
		UACensus2000 = 0x02,
		Census2002 = 0x03,
		Census2000CD108th = 0x04,
		Census2003 = 0x05
	}
	/// <summary>
	/// opUNKNOWN is 0 and so is the default; opUADD and opUSUB (0x10, 0x11) are separate values
	/// from opADD and opSUB (0x12, 0x13).
	/// </summary>
	enum T_SqlOperator : int
	{
		opUNKNOWN = 0x00,
		opBEG = 0x01,
		opEND = 0x02,
		opCLS = 0x03,
		opOPN = 0x04,
		opBETWEEN = 0x05,
		opAND = 0x06,
		opOR = 0x07,
		opNOT = 0x08,
		opEQ = 0x09,
		opNE = 0x0A,
		opLT = 0x0B,
		opLE = 0x0C,
		opGT = 0x0D,
		opGE = 0x0E,
		opLIKE = 0x0F,
		opUADD = 0x10,
		opUSUB = 0x11,
		opADD = 0x12,
		opSUB = 0x13,
		opMUL = 0x14,
		opDIV = 0x15,
		opMOD = 0x16,
		opIN = 0x17,
		opISTmp = 0x18,
		opISNULL = 0x19,
		opISNOTNULL = 0x1A,
		opFUNCTION = 0x1B
	}
	enum T_SqlItemType : int
	{
		itUnknown = 0x00,
		itName = 0x01,
		itStat = 0x02,
		itFunction = 0x03,
		itValue = 0x04,
		itNumber = 0x05,
		itLike = 0x06,
		itOperator = 0x07
	}
	/// <summary>
	/// Unknown is 5, not 0, so default(T_TokenType) is ValString.
	/// </summary>
	enum T_TokenType : int
	{
		ValString = 0x00,
		ValFloat = 0x01,
		Section = 0x02,
		EndOfSection = 0x03,
		Eof = 0x04,
		Unknown = 0x05
	}
	enum T_CrossingPassType : int
	{
		gcpUndefined = 0x00,
		gcpInsideOutside = 0x01,
		gcpOutsideInside = 0x02
	}
	enum T_VerticesOrder : int
	{
		gvoNotShared = 0x00,
		gvoEqualSD = 0x01,
		gvoEqualCD = 0x02
	}
	public enum T_EdgeDirection : int
	{
		gedForward = 0x00,
		gedBackward = 0x01
	}
	public enum T_FileDwg_Flag : int
	{
		Default = 0x00,
		ByBlock = 0x01,
		ByLayer = 0x02,
		ByReference = 0x03
	}
	public enum T_EdgeSite : int
	{
		gesUndefined = 0x00,
		gesInside = 0x01,
		gesOutside = 0x02,
		gesSharedSD = 0x03,
		gesSharedCD = 0x04
	}
	/// <summary>
	/// Its numbering differs from DWG_ETYPE: Arc is 0 here but ARC is 1 there, so a value of one
	/// enum cannot be cast directly into the other.
	/// </summary>
	public enum T_FileDwg_EntityType : int
	{
		Arc = 0x00,
		Attrib = 0x01,
		AttDef = 0x02,
		Block = 0x03,
		Circle = 0x04,
		DimensionLinear = 0x05,
		DimensionAligned = 0x06,
		DimensionOrdinate = 0x07,
		DimensionDiametric = 0x08,
		Ellipse = 0x09,
		Face3D = 0x0A,
		Hatch = 0x0B,
		Insert = 0x0C,
		Line = 0x0D,
		LWPolyline = 0x0E,
		Leader = 0x0F,
		MText = 0x10,
		Point = 0x11,
		Polyline = 0x12,
		Ray = 0x13,
		Solid = 0x14,
		Spline = 0x15,
		Text = 0x16,
		Trace = 0x17,
		XLine = 0x18
	}
	enum T_FileDwg_VertexType : int
	{
		V2D = 0x00,
		V3D = 0x01,
		VPFace = 0x02,
		VPFaceFace = 0x03,
		VMesh = 0x04
	}
	enum T_FileDwg_PolylineType : int
	{
		P2D = 0x00,
		P3D = 0x01,
		PFace = 0x02,
		PMesh = 0x03
	}
	enum T_aiPrimitiveType : int
	{
		POINT = 0x00,
		LINE = 0x01,
		TRIANGLE = 0x02,
		POLYGON = 0x03
	}
	enum T_aiPropertyTypeInfo : int
	{
		Float = 0x00,
		String = 0x01,
		Integer = 0x02,
		Buffer = 0x03
	}
	/// <summary>
	/// UNKNOWNS is 0, so it is the default value; the named sections run from 1 to 0x14.
	/// </summary>
	enum DWG_Section : int
	{
		UNKNOWNS = 0x00,
		FILEHEADER = 0x01,
		HEADER = 0x02,
		CLASSES = 0x03,
		SUMARYINFO = 0x04,
		PREVIEW = 0x05,
		VBAPROY = 0x06,
		APPINFO = 0x07,
		FILEDEP = 0x08,
		REVHISTORY = 0x09,
		SECURITY = 0x0A,
		OBJECTS = 0x0B,
		OBJFREESPACE = 0x0C,
		TEMPLATE = 0x0D,
		HANDLES = 0x0E,
		PROTOTYPE = 0x0F,
		AUXHEADER = 0x10,
		SIGNATURE = 0x11,
		APPINFOHISTORY = 0x12,
		EXTEDATA = 0x13,
		PROXYGRAPHICS = 0x14
	}
	/// <summary>
	/// UNKNOWNV is 0, and the AC codes take 1 to 0x0A in the order they are listed.
	/// </summary>
	enum DWG_Version : int
	{
		UNKNOWNV = 0x00,
		AC1006 = 0x01,
		AC1009 = 0x02,
		AC1012 = 0x03,
		AC1014 = 0x04,
		AC1015 = 0x05,
		AC1018 = 0x06,
		AC1021 = 0x07,
		AC1024 = 0x08,
		AC1027 = 0x09,
		AC1032 = 0x0A
	}
	enum DWG_TTYPE : int
	{
		UNKNOWNT = 0x00,
		LTYPE = 0x01,
		LAYER = 0x02,
		STYLE = 0x03,
		DIMSTYLE = 0x04,
		VPORT = 0x05,
		BLOCK_RECORD = 0x06,
		APPID = 0x07,
		IMAGEDEF = 0x08,
		LAYOUT = 0x09
	}
	/// <summary>
	/// UNKNOWN is last at 0x21 while 0 is E3DFACE, so default(DWG_ETYPE) or an unassigned field
	/// reads as E3DFACE, not UNKNOWN.
	/// </summary>
	enum DWG_ETYPE : int
	{
		E3DFACE = 0x00,
		ARC = 0x01,
		ATTDEF = 0x02,
		ATTRIB = 0x03,
		BLOCK = 0x04,
		CIRCLE = 0x05,
		DIMENSION = 0x06,
		DIMALIGNED = 0x07,
		DIMLINEAR = 0x08,
		DIMRADIAL = 0x09,
		DIMDIAMETRIC = 0x0A,
		DIMANGULAR = 0x0B,
		DIMANGULAR3P = 0x0C,
		DIMORDINATE = 0x0D,
		ELLIPSE = 0x0E,
		HATCH = 0x0F,
		IMAGE = 0x10,
		INSERT = 0x11,
		LEADER = 0x12,
		LINE = 0x13,
		LWPOLYLINE = 0x14,
		MTEXT = 0x15,
		POINT = 0x16,
		POLYLINE = 0x17,
		RAY = 0x18,
		SOLID = 0x19,
		SPLINE = 0x1A,
		TEXT = 0x1B,
		TRACE = 0x1C,
		UNDERLAY = 0x1D,
		VERTEX = 0x1E,
		VIEWPORT = 0x1F,
		XLINE = 0x20,
		UNKNOWN = 0x21
	}
	/// <summary>
	/// ByBlock is 0 here, while in T_FileDwg_Flag ByBlock is 1 and ByLayer is 2.
	/// </summary>
	enum DwgColorType : int
	{
		ByBlock = 0x00,
		ByLayer = 0x01,
		ByRGB = 0x02,
		ByIndex = 0x03,
		ByReference = 0x04
	}
	enum DwgSpace : int
	{
		ModelSpace = 0x00,
		PaperSpace = 0x01
	}
}
