/*
 * Declares the shared value types, static holder slots, delegate signatures, bit constants and
 * Win32/OpenGL imports that code elsewhere in the program can reach. Each holder class is one
 * process-wide mutable slot with no locking, so a write through it is seen by every later reader
 * on any thread. The structs are copied whole on assignment or when passed by value: their array
 * and object fields stay shared between copies, while their numeric fields do not. The types
 * marked with explicit layout or a calling convention are shaped for native interop, where field
 * order, packing and pointer width decide what the native side reads. The OpenGL imports form a
 * chain: a device context comes from GetDC, gets a pixel format through ChoosePixelFormat and
 * SetPixelFormat, then backs a context from wglCreateContext that wglMakeCurrent binds. Teardown
 * runs in reverse through wglMakeCurrent, wglDeleteContext and ReleaseDC.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Internal
{
   /// <summary>
   /// The holder only stores a reference. It neither creates nor disposes the stream, so assigning
   /// a new Value drops the old stream without closing it, and closing stays with whoever put it
   /// there.
   /// </summary>
   internal static class MemoryStreamHolder
   {
      public static System.IO.MemoryStream Value;
   }

   internal static class StreamReaderHolder
   {
      public static System.IO.StreamReader Value;
   }

   internal static class CharSetHolder
   {
      public static BranoMex.Elements.System.Set<char> Value;
   }

   internal static class GuidHolder
   {
      public static System.Guid Value;
   }

   /// <summary>
   /// Each numbered pointer holder has its own static field, so PointerHolder1 and PointerHolder2
   /// never alias. An nint is 4 bytes in a 32-bit process and 8 in a 64-bit one, and it reads as
   /// zero until something assigns it.
   /// </summary>
   internal static class PointerHolder1
   {
      public static nint Value;
   }

   internal static class PointerHolder2
   {
      public static nint Value;
   }

   internal static class PointerHolder3
   {
      public static nint Value;
   }

   internal static class PointerHolder4
   {
      public static nint Value;
   }

   internal static class PointerHolder5
   {
      public static nint Value;
   }

   internal static class PointerHolder6
   {
      public static nint Value;
   }

   internal static class IntHolder1
   {
      public static int Value;
   }

   internal static class PointerHolder7
   {
      public static nint Value;
   }

   internal static class PointerHolder8
   {
      public static nint Value;
   }

   internal static class PointerHolder9
   {
      public static nint Value;
   }

   internal static class PointerHolder10
   {
      public static nint Value;
   }

   internal static class PointerHolder11
   {
      public static nint Value;
   }

   internal static class PointerHolder12
   {
      public static nint Value;
   }

   /// <summary>
   /// Point is a struct, so Value holds the coordinates themselves. A copy read out of the field
   /// does not write back, but PointHolder1.Value.X = 5 edits the stored value in place because a
   /// static field is a variable.
   /// </summary>
   internal static class PointHolder1
   {
      public static System.Drawing.Point Value;
   }

   internal static class PointFHolder1
   {
      public static System.Drawing.PointF Value;
   }

   internal static class PointHolder2
   {
      public static System.Drawing.Point Value;
   }

   internal static class PointFHolder2
   {
      public static System.Drawing.PointF Value;
   }

   internal static class RectangleHolder
   {
      public static System.Drawing.Rectangle Value;
   }

   internal static class UIntHolder
   {
      public static uint Value;
   }

   /// <summary>
   /// Before any assignment this reads as 0, which is SeekOrigin.Begin, so an unset slot cannot be
   /// told apart from one deliberately set to Begin.
   /// </summary>
   internal static class SeekOriginHolder
   {
      public static System.IO.SeekOrigin Value;
   }

   internal static class ShortHolder
   {
      public static short Value;
   }

   /// <summary>
   /// A value type stored here is boxed. Reading it back needs a cast to the exact boxed type:
   /// unboxing an int slot as long throws InvalidCastException.
   /// </summary>
   internal static class ObjectHolder1
   {
      public static System.Object Value;
   }

   internal static class ObjectHolder2
   {
      public static System.Object Value;
   }

   internal static class IntHolder2
   {
      public static int Value;
   }

   internal static class IntHolder3
   {
      public static int Value;
   }

   /// <summary>
   /// A generic static class gets a separate field for each type argument, so
   /// EnumeratorHolder&lt;int&gt;.Value and EnumeratorHolder&lt;string&gt;.Value are independent
   /// slots. Storing an enumerator neither advances nor disposes it.
   /// </summary>
   internal static class EnumeratorHolder<T>
   {
      public static System.Collections.Generic.IEnumerator<T> Value;
   }

   internal static class ListHolder
   {
      public static LorlaRel.RTL.TListEx Value;
   }

   /// <summary>
   /// Marshalled to a native function pointer, this delegate is called with the cdecl convention.
   /// The managed delegate instance must stay referenced for as long as native code may call the
   /// pointer, or the garbage collector can reclaim it and leave the pointer dangling.
   /// </summary>
   [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
   internal delegate void SqlFinalCallback(nint _ctx);

   /// <summary>
   /// In default(TextRecord) every string field is null and every int is 0, so readers that accept
   /// unfilled records must handle null text.
   /// </summary>
   internal struct TextRecord
   {
      internal int Number;
      internal string Text1;
      internal string Text2;
      internal string Text3;
      internal string Text4;
      internal string Text5;
      internal int Value1;
      internal int Value2;
      internal int Value3;
      internal string Text6;
   }

   internal struct IntBounds
   {
      internal int Left;
      internal int Top;
      internal int Right;
      internal int Bottom;
   }

   #region BufferRegion
   /// <summary>
   /// Pack = 1 removes padding, but nuint still follows pointer width: the struct is 16 bytes in a
   /// 64-bit process and 8 in a 32-bit one.
   /// </summary>
   [StructLayout(LayoutKind.Sequential, Pack = 1)]
   internal struct BufferRegion
   {
      internal nuint Origin;
      internal nuint Size;
   }
   #endregion

   internal struct KeyValueText
   {
      internal string Key;
      internal string Value;
   }

   /// <summary>
   /// Copies of this struct share the same Texture object, so disposing it through one copy affects
   /// them all. Width and Height are stored separately, and nothing here keeps them in step with
   /// the texture.
   /// </summary>
   internal struct TextureEntry
   {
      internal int Width;
      internal int Height;
      internal SharpDX.Direct3D9.Texture Texture;
   }

   internal struct TableRecord
   {
      internal uint Tag;
      internal uint CheckSum;
      internal uint Offset;
      internal uint Length;
   }

   /// <summary>
   /// The array and the count travel separately, and nothing in the signature ties _count to
   /// _arg.Length.
   /// </summary>
   internal delegate System.Object ArgumentsFunction(System.Object[] _arg, int _count);

   internal struct NameValueText
   {
      public string Name;
      public string Value;
   }

   internal struct TextSet15
   {
      internal string Text1;
      internal string Text2;
      internal string Text3;
      internal string Text4;
      internal string Text5;
      internal string Text6;
      internal string Text7;
      internal string Text8;
      internal string Text9;
      internal string Text10;
      internal string Text11;
      internal string Text12;
      internal string Text13;
      internal bool Flag1;
      internal bool Flag2;
   }

   /// <summary>
   /// Count is kept apart from Items, and nothing in the struct keeps Count equal to Items.Length
   /// or keeps Items non-null.
   /// </summary>
   internal struct ItemArray
   {
      internal int Count;
      internal zaS[] Items;
   }

   /// <summary>
   /// This delegate has the same shape as SqlStepCallback, but the two are distinct delegate types,
   /// so an instance of one cannot be assigned to a variable of the other without wrapping.
   /// </summary>
   [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
   internal delegate void SqlFunctionCallback(nint _ctx, int _nargs, nint _args);

   internal delegate void McuOffsetHandler(int _offset_mcu);

   #region ByteQuad
   /// <summary>
   /// CLSCompliant(false) on an internal type has no effect on checking: the compiler checks CLS
   /// compliance only on members visible outside the assembly.
   /// </summary>
   [CLSCompliant(false)]
   internal struct ByteQuad
   {
      internal byte Byte0;
      internal byte Byte1;
      internal byte Byte2;
      internal byte Byte3;
   }
   #endregion

   /// <summary>
   /// Value is an object, so a numeric Value is boxed, and copies of KindValue share that one box.
   /// </summary>
   internal struct KindValue
   {
      internal QX2 Kind;
      internal System.Object Value;
   }

   internal struct EncodingRecord
   {
      internal ushort PlatformId;
      internal ushort EncodingId;
      internal uint Offset;
   }

   /// <summary>
   /// Under the default sequential layout in a 64-bit process, the 4-byte Id is followed by 4
   /// padding bytes so that Handle starts at offset 8, which makes the struct 16 bytes. In a 32-bit
   /// process it is 8 bytes.
   /// </summary>
   internal struct HandleWithId
   {
      public uint Id;
      public nint Handle;
   }
   #region UIntFloatPair
   [CLSCompliant(false)]
   internal struct UIntFloatPair
   {
      internal uint Key;
      internal float Value;
   }
   #endregion

   internal struct IntTriple
   {
      internal int First;
      internal int Second;
      internal int Third;
   }

   /// <summary>
   /// The ten Panose bytes and four vendor bytes are separate fields rather than arrays. This
   /// leaves the struct with no reference fields, so one assignment copies everything and
   /// default(Os2Table) allocates nothing.
   /// </summary>
   internal struct Os2Table
   {
      internal ushort Version;
      internal short AverageCharWidth;
      internal ushort WeightClass;
      internal ushort WidthClass;
      internal short TypeFlags;
      internal short SubscriptXSize;
      internal short SubscriptYSize;
      internal short SubscriptXOffset;
      internal short SubscriptYOffset;
      internal short SuperscriptXSize;
      internal short SuperscriptYSize;
      internal short SuperscriptXOffset;
      internal short SuperscriptYOffset;
      internal short StrikeoutSize;
      internal short StrikeoutPosition;
      internal short FamilyClass;
      internal byte Panose0;
      internal byte Panose1;
      internal byte Panose2;
      internal byte Panose3;
      internal byte Panose4;
      internal byte Panose5;
      internal byte Panose6;
      internal byte Panose7;
      internal byte Panose8;
      internal byte Panose9;
      internal uint UnicodeRange1;
      internal uint UnicodeRange2;
      internal uint UnicodeRange3;
      internal uint UnicodeRange4;
      internal sbyte VendorId0;
      internal sbyte VendorId1;
      internal sbyte VendorId2;
      internal sbyte VendorId3;
      internal ushort Selection;
      internal ushort FirstCharIndex;
      internal ushort LastCharIndex;
   }

   internal struct DoublePair
   {
      internal double X;
      internal double Y;
   }

   internal struct VectorPair
   {
      internal LorlaRel.RENNORIX.DRAROVEL_SingleVector First;
      internal LorlaRel.RENNORIX.DRAROVEL_SingleVector Second;
   }

   internal struct GlyphPoint
   {
      internal int X;
      internal int Y;
   }

   /// <summary>
   /// Points, Extent and Patches are nested structs copied wholesale with the record. The Point3D
   /// arrays inside Points and Patches are still shared between copies, so editing an element
   /// through one copy shows in the others.
   /// </summary>
   internal struct GeometryRecord
   {
      internal int Kind;
      internal PointList3D Points;
      internal Extent3D Extent;
      internal xCK Part1;
      internal zCH Part2;
      internal PatchData Patches;
   }

   /// <summary>
   /// ContourInfo is passed by value, so the callee gets its own copy: changes it makes to Count,
   /// Value or Flag do not reach the caller, while Levels and Owner still refer to the caller's
   /// objects.
   /// </summary>
   internal delegate bool ContourWriter(double _level, int _points, float[] _adfX, float[] _adfY, ContourInfo _info);

   #region Vector2F
   [CLSCompliant(false)]
   internal struct Vector2F
   {
      internal float X;
      internal float Y;
   }
   #endregion

   #region Vector4F
   /// <summary>
   /// With only float fields there is no padding: Vector2F is 8 bytes, Vector3F 12 and Vector4F 16.
   /// </summary>
   [CLSCompliant(false)]
   internal struct Vector4F
   {
      internal float X;
      internal float Y;
      internal float Z;
      internal float W;
   }
   #endregion

   internal struct IntRectangle
   {
      public int X;
      public int Y;
      public int Width;
      public int Height;
   }

   [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
   internal delegate void SqlStepCallback(nint _ctx, int _nargs, nint _args);

   /// <summary>
   /// Snap is copied by value with the struct, but Designer and Control are references. Every copy
   /// of PrintLayoutState therefore points at the same form and control.
   /// </summary>
   internal struct PrintLayoutState
   {
      internal LorlaRel.RENNORIX.DRAROVEL_PrintLayoutSnap Snap;
      internal bool Flag1;
      internal bool Flag2;
      internal LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintTemplateDesignerForm Designer;
      internal Control Control;
      internal bool Flag3;
   }

   /// <summary>
   /// Under sequential layout in a 64-bit process, Kind sits at offset 0 and Flags at 1, then 6
   /// padding bytes push Value to offset 8, for 16 bytes in all.
   /// </summary>
   internal struct ByteByteLong
   {
      internal byte Kind;
      internal byte Flags;
      internal ulong Value;
   }

   internal struct IntPair
   {
      internal int First;
      internal int Second;
   }

   /// <summary>
   /// Five 16-bit fields give 10 bytes with no padding.
   /// </summary>
   internal struct GlyphHeader
   {
      internal short NumberOfContours;
      internal short XMin;
      internal short YMin;
      internal short XMax;
      internal short YMax;
   }

   internal struct CharacterRange
   {
      internal uint First;
      internal uint Last;
   }

   internal struct NameCaption
   {
      public string Name;
      public string Caption;
   }

   #region UIntPointerPairs
   /// <summary>
   /// Without explicit packing in a 64-bit process, each uint Id gets 4 padding bytes before its
   /// nint, so each pair takes 16 bytes and all seven take 112. In a 32-bit process a pair takes 8
   /// bytes and the struct 56.
   /// </summary>
   [CLSCompliant(false)]
   internal struct UIntPointerPairs
   {
      internal uint Id1;
      internal nint Pointer1;
      internal uint Id2;
      internal nint Pointer2;
      internal uint Id3;
      internal nint Pointer3;
      internal uint Id4;
      internal nint Pointer4;
      internal uint Id5;
      internal nint Pointer5;
      internal uint Id6;
      internal nint Pointer6;
      internal uint Id7;
      internal nint Pointer7;
   }
   #endregion

   /// <summary>
   /// This has the same parameters as System.EventHandler but is a separate delegate type, so an
   /// EventHandler instance cannot be assigned to it directly.
   /// </summary>
   internal delegate void SenderEventHandler(System.Object _sender, System.EventArgs _args);

   internal delegate void LineBufferHandler(float[] _buffer, int _offset, int _linenr, System.Object _obj);

   /// <summary>
   /// Wrapping one nint in its own struct gives a distinct type with the size of a pointer (4 or 8
   /// bytes). One handle kind then cannot be passed where another is expected without an explicit
   /// field access.
   /// </summary>
   internal struct Handle1
   {
      public nint Value;
   }

   internal struct Matrix3x3
   {
      internal double M11;
      internal double M12;
      internal double M13;
      internal double M21;
      internal double M22;
      internal double M23;
      internal double M31;
      internal double M32;
      internal double M33;
   }

   internal struct IdText
   {
      internal int Id;
      internal string Text;
   }

   /// <summary>
   /// SimpleAction and SimpleProc share an identical signature but are separate types, so neither
   /// converts implicitly to the other.
   /// </summary>
   internal delegate void SimpleAction();

   /// <summary>
   /// Header is copied with the record, but Points is an array shared by every copy, and nothing
   /// ties its length to Header.NumberOfContours.
   /// </summary>
   internal struct GlyphRecord
   {
      internal int Index;
      internal ushort Advance;
      internal int Offset;
      internal GlyphHeader Header;
      internal z7G Outline;
      internal GlyphPoint[] Points;
   }

   internal struct OptionsRecord
   {
      internal int Value1;
      internal bool Flag1;
      internal int Value2;
      internal bool Flag2;
      internal int Value3;
      internal bool Flag3;
      internal int Value4;
      internal double Factor;
   }

   internal struct IndexedPoint
   {
      internal int Index;
      internal double Distance;
      internal LorlaRel.RENNORIX.DRAROVEL_Point Point;
   }

   internal struct DoubleTriple
   {
      internal double X;
      internal double Y;
      internal double Z;
   }

   internal struct IndexedXY
   {
      internal int Index;
      internal double X;
      internal double Y;
   }

   internal struct ByteArrayPair
   {
      internal byte[] First;
      internal byte[] Second;
   }

   internal struct ShortBounds
   {
      internal short Left;
      internal short Top;
      internal short Right;
      internal short Bottom;
   }

   internal delegate void SimpleProc();

   #region ImageFormat
   /// <summary>
   /// Two uints with Pack = 1 come to exactly 8 bytes, the same as natural alignment would give.
   /// </summary>
   [StructLayout(LayoutKind.Sequential, Pack = 1)]
   internal struct ImageFormat
   {
      internal uint ChannelOrder;
      internal uint ChannelDataType;
   }
   #endregion

   /// <summary>
   /// This struct is passed by ref to ChoosePixelFormat and SetPixelFormat, so its field order and
   /// widths are the layout the native calls read. Reordering fields or changing a type would shift
   /// every later field.
   /// </summary>
   internal struct PixelFormatDescriptor
   {
      public ushort Size;
      public ushort Version;
      public uint Flags;
      public byte PixelType;
      public byte ColorBits;
      public byte RedBits;
      public byte RedShift;
      public byte GreenBits;
      public byte GreenShift;
      public byte BlueBits;
      public byte BlueShift;
      public byte AlphaBits;
      public byte AlphaShift;
      public byte AccumBits;
      public byte AccumRedBits;
      public byte AccumGreenBits;
      public byte AccumBlueBits;
      public byte AccumAlphaBits;
      public byte DepthBits;
      public byte StencilBits;
      public byte AuxBuffers;
      public byte LayerType;
      public byte Reserved;
      public uint LayerMask;
      public uint VisibleMask;
      public uint DamageMask;
   }

   internal struct ContourInfo
   {
      internal System.Object Owner;
      internal double[] Levels;
      internal string FieldName;
      internal bool Flag;
      internal int Count;
      internal double Value;
   }

   /// <summary>
   /// Geographic, Parameters and Unit are embedded by value, so changing the copy inside one
   /// definition does not affect another definition built from the same source.
   /// </summary>
   internal struct ProjectedCsDefinition
   {
      internal string Name;
      internal int Code;
      internal CodeReference Geographic;
      internal LorlaRel.RENNORIX.DRAROVEL_CSProjParameters Parameters;
      internal UnitDefinition Unit;
   }

   internal struct LayerDefinition
   {
      internal string Text1;
      internal string Text2;
      internal string Text3;
      internal string Text4;
      internal LorlaRel.RENNORIX.DRAROVEL_ShapeType ShapeType;
      internal string Text5;
      internal string Text6;
      internal string Text7;
      internal string Text8;
      internal string Text9;
      internal string Text10;
      internal string Text11;
      internal string Text12;
      internal string Text13;
      internal string Text14;
      internal string Text15;
   }

   internal struct StatisticsRequest
   {
      internal bool Enabled;
      internal LorlaRel.RENNORIX.DRAROVEL_LayerVector VectorLayer;
      internal string FieldName;
      internal LorlaRel.RENNORIX.DRAROVEL_LayerPixel PixelLayer;
      internal int Band;
      internal LorlaRel.RENNORIX.DRAROVEL_StatisticalFunction Function;
   }

   /// <summary>
   /// Reserved is a single 8-byte ulong, so the struct spans the reserved area with one field
   /// instead of several smaller ones.
   /// </summary>
   internal struct HheaTable
   {
      internal float Version;
      internal short Ascender;
      internal short Descender;
      internal short LineGap;
      internal ushort AdvanceWidthMax;
      internal short MinLeftSideBearing;
      internal short MinRightSideBearing;
      internal short XMaxExtent;
      internal short CaretSlopeRise;
      internal short CaretSlopeRun;
      internal short CaretOffset;
      internal ulong Reserved;
      internal short MetricDataFormat;
      internal ushort NumberOfHMetrics;
   }

   /// <summary>
   /// Start, End and Count are kept apart from Points, and nothing in the struct keeps them within
   /// Points.Length.
   /// </summary>
   internal struct PointList3D
   {
      internal int Start;
      internal int End;
      internal int Count;
      internal LorlaRel.RENNORIX.DRAROVEL_Point3D[] Points;
   }

   internal struct ShortRecord
   {
      internal short Value1;
      internal short Value2;
      internal short Value3;
      internal ShortBounds Bounds;
      internal short Value4;
      internal short Value5;
   }

   #region Handle2
   internal struct Handle2
   {
      public nint Value;
   }
   #endregion

   #region UIntPointerPair
   [CLSCompliant(false)]
   internal struct UIntPointerPair
   {
      internal uint Id;
      internal nint Pointer;
   }
   #endregion

   /// <summary>
   /// FloatFunction1 and FloatFunction2 have identical signatures but are distinct types, so a
   /// method group fits either, while an instance of one must be wrapped to become the other.
   /// </summary>
   internal delegate float FloatFunction1(float _val);

   internal struct CodeReference
   {
      internal string Name;
      internal int Code;
   }

   #region OffsetTable
   internal struct OffsetTable
   {
      internal uint SfntVersion;
      internal ushort NumTables;
      internal ushort SearchRange;
      internal ushort EntrySelector;
      internal ushort RangeShift;
      /// <summary>
      /// The constant adds up the fields: 4 bytes for SfntVersion plus four 2-byte ushorts gives 4
      /// + 2 + 2 + 2 + 2 = 12.
      /// </summary>
      public const int Size = 12;
   }
   #endregion

   /// <summary>
   /// Every import sets SetLastError, so after a failing call Marshal.GetLastWin32Error returns
   /// that call's error code, as long as no other interop call runs in between.
   /// SuppressUnmanagedCodeSecurity skips the code-access-security stack walk where that model is
   /// enforced.
   /// </summary>
   internal static class NativeMethods
   {

      /// <summary>
      /// Returns zero on failure. A device context obtained here has to be given back through
      /// ReleaseDC with the same window handle.
      /// </summary>
      [DllImport("user32.dll", EntryPoint="GetDC", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true)]
      [System.Security.SuppressUnmanagedCodeSecurity()]
      public static extern nint GetDC(nint window);

      /// <summary>
      /// The bool return is marshalled as a 4-byte Win32 BOOL, where any nonzero value reads as
      /// true.
      /// </summary>
      [DllImport("user32.dll", EntryPoint="ReleaseDC", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true)]
      [System.Security.SuppressUnmanagedCodeSecurity()]
      public static extern bool ReleaseDC(nint window, nint deviceContext);

      /// <summary>
      /// Returns a 1-based index of the closest matching pixel format, or zero when none matches.
      /// That index is what SetPixelFormat takes.
      /// </summary>
      [DllImport("gdi32.dll", EntryPoint="ChoosePixelFormat", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true)]
      [System.Security.SuppressUnmanagedCodeSecurity()]
      public static extern int ChoosePixelFormat(nint deviceContext, ref PixelFormatDescriptor descriptor);

      /// <summary>
      /// Win32 lets a window's pixel format be set only once, so a second call on the same window's
      /// device context with a different format fails.
      /// </summary>
      [DllImport("gdi32.dll", EntryPoint="SetPixelFormat", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true)]
      [System.Security.SuppressUnmanagedCodeSecurity()]
      public static extern bool SetPixelFormat(nint deviceContext, int format, ref PixelFormatDescriptor descriptor);

      /// <summary>
      /// The device context needs a pixel format set first. A zero return means no rendering
      /// context was created.
      /// </summary>
      [DllImport("opengl32.dll", EntryPoint="wglCreateContext", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true)]
      [System.Security.SuppressUnmanagedCodeSecurity()]
      public static extern nint WglCreateContext(nint deviceContext);

      /// <summary>
      /// Binds the rendering context to the calling thread only. Passing zero as renderContext
      /// releases the thread's current context, which is the step before deleting it.
      /// </summary>
      [DllImport("opengl32.dll", EntryPoint="wglMakeCurrent", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true)]
      [System.Security.SuppressUnmanagedCodeSecurity()]
      public static extern bool WglMakeCurrent(nint deviceContext, nint renderContext);

      /// <summary>
      /// After this returns true the handle is no longer valid, so any stored copy of it must not
      /// be used again.
      /// </summary>
      [DllImport("opengl32.dll", EntryPoint="wglDeleteContext", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall, SetLastError=true)]
      [System.Security.SuppressUnmanagedCodeSecurity()]
      public static extern bool WglDeleteContext(nint renderContext);
   }

   /// <summary>
   /// Three bytes with no padding under sequential layout, since a byte has 1-byte alignment.
   /// </summary>
   internal struct ByteTriple
   {
      internal byte Byte0;
      internal byte Byte1;
      internal byte Byte2;
   }

   internal struct IntBoundsFlag
   {
      internal int Left;
      internal int Top;
      internal int Right;
      internal int Bottom;
      internal bool Flag;
   }

   /// <summary>
   /// Ranges is an array reference, so copies of a FontDescription share and can edit the same
   /// range list.
   /// </summary>
   internal struct FontDescription
   {
      internal string Text1;
      internal string Text2;
      internal string Text3;
      internal int Value1;
      internal int Value2;
      internal bool Flag1;
      internal bool Flag2;
      internal bool Flag3;
      internal CharacterRange[] Ranges;
   }

   internal struct Handle3
   {
      public nint Value;
   }

   internal delegate float FloatFunction2(float _val);

   internal struct PostTable
   {
      internal ushort MajorVersion;
      internal ushort MinorVersion;
      internal float ItalicAngle;
      internal short UnderlinePosition;
      internal short UnderlineThickness;
      internal uint IsFixedPitch;
   }

   internal struct NameValuePair
   {
      public string Name;
      public string Value;
   }

   internal struct IntPair2
   {
      internal int First;
      internal int Second;
   }

   /// <summary>
   /// Count1 and Count2 sit beside Values1/Points1 and Values2/Points2, but nothing here keeps
   /// either count within its arrays' lengths.
   /// </summary>
   internal struct PatchData
   {
      internal int Value1;
      internal int Value2;
      internal int Value3;
      internal int Value4;
      internal double[] Values1;
      internal int Count1;
      internal LorlaRel.RENNORIX.DRAROVEL_Point3D[] Points1;
      internal double[] Values2;
      internal int Count2;
      internal LorlaRel.RENNORIX.DRAROVEL_Point3D[] Points2;
   }

   internal struct Handle4
   {
      public nint Value;
   }

   #region UIntPointerTriple
   /// <summary>
   /// In a 64-bit process, Id takes 4 bytes plus 4 of padding and the two nints take 8 each, for 24
   /// bytes. In a 32-bit process the struct is 12 bytes.
   /// </summary>
   [CLSCompliant(false)]
   internal struct UIntPointerTriple
   {
      public uint Id;
      public nint Pointer1;
      public nint Pointer2;
   }
   #endregion

   internal delegate void BitmapHandler(LorlaRel.RENNORIX.DRAROVEL_Bitmap _value);

   internal struct HeadTable
   {
      internal ushort MajorVersion;
      internal ushort MinorVersion;
      internal float FontRevision;
      internal uint CheckSumAdjustment;
      internal uint MagicNumber;
      internal ushort Flags;
      internal ushort UnitsPerEm;
      internal ulong Created;
      internal ulong Modified;
      internal short XMin;
      internal short YMin;
      internal short XMax;
      internal short YMax;
      internal ushort MacStyle;
      internal ushort LowestRecPpem;
      internal short FontDirectionHint;
      internal short IndexToLocFormat;
      internal short GlyphDataFormat;
   }

   internal struct TextIntText
   {
      internal string Text1;
      internal int Value;
      internal string Text2;
   }

   internal struct IntIntText
   {
      internal int Value1;
      internal int Value2;
      internal string Text;
   }

   internal struct TextPair
   {
      internal string First;
      internal string Second;
   }

   internal struct TextId
   {
      internal string Text;
      internal int Id;
   }

   /// <summary>
   /// The void* parameters mean a method bound to this delegate must be compiled in an unsafe
   /// context. The pointed-to memory is not tracked by the garbage collector.
   /// </summary>
   internal unsafe delegate void NamedDataCallback(string _name, void* _data, nuint _size, void* _data2);

   internal struct SpheroidDefinition
   {
      internal string Name;
      internal int Code;
      internal double SemiMajorAxis;
      internal double InverseFlattening;
   }

   internal struct Handle5
   {
      public nint Value;
   }

   internal unsafe delegate void DataCallback(void* _data);

   internal struct FieldDefinition
   {
      internal string Name;
      internal LorlaRel.RENNORIX.DRAROVEL_FieldType FieldType;
   }

   internal delegate void OffsetHandler(int _offset);

   /// <summary>
   /// With no UnmanagedFunctionPointer attribute, this delegate marshals with the platform default
   /// convention, which is stdcall in a 32-bit Windows process. It is not cdecl like the Sql
   /// callbacks.
   /// </summary>
   internal unsafe delegate void ProgramNotifyCallback(nint _program, void* _user_data);

   internal struct UnitDefinition
   {
      internal string Name;
      internal int Code;
      internal double Factor;
   }

   internal struct ValueCount
   {
      internal double Value;
      internal int Count;
   }

   internal struct PartTriple
   {
      public iPe Part1;
      public wP5 Part2;
      public YPD Part3;
   }

   internal struct BitmapWithColor
   {
      public System.Drawing.Bitmap Bitmap;
      public LorlaRel.RENNORIX.DRAROVEL_Color Color;
   }

   internal struct BoundsRecord
   {
      internal int Id;
      internal ushort Kind;
      internal IntBounds Bounds;
      internal int Value1;
      internal int Value2;
   }

   /// <summary>
   /// Unlike the static holder classes, this is an ordinary struct, so each variable of this type
   /// has its own File reference rather than a shared slot.
   /// </summary>
   internal struct GdalFileHolder
   {
      internal LorlaRel.RENNORIX.DRAROVEL_FileGDAL File;
   }

   #region SequentialMapGroup
   /// <summary>
   /// Three uints with Pack = 1 make exactly 12 bytes, so an array of groups has a 12-byte stride
   /// with no gaps.
   /// </summary>
   [StructLayout(LayoutKind.Sequential, Pack = 1)]
   internal struct SequentialMapGroup
   {
      internal uint StartCharCode;
      internal uint EndCharCode;
      internal uint StartGlyphId;
   }
   #endregion

   /// <summary>
   /// Length and Offset are ushort, so neither can exceed 65535.
   /// </summary>
   internal struct NameRecord
   {
      internal ushort PlatformId;
      internal ushort EncodingId;
      internal ushort LanguageId;
      internal ushort NameId;
      internal ushort Length;
      internal ushort Offset;
   }

   internal struct DoubleRectangle
   {
      public double XMin;
      public double YMin;
      public double XMax;
      public double YMax;
   }

   /// <summary>
   /// As with ItemArray, Count lives apart from Items and nothing keeps it equal to Items.Length.
   /// </summary>
   internal struct ItemArray2
   {
      internal int Count;
      internal wqe[] Items;
   }

   internal delegate void TypedEventHandler(int _type, System.EventArgs _args);

   internal struct Handle6
   {
      public nint Value;
   }

   /// <summary>
   /// Without a marshalling attribute, pszMessage is passed as an ANSI string and the call uses the
   /// platform default convention. The int return travels back to the native caller unchanged.
   /// </summary>
   internal delegate int ProgressCallback(double dfComplete, string pszMessage, nint pProgressArg);

   #region Vector3F
   [CLSCompliant(false)]
   internal struct Vector3F
   {
      internal float X;
      internal float Y;
      internal float Z;
   }
   #endregion

   internal delegate void ViewerHelperRunHandler(System.Object _sender, LorlaRel.RENNORIX.DRAROVEL_ViewerWndHelperRun _ctx, bool _final);

   internal struct CmapSubtableHeader
   {
      internal ushort Format;
      internal ushort Length;
      internal ushort Language;
   }

   internal struct QuadPoints
   {
      public double X1;
      public double Y1;
      public double X2;
      public double Y2;
      public double X3;
      public double Y3;
      public double X4;
      public double Y4;
   }

   internal struct Handle7
   {
      public nint Value;
   }

   #region ImageDescriptor
   /// <summary>
   /// Pack = 1 lets each nuint follow a uint directly. In a 64-bit process Width starts at offset
   /// 4, MipLevels at 52, Samples at 56 and Buffer at 60, for 68 bytes in total. In a 32-bit
   /// process the offsets step by 4 and the struct is 40 bytes.
   /// </summary>
   [StructLayout(LayoutKind.Sequential, Pack = 1)]
   internal struct ImageDescriptor
   {
      internal uint ImageType;
      internal nuint Width;
      internal nuint Height;
      internal nuint Depth;
      internal nuint ArraySize;
      internal nuint RowPitch;
      internal nuint SlicePitch;
      internal uint MipLevels;
      internal uint Samples;
      internal nint Buffer;
   }
   #endregion

   /// <summary>
   /// In default(HelmertParameters) every value is 0, Scale included, so IsSet is the only thing
   /// that tells an unset record from one holding explicit zeros.
   /// </summary>
   internal struct HelmertParameters
   {
      internal bool IsSet;
      internal double Dx;
      internal double Dy;
      internal double Dz;
      internal double Rx;
      internal double Ry;
      internal double Rz;
      internal double Scale;
   }

   internal struct FontFileInfo
   {
      internal D7C Kind;
      internal string[] Names;
      internal string Text1;
      internal string Text2;
      internal string Text3;
      internal string Text4;
      internal string Text5;
      internal System.DateTime Created;
      internal System.DateTime Modified;
      internal int Value01;
      internal int Value02;
      internal int Value03;
      internal int Value04;
      internal int Value05;
      internal int Value06;
      internal int Value07;
      internal int Value08;
      internal int Value09;
      internal int Value10;
      internal int Value11;
      internal int Value12;
      internal int Value13;
      internal int Value14;
   }

   internal struct IntRecord
   {
      internal int Value1;
      internal int Value2;
      internal int Value3;
      internal int Value4;
      internal int Value5;
      internal int Value6;
      internal int Value7;
      internal byte Flags;
      internal int Value8;
      internal int Value9;
      internal int Value10;
      internal ushort Kind;
   }

   internal struct Handle8
   {
      public nint Value;
   }

   internal struct PenDefinition
   {
      public int Width;
      public LorlaRel.RENNORIX.DRAROVEL_PenStyle Style;
      public LorlaRel.RENNORIX.DRAROVEL_Color Color;
      public QPB Pattern;
      public string Name;
   }

   /// <summary>
   /// Datum, PrimeMeridian, Spheroid and Unit are nested structs copied whole with the definition,
   /// so changing the Spheroid of one copy leaves every other copy untouched.
   /// </summary>
   internal struct GeographicCsDefinition
   {
      internal string Name;
      internal int Code;
      internal sXb Datum;
      internal PrimeMeridianDefinition PrimeMeridian;
      internal SpheroidDefinition Spheroid;
      internal UnitDefinition Unit;
   }

   internal struct CmapHeader
   {
      internal ushort Version;
      internal ushort NumTables;
   }

   /// <summary>
   /// Like ProgramNotifyCallback, this carries no calling-convention attribute and uses the
   /// platform default when marshalled, and the user_data pointer passes through unmanaged.
   /// </summary>
   internal unsafe delegate void MemObjectDestructorCallback(nint _memob, void* _user_data);

   internal unsafe delegate void EventCallback(nint _event, int _cl_int, void* _p);

   internal struct Extent3D
   {
      internal LorlaRel.RENNORIX.DRAROVEL_Point3D Min;
      internal LorlaRel.RENNORIX.DRAROVEL_Point3D Max;
   }

   /// <summary>
   /// Copies share the same Direct2D bitmap object. This is a separate type from BitmapWithColor,
   /// which holds a System.Drawing bitmap, and the two are not convertible.
   /// </summary>
   internal struct Direct2DBitmapWithColor
   {
      public SharpDX.Direct2D1.Bitmap Bitmap;
      public LorlaRel.RENNORIX.DRAROVEL_Color Color;
   }

   /// <summary>
   /// BitN equals 1 &lt;&lt; N. For example, Bit10 = 1 &lt;&lt; 10 = 1024, so a flag word ORed from
   /// these constants has bit 10 set when it contains Bit10.
   /// </summary>
   internal static class BitFlags
   {
      public const int Bit0 = 1;
      public const int Bit1 = 2;
      public const int Bit2 = 4;
      public const int Bit3 = 8;
      public const int Bit4 = 16;
      public const int Bit5 = 32;
      public const int Bit6 = 64;
      public const int Bit7 = 128;
      public const int Bit8 = 256;
      public const int Bit9 = 512;
      public const int Bit10 = 1024;
      public const int Bit11 = 2048;
      public const int Bit12 = 4096;
      public const int Bit13 = 8192;
      public const int Bit14 = 16384;
      public const int Bit15 = 32768;
      public const int Bit16 = 65536;
      public const int Bit17 = 131072;
      public const int Bit18 = 262144;
      public const int Bit19 = 524288;
      public const int Bit20 = 1048576;
      public const int Bit21 = 2097152;
      public const int Bit22 = 4194304;
      public const int Bit23 = 8388608;
      public const int Bit24 = 16777216;
      public const int Bit25 = 33554432;
      public const int Bit26 = 67108864;
      public const int Bit27 = 134217728;
      public const int Bit28 = 268435456;
      public const int Bit29 = 536870912;
      public const int Bit30 = 1073741824;
      /// <summary>
      /// 1 &lt;&lt; 31 = 2147483648 is one more than int.MaxValue (2147483647), so this constant is
      /// uint. Combining it with an int flag through | promotes both operands to long.
      /// </summary>
      public const uint Bit31 = 2147483648u;
      /// <summary>
      /// Bit24Alias has the same value as Bit24, 16777216, so a test against either name matches
      /// the same bit.
      /// </summary>
      public const int Bit24Alias = 16777216;
      public const int Mask1 = 1074692107;
      public const int Mask2 = 294955;
      public const int Mask3 = 498379;
      public const int Mask4 = 3645131;
   }

   /// <summary>
   /// Uses cdecl like the Sql callbacks, with the same requirement that the delegate instance stay
   /// referenced while native code can still call it.
   /// </summary>
   [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
   internal delegate int AddCallback(nint _add);

   internal struct TextSet16
   {
      internal string Text1;
      internal string Text2;
      internal string Text3;
      internal string Text4;
      internal string Text5;
      internal string Text6;
      internal string Text7;
      internal string Text8;
      internal string Text9;
      internal string Text10;
      internal string Text11;
      internal string Text12;
      internal string Text13;
      internal string Text14;
      internal string Text15;
   }

   internal struct CmapFormat4Header
   {
      internal ushort SegCountX2;
      internal ushort SearchRange;
      internal ushort EntrySelector;
      internal ushort RangeShift;
   }

   internal struct Handle9
   {
      public nint Value;
   }

   internal struct PrimeMeridianDefinition
   {
      internal string Name;
      internal int Code;
      internal double Longitude;
   }
}
