/*
 * Provides an awaiter over a MicroTask or a ready value, index and range types that count
 * positions from either end of a sequence, integer and floating power functions, and flag enums,
 * alongside many field-only structs, delegate signatures, bit constants and Win32/OpenGL entry
 * points. Index stores a from-end position as the bitwise complement of its number, so one Int32
 * carries both the count and its direction; Range pairs two such indexes and resolves them against
 * a length on demand. The awaiter either runs a continuation at once or hands it to the task, and
 * reports completion without a task when it was built with a plain value.
 */
#pragma warning disable
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;
using LorlaRel.RENNORIX.WinForms;

public delegate void ac();

namespace BranoMex.Elements.MicroTasks {
/// <summary>
/// Wraps either a running MicroTask or a value that is already known; a null task is the marker for
/// the second case and every member checks for it.
/// </summary>
public class ResultAwaiter<T> {
/// <summary>
/// When this is null, fValue is the final result and no waiting ever happens.
/// </summary>
private readonly MicroTask<T> fTask;
private readonly T fValue;
public ResultAwaiter(MicroTask<T> t, T value) {
fTask = t;
fValue = value;
}
/// <summary>
/// If the task has already finished, the continuation runs synchronously on the calling thread
/// before this method returns; otherwise it is wrapped in an AwaitCompletion and handed to the
/// task's OnComplete to be run later.
/// </summary>
public void OnCompleted(Action continuation) {
if (fTask.IsCompleted) {
continuation.Invoke();
} else {
fTask.OnComplete(new AwaitCompletion(continuation));
}
}
/// <summary>
/// A null task reports true, so a caller that tests IsCompleted first goes straight to GetResult
/// and reads fValue without registering a continuation.
/// </summary>
public Boolean IsCompleted {
get {
if (fTask == null) {
return true;
}
return fTask.IsCompleted;
}
}
/// <summary>
/// With a task present the value given to the constructor is ignored and the task supplies the
/// result; without one the stored value is returned as is.
/// </summary>
public T GetResult() {
if (fTask == null) {
return fValue;
}
return fTask.GetResult();
}
}
}
namespace BranoMex.Elements.System {
/// <summary>
/// Packs position and direction into one Int32: zero and above count from the start, negatives
/// count from the end as the complement of the count. For example, ^0 is stored as -1 and ^3 as -4.
/// </summary>
public struct Index : IEquatable<Index> {
/// <summary>
/// Raw encoding, never the user-facing number; read it through Value and IsFromEnd.
/// </summary>
private Int32 fValue;
public static Index Start {
get {
return new Index(0);
}
}
/// <summary>
/// ~0 equals -1, so End is ^0, the position just past the last element.
/// </summary>
public static Index End {
get {
return new Index(-1);
}
}
/// <summary>
/// Undoes the complement for from-end indexes: a stored -4 gives 3, matching the 3 that was passed
/// to FromEnd.
/// </summary>
public Int32 Value {
get {
if (fValue < 0) {
return ~fValue;
}
return fValue;
}
}
public Boolean IsFromEnd {
get {
return fValue < 0;
}
}
/// <summary>
/// Negative input is rejected so the sign stays free to mark direction; for any aValue of zero or
/// more, ~aValue lies between -1 and Int32.MinValue and is therefore always read back as from-end.
/// </summary>
public Index(Int32 aValue, Boolean aFromEnd = false) {
if (aValue < 0) {
throw new ArgumentException("Index needs a non-negative number.");
}
if (aFromEnd) {
fValue = ~aValue;
} else {
fValue = aValue;
}
}
/// <summary>
/// Stores an already encoded value without checks; Start, End, FromStart and FromEnd reach it after
/// validating. A one-argument call matches this overload over the public one, whose second
/// parameter is optional.
/// </summary>
private Index(Int32 aValue) {
fValue = aValue;
}
public static Index FromStart(Int32 value) {
if (value < 0) {
throw new ArgumentException("Index needs a non-negative number.");
}
return new Index(value);
}
public static Index FromEnd(Int32 value) {
if (value < 0) {
throw new ArgumentException("Index needs a non-negative number.");
}
return new Index(~value);
}
/// <summary>
/// Since ~n equals -n-1, adding length+1 turns a from-end index into length-n. For example, ^3
/// against length 10 gives -4+10+1 = 7. Nothing bounds the result: ^12 on length 10 yields -2, and
/// 5 on length 3 stays 5.
/// </summary>
public Int32 GetOffset(Int32 length) {
Int32 offset = fValue;
if (IsFromEnd) {
offset = offset + length + 1;
}
return offset;
}
/// <summary>
/// Compares raw encodings, so 0 and ^0 are unequal even though both resolve to offset 0 on an empty
/// sequence.
/// </summary>
public Boolean Equals(Index aValue) {
return fValue == aValue.fValue;
}
/// <summary>
/// Goes through FromStart, so assigning a negative int to an Index throws ArgumentException rather
/// than producing a from-end position.
/// </summary>
public static implicit operator Index(Int32 value) {
return FromStart(value);
}
/// <summary>
/// From-end indexes print with a leading caret, for example ^3; start-based ones print as the bare
/// number.
/// </summary>
public override String ToString() {
if (IsFromEnd) {
return FromEndToString();
}
return Value.ToString();
}
private String FromEndToString() {
return "^" + Value.ToString();
}
}
/// <summary>
/// Holds a start and end Index and resolves them against a length only when asked; nothing here
/// requires the start to come before the end.
/// </summary>
public struct Range : IEquatable<Range> {
internal Index fStart;
internal Index fEnd;
public Range(Index aStart, Index aEnd) {
fStart = aStart;
fEnd = aEnd;
}
/// <summary>
/// The end is ^0, so the range runs through the last element whatever the length turns out to be.
/// </summary>
public static Range StartAt(Index aStart) {
return new Range(aStart, new Index(0, true));
}
public static Range EndAt(Index aEnd) {
return new Range(new Index(0, false), aEnd);
}
/// <summary>
/// 0..^0, which GetOffsets turns into (0, n) for any length n.
/// </summary>
public static Range All {
get {
return new Range(new Index(0, false), new Index(0, true));
}
}
public Index Start {
get {
return fStart;
}
}
public Index End {
get {
return fEnd;
}
}
/// <summary>
/// Item1 is the start offset and Item2 the end offset. For example, 2..^1 with length 10 gives (2,
/// 9). Neither offset is checked against 0..length or against the other, so callers must validate
/// before indexing.
/// </summary>
public Tuple<Int32, Int32> GetOffsets(Int32 aLength) {
return new Tuple<Int32, Int32>(fStart.GetOffset(aLength), fEnd.GetOffset(aLength));
}
/// <summary>
/// Component-wise raw comparison, so 0..^0 and 0..5 differ even for a length-5 sequence.
/// </summary>
public Boolean Equals(Range aValue) {
return fStart.Equals(aValue.fStart) && fEnd.Equals(aValue.fEnd);
}
/// <summary>
/// Joins both indexes with "..", giving text such as 2..^1.
/// </summary>
public override String ToString() {
return fStart.ToString() + ".." + fEnd.ToString();
}
}
}
namespace BranoMex.Elements.System {
/// <summary>
/// Power functions published as op_Pow for each numeric width; the integer versions use repeated
/// squaring instead of Math.Pow.
/// </summary>
public static class __Global {
[SpecialName]
public static Double op_Pow(Double a, Double b) {
return Math.Pow(a, b);
}
[SpecialName]
public static Int64 op_Pow(Int64 a, Int64 b) {
Int64 result = 1L;
// A negative exponent returns 0 for every base, including 1 and -1; an exponent of 0 skips the
// loop and returns 1, so 0 to the power 0 is 1.
if (b < 0L) {
return 0L;
}
// b is positive here, so shifting right reaches zero after at most 63 passes; in an unchecked
// context products that overflow wrap silently instead of throwing.
for (; b != 0L; b >>= 1) {
if ((b & 1L) != 0L) {
result *= a;
}
a *= a;
}
return result;
}
[SpecialName]
public static Int32 op_Pow(Int32 a, Int32 b) {
Int32 result = 1;
if (b < 0) {
return 0;
}
for (; b != 0; b >>= 1) {
if ((b & 1) != 0) {
result *= a;
}
a *= a;
}
return result;
}
}
}
namespace BranoMex.Elements.Dynamic {
/// <summary>
/// Bit flags, so modes combine with |: IsVar | IsOut is 3, and None means neither bit is set.
/// </summary>
[Flags]
public enum OxygeneArgumentMode {
None = 0,  IsVar = 1,  IsOut = 2}
}
namespace BranoMex.Elements.Dynamic {
/// <summary>
/// Each member is a separate bit, so several can be set at once; for example GetMember | StaticCall
/// is 6, and OptCall is 16.
/// </summary>
[Flags]
public enum OxygeneBinderFlags {
None = 0,  ExplicitConversion = 1,  StaticCall = 2,  GetMember = 4,  SetMember = 8,  OptCall = 16}
}
namespace BranoMex.Elements.MicroTasks {
public interface IAsyncCompletion { void Step(); }
}
namespace Internal {
    /// <summary>
    /// Plain three-float vector with no behaviour; CLSCompliant(false) keeps the struct out of CLS
    /// compliance checks.
    /// </summary>
    [CLSCompliant(false)]
    internal struct Vec3F {
        internal float X;
        internal float Y;
        internal float Z;
    }
    [CLSCompliant(false)]
    internal struct HandleEntry {
        internal uint Kind;
        internal IntPtr Handle;
    }
    internal struct PixelLockEntry {
        internal DRAROVEL_LayerPixel Layer;
        internal int Band;
        internal DRAROVEL_LayerPixelLock Lock;
    }
    internal struct NameCodeText {
        internal string Name;
        internal int Code;
        internal string Text;
    }
    internal struct GdiBitmapEntry {
        public System.Drawing.Bitmap Bitmap;
        public DRAROVEL_Color Color;
    }
    internal struct ValueCount {
        internal double Value;
        internal int Count;
    }
    internal struct StyleParts {
        public Rlb PartA;
        public VlK PartB;
        public jlr PartC;
    }
    internal struct IntPair {
        internal int First;
        internal int Second;
    }
    internal struct TextRecord {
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
    internal struct IdCodeName {
        internal int Id;
        internal int Code;
        internal string Name;
    }
    internal delegate void VoidProc();
    internal unsafe delegate void MemObjectCallback(IntPtr _memob, void* _user_data);
    [CLSCompliant(false)]
    internal struct PointerInfo {
        internal IntPtr Pointer;
        internal uint Size;
        internal uint Flags;
    }
    internal struct NameValue {
        public string Name;
        public string Value;
    }
    internal struct ContextHandle {
        public IntPtr Handle;
    }
    internal struct DeviceHandle {
        public IntPtr Handle;
    }
    internal struct RasterSettings {
        internal int IntValue1;
        internal int IntValue2;
        internal int IntValue3;
        internal double DoubleValue1;
        internal double DoubleValue2;
        internal double DoubleValue3;
        internal double DoubleValue4;
        internal float FloatValue1;
        internal float FloatValue2;
        internal float FloatValue3;
        internal float FloatValue4;
        internal float FloatValue5;
        internal int IntValue4;
        internal int IntValue5;
        internal int IntValue6;
        internal int IntValue7;
    }
    internal struct IndexedPoint {
        internal int Index;
        internal double Distance;
        internal DRAROVEL_Point Point;
    }
    /// <summary>
    /// Pack = 1 removes alignment padding, so the pointer-sized fields follow the 4-byte Header
    /// directly. The total is 4+6*4+4+4+4 = 40 bytes in a 32-bit process and 4+6*8+4+4+8 = 68 bytes
    /// in a 64-bit one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct NativeInfoBlock {
        internal uint Header;
        internal UIntPtr Size1;
        internal UIntPtr Size2;
        internal UIntPtr Size3;
        internal UIntPtr Size4;
        internal UIntPtr Size5;
        internal UIntPtr Size6;
        internal uint Value1;
        internal uint Value2;
        internal IntPtr Pointer;
    }
    [CLSCompliant(false)]
    internal struct Matrix4F {
        internal float M11;
        internal float M12;
        internal float M13;
        internal float M14;
        internal float M21;
        internal float M22;
        internal float M23;
        internal float M24;
        internal float M31;
        internal float M32;
        internal float M33;
        internal float M34;
        internal float M41;
        internal float M42;
        internal float M43;
        internal float M44;
    }
    internal delegate void TextEvent(Object _sender, String _string);
    /// <summary>
    /// Count is stored apart from Items, and nothing in this struct ties it to Items.Length.
    /// </summary>
    internal struct WeightedList {
        internal int Count;
        internal WeightedItem[] Items;
    }
    internal struct Bytes4 {
        public byte Byte0;
        public byte Byte1;
        public byte Byte2;
        public byte Byte3;
    }
    internal struct TileEntry {
        internal int Offset;
        internal ushort Tag;
        internal IntRect Bounds;
        internal int Width;
        internal int Height;
    }
    internal delegate void OffsetProc(Int32 _offset);
    internal delegate void HelperRunEvent(Object _sender, DRAROVEL_ViewerWndHelperRun _ctx, Boolean _final);
    internal interface IPvlEditControl {
        DRAROVEL_PvlControl GetControl();
        void SetOnChange(DRAROVEL_PvlEvent p0);
        DRAROVEL_PvlEvent GetOnChange();
        void SetOnKeyPress(DRAROVEL_PvlKeyPressEvent p0);
        DRAROVEL_PvlKeyPressEvent GetOnKeyPress();
        void DoChange();
        void DoKeyPress(ref char p0);
        DRAROVEL_PvlControl Control { get; }
        DRAROVEL_PvlEvent OnChange { get; set; }
        DRAROVEL_PvlKeyPressEvent OnKeyPress { get; set; }
        DRAROVEL_PvlEvent OnEdited { get; set; }
        DRAROVEL_PvlKeyPressEvent OnEditKeyPress { get; set; }
    }
    internal struct StatisticsParams {
        internal bool UseVector;
        internal DRAROVEL_LayerVector VectorLayer;
        internal string FieldName;
        internal DRAROVEL_LayerPixel PixelLayer;
        internal int Band;
        internal DRAROVEL_StatisticalFunction Function;
    }
    internal struct QueueHandle {
        public IntPtr Handle;
    }
    internal struct LayerPairParams {
        internal bool UseVector;
        internal DRAROVEL_LayerVector VectorLayer;
        internal string FieldName;
        internal DRAROVEL_LayerPixel PixelLayer;
        internal int Band;
    }
    internal struct WeightedItem {
        internal float Weight;
        internal int Index;
    }
    internal struct Bytes3 {
        internal byte Byte0;
        internal byte Byte1;
        internal byte Byte2;
    }
    internal struct RectEntry {
        internal IntRect Bounds;
        internal int Index;
    }
    internal struct ShortRect {
        internal short Left;
        internal short Top;
        internal short Right;
        internal short Bottom;
    }
    internal delegate Object ArgsFunction(Object[] _arg, Int32 _count);
    /// <summary>
    /// The Cdecl attribute sets the calling convention native code uses through a pointer made from
    /// this delegate; the delegate instance must stay referenced while native code holds that
    /// pointer, or the garbage collector may reclaim it.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void NativeFinalCallback(IntPtr _ctx);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void NativeStepCallback(IntPtr _ctx, Int32 _nargs, IntPtr _args);
    internal struct NameCode {
        internal string Name;
        internal int Code;
    }
    internal struct GridSettings {
        internal int Value1;
        internal int Value2;
        internal int Value3;
        internal int Value4;
        internal bool Enabled;
    }
    /// <summary>
    /// A geographic definition is built from four nested definitions: datum (with its optional
    /// shift), prime meridian, ellipsoid and angular unit.
    /// </summary>
    internal struct GeographicCsDef {
        internal string Name;
        internal int Code;
        internal DatumDef Datum;
        internal PrimeMeridianDef PrimeMeridian;
        internal EllipsoidDef Ellipsoid;
        internal UnitDef Unit;
    }
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void NativeFunctionCallback(IntPtr _ctx, Int32 _nargs, IntPtr _args);
    internal struct ProgramHandle {
        public IntPtr Handle;
    }
    [CLSCompliant(false)]
    internal struct KeyedFloat {
        internal uint Key;
        internal float Value;
    }
    internal struct TextureEntry {
        internal int Width;
        internal int Height;
        internal SharpDX.Direct3D9.Texture Texture;
    }
    internal delegate void LineBufferProc(Single[] _buffer, Int32 _offset, Int32 _linenr, Object _obj);
    internal struct ShortRecord {
        internal short Value1;
        internal short Value2;
        internal short Value3;
        internal ShortBox Box;
        internal short Value4;
        internal short Value5;
    }
    internal struct KernelHandle {
        public IntPtr Handle;
    }
    internal struct ScalingRecord {
        internal byte Byte1;
        internal byte Byte2;
        internal byte Byte3;
        internal double[] Values1;
        internal ushort Count;
        internal double Double1;
        internal double Double2;
        internal double Double3;
        internal double[] Values2;
        internal byte Byte4;
        internal byte Byte5;
        internal double Double4;
        internal double Double5;
        internal double Double6;
        internal double Double7;
        internal double Double8;
        internal double Double9;
    }
    internal struct TextRecord15 {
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
    internal struct ShortBox {
        internal short Left;
        internal short Top;
        internal short Right;
        internal short Bottom;
    }
    internal struct FieldDef {
        internal string Name;
        internal DRAROVEL_FieldType Type;
    }
    internal struct MemoryHandle {
        public IntPtr Handle;
    }
    internal struct IndexPairList {
        internal int Count;
        internal IndexPair[] Items;
    }
    internal struct GdalFileHolder {
        internal DRAROVEL_FileGDAL File;
    }
    [CLSCompliant(false)]
    internal struct HandlePair {
        public uint Kind;
        public IntPtr First;
        public IntPtr Second;
    }
    internal struct PackedValue {
        internal byte Byte1;
        internal byte Byte2;
        internal ulong Value;
    }
    internal delegate void BitmapProc(DRAROVEL_Bitmap _value);
    internal struct IntRecord11 {
        internal int Value1;
        internal int Value2;
        internal int Value3;
        internal int Value4;
        internal int Value5;
        internal int Value6;
        internal int Value7;
        internal int Value8;
        internal int Value9;
        internal int Value10;
        internal int Value11;
    }
    /// <summary>
    /// Pack = 1 with two pointer-sized unsigned fields gives 8 bytes in a 32-bit process and 16 in
    /// a 64-bit one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct SizePair {
        internal UIntPtr First;
        internal UIntPtr Second;
    }
    internal struct TypedPointer {
        public uint Kind;
        public IntPtr Pointer;
    }
    internal struct ImageHeaderInfo {
        internal int Value1;
        internal int Value2;
        internal int Value3;
        internal int Value4;
        internal int Value5;
        internal int Value6;
        internal int Value7;
        internal byte ByteValue;
        internal int Value8;
        internal int Value9;
        internal int Value10;
        internal ushort ShortValue;
    }
    internal struct ProjectedCsDef {
        internal string Name;
        internal int Code;
        internal ProjectionDef Projection;
        internal DRAROVEL_CSProjParameters Parameters;
        internal UnitDef Unit;
    }
    internal struct KeyText {
        public string Key;
        public string Text;
    }
    internal delegate void TypedEventProc(Int32 _type, EventArgs _args);
    internal delegate DRAROVEL_LayerECW_NCSEcwReadStatus EcwReadCallback(IntPtr _fileView);
    internal struct Int3 {
        internal int Value1;
        internal int Value2;
        internal int Value3;
    }
    internal struct TaggedBytes {
        internal byte Tag;
        internal byte[] Data;
    }
    internal delegate void VoidCallback();
    internal struct OptionRecord {
        internal int Value1;
        internal bool Flag1;
        internal int Value2;
        internal bool Flag2;
        internal int Value3;
        internal bool Flag3;
        internal int Value4;
        internal double Factor;
    }
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate IntPtr NativeContextFunction(IntPtr _ctx);
    internal struct SnapDesignerState {
        internal DRAROVEL_PrintLayoutSnap Snap;
        internal bool Flag1;
        internal bool Flag2;
        internal DRAROVEL_ControlPrintTemplateDesignerForm Form;
        internal System.Windows.Forms.Control Control;
        internal bool Flag3;
    }
    internal struct RectD {
        internal double Left;
        internal double Top;
        internal double Right;
        internal double Bottom;
    }
    internal struct ColorBytes {
        public byte Byte0;
        public byte Byte1;
        public byte Byte2;
    }
    internal struct TextRecord9 {
        internal string Text1;
        internal string Text2;
        internal string Text3;
        internal string Text4;
        internal string Text5;
        internal string Text6;
        internal string Text7;
        internal string Text8;
        internal string Text9;
    }
    internal struct TextValueRecord {
        internal string Text1;
        internal string Text2;
        internal string Text3;
        internal bool Flag;
        internal double Value1;
        internal double Value2;
    }
    internal struct IndexPair {
        internal int First;
        internal int Second;
    }
    internal struct PenInfo {
        public int Width;
        public DRAROVEL_PenStyle Style;
        public DRAROVEL_Color Color;
        public Yll Extra;
    }
    internal struct DatumShift {
        internal bool Enabled;
        internal double DX;
        internal double DY;
        internal double DZ;
        internal double RX;
        internal double RY;
        internal double RZ;
        internal double Scale;
    }
    internal struct CaptionText {
        internal string Caption;
        internal string Text;
    }
    internal struct CountPair {
        internal int First;
        internal int Second;
    }
    internal struct EventHandle {
        public IntPtr Handle;
    }
    internal unsafe delegate void NamedDataCallback(String _name, void* _data, UIntPtr _size, void* _data2);
    internal delegate void McuOffsetProc(Int32 _offset_mcu);
    [CLSCompliant(false)]
    internal struct SizedPointerSet {
        internal uint Size1;
        internal IntPtr Pointer1;
        internal uint Size2;
        internal IntPtr Pointer2;
        internal uint Size3;
        internal IntPtr Pointer3;
        internal uint Size4;
        internal IntPtr Pointer4;
        internal uint Size5;
        internal IntPtr Pointer5;
        internal uint Size6;
        internal IntPtr Pointer6;
        internal uint Size7;
        internal IntPtr Pointer7;
    }
    /// <summary>
    /// Field order and widths follow GDI's PIXELFORMATDESCRIPTOR: 2+2+4 bytes, then twenty single
    /// bytes, then three uints, 40 bytes with no padding. It is passed by ref to ChoosePixelFormat
    /// and SetPixelFormat below, so reordering or retyping a field breaks the native call.
    /// </summary>
    internal struct PixelFormatDescriptor {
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
    internal struct Matrix3D {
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
    /// <summary>
    /// Win32 and WGL entry points for an OpenGL context. Setup runs GetDC, ChoosePixelFormat,
    /// SetPixelFormat, wglCreateContext, then wglMakeCurrent; teardown runs wglMakeCurrent with a
    /// zero context, wglDeleteContext, then ReleaseDC. SetLastError lets Marshal.GetLastWin32Error
    /// read the failure code after a call returns false or zero.
    /// </summary>
    internal static class NativeMethods {
        /// <summary>
        /// Every device context obtained here has to be returned through ReleaseDC with the same
        /// window handle.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetDC", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr GetDC(IntPtr hWnd);
        [DllImport("user32.dll", EntryPoint = "ReleaseDC", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        public static extern bool ReleaseDC(IntPtr hWnd, IntPtr hDC);
        /// <summary>
        /// Returns the 1-based index of the closest matching format, or 0 on failure; that index is
        /// what SetPixelFormat expects.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "ChoosePixelFormat", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int ChoosePixelFormat(IntPtr hDC, ref PixelFormatDescriptor descriptor);
        [DllImport("gdi32.dll", EntryPoint = "SetPixelFormat", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        public static extern bool SetPixelFormat(IntPtr hDC, int format, ref PixelFormatDescriptor descriptor);
        /// <summary>
        /// The DC must already have its pixel format set, or context creation fails and returns
        /// IntPtr.Zero.
        /// </summary>
        [DllImport("opengl32.dll", EntryPoint = "wglCreateContext", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr wglCreateContext(IntPtr hDC);
        /// <summary>
        /// Binds the context to the calling thread; passing IntPtr.Zero as hRC unbinds it, which
        /// has to happen before wglDeleteContext on a context current on this thread.
        /// </summary>
        [DllImport("opengl32.dll", EntryPoint = "wglMakeCurrent", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        public static extern bool wglMakeCurrent(IntPtr hDC, IntPtr hRC);
        [DllImport("opengl32.dll", EntryPoint = "wglDeleteContext", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        public static extern bool wglDeleteContext(IntPtr hRC);
    }
    [CLSCompliant(false)]
    internal struct Vec2F {
        internal float X;
        internal float Y;
    }
    internal delegate float FloatFunction(Single _val);
    /// <summary>
    /// The semi-minor axis follows from these two values as SemiMajorAxis * (1 -
    /// 1/InverseFlattening); for example, 6000 and 300 give 6000 * (299/300) = 5980.
    /// </summary>
    internal struct EllipsoidDef {
        internal string Name;
        internal int Code;
        internal double SemiMajorAxis;
        internal double InverseFlattening;
    }
    internal struct StringList {
        internal string[] Items;
    }
    internal delegate void VoidHandler();
    internal struct DatumDef {
        internal string Name;
        internal int Code;
        internal DatumShift Shift;
    }
    [CLSCompliant(false)]
    internal struct HandleRecord {
        public PhK Info;
        public IntPtr Handle;
    }
    internal struct ItemWithData {
        internal y8s Item;
        internal object Data;
    }
    internal struct ShapeTextRecord {
        internal string Text1;
        internal string Text2;
        internal string Text3;
        internal string Text4;
        internal DRAROVEL_ShapeType ShapeType;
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
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate int NativeIntCallback(IntPtr _add);
    /// <summary>
    /// Two 4-byte fields already sit without gaps, so Pack = 1 leaves the size at 8 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct UIntPair {
        internal uint First;
        internal uint Second;
    }
    internal struct PlatformHandle {
        public IntPtr Handle;
    }
    internal struct ExtentD {
        internal double XMin;
        internal double YMin;
        internal double XMax;
        internal double YMax;
    }
    /// <summary>
    /// Matches GDAL's progress callback shape: dfComplete runs from 0 to 1, and the callback
    /// returns nonzero to let the operation continue or 0 to ask GDAL to stop.
    /// </summary>
    internal delegate int GdalProgressFunc(double dfComplete, string pszMessage, IntPtr pProgressArg);
    internal struct PrimeMeridianDef {
        internal string Name;
        internal int Code;
        internal double Longitude;
    }
    internal delegate bool ContourWriterFunc(Double _level, Int32 _points, Single[] _adfX, Single[] _adfY, ContourWriterInfo _info);
    internal struct IntRect {
        internal int Left;
        internal int Top;
        internal int Right;
        internal int Bottom;
    }
    internal unsafe delegate void DataCallback(void* _data);
    /// <summary>
    /// BitN equals 1 &lt;&lt; N for N from 0 to 30, so the constants can be OR-ed into masks and
    /// tested with &amp;.
    /// </summary>
    internal static class FlagConstants {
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
        /// 2^31 exceeds Int32.MaxValue, so the top bit is declared as uint; mixing it with the int
        /// constants promotes the expression to a wider type.
        /// </summary>
        public const uint Bit31 = 2147483648u;
        /// <summary>
        /// Same value as Bit24, so testing either constant checks the same bit.
        /// </summary>
        public const int Flag24Copy = 16777216;
        public const int Code1 = 1074692107;
        public const int Code2 = 294955;
        public const int Code3 = 498379;
        public const int Code4 = 3645131;
    }
    internal struct D2DBitmapEntry {
        public SharpDX.Direct2D1.Bitmap Bitmap;
        public DRAROVEL_Color Color;
    }
    internal struct CodeText {
        public string Code;
        public string Text;
    }
    internal struct UnitDef {
        internal string Name;
        internal int Code;
        internal double Factor;
    }
    internal struct ProjectionDef {
        internal string Name;
        internal int Code;
    }
    internal struct Vector4D {
        internal double X;
        internal double Y;
        internal double Z;
        internal double W;
    }
    internal struct IndexedRange {
        internal int Index;
        internal double Start;
        internal double End;
    }
    internal struct TextHolder {
        internal string Text;
    }
    internal struct RecordHeader {
        internal ushort Tag;
        internal int Offset;
        internal ushort Count;
        internal ushort Flags;
    }
    [CLSCompliant(false)]
    internal struct Vec4F {
        internal float X;
        internal float Y;
        internal float Z;
        internal float W;
    }
    internal struct DoubleRecord8 {
        public double Value1;
        public double Value2;
        public double Value3;
        public double Value4;
        public double Value5;
        public double Value6;
        public double Value7;
        public double Value8;
    }
    internal unsafe delegate void ProgramCallback(IntPtr _program, void* _user_data);
    [CLSCompliant(false)]
    internal struct Bytes4Packed {
        internal byte Byte0;
        internal byte Byte1;
        internal byte Byte2;
        internal byte Byte3;
    }
    internal struct ByteArrayPair {
        internal byte[] First;
        internal byte[] Second;
    }
    internal struct CodeName {
        internal int Code;
        internal string Name;
    }
    /// <summary>
    /// Travels as the last argument of each ContourWriterFunc call, so the callback can reach
    /// shared state such as Target, Levels and FieldName across calls.
    /// </summary>
    internal struct ContourWriterInfo {
        internal object Target;
        internal double[] Levels;
        internal string FieldName;
        internal bool Flag;
        internal int Count;
        internal double Value;
    }
    internal delegate float FloatTransform(Single _val);
    [CLSCompliant(false)]
    internal struct Float3 {
        internal float A;
        internal float B;
        internal float C;
    }
    internal struct GridCellInfo {
        internal int Value1;
        internal int Value2;
        internal double Double1;
        internal double Double2;
        internal double Double3;
        internal double Double4;
        internal double Double5;
        internal int Value3;
    }
    internal struct DoublePair {
        internal double First;
        internal double Second;
    }
    internal struct ItemObjectPair {
        internal nLF Item;
        internal object Data;
    }
    internal struct SamplerHandle {
        public IntPtr Handle;
    }
    internal unsafe delegate void EventCompleteCallback(IntPtr _event, Int32 _cl_int, void* _p);
    internal struct InfoRecord {
        internal int Id;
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
    internal struct FromTo {
        public string From;
        public string To;
    }
    internal delegate int IndexFunction(Int32 _offset, Int32 _index);
    internal struct VectorPair {
        internal DRAROVEL_SingleVector First;
        internal DRAROVEL_SingleVector Second;
    }
    /// <summary>
    /// Same parameter shape as the standard EventHandler: a sender object plus EventArgs.
    /// </summary>
    internal delegate void NotifyEvent(Object _sender, EventArgs _args);
    internal struct Vec3D {
        internal double X;
        internal double Y;
        internal double Z;
    }
    internal struct TextPair {
        internal string First;
        internal string Second;
    }
}
