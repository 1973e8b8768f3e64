/*
 * Declares shared holders, callback signatures and plain data records, with no logic beyond a
 * one-time startup guard. Each class named with Slot exposes one public static Value field, so
 * code anywhere in the assembly can store a value there and other code can read it back. Each
 * field starts at its type's default (null, zero, false or IntPtr.Zero) until something assigns
 * it. StartupHook guards a single call to Register behind a static flag. The delegates fix
 * callback shapes, two of them for cdecl native interop, and the structs hold fields only and are
 * copied whole when assigned or passed.
 */
namespace Internal {
  /// <summary>
  /// There is exactly one Value per slot class in each AppDomain, and it is not per instance or per
  /// thread, so a write from one caller replaces whatever another caller stored earlier.
  /// </summary>
  internal static class MaterialSlot
  { public static SharpDX.Direct3D9.Material Value;}
  internal static class DisplayModeSlot
  { public static SharpDX.Direct3D9.DisplayMode Value;}
  internal static class PresentParametersSlot
  { public static SharpDX.Direct3D9.PresentParameters Value;}
  internal static class RawVector3SlotA
  { public static SharpDX.Mathematics.Interop.RawVector3 Value;}
  /// <summary>
  /// SharpDX.Matrix is a struct, so reading MatrixSlotA.Value yields a copy; changing a field of
  /// that copy does not change the slot until the whole matrix is assigned back. The same holds for
  /// the vector, plane, material and display-mode slots.
  /// </summary>
  internal static class MatrixSlotA
  { public static SharpDX.Matrix Value;}
  internal static class RawVector3SlotB
  { public static SharpDX.Mathematics.Interop.RawVector3 Value;}
  internal static class Vector4SlotA
  { public static SharpDX.Vector4 Value;}
  internal static class MatrixSlotB
  { public static SharpDX.Matrix Value;}
  internal static class PlaneSlotA
  { public static SharpDX.Plane Value;}
  internal static class Vector4SlotB
  { public static SharpDX.Vector4 Value;}
  internal static class PlaneSlotB
  { public static SharpDX.Plane Value;}
  /// <summary>
  /// VertexBufferSlotA and VertexBufferSlotB have the same field type but are separate classes, so
  /// each keeps its own reference; the same applies to every lettered family of slots below.
  /// </summary>
  internal static class VertexBufferSlotA
  { public static SharpDX.Direct3D9.VertexBuffer Value;}
  internal static class MeshSlot
  { public static SharpDX.Direct3D10.Mesh Value;}
  internal static class DeviceSlot
  { public static SharpDX.Direct3D9.Device Value;}
  internal static class TextureSlot
  { public static SharpDX.Direct3D9.Texture Value;}
  internal static class VertexBufferSlotB
  { public static SharpDX.Direct3D9.VertexBuffer Value;}
  internal static class IndexBufferSlot
  { public static SharpDX.Direct3D9.IndexBuffer Value;}
  internal static class SurfaceSlot
  { public static SharpDX.Direct3D9.Surface Value;}
  /// <summary>
  /// Storing a value type here boxes it, and reading it back needs an unboxing cast to the exact
  /// stored type: storing the int 5 and then casting Value to long throws InvalidCastException.
  /// </summary>
  internal static class ObjectSlotA
  { public static object Value;}
  internal static class Int32SlotA
  { public static int Value;}
  /// <summary>
  /// The field is null until assigned, so a caller must check it, for example with
  /// Value?.Invoke(result), before invoking it.
  /// </summary>
  internal static class ModalResultActionSlot
  { public static System.Action<LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult> Value;}
  internal static class MetaClassSlot
  { public static LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext.MetaClass Value;}
  internal static class Control3DOptionSlot
  { public static LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3DOption Value;}
  internal static class PaintHandlerSlot
  { public static System.Windows.Forms.PaintEventHandler Value;}
  internal static class ImageSlot
  { public static System.Drawing.Image Value;}
  internal static class BitmapSlot
  { public static System.Drawing.Bitmap Value;}
  internal static class UInt16SlotA
  { public static ushort Value;}
  internal static class UInt16SlotB
  { public static ushort Value;}
  internal static class UInt32SlotA
  { public static uint Value;}
  internal static class Int32SlotB
  { public static int Value;}
  internal static class StringBuilderSlot
  { public static System.Text.StringBuilder Value;}
  internal static class ObjectSlotB
  { public static object Value;}
  internal static class ObjectSlotC
  { public static object Value;}
  internal static class ComponentSlot
  { public static System.ComponentModel.Component Value;}
  internal static class CharSlot
  { public static char Value;}
  internal static class StringSlotA
  {
    public static string Value;
  }
  internal static class StringSlotB
  {
    public static string Value;
  }
  internal static class StringSlotC
  {
    public static string Value;
  }
  internal static class Int16SlotA
  {
    public static short Value;
  }
  internal static class UInt32SlotB
  {
    public static uint Value;
  }
  internal static class UInt32SlotC
  {
    public static uint Value;
  }
  internal static class UInt32SlotD
  {
    public static uint Value;
  }
  internal static class BooleanSlot
  {
    public static bool Value;
  }
  internal static class EncodingSlot
  {
    public static System.Text.Encoding Value;
  }
  internal static class DateTimeSlot
  {
    public static System.DateTime Value;
  }
  internal static class ByteArraySlot
  {
    public static byte[] Value;
  }
  internal static class StringSlotD
  {
    public static string Value;
  }
  internal static class StreamSlot
  {
    public static System.IO.Stream Value;
  }
  internal static class FileStreamSlot
  {
    public static System.IO.FileStream Value;
  }
  internal static class MemoryStreamSlot
  {
    public static System.IO.MemoryStream Value;
  }
  internal static class GuidSlot
  {
    public static System.Guid Value;
  }
  /// <summary>
  /// A default IntPtr is IntPtr.Zero, so code that reads one of these IntPtr slots before it is
  /// assigned sees a zero handle rather than an error.
  /// </summary>
  internal static class IntPtrSlotA
  {
    public static System.IntPtr Value;
  }
  internal static class IntPtrSlotB
  {
    public static System.IntPtr Value;
  }
  internal static class IntPtrSlotC
  {
    public static System.IntPtr Value;
  }
  internal static class IntPtrSlotD
  {
    public static System.IntPtr Value;
  }
  internal static class IntPtrSlotE
  {
    public static System.IntPtr Value;
  }
  internal static class IntPtrSlotF
  {
    public static System.IntPtr Value;
  }
  internal static class IntPtrSlotG
  {
    public static System.IntPtr Value;
  }
  internal static class Int32SlotC
  {
    public static int Value;
  }
  internal static class IntPtrSlotH
  {
    public static System.IntPtr Value;
  }
  internal static class IntPtrSlotI
  {
    public static System.IntPtr Value;
  }
  internal static class IntPtrSlotJ
  {
    public static System.IntPtr Value;
  }
  internal static class IntPtrSlotK
  {
    public static System.IntPtr Value;
  }
  internal static class IntPtrSlotL
  {
    public static System.IntPtr Value;
  }
  internal static class IntPtrSlotM
  {
    public static System.IntPtr Value;
  }
  internal static class PointSlotA
  {
    public static System.Drawing.Point Value;
  }
  internal static class PointFSlot
  {
    public static System.Drawing.PointF Value;
  }
  internal static class PointSlotB
  {
    public static System.Drawing.Point Value;
  }
  internal static class RectangleSlot
  {
    public static System.Drawing.Rectangle Value;
  }
  internal static class RectangleFSlot
  {
    public static System.Drawing.RectangleF Value;
  }
  internal static class UInt32SlotE
  {
    public static uint Value;
  }
  internal static class SeekOriginSlot
  {
    public static System.IO.SeekOrigin Value;
  }
  internal static class Int16SlotB
  {
    public static short Value;
  }
  internal static class ObjectSlotD
  {
    public static object Value;
  }
  internal static class ObjectSlotE
  {
    public static object Value;
  }
  internal static class Int32SlotD
  {
    public static int Value;
  }
  internal static class StatStgSlot
  {
    public static System.Runtime.InteropServices.ComTypes.STATSTG Value;
  }
  internal static class Int32SlotE
  {
    public static int Value;
  }
  /// <summary>
  /// Each closed generic type gets its own static field, so ArraySlot&lt;int&gt;.Value and
  /// ArraySlot&lt;double&gt;.Value are separate arrays and one never overwrites the other.
  /// </summary>
  internal static class ArraySlot<T>
  {
    public static T[] Value;
  }
  internal static class ObjectSlotF
  {
    public static object Value;
  }
  /// <summary>
  /// As with ArraySlot, there is one enumerator field for each element type T; storing an
  /// enumerator here shares its position, so a MoveNext call by one reader advances it for every
  /// other reader.
  /// </summary>
  internal static class EnumeratorSlot<T>
  {
    public static System.Collections.Generic.IEnumerator<T> Value;
  }
  /// <summary>
  /// There is one field for each distinct (T, U) combination, and because KeyValuePair is a struct
  /// its default holds default(T) and default(U).
  /// </summary>
  internal static class KeyValuePairSlot<T, U>
  {
    public static System.Collections.Generic.KeyValuePair<T,U> Value;
  }
  internal static class Int32SlotF
  {
    public static int Value;
  }
  internal static class ListExSlot
  {
    public static LorlaRel.RTL.TListEx Value;
  }

  /// <summary>
  /// Static fields hold the guard state, so the class needs no instance and Initialize is called
  /// through the type.
  /// </summary>
  internal class StartupHook
  {
    /// <summary>
    /// False until the first Initialize call completes its check, then true for the rest of the
    /// AppDomain's life.
    /// </summary>
    static bool initialized = false;
    /// <summary>
    /// The check runs in a finally block, which on .NET Framework a thread abort cannot interrupt
    /// midway. The flag is set before Register is called, so a nested call to Initialize made from
    /// inside Register does not call Register a second time.
    /// </summary>
    internal static void Initialize()
    { try
    {}
    finally{ if(!initialized){ initialized = true; Register(null); }} }
    internal static void Register( string a ) { }
  }

/// <summary>
/// These three unsafe delegates carry raw void* pointers and can only be created or invoked in an
/// unsafe context. Unlike the two below, they have no UnmanagedFunctionPointer attribute, so if
/// marshaled to native code they use the platform's default calling convention.
/// </summary>
internal unsafe delegate void ProgramNotifyCallback (System.IntPtr _program, void* _user_data );

internal unsafe delegate void MemObjectCallback (System.IntPtr _memob, void* _user_data );

internal unsafe delegate void EventNotifyCallback (System.IntPtr _event, int _cl_int, void* _p );

internal unsafe delegate void NativeDataCallback (void* _data );
internal delegate void BitmapSetter ( LorlaRel.RENNORIX.DRAROVEL_Bitmap _value );
internal delegate void OffsetHandler ( int _offset );
internal delegate int OffsetIndexFunction ( int _offset, int _index );
internal delegate void McuOffsetHandler ( int _offset_mcu );

/// <summary>
/// Marked cdecl so that when an instance is marshaled as a function pointer, native code calling it
/// uses the cdecl convention. The managed delegate must stay referenced for as long as native code
/// may call it, or the garbage collector can reclaim it.
/// </summary>
[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
internal delegate void NativeContextCallback (System.IntPtr _ctx );
[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
internal delegate void NativeFunctionCallback (System.IntPtr _ctx,int _nargs,System.IntPtr _args );

internal delegate void PlainProcedure ();
internal delegate void NotifyProcedure ();

internal delegate LorlaRel.RENNORIX.DRAROVEL_LayerECW_NCSEcwReadStatus EcwReadStatusCallback (System.IntPtr _fileView );
internal delegate float FloatFunction ( float _val );
/// <summary>
/// ContourInfo is a struct and is passed by value, so changes the callee makes to its Name, Flag,
/// Count or Amount are not seen by the caller. Its Values array, however, is shared, so writes into
/// the elements of that array are seen.
/// </summary>
internal delegate bool ContourWriter ( double _level,int _points,float[] _adfX,float[] _adfY,ContourInfo _info );
internal delegate void StringEventHandler (object _sender,string _string );
internal delegate void SimpleEventHandler ( object _sender, System.EventArgs _args );

	internal struct ProjectionDefinition
	{
		internal string Name; 
		internal int Code; 
		internal p20 Kind; 
		internal LorlaRel.RENNORIX.DRAROVEL_CSProjParameters Parameters; 
		internal l2H Options; 
	}

	/// <summary>
	/// Sixteen floats in declaration order, M11 through M44, with default sequential layout, so an
	/// instance occupies 64 bytes (16 × 4).
	/// </summary>
	[System.CLSCompliant(false)]
	internal struct FloatMatrix4 {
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
	internal float M44; }

	/// <summary>
	/// Parameters is a struct held inline, so copying a NamedParameterSet also copies its Active
	/// flag and all seven doubles.
	/// </summary>
	internal struct NamedParameterSet
	{
		internal string Name; 
		internal int Code; 
		internal ParameterSet Parameters; 
	}

	internal struct NamedCodeValue
	{
		internal string Name; 
		internal int Code; 
		internal double Value; 
	}

	internal struct ShapeTextRecord {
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
	internal string Text15; }

	/// <summary>
	/// The default value has null Owner, Values and Name, false Flag and zero Count and Amount;
	/// code that reads Values must allow for null.
	/// </summary>
	internal struct ContourInfo {
	internal object Owner; 
	internal double[] Values; 
	internal string Name; 
	internal bool Flag; 
	internal int Count; 
	internal double Amount; }

	internal struct MixedNumericRecord {
	internal int Int1; 
	internal int Int2; 
	internal int Int3; 
	internal double Double1; 
	internal double Double2; 
	internal double Double3; 
	internal double Double4; 
	internal float Single1; 
	internal float Single2; 
	internal float Single3; 
	internal float Single4; 
	internal float Single5; 
	internal int Int4; 
	internal int Int5; 
	internal int Int6; 
	internal int Int7; }

	internal struct IntPair
	{
		internal int First; 
		internal int Second; 
	}

	internal struct ShortFieldsRecord {
	internal short Value1; 
	internal short Value2; 
	internal short Value3; 
	internal hPG Kind; 
	internal short Value4; 
	internal short Value5; }

	/// <summary>
	/// This and the other NativeHandle structs each wrap one IntPtr, but as distinct types they
	/// cannot be assigned to one another without copying the Handle field across.
	/// </summary>
	internal struct NativeHandleA
	{
		public System.IntPtr Handle; 
	}

	/// <summary>
	/// Under default sequential layout the two bytes take offsets 0 and 1, and Value is aligned to
	/// offset 8, giving a 16-byte struct with six bytes of padding.
	/// </summary>
	internal struct BytesAndLong
	{
		internal byte First; 
		internal byte Second; 
		internal ulong Value; 
	}

	internal struct DoublePair
	{
		internal double X; 
		internal double Y; 
	}

	internal struct TextRecordA {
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
	internal string Text15; }

	internal struct PixelLockEntry
	{
		internal LorlaRel.RENNORIX.DRAROVEL_LayerPixel Layer; 
		internal int Band; 
		internal LorlaRel.RENNORIX.DRAROVEL_LayerPixelLock Lock; 
	}

	internal struct PointEntry
	{
		internal int Code; 
		internal double Value; 
		internal LorlaRel.RENNORIX.DRAROVEL_Point Point; 
	}

	internal struct IntRecord {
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
	internal int Value11; }

	/// <summary>
	/// Holds the same first five fields as LayerTarget, plus the statistical function to apply.
	/// </summary>
	internal struct StatisticsTarget
	{
		internal bool Enabled; 
		internal LorlaRel.RENNORIX.DRAROVEL_LayerVector VectorLayer; 
		internal string FieldName; 
		internal LorlaRel.RENNORIX.DRAROVEL_LayerPixel PixelLayer; 
		internal int Band; 
		internal LorlaRel.RENNORIX.DRAROVEL_StatisticalFunction Function; 
	}

	/// <summary>
	/// In the default instance Active is false and all seven values are 0.0.
	/// </summary>
	internal struct ParameterSet
	{
		internal bool Active; 
		internal double Value1; 
		internal double Value2; 
		internal double Value3; 
		internal double Value4; 
		internal double Value5; 
		internal double Value6; 
		internal double Value7; 
	}

	internal struct FloatIntPair
	{
		internal float Value; 
		internal int Count; 
	}

	internal struct TextRecordB {
	internal string Text1; 
	internal string Text2; 
	internal string Text3; 
	internal string Text4; 
	internal string Text5; 
	internal string Text6; 
	internal string Text7; 
	internal string Text8; 
	internal string Text9; }

	internal struct TripleRecord
	{
		public jQf First;
		public KQe Second;
		public tQ6 Third;
	}

	[System.CLSCompliant(false)]
	internal struct FloatPair
	{
		internal float First; 
		internal float Second; 
	}

	internal struct KindedValue
	{
		internal S2F Kind; 
		internal object Value; 
	}

	internal struct NameCodeText {
	internal string Name; 
	internal int Code; 
	internal string Text; }

	internal struct KindedRecord
	{
		internal int Value1; 
		internal ushort Tag; 
		internal lrK Kind; 
		internal int Value2; 
		internal int Value3; 
	}

	/// <summary>
	/// The two double arrays are references, so copying this struct shares the arrays rather than
	/// duplicating them, and both are null in the default instance.
	/// </summary>
	internal struct MixedByteRecord
	{
		internal byte Byte1; 
		internal byte Byte2; 
		internal byte Byte3; 
		internal double[] Values1; 
		internal ushort Word; 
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

	/// <summary>
	/// A 4-byte Size followed by a pointer-sized Handle: 8 bytes in a 32-bit process and 16 in a
	/// 64-bit one, where 4 bytes of padding are inserted before Handle.
	/// </summary>
	internal struct SizedHandle {
	public System.UInt32 Size; 
	public System.IntPtr Handle; }

	internal struct KindedObject
	{
		internal rqj Kind;
		internal object Value;
	}

	internal struct NativeHandleB
	{
		public System.IntPtr Handle; 
	}

	/// <summary>
	/// Same fields, in the same order, as the start of StatisticsTarget, but without a Function
	/// field.
	/// </summary>
	internal struct LayerTarget
	{
		internal bool Enabled; 
		internal LorlaRel.RENNORIX.DRAROVEL_LayerVector VectorLayer; 
		internal string FieldName; 
		internal LorlaRel.RENNORIX.DRAROVEL_LayerPixel PixelLayer; 
		internal int Band; 
	}

	internal struct IndexedPair
	{
		internal int Index; 
		internal double First; 
		internal double Second; 
	}

	internal struct NativeHandleC
	{
		public System.IntPtr Handle; 
	}

	internal struct TextRecordC {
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
	internal bool Flag2; }

	internal struct IntIntText
	{
		internal int First; 
		internal int Second; 
		internal string Text; 
	}

	internal struct IntDoubleRecord
	{
		internal int Int1; 
		internal int Int2; 
		internal double Double1; 
		internal double Double2; 
		internal double Double3; 
		internal double Double4; 
		internal double Double5; 
		internal int Int3; 
	}

	/// <summary>
	/// Unlike most records here, these string pairs expose public fields, although the types
	/// themselves are internal.
	/// </summary>
	internal struct StringPairA
	{
		public string First; 
		public string Second; 
	}

	internal struct TextRecordD
	{
		internal int Code; 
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

	internal struct NativeHandleD
	{
		public System.IntPtr Handle; 
	}

	internal struct IntTriple
	{
		internal int First; 
		internal int Second; 
		internal int Third; 
	}

	internal struct DoubleQuad
	{
		internal double Value1; 
		internal double Value2; 
		internal double Value3; 
		internal double Value4; 
	}

	/// <summary>
	/// Copying this struct shares the Data array; Data is null in the default instance, so readers
	/// should check it before using its length.
	/// </summary>
	internal struct TaggedBytes
	{
		internal byte Tag; 
		internal byte[] Data; 
	}

	internal struct StringPairB
	{
		public string First; 
		public string Second; 
	}

	internal struct DoubleRecord {
	internal double Value1; 
	internal double Value2; 
	internal double Value3; 
	internal double Value4; 
	internal double Value5; 
	internal double Value6; 
	internal double Value7; 
	internal double Value8; 
	internal double Value9; }

	/// <summary>
	/// StringPairA, StringPairB and StringPairC have identical fields but are distinct types, so
	/// converting from one to another means copying First and Second by hand.
	/// </summary>
	internal struct StringPairC
	{
		public string First; 
		public string Second; 
	}
}
