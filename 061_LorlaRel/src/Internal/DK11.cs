/*
 * Declares callback delegate signatures, a long run of static holder classes that each keep one
 * process-wide Value of a single type, and plain data structs for layers, points, matrices,
 * options and contour lines. Every holder's Value is an ordinary static field: it starts at the
 * type's default (null, zero or an all-zero struct), is shared by all threads and callers, and
 * keeps whatever was last assigned until the process ends. The generic holders get a separate slot
 * for each closed type argument. RuntimeHooks has empty method bodies, so calling it changes
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.ComponentModel;
using BranoMex.Elements.System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing.Imaging;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WPF;
using LorlaRel.RENNORIX.WinForms;
using LorlaRel.RENNORIX.PVL;

#pragma warning disable 1591, 0219, 0162, 0169, 0168

namespace Internal
{
	#region Internal Lambda Types


	#region Lambdas
	/// <summary>
	/// Declared without an access modifier, so as a top-level type it is internal, the same as the
	/// delegates below that say so explicitly.
	/// </summary>
	delegate void EventNotifier( int _type, System.EventArgs _args );
	/// <summary>
	/// The bool result goes back to whoever invokes the callback; ContourLineInfo is a struct
	/// passed by value, so field changes made inside the callback stay local, although its Values
	/// array is still shared.
	/// </summary>
	internal delegate bool ContourLineCallback( double _level, int _points, float[] _adfX, float[] _adfY, ContourLineInfo _info );
	internal delegate float FloatFunction( float _val );
	internal delegate void ProcedureCallback();
	/// <summary>
	/// Takes raw pointers and a native-sized unsigned size, so both a handler and any code invoking
	/// it must be compiled with unsafe enabled.
	/// </summary>
	internal unsafe delegate void NamedDataCallback( string _name, void* _data, nuint _size, void* _data2 );
	internal delegate void ViewerWndHelperRunHandler( object _sender, LorlaRel.RENNORIX.DRAROVEL_ViewerWndHelperRun _ctx, bool _final );
	#endregion

	#endregion
	#region Internal Fields


		/// <summary>
		/// Being an enum field, Value holds numeric zero until assigned, whether or not that enum
		/// names a zero member.
		/// </summary>
		internal static class TextureAddressField {
			public static  SharpDX.Direct3D9.TextureAddress Value;
		}
		/// <summary>
		/// SurfaceDescriptionField1 and SurfaceDescriptionField2 share a type but are separate
		/// classes, so each keeps its own value; the numbered Viewport, RawVector3, Vector4,
		/// Matrix, Plane, Int, String and other variants work the same way.
		/// </summary>
		internal static class SurfaceDescriptionField1 {
			public static  SharpDX.Direct3D9.SurfaceDescription Value;
		}
		internal static class DataRectangleField {
			public static  SharpDX.DataRectangle Value;
		}
		internal static class ViewportField1 {
			public static  SharpDX.Viewport Value;
		}
		internal static class ImageInformationField {
			public static  SharpDX.Direct3D9.ImageInformation Value;
		}
		internal static class MeshFlagsField {
			public static  SharpDX.Direct3D9.MeshFlags Value;
		}
		internal static class RawVector3Field1 {
			public static  SharpDX.Mathematics.Interop.RawVector3 Value;
		}
		internal static class Vector4Field1 {
			public static  SharpDX.Vector4 Value;
		}
		internal static class MatrixField1 {
			public static  SharpDX.Matrix Value;
		}
		internal static class IntField1 {
			public static  int Value;
		}
		internal static class CapabilitiesField {
			public static  SharpDX.Direct3D9.Capabilities Value;
		}
		internal static class LightField {
			public static  SharpDX.Direct3D9.Light Value;
		}
		internal static class PrimitiveTypeField {
			public static  SharpDX.Direct3D9.PrimitiveType Value;
		}
		internal static class SurfaceDescriptionField2 {
			public static  SharpDX.Direct3D9.SurfaceDescription Value;
		}
		internal static class ViewportField2 {
			public static  SharpDX.Viewport Value;
		}
		internal static class MaterialField {
			public static  SharpDX.Direct3D9.Material Value;
		}
		internal static class DisplayModeField {
			public static  SharpDX.Direct3D9.DisplayMode Value;
		}
		internal static class PresentParametersField {
			public static  SharpDX.Direct3D9.PresentParameters Value;
		}
		internal static class RawVector3Field2 {
			public static  SharpDX.Mathematics.Interop.RawVector3 Value;
		}
		internal static class Vector4Field2 {
			public static  SharpDX.Vector4 Value;
		}
		internal static class MatrixField2 {
			public static  SharpDX.Matrix Value;
		}
		internal static class RawVector3Field3 {
			public static  SharpDX.Mathematics.Interop.RawVector3 Value;
		}
		internal static class Vector4Field3 {
			public static  SharpDX.Vector4 Value;
		}
		internal static class MatrixField3 {
			public static  SharpDX.Matrix Value;
		}
		internal static class PlaneField1 {
			public static  SharpDX.Plane Value;
		}
		internal static class Vector4Field4 {
			public static  SharpDX.Vector4 Value;
		}
		internal static class PlaneField2 {
			public static  SharpDX.Plane Value;
		}
		/// <summary>
		/// Reference-type holders like this one keep only the reference; nothing in the holder
		/// releases or disposes the object it points to.
		/// </summary>
		internal static class VertexBufferField1 {
			public static  SharpDX.Direct3D9.VertexBuffer Value;
		}
		/// <summary>
		/// Holds a Direct3D10 mesh, while the neighbouring device, buffer, texture and surface
		/// holders are Direct3D9 types.
		/// </summary>
		internal static class MeshField {
			public static  SharpDX.Direct3D10.Mesh Value;
		}
		internal static class DeviceField {
			public static  SharpDX.Direct3D9.Device Value;
		}
		internal static class TextureField {
			public static  SharpDX.Direct3D9.Texture Value;
		}
		internal static class VertexBufferField2 {
			public static  SharpDX.Direct3D9.VertexBuffer Value;
		}
		internal static class IndexBufferField {
			public static  SharpDX.Direct3D9.IndexBuffer Value;
		}
		internal static class SurfaceField {
			public static  SharpDX.Direct3D9.Surface Value;
		}
		internal static class ObjectField1 {
			public static  object Value;
		}
		internal static class IntField2 {
			public static  int Value;
		}
		internal static class ModalResultActionField {
			/// <summary>
			/// As with any delegate field, plain assignment replaces a stored handler while +=
			/// combines with it in the one slot.
			/// </summary>
			public static  Action<LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult> Value;
		}
		internal static class MetaClassField {
			public static  LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext.MetaClass Value;
		}
		internal static class Control3DOptionField {
			public static  LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3DOption Value;
		}
		internal static class PaintEventHandlerField {
			public static  System.Windows.Forms.PaintEventHandler Value;
		}
		internal static class ImageField {
			public static  System.Drawing.Image Value;
		}
		internal static class BitmapField {
			public static  System.Drawing.Bitmap Value;
		}
		internal static class UShortField1 {
			public static  ushort Value;
		}
		internal static class UShortField2 {
			public static  ushort Value;
		}
		internal static class UIntField1 {
			public static  uint Value;
		}
		internal static class IntField3 {
			public static  int Value;
		}
		internal static class StringBuilderField {
			public static  System.Text.StringBuilder Value;
		}
		internal static class ObjectField2 {
			public static  object Value;
		}
		internal static class ObjectField3 {
			public static  object Value;
		}
		internal static class ComponentField {
			public static  System.ComponentModel.Component Value;
		}
		internal static class CharField {
			public static  char Value;
		}
		internal static class StringField1 {
			public static  string Value;
		}
		internal static class StringField2 {
			public static  string Value;
		}
		internal static class StringField3 {
			public static  string Value;
		}
		internal static class ShortField1 {
			public static  short Value;
		}
		internal static class UIntField2 {
			public static  uint Value;
		}
		internal static class UIntField3 {
			public static  uint Value;
		}
		internal static class BoolField {
			public static  bool Value;
		}
		internal static class EncodingField {
			public static  System.Text.Encoding Value;
		}
		/// <summary>
		/// Defaults to DateTime.MinValue until assigned.
		/// </summary>
		internal static class DateTimeField {
			public static  System.DateTime Value;
		}
		internal static class StringField4 {
			public static  string Value;
		}
		internal static class StreamField {
			public static System.IO.Stream Value;
		}
		internal static class FileStreamField {
			public static System.IO.FileStream Value;
		}
		internal static class MemoryStreamField {
			public static System.IO.MemoryStream Value;
		}
		internal static class CharSetField {
			public static BranoMex.Elements.System.Set<char>  Value;
		}
		internal static class GuidField {
			public static System.Guid Value;
		}
		internal static class NativeIntField1 {
			public static nint Value;
		}
		internal static class NativeIntField2 {
			public static nint Value;
		}
		internal static class NativeIntField3 {
			public static nint Value;
		}
		internal static class NativeIntField4 {
			public static nint Value;
		}
		internal static class NativeIntField5 {
			public static nint Value;
		}
		internal static class NativeIntField6 {
			public static nint Value;
		}
		internal static class NativeIntField7 {
			public static nint Value;
		}
		internal static class NativeIntField8 {
			public static nint Value;
		}
		internal static class NativeIntField9 {
			public static nint Value;
		}
		internal static class NativeIntField10 {
			public static nint Value;
		}
		internal static class PointField {
			public static System.Drawing.Point Value;
		}
		internal static class PointFField {
			public static System.Drawing.PointF Value;
		}
		internal static class RectangleField {
			public static System.Drawing.Rectangle Value;
		}
		internal static class RectangleFField {
			public static System.Drawing.RectangleF Value;
		}
		internal static class SeekOriginField {
			public static System.IO.SeekOrigin Value;
		}
		internal static class ShortField2 {
			public static  short Value;
		}
		internal static class ObjectField4 {
			public static object Value;
		}
		internal static class IntField4 {
			public static int Value;
		}
		internal static class StatStgField {
			public static System.Runtime.InteropServices.ComTypes.STATSTG Value;
		}
		/// <summary>
		/// ArrayField&lt;int&gt;.Value and ArrayField&lt;byte&gt;.Value are different statics,
		/// since the runtime creates one static slot per closed generic type; each array is null
		/// until assigned.
		/// </summary>
		internal static class ArrayField<T> {
			public static  T[] Value;
		}
		internal static class EnumeratorField<T> {
			public static  System.Collections.Generic.IEnumerator<T> Value;
		}
		/// <summary>
		/// KeyValuePair is a struct, so the default Value carries a default key and value: null for
		/// reference types, zero for numbers.
		/// </summary>
		internal static class KeyValuePairField<T,U> {
			public static  System.Collections.Generic.KeyValuePair<T,U> Value;
		}
		internal class RuntimeHooks {
			/// <summary>
			/// Starts false and nothing in this class sets it.
			/// </summary>
			static bool initialized = false;
			/// <summary>
			/// Empty body, so the call has no effect and needs no particular order relative to Log.
			/// </summary>
			internal static void Initialize() {}
			/// <summary>
			/// Discards its text argument.
			/// </summary>
			internal static void Log(string text) {}
		}

	#endregion
	#region Internal Structs


		#region Structs

		/// <summary>
		/// NativeHandleRecordA through NativeHandleRecordD each wrap one nint with the same layout,
		/// but as distinct types they cannot be assigned to one another without copying the Handle
		/// field across.
		/// </summary>
		internal struct NativeHandleRecordA {
			public  nint Handle;
		}

		#endregion
	#region Internal Records


		#region Records
		/// <summary>
		/// Keeps a vector layer and a pixel layer reference side by side; the struct itself does
		/// not enforce which one is set, and Index here is a plain int field.
		/// </summary>
		internal struct LayerEntry {
			internal  bool IsActive;

			internal  LorlaRel.RENNORIX.DRAROVEL_LayerVector VectorLayer;

			internal  string Name;

			internal  LorlaRel.RENNORIX.DRAROVEL_LayerPixel PixelLayer;

			internal  int Index;
		}
		internal struct NativeHandleRecordB {
			public  nint Handle;
		}
		internal struct ShortFieldRecord {
			internal  short Value1;

			internal  short Value2;

			internal  short Value3;

			internal  ShortRect Kind;

			internal  short Value4;

			internal  short Value5;
		}
		/// <summary>
		/// Pairs an integer Id and a double with a point; as a struct it is copied on assignment,
		/// so edits to a copy leave the original unchanged.
		/// </summary>
		internal struct PointValue {
			internal  int Id;

			internal  double Value;

			internal  LorlaRel.RENNORIX.DRAROVEL_Point Point;
		}
		/// <summary>
		/// Sixteen floats named M11 to M44 and declared in that order; with C#'s default sequential
		/// struct layout they occupy 64 contiguous bytes, four floats per leading digit.
		/// </summary>
		[System.CLSCompliant(false)]
		internal struct FloatMatrix {
			internal  float M11;

			internal  float M12;

			internal  float M13;

			internal  float M14;

			internal  float M21;

			internal  float M22;

			internal  float M23;

			internal  float M24;

			internal  float M31;

			internal  float M32;

			internal  float M33;

			internal  float M34;

			internal  float M41;

			internal  float M42;

			internal  float M43;

			internal  float M44;
		}
		internal struct NativeHandleRecordC {
			public  nint Handle;
		}
		/// <summary>
		/// Alternates int values with bool flags and ends in a double; struct defaults leave every
		/// flag false and every number zero until set.
		/// </summary>
		internal struct OptionRecord {
			internal  int Value1;

			internal  bool Flag1;

			internal  int Value2;

			internal  bool Flag2;

			internal  int Value3;

			internal  bool Flag3;

			internal  int Value4;

			internal  double Number;
		}
		/// <summary>
		/// Context is typed object, so readers must cast it back to whatever was stored. Values is
		/// an array reference, so copies of this struct share the same array.
		/// </summary>
		internal struct ContourLineInfo {
			internal  object Context;

			internal  Double[] Values;

			internal  string Text;

			internal  bool Flag;

			internal  int Count;

			internal  double Value;
		}
		/// <summary>
		/// Unlike the other records, its eight doubles are public fields.
		/// </summary>
		internal struct DoubleRecord {
			public double Value1;

			public double Value2;

			public double Value3;

			public double Value4;

			public double Value5;

			public double Value6;

			public double Value7;

			public double Value8;
		}
		internal struct NativeHandleRecordD {
			public  nint Handle;
		}

		#endregion
	#endregion
	#endregion
}
