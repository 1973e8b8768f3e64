/*
 * Binary serializers for a native object format. Each ObjectSerializer subclass writes one kind of
 * object field by field with NativeWriter and reads the fields back in the same order with
 * NativeReader, so the write and read sequences must stay in step. The brush serializers store
 * gradient and texture brush state and build a new brush on read. The collection serializers write
 * a header, a count and the items, and on read they reuse or create the target list, clear it and
 * refill it. Every read method except CodeRangeSerializer's registers its result with the reader
 * context under the given id, and each class exposes a shared static Instance.
 */
using C1.TalreNex;
using C1.TalreNex.NativeSerialization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

#nullable disable
#pragma warning disable 1591
#pragma warning disable 0109

internal class LinearGradientBrushSerializer : ObjectSerializer
{
  /// <summary>
  /// Write order: transform, linear colors, rectangle, blend, gamma flag, interpolation colors or a
  /// null slot, then wrap mode. ReadValue consumes the same sequence.
  /// </summary>
  public override void WriteValue(NativeWriter writer, object obj, bool _)
  {
    LinearGradientBrush linearGradientBrush = (LinearGradientBrush) obj;
    writer.WriteMatrix(linearGradientBrush.Transform);
    writer.WriteColorArray(linearGradientBrush.LinearColors);
    writer.WriteRectangleF(linearGradientBrush.Rectangle);
    writer.WriteObjectWithOptions((object) linearGradientBrush.Blend, (ObjectSerializer) BlendSerializer.Instance, false, false, false);
    writer.WriteBoolean(linearGradientBrush.GammaCorrection);
    // Interpolation colors are written only when ImageTools.HasInterpolationColors reports them.
    // Otherwise a null nested object fills the slot, so the reader gets null there and leaves the
    // brush's default.
    if (ImageTools.HasInterpolationColors(linearGradientBrush) && linearGradientBrush.InterpolationColors != null)
      writer.WriteObjectWithOptions((object) linearGradientBrush.InterpolationColors, (ObjectSerializer) ColorBlendSerializer.Instance, false, false, false);
    else
      writer.WriteNestedObject((IC1NativeSerializable) null, false, false);
    // The WrapMode enum is stored as its integer value in variable-length form.
    writer.WriteVarInt64((int) linearGradientBrush.WrapMode);
  }

  public override void ReadValue(NativeReader reader, Type type, int id, ref object obj)
  {
    float[] numArray = reader.ReadMatrixElements();
    // Instead of assigning the stored matrix as Transform, the reader turns matrix elements 1 to 5
    // into an angle with ImageTools.ComputeAngle and converts it from radians to degrees. Example:
    // a result of π/2 becomes 90.
    double num = ImageTools.ComputeAngle((double) numArray[1], (double) numArray[2], (double) numArray[3], (double) numArray[4], (double) numArray[5]) * 180.0 / 3.1415926535897931;
    System.Drawing.Color[] colorArray = reader.ReadColorArray();
    // Uses only the first two stored colors, which come from LinearColors on the write side. The
    // rectangle is read here, after the colors, matching the write order.
    LinearGradientBrush linearGradientBrush = new LinearGradientBrush(reader.ReadRectangleF(), colorArray[0], colorArray[1], (float) num, false);
    // A null or non-Blend result leaves the brush's default blend in place.
    if (reader.ReadObject((ObjectSerializer) null, (ObjectSerializer) BlendSerializer.Instance, (Type) null) is System.Drawing.Drawing2D.Blend blend)
      linearGradientBrush.Blend = blend;
    linearGradientBrush.GammaCorrection = reader.ReadBoolean();
    if (reader.ReadObject((ObjectSerializer) null, (ObjectSerializer) ColorBlendSerializer.Instance, (Type) null) is System.Drawing.Drawing2D.ColorBlend interpolationColors)
      linearGradientBrush.InterpolationColors = interpolationColors;
    linearGradientBrush.WrapMode = (WrapMode) (int) reader.ReadVarInt64();
    // obj is set before ResolveReference so that the id is bound to the finished brush.
    obj = (object) linearGradientBrush;
    ((NativeReaderContext) reader).Context.ResolveReference(id, obj);
  }

  /// <summary>
  /// The class has no instance fields, so one shared instance serves every call.
  /// </summary>
  public static readonly LinearGradientBrushSerializer Instance = new LinearGradientBrushSerializer();
}

internal class PathGradientBrushSerializer : ObjectSerializer
{
  /// <summary>
  /// Write order: blend, center color, center point, focus scales, interpolation colors, rectangle,
  /// surround colors, transform, wrap mode.
  /// </summary>
  public override void WriteValue(NativeWriter writer, object obj, bool _)
  {
    System.Drawing.Drawing2D.PathGradientBrush pathGradientBrush = (System.Drawing.Drawing2D.PathGradientBrush) obj;
    writer.WriteObjectWithOptions((object) pathGradientBrush.Blend, (ObjectSerializer) BlendSerializer.Instance, false, false, false);
    writer.WriteColor(pathGradientBrush.CenterColor);
    writer.WritePointF(pathGradientBrush.CenterPoint);
    writer.WritePointF(pathGradientBrush.FocusScales);
    // If reading or writing InterpolationColors throws, a null nested object is written instead,
    // so the reader still finds an entry in that slot.
    try
    {
      writer.WriteObjectWithOptions((object) pathGradientBrush.InterpolationColors, (ObjectSerializer) ColorBlendSerializer.Instance, false, false, false);
    }
    catch
    {
      writer.WriteNestedObject((IC1NativeSerializable) null, false, false);
    }
    writer.WriteRectangleF(pathGradientBrush.Rectangle);
    writer.WriteColorArray(pathGradientBrush.SurroundColors);
    writer.WriteMatrix(pathGradientBrush.Transform);
    writer.WriteVarInt64((int) pathGradientBrush.WrapMode);
  }

  public override void ReadValue(NativeReader reader, Type type, int id, ref object obj)
  {
    // The brush starts from an empty point array, and the stored properties are then applied in
    // write order.
    System.Drawing.Drawing2D.PathGradientBrush pathGradientBrush = new System.Drawing.Drawing2D.PathGradientBrush(new PointF[0]);
    pathGradientBrush.Blend = (System.Drawing.Drawing2D.Blend) reader.ReadObject((ObjectSerializer) null, (ObjectSerializer) BlendSerializer.Instance, typeof (System.Drawing.Drawing2D.Blend));
    pathGradientBrush.CenterColor = reader.ReadColor();
    pathGradientBrush.CenterPoint = reader.ReadPointF();
    pathGradientBrush.FocusScales = reader.ReadPointF();
    if (reader.ReadObject((ObjectSerializer) null, (ObjectSerializer) ColorBlendSerializer.Instance, typeof (System.Drawing.Drawing2D.ColorBlend)) is System.Drawing.Drawing2D.ColorBlend interpolationColors)
      pathGradientBrush.InterpolationColors = interpolationColors;
    // PathGradientBrush.Rectangle has no setter, so the stored rectangle is read and dropped only
    // to keep the stream position in step.
    reader.ReadRectangleF();
    pathGradientBrush.SurroundColors = reader.ReadColorArray();
    pathGradientBrush.Transform = reader.ReadMatrix();
    pathGradientBrush.WrapMode = (System.Drawing.Drawing2D.WrapMode) (int) reader.ReadVarInt64();
    obj = (object) pathGradientBrush;
    ((NativeReaderContext) reader).Context.ResolveReference(id, obj);
  }

  public static readonly PathGradientBrushSerializer Instance = new PathGradientBrushSerializer();
}

internal class TextureBrushSerializer : ObjectSerializer
{
  /// <summary>
  /// Stores the image data, the transform and the wrap mode, in the order ReadValue reads them
  /// back.
  /// </summary>
  public override void WriteValue(NativeWriter writer, object obj, bool _)
  {
    TextureBrush textureBrush = (TextureBrush) obj;
    writer.WriteImageData(textureBrush.Image);
    writer.WriteMatrix(textureBrush.Transform);
    writer.WriteVarInt64((int) textureBrush.WrapMode);
  }

  public override void ReadValue(NativeReader reader, Type type, int id, ref object obj)
  {
    // A new TextureBrush is built around the image read back, and the transform and wrap mode are
    // then applied.
    TextureBrush textureBrush = new TextureBrush(reader.ReadImage());
    textureBrush.Transform = reader.ReadMatrix();
    textureBrush.WrapMode = (WrapMode) (int) reader.ReadVarInt64();
    obj = (object) textureBrush;
    ((NativeReaderContext) reader).Context.ResolveReference(id, obj);
  }

  public static readonly TextureBrushSerializer Instance = new TextureBrushSerializer();
}

internal class CollectionSerializer : ObjectSerializer
{
  /// <summary>
  /// These three flags choose how items are stored: as references or as nested objects, with or
  /// without type information, and whether null items are allowed. Subclasses override them.
  /// </summary>
  protected virtual bool IncludeItemTypes => true;

  protected virtual bool InlineItems => false;

  protected virtual bool ItemsAllowNull => true;

  public override void WriteValue(NativeWriter writer, object obj, bool includeType)
  {
    IList ilist = (IList) obj;
    // The collection's own header comes first, then the item count, then the items; the read side
    // expects this order.
    writer.WriteObject(obj, includeType);
    writer.WriteInt32(ilist.Count);
    // Inline items are written as references; otherwise each is a nested object written with the
    // IncludeItemTypes and ItemsAllowNull settings.
    if (this.InlineItems)
    {
      for (int index = 0; index < ilist.Count; ++index)
        writer.WriteReference(ilist[index]);
    }
    else
    {
      for (int index = 0; index < ilist.Count; ++index)
        writer.WriteNestedObject(ilist[index], this.IncludeItemTypes, this.ItemsAllowNull);
    }
  }

  public override void ReadValue(NativeReader reader, Type type, int id, ref object obj)
  {
    reader.ReadStringAndEncoding(out string name, out int code);
    ((NativeReaderContext) reader).Context.ResolveInstance(name, code, type, ref obj, out bool found);
    if (!found)
      ((NativeReaderContext) reader).Context.PushObject(obj);
    IList ilist = (IList) obj;
    // Clearing first stops a reused instance from ending up with its old items plus the ones read
    // back.
    ilist.Clear();
    ((NativeReaderContext) reader).Context.ResolveReference(id, obj);
    int count = reader.ReadInt32();
    if (this.InlineItems)
    {
      // ReadIntoList places each item into the list itself; the other path adds each object
      // returned by ReadObject.
      for (int index = 0; index < count; ++index)
        reader.ReadIntoList(ilist);
    }
    else
    {
      for (int index = 0; index < count; ++index)
        ilist.Add(reader.ReadObject((ObjectSerializer) null, (ObjectSerializer) null, (Type) null));
    }
    if (!found)
      ((NativeReaderContext) reader).Context.PopObject();
  }

  public static readonly CollectionSerializer Instance = new CollectionSerializer();
}

/// <summary>
/// Writes items as references without type information.
/// </summary>
internal class FlatCollectionSerializer : CollectionSerializer
{
  protected override bool IncludeItemTypes => false;

  protected override bool InlineItems => true;

  public static readonly FlatCollectionSerializer Instance = new FlatCollectionSerializer();
}

/// <summary>
/// Writes items as nested objects without type information; null items stay allowed.
/// </summary>
internal class ObjectCollectionSerializer : CollectionSerializer
{
  protected override bool IncludeItemTypes => false;

  protected override bool InlineItems => false;

  public static readonly ObjectCollectionSerializer Instance = new ObjectCollectionSerializer();
}

internal class FastListSerializer : CollectionSerializer
{
  /// <summary>
  /// Mirrors the base read, but refills through FastList.Clear and Append, so items keep their
  /// stored order without sorted insertion or the duplicate check. The inherited WriteValue
  /// iterates the list from index 0, which for a FastList is ascending order, so Append rebuilds a
  /// correctly ordered list. With the inherited flags InlineItems is false, so this Instance always
  /// takes the Append branch.
  /// </summary>
  public override void ReadValue(NativeReader reader, Type type, int id, ref object obj)
  {
    reader.ReadStringAndEncoding(out string name, out int code);
    ((NativeReaderContext) reader).Context.ResolveInstance(name, code, type, ref obj, out bool found);
    if (!found)
      ((NativeReaderContext) reader).Context.PushObject(obj);
    C1.TalreNex.Util.FastList fastList = (C1.TalreNex.Util.FastList) obj;
    fastList.Clear();
    ((NativeReaderContext) reader).Context.ResolveReference(id, obj);
    int count = reader.ReadInt32();
    if (this.InlineItems)
    {
      for (int index = 0; index < count; ++index)
        reader.ReadIntoList((IList) fastList);
    }
    else
    {
      for (int index = 0; index < count; ++index)
        fastList.Append(reader.ReadObject((ObjectSerializer) null, (ObjectSerializer) null, (Type) null));
    }
    if (!found)
      ((NativeReaderContext) reader).Context.PopObject();
  }

  public static readonly FastListSerializer Instance = new FastListSerializer();
}

internal class OwnedCollectionSerializer : CollectionSerializer
{
  /// <summary>
  /// Like the base read, but it sets Owner3 and adds items through AddRaw instead of IList.Add.
  /// </summary>
  public override void ReadValue(NativeReader reader, Type type, int id, ref object obj)
  {
    reader.ReadStringAndEncoding(out string name, out int code);
    ((NativeReaderContext) reader).Context.ResolveInstance(name, code, type, ref obj, out bool found);
    if (!found)
      ((NativeReaderContext) reader).Context.PushObject(obj);
    OwnedCollectionBase ownedCollectionBase = (OwnedCollectionBase) obj;
    // Owner3 takes the context's ParentObject, read after this collection's own PushObject when
    // the instance was not found.
    ownedCollectionBase.Owner3 = ((NativeReaderContext) reader).Context.ParentObject;
    ownedCollectionBase.Clear();
    ((NativeReaderContext) reader).Context.ResolveReference(id, obj);
    int count = reader.ReadInt32();
    if (this.InlineItems)
    {
      for (int index = 0; index < count; ++index)
        reader.ReadIntoList((IList) ownedCollectionBase);
    }
    else
    {
      for (int index = 0; index < count; ++index)
        ownedCollectionBase.AddRaw(reader.ReadObject((ObjectSerializer) null, (ObjectSerializer) null, (Type) null));
    }
    if (!found)
      ((NativeReaderContext) reader).Context.PopObject();
  }

  public static readonly OwnedCollectionSerializer Instance = new OwnedCollectionSerializer();
}

internal class FlatOwnedCollectionSerializer : OwnedCollectionSerializer
{
  /// <summary>
  /// Writes items as references without type information, with owner handling on read.
  /// </summary>
  protected override bool IncludeItemTypes => false;

  protected override bool InlineItems => true;

  public static readonly FlatOwnedCollectionSerializer Instance = new FlatOwnedCollectionSerializer();
}

internal class ObjectOwnedCollectionSerializer : OwnedCollectionSerializer
{
  /// <summary>
  /// Writes items as nested objects without type information, with owner handling on read.
  /// </summary>
  protected override bool IncludeItemTypes => false;

  protected override bool InlineItems => false;

  public static readonly ObjectOwnedCollectionSerializer Instance = new ObjectOwnedCollectionSerializer();
}

internal class CodeRangeSerializer : ObjectSerializer
{
  public override void WriteValue(NativeWriter writer, object obj, bool _)
  {
    C1.Win.Util.CodeRange codeRange = (C1.Win.Util.CodeRange) obj;
    // First and Last are each stored as an unsigned 16-bit value, First before Last.
    writer.WriteUInt16((ushort) codeRange.First);
    writer.WriteUInt16((ushort) codeRange.Last);
  }

  /// <summary>
  /// C# evaluates arguments left to right, so the first value read becomes First. Nothing is
  /// registered under id for code ranges.
  /// </summary>
  public override void ReadValue(NativeReader reader, Type type, int id, ref object obj) => obj = (object) new C1.Win.Util.CodeRange((char) reader.ReadUInt16(), (char) reader.ReadUInt16());

  public static readonly CodeRangeSerializer Instance = new CodeRangeSerializer();
}
