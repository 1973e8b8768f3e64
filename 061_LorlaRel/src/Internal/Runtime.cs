/*
 * Declares plain data structs and event delegate signatures with no behaviour of their own; every
 * struct's default value has zero numbers, false flags and null strings or arrays.
 */
using System;
namespace Internal {
 internal struct NamedCode {
  internal string Name;
  internal int Code;
 }
 internal struct ParameterEntry {
  internal string FirstText;
  internal string SecondText;
  internal string ThirdText;
  internal bool Flag;
  internal double FirstValue;
  internal double SecondValue;
 }
 internal delegate void TextEventHandler(object _sender, string _string);
 internal struct IntPair {
  internal int First;
  internal int Second;
 }
 /// <summary>
 /// Unlike most structs here, the fields are public; a default instance pairs a zero Length with
 /// IntPtr.Zero.
 /// </summary>
 internal struct NativeBuffer {
  public uint Length;
  public IntPtr Data;
 }
 internal struct NamedItem {
  internal string Name;
  internal int Code;
  internal qMd Kind;
 }
 internal struct NamedValue {
  internal string Name;
  internal int Value;
 }
 internal struct ProjectionDefinition {
  internal string Name;
  internal int Code;
  /// <summary>
  /// NamedCode is a struct, so assigning a ProjectionDefinition copies Base by value.
  /// </summary>
  internal NamedCode Base;
  internal LorlaRel.RENNORIX.DRAROVEL_CSProjParameters Parameters;
  internal WMt Extra;
 }
 internal struct ShortRect {
  /// <summary>
  /// Each coordinate is a 16-bit short, limited to -32768 through 32767.
  /// </summary>
  internal short Left;
  internal short Top;
  internal short Right;
  internal short Bottom;
 }
 internal struct ItemList {
  /// <summary>
  /// Count is stored apart from the array, and nothing here keeps it equal to or below
  /// Items.Length.
  /// </summary>
  internal int Count;
  internal oUK[] Items;
 }
 internal struct PackedValue {
  internal byte Kind;
  internal byte Flags;
  internal ulong Value;
 }
 internal struct DoubleExtent {
  /// <summary>
  /// No code here checks that the minimum fields stay at or below the maximum fields.
  /// </summary>
  internal double XMin;
  internal double YMin;
  internal double XMax;
  internal double YMax;
 }
 internal struct TextRecord {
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
  internal bool Flag1;
  internal bool Flag2;
 }
 internal delegate void TypedEventHandler(int _type, EventArgs _args);
 internal struct NamedScale {
  internal string Name;
  internal int Code;
  internal double FirstValue;
  internal double SecondValue;
 }
 internal struct HeaderRecord {
  /// <summary>
  /// C# structs default to sequential layout, so the fields' declared order and sizes set the
  /// unmanaged layout; reordering or resizing them changes it.
  /// </summary>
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
 internal delegate void SimpleEventHandler(object _sender, EventArgs _args);
 internal struct NativeHandle {
  /// <summary>
  /// A default instance holds IntPtr.Zero.
  /// </summary>
  public IntPtr Handle;
 }
#pragma warning restore 1591
}
