namespace LorlaRel.RENNORIX {

  /// <summary>
  /// Field types.
  /// </summary>
  public enum TFieldType {
    /// <summary>
    /// The order of these members fixes their ordinal values, so inserting or reordering members
    /// changes any stored or exchanged integer value.
    /// </summary>
    ftUnknown,
    ftString,
    ftSmallint,
    ftInteger,
    ftWord,
    ftBoolean,
    ftFloat,
    ftCurrency,
    ftBCD,
    ftDate,
    ftTime,
    ftDateTime,
    ftBytes,
    ftVarBytes,
    ftAutoInc,
    ftBlob,
    ftMemo,
    ftGraphic,
    ftFmtMemo,
    ftParadoxOle,
    ftDBaseOle,
    ftTypedBinary,
    ftCursor,
    ftFixedChar,
    ftWideString,
    ftLargeInt,
    ftADT,
    ftArray,
    ftReference,
    ftDataSet,
    ftOraBlob,
    ftOraClob,
    ftVariant,
    ftInterface,
    ftIDispatch,
    ftGuid,
    ftTimeStamp,
    ftFMTBcd
  }

  /// <summary>
  /// 3D basement type.
  /// </summary>
  public enum DRAROVEL_3DBasementType {
    Off,
    Lowest
  }

  /// <summary>
  /// 3D camera settings.
  /// </summary>
  public struct DRAROVEL_3DCamera {
    /// <summary>
    /// Position and PositionEx mirror IGIS_Viewer3D.CameraPosition and CameraPositionEx. Reference
    /// corresponds to the viewer's ReferencePoint.
    /// </summary>
    public string Name;
    public bool Active;
    public DRAROVEL_Point3D Position;
    public DRAROVEL_Point3D PositionEx;
    public DRAROVEL_Point3D Rotation;
    public DRAROVEL_Point3D Reference;
  }

  /// <summary>
  /// 3D ground type.
  /// </summary>
  public enum DRAROVEL_3DGroundType {
    AboveZero,
    AboveDem,
    OnDem
  }

  /// <summary>
  /// 3D layer type.
  /// </summary>
  public enum DRAROVEL_3DLayerType {
    Off,
    Dem,
    Shapes
  }

  /// <summary>
  /// 3D normalization type.
  /// </summary>
  public enum DRAROVEL_3DNormalizationType {
    Off,
    Max,
    Range
  }

  /// <summary>
  /// 3D path type.
  /// </summary>
  public enum DRAROVEL_3DPathType {
    Linear,
    CubicSplines
  }

  /// <summary>
  /// Address matching event.
  /// </summary>
  public delegate bool DRAROVEL_AddressEvent(string _match, string _houseNumber);

  /// <summary>
  /// Event raised after adding a member.
  /// </summary>
  public delegate void DRAROVEL_AfterAddingMemberEvent(object _sender, string _member_name, object _member_attr);

  /// <summary>
  /// Altitude zone.
  /// </summary>
  public struct DRAROVEL_AltitudeZone {
    /// <summary>
    /// This struct holds a float value range with a colour and a legend text for that range.
    /// </summary>
    public float MinVal;
    public float MaxVal;
    public DRAROVEL_Color Color;
    public string Legend;
  }

  /// <summary>
  /// Band data type.
  /// </summary>
  public enum DRAROVEL_BandDataType {
    /// <summary>
    /// Unknown is 0, so a default-initialised value reads as Unknown rather than as any real band
    /// type.
    /// </summary>
    Unknown,
    dtU8,
    dtS8,
    dtU16,
    dtS16,
    dtU32,
    dtS32,
    dtF32,
    dtF64
  }

  /// <summary>
  /// Bitmap file header.
  /// </summary>
  public struct DRAROVEL_BitmapFileHeader {
    /// <summary>
    /// These fields follow the Windows BITMAPFILEHEADER layout. bfSize is the file size and
    /// bfOffBits is the offset to the pixel data.
    /// </summary>
    public ushort bfType;
    public uint bfSize;
    public ushort bfReserved1;
    public ushort bfReserved2;
    public uint bfOffBits;
  }

  /// <summary>
  /// Bitmap pixel format.
  /// </summary>
  public enum DRAROVEL_BitmapFormat {
    Native,
    ARGB,
    ABGR
  }

  /// <summary>
  /// Bitmap info header.
  /// </summary>
  public struct DRAROVEL_BitmapInfoHeader {
    /// <summary>
    /// These fields follow the Windows BITMAPINFOHEADER layout. In that format, a negative biHeight
    /// means the rows are stored top-down.
    /// </summary>
    public uint biSize;
    public int biWidth;
    public int biHeight;
    public ushort biPlanes;
    public ushort biBitCount;
    public uint biCompression;
    public uint biSizeImage;
    public int biXPelsPerMeter;
    public int biYPelsPerMeter;
    public uint biClrUsed;
    public uint biClrImportant;
  }

  /// <summary>
  /// Bitmap lines order.
  /// </summary>
  public enum DRAROVEL_BitmapLinesOrder {
    /// <summary>
    /// Native is listed first, so it is the default value.
    /// </summary>
    Native,
    Down,
    Up
  }

  /// <summary>
  /// Bitmap type.
  /// </summary>
  public enum DRAROVEL_BitmapType {
    CLR,
    Skia,
    D2D,
    WPF
  }

  /// <summary>
  /// Brush style.
  /// </summary>
  public enum DRAROVEL_BrushStyle {
    Solid,
    Clear,
    Horizontal,
    Vertical,
    FDiagonal,
    BDiagonal,
    Cross,
    DiagCross
  }

  /// <summary>
  /// Chamberlin Trimetric projection helper record.
  /// </summary>
  public struct DRAROVEL_CSProjChamberlinTrimetric_Record1 {
    public double phi;
    public double lam;
    public double cosphi;
    public double sinphi;
    public double v_r;
    public double v_az;
    public double p_x;
    public double p_y;
  }

  /// <summary>
  /// Projection parameter.
  /// </summary>
  public enum DRAROVEL_CSProjParameter {
    /// <summary>
    /// The values Custom1 to Custom6 come after the named parameters, so adding a named parameter
    /// before them shifts their ordinals.
    /// </summary>
    CentralMeridian,
    LatitudeOfOrigin,
    FalseEasting,
    FalseNorthing,
    StandardParallel_1,
    StandardParallel_2,
    PseudoStandardParallel_1,
    Zone,
    ScaleFactor,
    LongitudeOfCenter,
    LatitudeOfCenter,
    Azimuth,
    LongitudeOfPoint_1,
    LatitudeOfPoint_1,
    LongitudeOfPoint_2,
    LatitudeOfPoint_2,
    XScale,
    YScale,
    XYPlaneRotation,
    Custom1,
    Custom2,
    Custom3,
    Custom4,
    Custom5,
    Custom6
  }

  /// <summary>
  /// Projection type.
  /// </summary>
  public enum DRAROVEL_CSProjType {
    Miscellaneous,
    Grid,
    Azimuthal,
    AzimuthalModified,
    Pseudoazimuthal,
    Conical,
    PseudoConical,
    Cylindrical,
    CylindricalModified,
    CylindricalOblique,
    CylindricalTransverse,
    Pseudocylindrical
  }

  /// <summary>
  /// Units type.
  /// </summary>
  public enum DRAROVEL_CSUnitsType {
    Linear,
    Angular,
    Areal,
    Auto
  }

  /// <summary>
  /// Chart style.
  /// </summary>
  public enum DRAROVEL_ChartStyle {
    Pie,
    Bar
  }

  /// <summary>
  /// Classification method.
  /// </summary>
  public enum DRAROVEL_ClassificationMethod {
    DefinedInterval,
    EqualInterval,
    GeometricalInterval,
    KMeans,
    KMeansSpatial,
    NaturalBreaks,
    Quantile,
    Quartile,
    StandardDeviation,
    StandardDeviationWithCentral,
    Unique,
    Manual,
    FisherJenksQuantile,
    Percentile
  }

  /// <summary>
  /// Classification render type.
  /// </summary>
  public enum DRAROVEL_ClassificationRenderType {
    Color,
    Size,
    OutlineWidth,
    OutlineColor
  }

  /// <summary>
  /// Color interpolation mode.
  /// </summary>
  public enum DRAROVEL_ColorInterpolationMode {
    RGB,
    HSL,
    None,
    HSL360,
    HCL
  }

  /// <summary>
  /// Color map entry.
  /// </summary>
  public struct DRAROVEL_ColorMap {
    /// <summary>
    /// In DRAROVEL_ColorMap, Index is a double that positions the colour on a value scale.
    /// DRAROVEL_ColorMapEx instead uses an integer Index with a colour array.
    /// </summary>
    public double Index;
    public DRAROVEL_Color RGB;
  }

  /// <summary>
  /// Extended color map entry.
  /// </summary>
  public struct DRAROVEL_ColorMapEx {
    public int Index;
    public DRAROVEL_Color[] Colors;
  }

  /// <summary>
  /// Color map mode.
  /// </summary>
  public enum DRAROVEL_ColorMapMode {
    Continuous,
    Discrete
  }

  /// <summary>
  /// Color schema.
  /// </summary>
  [System.Flags]
  public enum DRAROVEL_ColorSchema {
    /// <summary>
    /// This is a flags enum with power-of-two values, so schemas can be combined; for example,
    /// Diverging | Sequential is 5. Zero has no name.
    /// </summary>
    Diverging = 1,
    Qualitative = 2,
    Sequential = 4,
    Miscellaneous = 8
  }

  /// <summary>
  /// Complex number.
  /// </summary>
  public struct DRAROVEL_Complex {
    public double r;
    public double i;
  }

  /// <summary>
  /// Compression type.
  /// </summary>
  public enum DRAROVEL_CompressionType {
    None,
    JPEG,
    PNG,
    PackBits,
    RLE,
    CCITTHuffmanRLE,
    LZW,
    CCITTFaxGroup3,
    CCITTFaxGroup4,
    ZLIB,
    LZ77,
    JP2,
    JPEGPlus,
    ARGB
  }

  /// <summary>
  /// Config format.
  /// </summary>
  public enum DRAROVEL_ConfigFormat {
    Unknown,
    Ini,
    Xml
  }

  /// <summary>
  /// Content type.
  /// </summary>
  public enum DRAROVEL_ContentType {
    Unknown,
    Gif,
    Jpg,
    Png,
    Png24,
    Binary
  }

  /// <summary>
  /// Contour generator mode.
  /// </summary>
  public enum DRAROVEL_ContourGeneratorMode {
    Polylines,
    ClosedPolylines,
    OverlappingPolygons,
    Polygons
  }

  /// <summary>
  /// Legend mode.
  /// </summary>
  public enum DRAROVEL_ControlLegendMode {
    Layers,
    Groups
  }

  /// <summary>
  /// Legend options.
  /// </summary>
  [System.Flags]
  public enum DRAROVEL_ControlLegendOption {
    /// <summary>
    /// This is a flags enum. For example, AllowMove | AllowExpand equals 5, and AllowParamsVisible
    /// is 256.
    /// </summary>
    AllowMove = 1,
    AllowActive = 2,
    AllowExpand = 4,
    AllowParams = 8,
    AllowSelect = 16,
    ShowHiddenLayers = 32,
    ShowLayerFullPath = 64,
    ShowSubLayers = 128,
    AllowParamsVisible = 256,
    MultipleSelect = 512,
    TransparentIcons = 1024,
    ExtendedActivation = 2048,
    ExtendedVisibility = 4096,
    GroupHierarchy = 8192,
    CrossSelectedLayers = 16384,
    RevertStandard = 32768,
    ProportionalSpacing = 65536,
    GroupHierarchyByPriority = 131072,
    None = 0
  }

  /// <summary>
  /// North arrow style.
  /// </summary>
  public enum DRAROVEL_ControlNorthArrowStyle {
    Arrow1,
    Arrow2,
    Needle1,
    Needle2,
    Needle3,
    Rose1,
    Rose2,
    Rose3,
    Disk1,
    Disk2,
    Disk3,
    Triangle1
  }

  /// <summary>
  /// Cursor event.
  /// </summary>
  public delegate void DRAROVEL_CursorEvent(object _sender, int _cursor);

  /// <summary>
  /// Custom symbol definition.
  /// </summary>
  public struct DRAROVEL_CustomSymbolDef {
    /// <summary>
    /// These fields are unsigned 16-bit, so values are limited to 0 to 65535.
    /// </summary>
    public ushort symbolNo;
    public ushort pointSize;
    public ushort rotation;
    public DRAROVEL_Color rgbColor;
    public DRAROVEL_Color rgbColor2;
  }

  /// <summary>
  /// DDF binary format.
  /// </summary>
  public enum DRAROVEL_DDFBinaryFormat {
    NotBinary,
    UInt,
    SInt,
    FPReal,
    FloatReal,
    FloatComplex
  }

  /// <summary>
  /// DDF data structure code.
  /// </summary>
  public enum DRAROVEL_DDFDataStructCode {
    elementary,
    vector,
    array,
    concatenated
  }

  /// <summary>
  /// DDF data type.
  /// </summary>
  public enum DRAROVEL_DDFDataType {
    Int,
    Float,
    String,
    BinaryString
  }

  /// <summary>
  /// DDF data type code.
  /// </summary>
  public enum DRAROVEL_DDFDataTypeCode {
    char_string,
    implicit_point,
    explicit_point,
    explicit_point_scaled,
    char_bit_string,
    bit_string,
    mixed_data_type
  }

  /// <summary>
  /// Data type.
  /// </summary>
  public enum DRAROVEL_DataType {
    Unknown,
    String,
    Boolean,
    SmallInt,
    Integer,
    LargeInt,
    Float,
    DateTime,
    Memo,
    Blob,
    Object,
    Geometry,
    GUID,
    Path
  }

  /// <summary>
  /// Database function.
  /// </summary>
  public delegate object DRAROVEL_DbFunction(int _nArgs, object[] _args);

  /// <summary>
  /// DEM slope mode.
  /// </summary>
  public enum DRAROVEL_DemSlopeMode {
    Percent,
    Degrees
  }

  /// <summary>
  /// DEM total curvature mode.
  /// </summary>
  public enum DRAROVEL_DemTotalCurvatureMode {
    Profile,
    Plan
  }

  /// <summary>
  /// Developer kernel types.
  /// </summary>
  public enum DRAROVEL_DeveloperKernelTypes {
    DELPHI,
    ACTIVEX,
    NET,
    JAVA,
    SERVER
  }

  /// <summary>
  /// Dimension type.
  /// </summary>
  [System.Flags]
  public enum DRAROVEL_DimensionType {
    /// <summary>
    /// This flags enum starts at Unknown = 1, so the default value 0 matches no named member.
    /// </summary>
    Unknown = 1,
    XY = 2,
    XYZ = 4,
    XYM = 8,
    XYZM = 16
  }

  /// <summary>
  /// Draw mode.
  /// </summary>
  public enum DRAROVEL_DrawMode {
    All,
    AllExceptTop,
    Top,
    OnlySelectedAll,
    OnlySelectedAllExceptTop,
    OnlySelectedTop,
    Flash,
    AllExcept3D
  }

  /// <summary>
  /// Editor action.
  /// </summary>
  public enum DRAROVEL_EditorAction {
    Add,
    Move,
    Delete,
    Locate,
    Group
  }

  /// <summary>
  /// Editor mode.
  /// </summary>
  public enum DRAROVEL_EditorMode {
    Default,
    Reversed,
    NearestPoint,
    AfterActivePoint
  }

  /// <summary>
  /// Extended editor mode.
  /// </summary>
  public enum DRAROVEL_EditorModeEx {
    Normal,
    Extended
  }

  /// <summary>
  /// Editor operation.
  /// </summary>
  public enum DRAROVEL_EditorOperation {
    Locate,
    Add,
    Move,
    Delete
  }

  /// <summary>
  /// Editor part state.
  /// </summary>
  public struct DRAROVEL_EditorPartState {
    public bool MustCreate;
    public bool MustDelete;
    public DRAROVEL_Point3D PointToAdd;
  }

  /// <summary>
  /// Editor point state.
  /// </summary>
  public struct DRAROVEL_EditorPointState {
    /// <summary>
    /// Count is the number of points in use in Buf, and Pos indexes a point within them.
    /// </summary>
    public DRAROVEL_Point3D[] Buf;
    public int Count;
    public int Pos;
    public DRAROVEL_EditorAction Action;
    public bool MustDeleteOrMove;
    public DRAROVEL_Point3D Point;
    public System.Drawing.Point MouseStart;
    public bool WasMouseBegin;
  }

  /// <summary>
  /// Editor snap result type.
  /// </summary>
  public enum DRAROVEL_EditorSnapResultType {
    Vertex,
    Edge,
    Intersection,
    Midpoint
  }

  /// <summary>
  /// Editor snap type.
  /// </summary>
  public enum DRAROVEL_EditorSnapType {
    Point,
    Line,
    Custom,
    PointOverLine,
    EndPoint,
    Midpoint,
    Perpendicular,
    GridPoint
  }

  /// <summary>
  /// Editor arc tool mode.
  /// </summary>
  public enum DRAROVEL_EditorToolArcMode {
    AmStartEndSecond,
    AmStartSecondEnd,
    AmStartCenterEnd,
    AmStartCenterAngle,
    AmStartCenterChord,
    AmStartEndAngle,
    AmStartEndRadius,
    AmCenterStartEnd,
    AmCenterStartAngle,
    AmCenterStartChord
  }

  /// <summary>
  /// Esri JSON object type.
  /// </summary>
  public enum DRAROVEL_EsriJSONObjectType {
    Unknown,
    Point,
    MultiPoint,
    Polyline,
    Polygon
  }

  /// <summary>
  /// Label expanding function.
  /// </summary>
  public delegate object DRAROVEL_ExpandLabelFun(string _name);

  /// <summary>
  /// Field flags.
  /// </summary>
  public enum DRAROVEL_FieldFlags {
    /// <summary>
    /// This enum has no [Flags] attribute and uses sequential values, so its members are not meant
    /// to be combined with "|".
    /// </summary>
    Exportable,
    Saveable,
    ReadOnly,
    Visible,
    Required
  }

  /// <summary>
  /// Field type.
  /// </summary>
  public enum DRAROVEL_FieldType {
    String,
    Number,
    Float,
    Boolean,
    Date
  }

  /// <summary>
  /// Field value check event.
  /// </summary>
  public delegate bool DRAROVEL_FieldValueCheckEvent(string _value);

  /// <summary>
  /// Field value check formula.
  /// </summary>
  public enum DRAROVEL_FieldValueCheckFormula {
    Required,
    Regex,
    Expression,
    StringEQ,
    StringNE,
    StringLT,
    StringLE,
    StringGT,
    StringGE,
    StringIn,
    TextEQ,
    TextNE,
    TextLT,
    TextLE,
    TextGT,
    TextGE,
    TextIn,
    NumberRequired,
    NumberEQ,
    NumberNE,
    NumberLT,
    NumberLE,
    NumberGT,
    NumberGE,
    DateRequired,
    DateEQ,
    DateNE,
    DateLT,
    DateLE,
    DateGT,
    DateGE
  }

  /// <summary>
  /// Field value check mode.
  /// </summary>
  public enum DRAROVEL_FieldValueCheckMode {
    AfterEdit,
    OnEdit,
    Both
  }

  /// <summary>
  /// Field values mode.
  /// </summary>
  public enum DRAROVEL_FieldValuesMode {
    SelectList,
    MultiLine,
    Edit,
    Hidden
  }

  /// <summary>
  /// CADRG component location record.
  /// </summary>
  public struct DRAROVEL_FileCADRG_ComponentLocationRec {
    public ushort ID;
    public uint Length;
    public uint Location;
  }

  /// <summary>
  /// CADRG pathname record.
  /// </summary>
  public struct DRAROVEL_FileCADRG_PathnameRec {
    /// <summary>
    /// Offset and Length locate the pathname. Path holds its raw bytes.
    /// </summary>
    public uint Offset;
    public ushort Length;
    public byte[] Path;
  }

  /// <summary>
  /// IMG map info.
  /// </summary>
  public struct DRAROVEL_FileIMG_Eprj_MapInfo {
    /// <summary>
    /// The name and unit fields here are raw byte arrays, not strings.
    /// </summary>
    public byte[] projName;
    public DRAROVEL_Point upperLeftCenter;
    public DRAROVEL_Point lowerRightCenter;
    public DRAROVEL_Point pixelSize;
    public byte[] units;
  }

  /// <summary>
  /// IMG projection parameters.
  /// </summary>
  public struct DRAROVEL_FileIMG_Eprj_ProParameters {
    public ushort proType;
    public uint proNumber;
    public byte[] proExeName;
    public byte[] proName;
    public uint proZone;
    public double[] proParams;
    public DRAROVEL_FileIMG_Eprj_Spheroid proSpheroid;
  }

  /// <summary>
  /// IMG spheroid.
  /// </summary>
  public struct DRAROVEL_FileIMG_Eprj_Spheroid {
    public byte[] sphereName;
    public double a;
    public double b;
    public double eSquared;
    public double radius;
  }

  /// <summary>
  /// TIFF decoding state.
  /// </summary>
  public struct DRAROVEL_FileTIFFDecodeState {
    /// <summary>
    /// This struct holds the TIFF decoding position and buffers: current strip and line, read
    /// buffer offsets, and the run arrays used during decoding.
    /// </summary>
    public DRAROVEL_CompressionType Compression;
    public int RowBytes;
    public uint RowPixels;
    public uint Data;
    public int CurStripLine;
    public uint CurStrip;
    public DRAROVEL_FileTIFF_StripInfo64[] StripList;
    public uint RowsPerStrip;
    public int TotalRowsNo;
    public byte[] jpegTables;
    public int CurrentPage;
    public byte[] LineBuffer;
    public DRAROVEL_FileTIFF_PackLineEntry[] PackLineTable;
    public long StartOffset;
    public long Position;
    public ushort FillOrder;
    public bool HDifferencing;
    public bool NativeRequired;
    public int BandsNo;
    public bool HFDifferencing;
    public LorlaRel.RTL.DRAROVEL_BaseStream TiffStream;
    public byte[] ReadBuffer;
    public int ReadBufferOff;
    public uint ReadBufferSize;
    public uint ReadBufferBC;
    public long InBufferStart;
    public uint InBufferBytes;
    public bool MustRead;
    public int Bit;
    public uint[] RefRuns;
    public uint[] CurRuns;
    public byte[] TiffRawCB;
    public long TiffRawCBOff;
    public long TiffRawCC;
  }

  /// <summary>
  /// TIFF item.
  /// </summary>
  public struct DRAROVEL_FileTIFFSItem {
    /// <summary>
    /// Dim goes with the Data array, and PreAlloc is a separate buffer.
    /// </summary>
    public byte[] Data;
    public int Dim;
    public byte[] PreAlloc;
  }

  /// <summary>
  /// Busy event.
  /// </summary>
  public delegate void DRAROVEL_BusyEvent(object _sender, DRAROVEL_BusyEventArgs _e);

}
