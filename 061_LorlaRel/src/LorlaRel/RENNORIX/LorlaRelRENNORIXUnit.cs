/*
 * Declares the namespace's shared data shapes: structs for binary records, numbered enumerations,
 * and delegate signatures for callbacks, with no methods or state of their own. Some structs come
 * in pairs that differ only in width, such as the 32- and 64-bit strip and tag records. A value
 * moves from the narrow form to the wide one without loss, but going back needs a range check.
 * Most enums marked Flags give each member its own bit, so callers combine them with bitwise OR.
 * In every enum, a default-initialised field holds 0, and several of them give 0 no name.
 * Delegates with ref parameters let a callback write a result back into the caller's variable.
 */
namespace LorlaRel.RENNORIX
{
    using global::System; 
    using global::System.Collections.Generic;
    using global::System.Drawing; 
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    using global::System.Text;

    using ADODB;


    using global::LorlaRel.RTL;

    /// <summary>
    /// Four ushort fields make an 8-byte record with no padding under the default sequential
    /// layout.
    /// </summary>
    public struct DRAROVEL_FileTIFF_GeoKey
    {
        /// <summary>
        /// Used as stated; with ushort the range is 0 to 65535.
        /// </summary>
        public ushort KeyID;
        public ushort KeyType;
        public ushort Count;
        public ushort Value_Index;
    } // DRAROVEL_FileTIFF_GeoKey

    /// <summary>
    /// Two uint fields, 8 bytes in sequence, with no padding between them.
    /// </summary>
    public struct DRAROVEL_FileTIFF_PackLineEntry
    {
        public uint LineOffset;
        public uint StripNo;
    } // DRAROVEL_FileTIFF_PackLineEntry

    /// <summary>
    /// Both fields are uint, so each is limited to 4,294,967,295. Larger values need
    /// DRAROVEL_FileTIFF_StripInfo64.
    /// </summary>
    public struct DRAROVEL_FileTIFF_StripInfo32
    {
        /// <summary>
        /// Each field holds one value despite its plural name.
        /// </summary>
        public uint StripOffsets;
        public uint StripByteCounts;
    } // DRAROVEL_FileTIFF_StripInfo32

    /// <summary>
    /// These fields are signed 64-bit, so offsets and byte counts past the 4 GB that uint in
    /// DRAROVEL_FileTIFF_StripInfo32 can hold are representable here.
    /// </summary>
    public struct DRAROVEL_FileTIFF_StripInfo64
    {
        /// <summary>
        /// Any uint from DRAROVEL_FileTIFF_StripInfo32 fits here unchanged. A long can also hold
        /// negative numbers, which the 32-bit form cannot, so narrowing back to uint needs a check
        /// on both ends.
        /// </summary>
        public long StripOffsets;
        public long StripByteCounts;
    } // DRAROVEL_FileTIFF_StripInfo64

    /// <summary>
    /// Four fields of 2 + 2 + 4 + 4 bytes pack to 12 bytes with no padding. Value is 32 bits wide;
    /// its 64-bit counterpart is DRAROVEL_FileTIFF_Tag64.
    /// </summary>
    public struct DRAROVEL_FileTIFF_Tag
    {
        /// <summary>
        /// Tag and VarType are 16-bit, so a value above 65535 cannot be stored and wraps if cast in
        /// unchecked code.
        /// </summary>
        public ushort Tag;
        public ushort VarType;
        /// <summary>
        /// Count is 32-bit here and 64-bit in DRAROVEL_FileTIFF_Tag64. Copying from this struct to
        /// that one widens safely.
        /// </summary>
        public uint Count;
        /// <summary>
        /// The same width rule applies as for Count. A uint copied into
        /// DRAROVEL_FileTIFF_Tag64.Value widens without loss, while a long above uint.MaxValue
        /// cannot come back into this field.
        /// </summary>
        public uint Value;
    } // DRAROVEL_FileTIFF_Tag

    /// <summary>
    /// Pack = 1 removes alignment padding. The fields sit at offsets 0, 2, 4 and 12, so the
    /// marshaled size is 20 bytes. With the default packing, Count would move to offset 8 after
    /// four bytes of padding, and the size would grow to 24. That shift would misalign every field
    /// after VarType.
    /// </summary>
    [StructLayout( LayoutKind.Sequential, Pack = 1 )]
    public struct DRAROVEL_FileTIFF_Tag64
    {
        public ushort Tag;
        public ushort VarType;
        public long Count;
        public long Value;
    } // DRAROVEL_FileTIFF_Tag64

    /// <summary>
    /// The fields are 2 + 2 + 4 + 4 bytes, so the record is 12 bytes with no padding. That is the
    /// same size as DRAROVEL_FileTIFF_Tag.
    /// </summary>
    public struct DRAROVEL_FileTIFF_TagGeo
    {
        public ushort KeyID;
        public ushort TIFFTagLocation;
        public uint Count;
        public uint Value_Offset;
    } // DRAROVEL_FileTIFF_TagGeo

    /// <summary>
    /// All is bit 1 of its own, not the union of the others. A test such as (value &amp; All) != 0
    /// does not match Vector or Pixel. No member is 0, so default(DRAROVEL_FileType) has no name.
    /// </summary>
    [Flags]
    public enum DRAROVEL_FileType
    {
        All = 1,
        Project = 2,
        Vector = 4,
        Pixel = 8,
        Grid = 16,
        Vector3D = 32
    } // DRAROVEL_FileType

    /// <summary>
    /// Regular is 0. So value.HasFlag(Regular) is true for every value, and plain Regular must be
    /// tested with ==. Bold | Italic is 3. The numbers match System.Drawing.FontStyle member by
    /// member.
    /// </summary>
    [Flags]
    public enum DRAROVEL_FontStyle
    {
        Regular = 0,
        Bold = 1,
        Italic = 2,
        Underline = 4,
        StrikeOut = 8
    } // DRAROVEL_FontStyle

    /// <summary>
    /// Values run from 0 to 16 without gaps. An uninitialised field reads as Unknown.
    /// </summary>
    public enum DRAROVEL_GeoJSONObjectType
    {
        Unknown = 0,
        Point = 1,
        LineString = 2,
        Polygon = 3,
        MultiPoint = 4,
        MultiLineString = 5,
        MultiPolygon = 6,
        GeometryCollection = 7,
        Feature = 8,
        FeatureCollection = 9,
        Topology = 10,
        CityJSON = 11,
        MultiSurface = 12,
        CompositeSurface = 13,
        Solid = 14,
        MultiSolid = 15,
        CompositeSolid = 16
    } // DRAROVEL_GeoJSONObjectType

    /// <summary>
    /// Unknown is 0, so a field that is never set reports no protocol.
    /// </summary>
    public enum DRAROVEL_GeoJSONProtocolType
    {
        Unknown = 0,
        HTTP = 1,
        HTTPS = 2,
        FTP = 3
    } // DRAROVEL_GeoJSONProtocolType

    /// <summary>
    /// Unknown is 0, and it is the default for a field that is never assigned.
    /// </summary>
    public enum DRAROVEL_GeoJSONSourceType
    {
        Unknown = 0,
        File = 1,
        Text = 2,
        Service = 3
    } // DRAROVEL_GeoJSONSourceType

    /// <summary>
    /// The handler receives only the sender, with no event arguments, and returns nothing.
    /// </summary>
    public delegate void DRAROVEL_GestureHelperSimpleEvent (object _sender);

    /// <summary>
    /// A default instance has every flag false and every coordinate, time and counter zero.
    /// DownCount is unsigned, so decrementing it past 0 in unchecked code wraps to 4,294,967,295.
    /// </summary>
    public struct DRAROVEL_GestureState
    {
        public bool Shift;
        public bool Alt;
        public bool Ctrl;
        public bool Left;
        public bool Right;
        public bool Middle;
        public bool Touch;
        public bool Pen;
        public double DownX;
        public double DownY;
        public long DownTime;
        public uint DownCount;
        public double MoveDelta;
        public int GestureCnt;
    } // DRAROVEL_GestureState

    /// <summary>
    /// The handler's int result is returned to whoever raises the event.
    /// </summary>
    public delegate int DRAROVEL_GetLineEvent (object _sender, DRAROVEL_GetLineEventArgs _e);

    /// <summary>
    /// _original is passed by ref, so a handler can replace the caller's string in place. If the
    /// handler does not assign it, the caller keeps the text it passed in.
    /// </summary>
    public delegate void DRAROVEL_GetLocalizedString (ref string _original, string _key);

    /// <summary>
    /// Returns an int in the same way as DRAROVEL_GetLineEvent, but takes
    /// DRAROVEL_GetNativeLineEventArgs.
    /// </summary>
    public delegate int DRAROVEL_GetNativeLineEvent (object _sender, DRAROVEL_GetNativeLineEventArgs _e);

    /// <summary>
    /// The bool result goes back to the caller, which can branch on it.
    /// </summary>
    public delegate bool DRAROVEL_GetNativeValueEvent (object _sender, DRAROVEL_GetNativeValueEventArgs _e);

    public enum DRAROVEL_GraticuleLabelOrientation
    {
        Vertical = 0,
        Horizontal = 1,
        Follow = 2
    } // DRAROVEL_GraticuleLabelOrientation

    public enum DRAROVEL_GraticuleLabelPosition
    {
        Left = 0,
        Right = 1,
        Middle = 2
    } // DRAROVEL_GraticuleLabelPosition

    /// <summary>
    /// LatLon is the only member and equals 0, so every default-initialised field already holds it.
    /// </summary>
    public enum DRAROVEL_GraticuleMode
    {
        LatLon = 0
    } // DRAROVEL_GraticuleMode

    /// <summary>
    /// _output, _minz and _maxz are ref parameters. The handler can swap in a new output array and
    /// write back the value range it finds. The arrays are jagged, so nothing in the signature ties
    /// any row's length to _width, or the row count to _height.
    /// </summary>
    public delegate bool DRAROVEL_GridOperation (object _layer, DRAROVEL_Extent _extent, float[][] _source, ref float[][] _output, int _width, int _height, ref float _minz, ref float _maxz);

    /// <summary>
    /// Copying this struct copies the Dash reference, not the array, so all copies share one float
    /// array. In a default instance, Dash is null.
    /// </summary>
    public struct DRAROVEL_HatchDefinition
    {
        public double Angle;
        public System.Drawing.PointF Base;
        public System.Drawing.PointF Offset;
        public float[] Dash;
    } // DRAROVEL_HatchDefinition

    public enum DRAROVEL_HeuristicMode
    {
        Distance = 0,
        Adaptive = 1
    } // DRAROVEL_HeuristicMode

    /// <summary>
    /// ContentExpires defaults to DateTime.MinValue and Stream to null. A copy of the struct refers
    /// to the same Stream object, so closing it through one copy closes it for all.
    /// </summary>
    public struct DRAROVEL_HttpResponse
    {
        public int Status;
        public long ContentLength;
        public string ContentType;
        public DateTime ContentExpires;
        public System.IO.Stream Stream;
        public string Headers;
    } // DRAROVEL_HttpResponse

    /// <summary>
    /// Hack is 0 and so is the default method for an unset field.
    /// </summary>
    public enum DRAROVEL_HydrologyStreamOrderMethod
    {
        Hack = 0,
        Shreve = 1,
        Strahler = 2,
        Topological = 3
    } // DRAROVEL_HydrologyStreamOrderMethod

    /// <summary>
    /// Properties defaults to null rather than an empty array. A loop over it needs a null check
    /// first.
    /// </summary>
    public struct DRAROVEL_IfcElementPropertySet
    {
        public string SetName;
        public DRAROVEL_IfcPropertyInfo[] Properties;
    } // DRAROVEL_IfcElementPropertySet

    public struct DRAROVEL_IfcPropertyInfo
    {
        public string Name;
        public string Value;
    } // DRAROVEL_IfcPropertyInfo

    /// <summary>
    /// Several names share a number: 2 is Partial, General and Touches, and 1 is Centroid and
    /// Center. Enum.ToString on such a value may print any of the names that share it. Comparisons
    /// therefore have to use values, not names.
    /// </summary>
    public enum DRAROVEL_InsideType
    {
        Full = 0,
        Centroid = 1,
        Partial = 2,
        General = Partial, // the name 015's segment map gives the most relaxed test (any overlap); chosen to be Partial
        Touches = Partial, // the planner map's name for the any-overlap test (chosen alias)
        Center = Centroid, // the name the road project's segment selection map gives the centre test (chosen alias)
        /// <summary>
        /// The explicit 3 matters. Left implicit, the member after Center = Centroid would take 2
        /// and coincide with Partial.
        /// </summary>
        Transitional = 3
    } // DRAROVEL_InsideType

    public enum DRAROVEL_InterpolationMethod
    {
        Exponential = 0,
        Linear = 1,
        Logarithmic = 2
    } // DRAROVEL_InterpolationMethod

    /// <summary>
    /// _abort is a ref bool. Whatever the handler writes is visible to the caller after the call.
    /// The positions are long, so streams past 2 GB can be reported.
    /// </summary>
    public delegate void DRAROVEL_JSONProgressEvent (object _sender, long _pos, long _end, ref bool _abort);

    /// <summary>
    /// The 24 states are numbered 0 to 23 without gaps, so an array of length 24 can be indexed by
    /// a state cast to int. tsEatws, being 0, is the default.
    /// </summary>
    public enum DRAROVEL_JSONTokenerState
    {
        tsEatws = 0,
        tsStart = 1,
        tsFinish = 2,
        tsNull = 3,
        tsCommentStart = 4,
        tsComment = 5,
        tsCommentEol = 6,
        tsCommentEnd = 7,
        tsString = 8,
        tsStringEscape = 9,
        tsEscapeUnicode = 10,
        tsEscapeHexadecimal = 11,
        tsBoolean = 12,
        tsNumber = 13,
        tsArray = 14,
        tsArrayAdd = 15,
        tsArraySep = 16,
        tsObjectFieldStart = 17,
        tsObjectField = 18,
        tsObjectUnquotedField = 19,
        tsObjectFieldEnd = 20,
        tsObjectValue = 21,
        tsObjectValueAdd = 22,
        tsObjectSep = 23
    } // DRAROVEL_JSONTokenerState

    /// <summary>
    /// Null is 0, so an uninitialised field reports the null type rather than any value type.
    /// </summary>
    public enum DRAROVEL_JSONType
    {
        Null = 0,
        Boolean = 1,
        Double = 2,
        Int = 3,
        String = 4,
        Object = 5,
        Array = 6
    } // DRAROVEL_JSONType

    /// <summary>
    /// Round is 0 here, while in DRAROVEL_LineJoin Round is 2 and Bevel is 0. Converting between
    /// the two enums needs a mapping, not a cast.
    /// </summary>
    public enum DRAROVEL_JoinType
    {
        Round = 0,
        Trapeze = 1,
        Miter = 2,
        Bevel = 3
    } // DRAROVEL_JoinType

    /// <summary>
    /// Single is 0 and is the default. LeftMiddle shares 1 with LeftJustify, so ToString on 1 may
    /// print either name.
    /// </summary>
    public enum DRAROVEL_LabelAlignment
    {
        Single = 0,
        LeftJustify = 1,
        Center = 2,
        RightJustify = 3,
        Follow = 4,
        LeftMiddle = LeftJustify // the name 036's guardrail map gives left-justified labels (chosen alias)
    } // DRAROVEL_LabelAlignment

    /// <summary>
    /// Each distinct name has its own power of two, so positions combine by OR. For example, UpLeft
    /// | UpRight is 10. No member is 0, so an unset field matches no name.
    /// </summary>
    [Flags]
    public enum DRAROVEL_LabelPosition
    {
        Undefined = 1,
        PositionDefault = Undefined, // the road project's segment selection map resets labels by this name (chosen alias)
        UpLeft = 2,
        UpCenter = 4,
        AboveCenter = UpCenter, // the name 015's segment map gives the label position above the centre
        UpRight = 8,
        MiddleLeft = 16,
        MiddleCenter = 32,
        MiddleRight = 64,
        DownLeft = 128,
        DownCenter = 256,
        DownRight = 512,
        /// <summary>
        /// Flow is 1024, the highest bit in use, which is 2 to the power 10.
        /// </summary>
        Flow = 1024,
        AlongLine = Flow // the name 036's guardrail map gives labels that follow the line (chosen alias)
    } // DRAROVEL_LabelPosition

    /// <summary>
    /// The optional _saved and _binary apply when the delegate is invoked without them. The handler
    /// then receives true and 0.
    /// </summary>
    public delegate void DRAROVEL_LayerAddFieldEvent (string _uidname, string _name, DRAROVEL_FieldType _type, int _width, int _decimal, bool _saved = true, int _binary = 0);

    /// <summary>
    /// Off is 0 and is the value of an unset field.
    /// </summary>
    public enum DRAROVEL_LayerDormantMode
    {
        Off = 0,
        Standard = 1,
        Agressive = 2
    } // DRAROVEL_LayerDormantMode

    /// <summary>
    /// ECW_CELL_UNITS_INVALID is 0, so an unset field reads as invalid, not as metres.
    /// </summary>
    public enum DRAROVEL_LayerECW_CellSizeUnits
    {
        ECW_CELL_UNITS_INVALID = 0,
        ECW_CELL_UNITS_METERS = 1,
        ECW_CELL_UNITS_DEGREES = 2,
        ECW_CELL_UNITS_FEET = 3,
        ECW_CELL_UNITS_UNKNOWN = 4
    } // DRAROVEL_LayerECW_CellSizeUnits

    /// <summary>
    /// NCSECW_READ_OK is 0, so a status field that is never assigned looks like a successful read.
    /// </summary>
    public enum DRAROVEL_LayerECW_NCSEcwReadStatus
    {
        NCSECW_READ_OK = 0,
        NCSECW_READ_FAILED = 1,
        NCSECW_READ_CANCELLED = 2
    } // DRAROVEL_LayerECW_NCSEcwReadStatus

    /// <summary>
    /// The two IntPtr fields are 4 bytes in a 32-bit process and 8 in a 64-bit one. The marshaled
    /// size and the offsets of every later field therefore depend on the process bitness.
    /// </summary>
    public struct DRAROVEL_LayerECW_NCSFileViewSetInfo
    {
        public IntPtr pClientData;
        public uint nBands;
        public IntPtr pBandList;
        public uint nTopX;
        public uint nLeftY;
        public uint nBottomX;
        public uint nRightY;
        public uint nSizeX;
        public uint nSizeY;
        public uint nBlocksInView;
        public uint nBlocksAvailable;
        public uint nBlocksAvailableAtSetView;
        public uint nMissedBlockDuringRead;
        public double fTopX;
        public double fTopY;
        public double fBottomX;
        public double fBottomY;
    } // DRAROVEL_LayerECW_NCSFileViewSetInfo

    /// <summary>
    /// All three bits together give 7, and no member is 0.
    /// </summary>
    [Flags]
    public enum DRAROVEL_LayerGPXDataType
    {
        WPT = 1,
        RTE = 2,
        TRK = 4
    } // DRAROVEL_LayerGPXDataType

    public delegate void DRAROVEL_LayerGetStructureEvent (object _sender, EventArgs _e);

    public enum DRAROVEL_LayerPixelInterpretation
    {
        Default = 0,
        Pixel = 1,
        Grid = 2
    } // DRAROVEL_LayerPixelInterpretation

    /// <summary>
    /// Rect is a System.Drawing.Rectangle held by value, so copying the tile copies the rectangle
    /// too.
    /// </summary>
    public struct DRAROVEL_LayerPixelTile
    {
        public System.Drawing.Rectangle Rect;
        public int Order;
    } // DRAROVEL_LayerPixelTile

    /// <summary>
    /// This is not a Flags enum, and its values run from 0 to 4. OR-ing two options yields a
    /// different member or an unnamed number, for example TextLabelsForce | TextLabelsAsPoints
    /// gives 6.
    /// </summary>
    public enum DRAROVEL_LayerSaveOptions
    {
        ParamsAsAttributes = 0,
        ParamsWithShape = 1,
        TextLabelsForce = 2,
        TextLabelsSmart = 3,
        TextLabelsAsPoints = 4
    } // DRAROVEL_LayerSaveOptions

    /// <summary>
    /// Bits of DRAROVEL_Layer.SubType (layers OR them into FSubType; IsPersistent tests bit 1,
    /// IsExportable bit 2, the vector auto-style bit 4).
    /// </summary>
    [Flags]
    public enum DRAROVEL_LayerSubType
    {
        /// <summary>
        /// Persistent is bit 2 to the power 0. The 20 members fill bits 0 through 19.
        /// </summary>
        Persistent = 1,
        Exportable = 2,
        InMemory = 4,
        // The values of the bits below are shown nowhere in the tree; they take the next free bits.
        ReadOnly = 8,
        WhiteBox = 16,
        Importable = 32,
        Editable = 64,
        Basemap = 128,
        Joins = 256,
        Snap = 512,
        Enterprise = 1024,
        StructureRename = 2048,
        Paint = 4096,
        Raster = 8192,
        Treeless = 16384,
        LayerNative = 32768,
        Wmts = 65536,
        Dim2 = 131072,
        Dim3 = 262144,
        /// <summary>
        /// Cached is 524288, which is 2 to the power 19. The next free bit is 1048576, and int has
        /// room up to bit 30 before the sign bit.
        /// </summary>
        Cached = 524288
    } // DRAROVEL_LayerSubType

    /// <summary>
    /// None is 0 and is the default for an unset field.
    /// </summary>
    public enum DRAROVEL_LayerTiledMode
    {
        None = 0,
        Tiles = 1,
        Complete = 2
    } // DRAROVEL_LayerTiledMode

    /// <summary>
    /// Default is 0, so an unset field selects it.
    /// </summary>
    public enum DRAROVEL_LegendIconStyle
    {
        Default = 0,
        Rectangular = 1
    } // DRAROVEL_LegendIconStyle

    /// <summary>
    /// Marker is 0, and that is what an uninitialised field selects.
    /// </summary>
    public enum DRAROVEL_LegendIconType
    {
        Marker = 0,
        Line = 1,
        Area = 2,
        Label = 3,
        Chart = 4
    } // DRAROVEL_LegendIconType

    /// <summary>
    /// Empty is 0, so an uninitialised item type is Empty.
    /// </summary>
    public enum DRAROVEL_LegendItemType
    {
        Empty = 0,
        Layer = 1,
        Group = 2,
        Params = 3
    } // DRAROVEL_LegendItemType

    /// <summary>
    /// Both endpoints are held by value, so a copied line is independent of the original.
    /// </summary>
    public struct DRAROVEL_Line
    {
        public DRAROVEL_Point A;
        public DRAROVEL_Point B;
    } // DRAROVEL_Line

    /// <summary>
    /// The same value semantics apply as in DRAROVEL_Line, with 3D endpoints.
    /// </summary>
    public struct DRAROVEL_Line3D
    {
        public DRAROVEL_Point3D A;
        public DRAROVEL_Point3D B;
    } // DRAROVEL_Line3D

    /// <summary>
    /// Flat is 0 and is the default cap.
    /// </summary>
    public enum DRAROVEL_LineCap
    {
        Flat = 0,
        Square = 1,
        Round = 2
    } // DRAROVEL_LineCap

    /// <summary>
    /// Bevel is 0 and Miter is 1. System.Drawing.Drawing2D.LineJoin numbers those two the other way
    /// round, so a numeric cast swaps them.
    /// </summary>
    public enum DRAROVEL_LineJoin
    {
        Bevel = 0,
        Miter = 1,
        Round = 2
    } // DRAROVEL_LineJoin

    public delegate void DRAROVEL_LocalizedNotificationProc ();

    /// <summary>
    /// None is 0, so a field that is never set means no lock.
    /// </summary>
    public enum DRAROVEL_Lock
    {
        None = 0,
        Extent = 1,
        Projection = 2,
        Internal = 3,
        Internal2 = 4
    } // DRAROVEL_Lock

    /// <summary>
    /// Error is 0, so an uninitialised logger type reads as Error.
    /// </summary>
    public enum DRAROVEL_LoggerType
    {
        Error = 0,
        Warning = 1,
        Message = 2,
        Trace = 3
    } // DRAROVEL_LoggerType

    /// <summary>
    /// X and Y are separate DRAROVEL_Zone values held by value.
    /// </summary>
    public struct DRAROVEL_MapZone
    {
        public DRAROVEL_Zone X;
        public DRAROVEL_Zone Y;
    } // DRAROVEL_MapZone

    /// <summary>
    /// Box is 0 and is the marker an unset field gives.
    /// </summary>
    public enum DRAROVEL_MarkerStyle
    {
        Box = 0,
        Circle = 1,
        Cross = 2,
        DiagCross = 3,
        TriangleUp = 4,
        TriangleDown = 5,
        TriangleLeft = 6,
        TriangleRight = 7
    } // DRAROVEL_MarkerStyle

    /// <summary>
    /// Most optional properties come as a Has flag followed by its value, so a default instance has
    /// every flag false and every value zero. Buffer and MaterialColors start null. A copy of the
    /// struct shares those arrays with the original.
    /// </summary>
    public struct DRAROVEL_Material
    {
        public DRAROVEL_CompressionType CompressionType;
        public bool HasColor;
        public DRAROVEL_Color Color;
        public bool HasEdgeColor;
        public DRAROVEL_Color EdgeColor;
        public bool HasEdgeWidth;
        public byte EdgeWidth;
        public bool HasTransparency;
        public byte Transparency;
        public bool HasShininess;
        public byte Shininess;
        public bool HasTextureMap;
        public byte Bpp;
        public int Width;
        public int Height;
        public int Size;
        public byte[] Buffer;
        public bool HasSharedTexture;
        public int SharedTextureIndex;
        public bool HasCullBackFaces;
        public bool HasMaterialColor;
        public DRAROVEL_SingleColor[] MaterialColors;
    } // DRAROVEL_Material

    /// <summary>
    /// Default is 0 and is the value of an unset field.
    /// </summary>
    public enum DRAROVEL_MultiUser
    {
        Default = 0,
        SingleUser = 1,
        MultiUser = 2
    } // DRAROVEL_MultiUser

    /// <summary>
    /// Not is 0, so a field that is never set reads as Not.
    /// </summary>
    public enum DRAROVEL_NetworkCandidate
    {
        Not = 0,
        New = 1,
        Already = 2
    } // DRAROVEL_NetworkCandidate

    /// <summary>
    /// The names are lower case, so ToString yields "node", "way" and "relation". Enum.Parse
    /// matches them case-sensitively unless told to ignore case.
    /// </summary>
    public enum DRAROVEL_OSMMemberType
    {
        node = 0,
        way = 1,
        relation = 2
    } // DRAROVEL_OSMMemberType

    /// <summary>
    /// Car is 0 and is the default profile.
    /// </summary>
    public enum DRAROVEL_OSMRoutingProfile
    {
        Car = 0,
        Bike = 1,
        Foot = 2
    } // DRAROVEL_OSMRoutingProfile

    /// <summary>
    /// UpLeft is 0 here, while DRAROVEL_LabelPosition gives UpLeft the value 2. The two enums
    /// cannot be cast into each other.
    /// </summary>
    public enum DRAROVEL_OffsetPosition
    {
        UpLeft = 0,
        UpRight = 1,
        DownLeft = 2,
        DownRight = 3
    } // DRAROVEL_OffsetPosition

    /// <summary>
    /// The handler receives only the extent, with no sender, and returns nothing.
    /// </summary>
    public delegate void DRAROVEL_OnExtentEvent (DRAROVEL_Extent _extent);

    /// <summary>
    /// Select | Edit is 3. No member is 0, so an empty set has no name.
    /// </summary>
    [Flags]
    public enum DRAROVEL_OperationType
    {
        Select = 1,
        Edit = 2
    } // DRAROVEL_OperationType

    /// <summ ary>
    ///   PageSize entry definition structure.
    /// </summ ary>
    public struct DRAROVEL_PageSizeEntry
    {
        /// <summ ary>
        ///   PaperSize name.
        /// </summ ary>
        public string Name;
        /// <summ ary>
        ///   Page size in units.
        /// </summ ary>
        public System.Drawing.Point PageSize ;
        /// <summ ary>
        ///   Print area regarding margins.
        /// </summ ary>
        public System.Drawing.Rectangle PrintArea ;
        /// <summ ary>
        ///   Pixel per inch resolution.
        /// </summ ary>
        public int PPI;
    } // DRAROVEL_PageSizeEntry

    /// <summ ary>
    ///   Descriptor for the sorting operation on object list.
    /// </summ ary>
    /// <param name="Item1">
    ///   first object to be sorted
    /// </param>
    /// <param name="Item2">
    ///   second object to be sorted
    /// </param>
    /// <returns>
    ///   -1 if Item1 is before Item2; 0 if this is the same object; 1 if Item1
    ///   is after Item2
    /// </returns>
    public delegate int DRAROVEL_ObjectListSortCompare (object Item1 , object Item2);

    /// <summary>
    /// PartType is stored as an int, so it can hold any number, including ones outside
    /// DRAROVEL_PartType.
    /// </summary>
    public struct DRAROVEL_PartDescriptor
    {
        public int PartType;
        public int LevelOfDetail;
        public int Priority;
        public int Material;
    } // DRAROVEL_PartDescriptor

    /// <summary>
    /// Each member is its own bit, from 1 up to 64, and they combine by OR. For example, OuterRing
    /// | FirstRing is 20. No member is 0.
    /// </summary>
    [Flags]
    public enum DRAROVEL_PartType
    {
        TriangleStrip = 1,
        TriangleFan = 2,
        OuterRing = 4,
        InnerRing = 8,
        FirstRing = 16,
        Ring = 32,
        Triangle = 64
    } // DRAROVEL_PartType

    /// <summary>
    /// Solid is 0 and is the default for an unset field.
    /// </summary>
    public enum DRAROVEL_PenStyle
    {
        Solid = 0,
        Dash = 1,
        Dot = 2,
        DashDot = 3,
        DashDotDot = 4,
        Clear = 5
    } // DRAROVEL_PenStyle

    /// <summary>
    /// The handler receives only the message text.
    /// </summary>
    public delegate void DRAROVEL_PipelineMessageEvent (string _message);

    /// <summary>
    /// String is 0, so an unset parameter type reads as String.
    /// </summary>
    public enum DRAROVEL_PipelineParameterType
    {
        String = 0,
        Int = 1,
        Float = 2,
        Boolean = 3
    } // DRAROVEL_PipelineParameterType

    /// <summary>
    /// Unknown is 0 and is the default coding.
    /// </summary>
    public enum DRAROVEL_PixelBandCoding
    {
        Unknown = 0,
        Palette = 1,
        Integer = 2,
        Cardinal = 3,
        Float = 4
    } // DRAROVEL_PixelBandCoding

    /// <summary>
    /// Unknown is 0, so an unset band content is Unknown.
    /// </summary>
    public enum DRAROVEL_PixelBandContent
    {
        Unknown = 0,
        Alpha = 1,
        Red = 2,
        Green = 3,
        Blue = 4,
        Photo = 5,
        Dem = 6
    } // DRAROVEL_PixelBandContent

    /// <summary>
    /// Unknown is 0 and is the default set.
    /// </summary>
    public enum DRAROVEL_PixelBandSet
    {
        Unknown = 0,
        Rgb = 1,
        Argb = 2,
        Greyscale = 3,
        Negative = 4,
        Dem = 5
    } // DRAROVEL_PixelBandSet

    /// <summary>
    /// RGB is 0 and is the default colour space.
    /// </summary>
    public enum DRAROVEL_PixelFilterColorSpace
    {
        RGB = 0,
        HSL = 1
    } // DRAROVEL_PixelFilterColorSpace

    /// <summary>
    /// Custom is 24, between the line detectors and the sharpen masks, which are 25 to 27. A range
    /// test such as value &lt;= 23 excludes the sharpen masks along with Custom.
    /// </summary>
    public enum DRAROVEL_PixelFilterMaskType
    {
        LowPass3x3 = 0,
        LowPass5x5 = 1,
        LowPass7x7 = 2,
        HighPass3x3 = 3,
        HighPass5x5 = 4,
        HighPass7x7 = 5,
        Gaussian3x3 = 6,
        Gaussian5x5 = 7,
        Gaussian7x7 = 8,
        Laplacian3x3 = 9,
        Laplacian5x5 = 10,
        GradientNorth = 11,
        GradientEast = 12,
        GradientSouth = 13,
        GradientWest = 14,
        GradientNorthwest = 15,
        GradientNortheast = 16,
        GradientSouthwest = 17,
        GradientSoutheast = 18,
        PointDetector = 19,
        LineDetectorHorizontal = 20,
        LineDetectorVertical = 21,
        LineDetectorLeftDiagonal = 22,
        LineDetectorRightDiagonal = 23,
        Custom = 24,
        Sharpen3x3 = 25,
        Sharpen5x5 = 26,
        Sharpen7x7 = 27
    } // DRAROVEL_PixelFilterMaskType

    /// <summary>
    /// Custom is the last value, 7. The named shapes run from 0 to 6.
    /// </summary>
    public enum DRAROVEL_PixelFilterStructuringElementType
    {
        Square = 0,
        Diamond = 1,
        Disk = 2,
        LineHorizontal = 3,
        LineVertical = 4,
        LineLeftDiagonal = 5,
        LineRightDiagonal = 6,
        Custom = 7
    } // DRAROVEL_PixelFilterStructuringElementType

    /// <summary>
    /// Bit1 is 0, so an unset format reads as one bit per pixel.
    /// </summary>
    public enum DRAROVEL_PixelFormat
    {
        Bit1 = 0,
        Bit4 = 1,
        Bit8 = 2,
        RGB = 3,
        ARGB = 4,
        Custom = 5
    } // DRAROVEL_PixelFormat

    /// <summary>
    /// The pixels come as one flat int array. _output is a ref parameter, so a handler can swap in
    /// its own array.
    /// </summary>
    public delegate bool DRAROVEL_PixelOperation (object _layer, DRAROVEL_Extent _extent, int[] _source, ref int[] _output, int _width, int _height);

    /// <summary>
    /// GRID is 6 here but 5 in DRAROVEL_PixelSubFormat, and BMP is 0 here but 1 there. Converting
    /// between the two enums needs a mapping, not a cast.
    /// </summary>
    public enum DRAROVEL_PixelStoreType
    {
        BMP = 0,
        JPEG24 = 1,
        JPEG8 = 2,
        PNG24 = 3,
        PNG8 = 4,
        PNG32 = 5,
        GRID = 6
    } // DRAROVEL_PixelStoreType

    /// <summary>
    /// None is 0 and is the default.
    /// </summary>
    public enum DRAROVEL_PixelSubFormat
    {
        None = 0,
        BMP = 1,
        JPEG = 2,
        PNG = 3,
        JP2 = 4,
        GRID = 5
    } // DRAROVEL_PixelSubFormat

    /// <summary>
    /// Mean, IDW and NearestNeighbor are 5, 7 and 8 here. In DRAROVEL_PointCloudFormula the same
    /// names are 1, 2 and 3, so casting between the two enums changes the meaning.
    /// </summary>
    public enum DRAROVEL_PointCloudAssignment
    {
        Count = 0,
        First = 1,
        Last = 2,
        Min = 3,
        Max = 4,
        Mean = 5,
        Range = 6,
        IDW = 7,
        NearestNeighbor = 8
    } // DRAROVEL_PointCloudAssignment

    /// <summary>
    /// DefaultValue is 0, so it is the formula an unset field picks.
    /// </summary>
    public enum DRAROVEL_PointCloudFormula
    {
        DefaultValue = 0,
        Mean = 1,
        IDW = 2,
        NearestNeighbor = 3,
        Triangulation = 4
    } // DRAROVEL_PointCloudFormula

    /// <summary>
    /// Mouse is 0 and is the default pointer mode.
    /// </summary>
    public enum DRAROVEL_PointerMode
    {
        Mouse = 0,
        Pen = 1,
        Touch = 2
    } // DRAROVEL_PointerMode

    /// <summary>
    /// Each value is one less than its name's ordinal, so Third is 2. Code needing the order as a
    /// number must add 1.
    /// </summary>
    public enum DRAROVEL_PolynomialOrder
    {
        First = 0,
        Second = 1,
        Third = 2
    } // DRAROVEL_PolynomialOrder

    /// <summary>
    /// Members start at 1, so default(DRAROVEL_PrintLayoutAnchor), which is 0, matches no named anchor.
    /// An uninitialised field therefore holds an unnamed value.
    /// </summary>
    public enum DRAROVEL_PrintLayoutAnchor
    {
        aLeftMargin = 1,
        aTopMargin = 2,
        aRightMargin = 3,
        aBottomMargin = 4,
        aLeftBorder = 5,
        aTopBorder = 6,
        aRightBorder = 7,
        aBottomBorder = 8
    } // DRAROVEL_PrintLayoutAnchor

    /// <summary>
    /// Scale is 0 and is the default control type.
    /// </summary>
    public enum DRAROVEL_PrintLayoutControlType
    {
        Scale = 0,
        NorthArrow = 1,
        Legend = 2
    } // DRAROVEL_PrintLayoutControlType

    /// <summary>
    /// Box is 0, and an uninitialised element type is Box.
    /// </summary>
    public enum DRAROVEL_PrintLayoutElementType
    {
        Box = 0,
        Map = 1,
        Legend = 2,
        Scale = 3,
        NorthArrow = 4,
        Graphic = 5,
        Text = 6,
        Frame = 7,
        Page = 8
    } // DRAROVEL_PrintLayoutElementType

    /// <summary>
    /// uCm is 0, so an unset unit means centimetres.
    /// </summary>
    public enum DRAROVEL_PrintLayoutUnits
    {
        uCm = 0,
        uMm = 1,
        uIn = 2,
        uPt = 3,
        uPx = 4
    } // DRAROVEL_PrintLayoutUnits

    /// <summary>
    /// The three bytes sit in memory in the order blue, green, red, with no padding. The struct is
    /// 3 bytes, which is the RGBTRIPLE layout used by Windows bitmaps.
    /// </summary>
    public struct DRAROVEL_RGBTriple
    {
        public byte rgbtBlue;
        public byte rgbtGreen;
        public byte rgbtRed;
    } // DRAROVEL_RGBTriple

    /// <summary>
    /// Value is 0 and is the default.
    /// </summary>
    public enum DRAROVEL_ReclassificationType
    {
        Value = 0,
        Range = 1
    } // DRAROVEL_ReclassificationType

    /// <summary>
    /// Two ints, 8 bytes, with no padding.
    /// </summary>
    public struct DRAROVEL_RecordSHX
    {
        public int Offset;
        public int ContentLength;
    } // DRAROVEL_RecordSHX

    public struct DRAROVEL_RecordTAB_ID
    {
        public int Offset;
    } // DRAROVEL_RecordTAB_ID

    /// <summary>
    /// The byte is followed by three ints. Default sequential layout pads 3 bytes after RecordType,
    /// so the marshaled record is 16 bytes, not 13.
    /// </summary>
    public struct DRAROVEL_RecordTAB_MAP
    {
        public byte RecordType;
        public int RecordNumber;
        public int CenterX;
        public int CenterY;
    } // DRAROVEL_RecordTAB_MAP

    /// <summary>
    /// Local is 0 and is what an unset field holds.
    /// </summary>
    public enum DRAROVEL_RegisteredFormatType
    {
        Local = 0,
        Server = 1,
        Protocol = 2
    } // DRAROVEL_RegisteredFormatType

    /// <summary>
    /// The numbering differs from DRAROVEL_FileType: Vector is 0 here but 4 there. The two cannot
    /// be cast into each other.
    /// </summary>
    public enum DRAROVEL_RegisteredLayerType
    {
        Vector = 0,
        Pixel = 1,
        Grid = 2,
        Project = 3,
        Vector3D = 4
    } // DRAROVEL_RegisteredLayerType

    /// <summary>
    /// Read is 0 and is the default operation.
    /// </summary>
    public enum DRAROVEL_RegisteredOperationType
    {
        Read = 0,
        Write = 1,
        Create = 2,
        Merge = 3
    } // DRAROVEL_RegisteredOperationType

    /// <summary>
    /// NumPoints and NumObjects are stored apart from TriLst. Nothing in the type keeps them in
    /// step with TriLst.Length.
    /// </summary>
    public struct DRAROVEL_Renderer3DColorTriangleListBuffer
    {
        public int NumPoints;
        public int NumObjects;
        public DRAROVEL_Renderer3DVertex[] TriLst;
    } // DRAROVEL_Renderer3DColorTriangleListBuffer

    public struct DRAROVEL_Renderer3DDemTriangleListBuffer
    {
        public int NumPoints;
        public int NumObjects;
        public DRAROVEL_Renderer3DVertex[] TriLst;
    } // DRAROVEL_Renderer3DDemTriangleListBuffer

    /// <summary>
    /// All ten arrays are null in a default instance.
    /// </summary>
    public struct DRAROVEL_Renderer3DMeshTransparencyInfo
    {
        public uint[] TCT;
        public uint[] TTT;
        public uint[] MPC;
        public uint[] MPT;
        public uint[] PCTR;
        public uint[] PCTW;
        public uint[] PTTR;
        public uint[] PTTW;
        public uint[] LT;
        public uint[] PT;
    } // DRAROVEL_Renderer3DMeshTransparencyInfo

    /// <summary>
    /// NumObjects is separate from PntLst.Length, and nothing here links them.
    /// </summary>
    public struct DRAROVEL_Renderer3DPointBuffer
    {
        public int NumObjects;
        public DRAROVEL_Renderer3DVertex[] PntLst;
    } // DRAROVEL_Renderer3DPointBuffer

    public struct DRAROVEL_Renderer3DPointListBuffer
    {
        public int NumPoints;
        public int NumObjects;
        public DRAROVEL_Renderer3DVertex[] PntLst;
    } // DRAROVEL_Renderer3DPointListBuffer

    /// <summary>
    /// Uid is 64-bit, and Selected defaults to false.
    /// </summary>
    public struct DRAROVEL_Renderer3DShapeSelectionInfo
    {
        public long Uid;
        public int Part;
        public int Offset;
        public DRAROVEL_Color Color;
        public bool Selected;
    } // DRAROVEL_Renderer3DShapeSelectionInfo

    /// <summary>
    /// Subset is a second array alongside TriLst. Both are null by default.
    /// </summary>
    public struct DRAROVEL_Renderer3DTextureTriangleListBuffer
    {
        public int NumPoints;
        public int NumObjects;
        public DRAROVEL_Renderer3DVertex[] TriLst;
        public int[] Subset;
    } // DRAROVEL_Renderer3DTextureTriangleListBuffer

    public struct DRAROVEL_Renderer3DVectorTileInfo
    {
        public int Count;
        public DRAROVEL_Renderer3DVertex[] Buffer;
    } // DRAROVEL_Renderer3DVectorTileInfo

    /// <summary>
    /// Two 12-byte Vector3 values plus three 4-byte fields give a 36-byte vertex. Every field
    /// starts on a multiple of 4, so Pack = 2 adds no padding, and the stride stays 36.
    /// </summary>
    [StructLayout( LayoutKind.Sequential, Pack = 2 )]
    public struct DRAROVEL_Renderer3DVertex
    {
        public global::SharpDX.Vector3 P;
        public global::SharpDX.Vector3 N;
        public uint Color;
        public float Tu;
        public float Tv;
    } // DRAROVEL_Renderer3DVertex

    /// <summary>
    /// The values start at 1, so a default-initialised field holds 0, which names no mode.
    /// </summary>
    public enum DRAROVEL_RendererMultipassMode
    {
        Line = 1,
        Outline = 2,
        Single = 3
    } // DRAROVEL_RendererMultipassMode

    /// <summary>
    /// Unknown is 0 and is the default layer type.
    /// </summary>
    public enum DRAROVEL_SDTSLayerType
    {
        Unknown = 0,
        Point = 1,
        Line = 2,
        Attr = 3,
        Poly = 4,
        Raster = 5
    } // DRAROVEL_SDTSLayerType

    /// <summary>
    /// Linear is 0 and is the default filter.
    /// </summary>
    public enum DRAROVEL_ScalingFilter
    {
        Linear = 0,
        Lanczos3 = 1
    } // DRAROVEL_ScalingFilter

    /// <summary>
    /// Null is bit 256, not 0. Testing for it needs the bit, and no member covers an empty set.
    /// Point | MultiPoint is 12.
    /// </summary>
    [Flags]
    public enum DRAROVEL_ShapeType
    {
        Unknown = 1,
        Deleted = 2,
        Point = 4,
        MultiPoint = 8,
        Arc = 16,
        Polygon = 32,
        Complex = 64,
        MultiPatch = 128,
        Null = 256
    } // DRAROVEL_ShapeType

    /// <summary>
    /// Four floats, 16 bytes, with no padding.
    /// </summary>
    public struct DRAROVEL_SingleColor
    {
        public float r;
        public float g;
        public float b;
        public float a;
    } // DRAROVEL_SingleColor

    /// <summary>
    /// Three floats, 12 bytes, with no padding.
    /// </summary>
    public struct DRAROVEL_SingleVector
    {
        public float X;
        public float Y;
        public float Z;
    } // DRAROVEL_SingleVector

    /// <summary>
    /// Degree is 0 and is the default unit.
    /// </summary>
    public enum DRAROVEL_SlopeUnit
    {
        Degree = 0,
        Percent = 1
    } // DRAROVEL_SlopeUnit

    /// <summary>
    /// The handler receives a field name and a cursor and returns an int.
    /// </summary>
    public delegate int DRAROVEL_SqlQueryBindFun (string _field, int _cursor);

    public delegate object DRAROVEL_SqlQueryFieldBindFun (object _shape, int _field, int _cursor);

    public delegate object DRAROVEL_SqlQueryFieldFun (long _uid, string _field);

    public delegate object DRAROVEL_SqlQueryStatFun (string _field, string _function);

    /// <summary>
    /// Average is 0, so an unset function reads as Average.
    /// </summary>
    public enum DRAROVEL_StatisticalFunction
    {
        Average = 0,
        Count = 1,
        CountMissings = 2,
        Max = 3,
        Majority = 4,
        Median = 5,
        Min = 6,
        Minority = 7,
        Percentile = 8,
        Range = 9,
        StandardDeviation = 10,
        Sum = 11,
        Variance = 12,
        Variety = 13,
        Unique = 14,
        Sample = 15
    } // DRAROVEL_StatisticalFunction

    /// <summary>
    /// Read is 0, so a mode field that is never assigned means Read.
    /// </summary>
    public enum DRAROVEL_StreamMode
    {
        Read = 0,
        Create = 1,
        Append = 2
    } // DRAROVEL_StreamMode

    /// <summary>
    /// Unknown is 0 and is the default subtype.
    /// </summary>
    public enum DRAROVEL_SubDataType
    {
        Unknown = 0,
        Native = 1,
        SdoGeometry = 2,
        SqlGeometry = 3,
        SqlGeography = 4
    } // DRAROVEL_SubDataType

    /// <summary>
    /// nRefCount is an int, and the remaining counts are bytes.
    /// </summary>
    public struct DRAROVEL_TABBrushDef
    {
        public int nRefCount;
        public byte nFillPattern;
        public byte bTransparentFill;
        public DRAROVEL_Color rgbFGColor;
        public DRAROVEL_Color rgbBGColor;
    } // DRAROVEL_TABBrushDef

    /// <summary>
    /// szFontName is null in a default instance.
    /// </summary>
    public struct DRAROVEL_TABFontDef
    {
        public int nRefCount;
        public string szFontName;
    } // DRAROVEL_TABFontDef

    /// <summary>
    /// nPixelWidth is a byte, from 0 to 255, while nPointWidth is an int.
    /// </summary>
    public struct DRAROVEL_TABPenDef
    {
        public int nRefCount;
        public byte nPixelWidth;
        public byte nLinePattern;
        public int nPointWidth;
        public DRAROVEL_Color rgbColor;
    } // DRAROVEL_TABPenDef

    /// <summary>
    /// nSymbolNo and nPointSize are ushort, limited to 65535.
    /// </summary>
    public struct DRAROVEL_TABSymbolDef
    {
        public int nRefCount;
        public ushort nSymbolNo;
        public ushort nPointSize;
        public byte nUnknownValue;
        public DRAROVEL_Color rgbColor;
    } // DRAROVEL_TABSymbolDef

    /// <summary>
    /// The handler receives one token and returns the string to use in its place.
    /// </summary>
    public delegate string DRAROVEL_TemplateProducerCallBack (string _token);

    /// <summary>
    /// Level, Column and Row are all zero in a default instance.
    /// </summary>
    public struct DRAROVEL_Tile
    {
        public int Level;
        public int Column;
        public int Row;
    } // DRAROVEL_Tile

    /// <summary>
    /// XPos and YPos are long, unlike Width and Height, which are int.
    /// </summary>
    public struct DRAROVEL_TilerRequest
    {
        public int Mode;
        public double Scale;
        public long XPos;
        public long YPos;
        public int Segment;
        public DRAROVEL_Extent Extent;
        public int Width;
        public int Height;
        public bool Primary;
    } // DRAROVEL_TilerRequest

    /// <summary>
    /// The bounds are 64-bit, like XPos and YPos in DRAROVEL_TilerRequest.
    /// </summary>
    public struct DRAROVEL_TilerScope
    {
        public DRAROVEL_Extent Extent;
        public double Scale;
        public long Left;
        public long Top;
        public long Right;
        public long Bottom;
    } // DRAROVEL_TilerScope

    /// <summary>
    /// Repaint is 0, so an unset state reads as Repaint.
    /// </summary>
    public enum DRAROVEL_TilerState
    {
        Repaint = 0,
        UpdateAll = 1,
        UpdateLabels = 2,
        NotDone = 3
    } // DRAROVEL_TilerState

    /// <summary>
    /// Union is 0 and is the default operation.
    /// </summary>
    public enum DRAROVEL_TopologyCombineType
    {
        Union = 0,
        Intersection = 1,
        Difference = 2,
        SymmetricalDifference = 3
    } // DRAROVEL_TopologyCombineType

    /// <summary>
    /// _ptg is passed by ref, so the handler writes the transformed point into the caller's
    /// variable. One handler serves both values of _forward.
    /// </summary>
    public delegate void DRAROVEL_TransformCustomProc (bool _forward, ref DRAROVEL_Point3D _ptg);

    /// <summary>
    /// The value arrives as object, with its field type passed alongside it.
    /// </summary>
    public delegate void DRAROVEL_VPFExecAddAttrEvent (string _name, DRAROVEL_FieldType _type, object _val);

    /// <summary>
    /// The point is passed by value, so changes the handler makes do not reach the caller.
    /// </summary>
    public delegate void DRAROVEL_VPFExecAddCoordEvent (DRAROVEL_Point3D _ptg);

    public delegate void DRAROVEL_VPFExecAddPartEvent ();

    public delegate void DRAROVEL_VPFExecEndShapeEvent ();

    /// <summary>
    /// The handler receives the shape type and dimension before any coordinates.
    /// </summary>
    public delegate void DRAROVEL_VPFExecNewShapeEvent (DRAROVEL_ShapeType _shp_type, DRAROVEL_DimensionType _dim);

    /// <summary>
    /// The handler receives the name, caption, path and shape type, and returns nothing.
    /// </summary>
    public delegate void DRAROVEL_VPFExecSetLayerEvent (string _name, string _caption, string _path, DRAROVEL_ShapeType _shpType);

    public delegate void DRAROVEL_HierarchyGroupEvent (object _sender, DRAROVEL_HierarchyGroupEventArgs _e);

    /// <summary>
    /// The handler receives the node, with no sender.
    /// </summary>
    public delegate void DRAROVEL_OnNodeEvent (DRAROVEL_OSMNode _node);

    public delegate void DRAROVEL_OnRelationEvent (DRAROVEL_OSMRelation _relation);

    public delegate void DRAROVEL_OnWayEvent (DRAROVEL_OSMWay _way);

    public delegate void DRAROVEL_PaintExceptionEvent (object _sender, DRAROVEL_PaintExceptionEventArgs _e);

    public delegate void DRAROVEL_SetUpEvent (object _sender, DRAROVEL_SetUpEventArgs _e);

    /// <summary>
    /// This follows the sender-plus-arguments pattern of the other event delegates in the file.
    /// </summary>
    public delegate void DRAROVEL_ReadWriteEvent (object _sender, DRAROVEL_ReadWriteEventArgs _e);

} // namespace LorlaRel.RENNORIX
