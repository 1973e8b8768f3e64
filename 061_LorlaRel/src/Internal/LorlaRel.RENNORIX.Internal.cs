/*
 * Declares data-only types for the RENNORIX code: value structs that bundle fields, delegate
 * signatures for callbacks, and a static class of integer constants. None of the types has
 * methods, constructors or validation, so every field keeps its default (zero, false or null)
 * until a caller sets it. Because these are structs, assigning or passing one by value copies its
 * fields. Array, texture, bitmap, control and object fields still point to the same instances
 * after such a copy, so changes through one copy are seen by the other.
 */
using System;
using LorlaRel.RENNORIX;

namespace Internal
{
  internal struct ItemEntry
  {
    internal wIk Item;

    internal object Tag;
  }

  internal struct NamedValue
  {
    internal string Name;

    internal int Index;

    internal double Value;
  }

  /// <summary>
  /// Holds its own copy of an IntBounds, so editing Bounds here does not change the IntBounds value
  /// it was copied from.
  /// </summary>
  internal struct IndexedBounds
  {
    internal IntBounds Bounds;

    internal int Index;
  }

  internal struct IntBounds
  {
    internal int Left;

    internal int Top;

    internal int Right;

    internal int Bottom;
  }

  internal struct StringRecord
  {
    internal string Field1;

    internal string Field2;

    internal string Field3;

    internal string Field4;

    internal string Field5;

    internal string Field6;

    internal string Field7;

    internal string Field8;

    internal string Field9;

    internal string Field10;

    internal string Field11;

    internal string Field12;

    internal string Field13;

    internal string Field14;

    internal string Field15;
  }

  /// <summary>
  /// In default(StatisticsRequest), Enabled is false and both layer fields are null, so a request
  /// left unset carries no layer to work on.
  /// </summary>
  internal struct StatisticsRequest
  {
    internal bool Enabled;

    internal LorlaRel.RENNORIX.DRAROVEL_LayerVector VectorLayer;

    internal string FieldName;

    internal LorlaRel.RENNORIX.DRAROVEL_LayerPixel PixelLayer;

    internal int Band;

    internal LorlaRel.RENNORIX.DRAROVEL_StatisticalFunction Function;
  }

  internal struct StringArrayHolder
  {
    internal string[] Items;
  }

  internal struct TextureEntry
  {
    internal int Width;

    internal int Height;

    /// <summary>
    /// The SharpDX texture is a COM object and copying this struct copies only its reference, so
    /// dispose it through one owner. Width and Height are stored beside it, and nothing here checks
    /// them against the texture.
    /// </summary>
    internal SharpDX.Direct3D9.Texture Texture;
  }

  internal struct ColoredBitmap
  {
    public SharpDX.Direct2D1.Bitmap Bitmap;

    public LorlaRel.RENNORIX.DRAROVEL_Color Color;
  }

  internal delegate void TypedEventHandler(int _type, System.EventArgs _args);

  internal delegate void SimpleCallback();

  internal struct ParamSet
  {
    internal bool Enabled;

    internal double Value1;

    internal double Value2;

    internal double Value3;

    internal double Value4;

    internal double Value5;

    internal double Value6;

    internal double Value7;
  }

  internal struct TextPair
  {
    internal string First;

    internal string Second;
  }

  internal struct IntPair
  {
    internal int First;

    internal int Second;
  }

  internal struct IntTriple
  {
    internal int First;

    internal int Second;

    internal int Third;
  }

  /// <summary>
  /// Has the same four edges as IntBounds, but each one is limited to the short range of -32768 to
  /// 32767. Filling it from ints needs an explicit cast, which wraps out-of-range values in
  /// unchecked code (for example, 40000 becomes -25536).
  /// </summary>
  internal struct ShortRect
  {
    internal short Left;

    internal short Top;

    internal short Right;

    internal short Bottom;
  }

  internal struct NameValueText
  {
    internal string Name;

    internal string Value;
  }

  internal struct DoublePair
  {
    internal double First;

    internal double Second;
  }

  internal struct NameNumber
  {
    internal string Name;

    internal int Number;
  }

  internal struct NamedRange
  {
    internal string Name;

    internal int Index;

    internal double Min;

    internal double Max;
  }

  internal struct TextValueRecord
  {
    internal string Text1;

    internal string Text2;

    internal string Text3;

    internal bool Flag;

    internal double Value1;

    internal double Value2;
  }

  internal struct StringPair
  {
    public string First;

    public string Second;
  }

  internal struct FieldDefinition
  {
    internal string Name;

    internal LorlaRel.RENNORIX.DRAROVEL_FieldType FieldType;
  }

  internal struct FloatIntPair
  {
    internal float Value;

    internal int Count;
  }

  internal struct NativeHandle
  {
    public IntPtr Handle;
  }

  internal struct NativePointer
  {
    public IntPtr Pointer;
  }

  /// <summary>
  /// Each BitN constant equals 2 to the power N (for example, Bit10 = 1024 = 0x400), so they can be
  /// ORed into masks and tested with &amp;.
  /// </summary>
  internal static class BitFlags
  {
    public const int Bit0 = 1;

    public const int Bit1 = 2;

    public const int Bit2 = 4;

    public const int Bit3 = 8;

    public const int Bit4 = 16 /*0x10*/;

    public const int Bit5 = 32 /*0x20*/;

    public const int Bit6 = 64 /*0x40*/;

    public const int Bit7 = 128 /*0x80*/;

    public const int Bit8 = 256 /*0x0100*/;

    public const int Bit9 = 512 /*0x0200*/;

    public const int Bit10 = 1024 /*0x0400*/;

    public const int Bit11 = 2048 /*0x0800*/;

    public const int Bit12 = 4096 /*0x1000*/;

    public const int Bit13 = 8192 /*0x2000*/;

    public const int Bit14 = 16384 /*0x4000*/;

    public const int Bit15 = 32768 /*0x8000*/;

    public const int Bit16 = 65536 /*0x010000*/;

    public const int Bit17 = 131072 /*0x020000*/;

    public const int Bit18 = 262144 /*0x040000*/;

    public const int Bit19 = 524288 /*0x080000*/;

    public const int Bit20 = 1048576 /*0x100000*/;

    public const int Bit21 = 2097152 /*0x200000*/;

    public const int Bit22 = 4194304 /*0x400000*/;

    public const int Bit23 = 8388608 /*0x800000*/;

    public const int Bit24 = 16777216 /*0x1000000*/;

    public const int Bit25 = 33554432 /*0x2000000*/;

    public const int Bit26 = 67108864 /*0x4000000*/;

    public const int Bit27 = 134217728 /*0x8000000*/;

    public const int Bit28 = 268435456 /*0x10000000*/;

    public const int Bit29 = 536870912 /*0x20000000*/;

    public const int Bit30 = 1073741824 /*0x40000000*/;

    /// <summary>
    /// Declared as uint because 2^31 = 2147483648 is one more than int.MaxValue (2147483647).
    /// Mixing it with the int constants in one expression promotes the result to long.
    /// </summary>
    public const uint Bit31 = 2147483648 /*0x80000000*/;

    /// <summary>
    /// Has the same value as Bit24, so the two match the same bit in a mask.
    /// </summary>
    public const int AltBit24 = 16777216 /*0x1000000*/;

    /// <summary>
    /// Code1 to Code3 are odd numbers other than 1, so unlike the constants above they are not
    /// single-bit masks.
    /// </summary>
    public const int Code1 = 294955;

    public const int Code2 = 498379;

    public const int Code3 = 3645131;
  }

  /// <summary>
  /// No StructLayout is given, so the C# default of sequential layout applies. Word1 and Word2 sit
  /// at offsets 0 and 2, DWord1 at 4, Byte1 to Byte20 at 8 through 27, and DWord2 to DWord4 at 28,
  /// 32 and 36, for 40 bytes in all.
  /// </summary>
  internal struct BinaryHeader
  {
    public ushort Word1;

    public ushort Word2;

    public uint DWord1;

    public byte Byte1;
    public byte Byte2;
    public byte Byte3;
    public byte Byte4;
    public byte Byte5;
    public byte Byte6;
    public byte Byte7;
    public byte Byte8;
    public byte Byte9;
    public byte Byte10;
    public byte Byte11;
    public byte Byte12;
    public byte Byte13;
    public byte Byte14;
    public byte Byte15;
    public byte Byte16;
    public byte Byte17;
    public byte Byte18;
    public byte Byte19;
    public byte Byte20;
    public uint DWord2;

    public uint DWord3;

    public uint DWord4;
  }

  internal struct BlockHeader
  {
    public WvH First;

    public D5K Second;

    public kvz Third;
  }

  internal struct ContourInfo
  {
    internal object Context;

    internal double[] Values;

    internal string Text;

    internal bool Flag;

    internal int Number;

    internal double Value;
  }

  internal delegate void LineBufferCallback(float[] _buffer, int _offset, int _linenr, object _obj);

  /// <summary>
  /// The bool result goes back to the caller of the delegate. ContourInfo arrives by value, so
  /// changing its plain fields inside the callback does not reach the caller, but its Values array
  /// and Context object are shared.
  /// </summary>
  internal delegate bool ContourLineCallback(double _level, int _points, float[] _adfX, float[] _adfY, ContourInfo _info);

  /// <summary>
  /// Cdecl makes a native function pointer made from this delegate use the C calling convention.
  /// The delegate instance must stay referenced from managed code for as long as native code may
  /// call it, or the garbage collector can reclaim it.
  /// </summary>
  [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal delegate IntPtr NativeContextCallback(IntPtr _ctx);

  internal struct VectorPair
  {
    internal LorlaRel.RENNORIX.DRAROVEL_SingleVector First;

    internal LorlaRel.RENNORIX.DRAROVEL_SingleVector Second;
  }

  internal delegate float FloatTransform(float _val);

  internal struct DesignerContext
  {
    internal LorlaRel.RENNORIX.DRAROVEL_PrintLayoutSnap Snap;

    internal bool Flag1;

    internal bool Flag2;

    internal LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintTemplateDesignerForm DesignerForm;

    internal System.Windows.Forms.Control Control;

    internal bool Flag3;
  }

  internal struct ParamBlock
  {
    internal byte FlagA;

    internal byte FlagB;

    internal byte FlagC;

    /// <summary>
    /// Values and ValueCount are separate fields, and nothing here ties ValueCount (at most 65535)
    /// to Values.Length. Code that fills one should set the other to match, and likewise
    /// ExtraValues has no count field of its own.
    /// </summary>
    internal double[] Values;

    internal ushort ValueCount;

    internal double ParamA;

    internal double ParamB;

    internal double ParamC;

    internal double[] ExtraValues;

    internal byte FlagD;

    internal byte FlagE;

    internal double ParamD;

    internal double ParamE;

    internal double ParamF;

    internal double ParamG;

    internal double ParamH;

    internal double ParamI;
  }
}
