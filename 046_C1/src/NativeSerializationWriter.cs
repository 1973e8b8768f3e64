/// <summary>
/// Writes objects and primitive values to a stream in a binary layout, implementing the
/// NativeWriter overrides. Every primitive goes through one UnicodeBinaryWriter that wraps the same
/// stream, and strings are written as a byte-count prefix followed by raw UTF-16 code units.
/// WriteNestedObject(object, ...) is the main dispatcher: after a leading Boolean null flag it
/// tries, in a fixed order, a self-serializing object, an ObjectSerializer, a length, an image, an
/// icon, a tagged value from the static valueWriters table, and finally text from a TypeConverter.
/// Object headers use the type ids, type names, object ids and progress reporting of the inherited
/// Context, and Dispose closes the inner writer while the stream passed to the constructor stays
/// open.
/// </summary>
internal class NativeSerializationWriter : NativeWriter {
    /// <summary>
    /// Maps an exact runtime type to the delegate that writes its Int32 tag and payload. It is
    /// filled once by the static constructor and only read afterwards, so lookups never match
    /// subclasses or other enum types.
    /// </summary>
    private static System.Collections.Generic.Dictionary<System.Type, NativeSerializationWriter.ValueWriterAction> valueWriters;
    /// <summary>
    /// Shared by every primitive write in this class; Dispose sets it to null.
    /// </summary>
    private NativeSerializationWriter.UnicodeBinaryWriter binaryWriter;
    /// <summary>
    /// Each entry writes a distinct Int32 tag before its payload, so the tag tells which payload
    /// follows; Dictionary.Add throws on a repeated type, which keeps one entry per type. None of
    /// these tags, nor 47 to 49 used by WriteNestedObject, falls in 1 to 3, the form numbers
    /// written after the same null flag.
    /// </summary>
    static NativeSerializationWriter() {
        NativeSerializationWriter.valueWriters = new System.Collections.Generic.Dictionary<System.Type, NativeSerializationWriter.ValueWriterAction>();
        // DBNull carries no payload: the tag alone is the whole value.
        NativeSerializationWriter.valueWriters.Add(typeof(System.DBNull), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(54);
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(byte), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(4);
            writer.WriteByte((byte)v);
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(int), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(5);
            writer.WriteInt32((int)v);
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(short), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(6);
            writer.WriteInt16((short)v);
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(long), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(7);
            writer.WriteInt64((long)v);
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(uint), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(8);
            writer.WriteUInt32((uint)v);
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(ushort), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(9);
            writer.WriteUInt16((ushort)v);
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(ulong), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(10);
            writer.WriteUInt64((ulong)v);
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(decimal), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(11);
            writer.WriteDecimal((decimal)v);
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(float), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(12);
            writer.WriteSingle((float)v);
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(double), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(13);
            writer.WriteDouble((double)v);
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(string), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(14);
            writer.WriteString((string)v);
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(bool), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(15);
            writer.WriteBoolean((bool)v);
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(System.Drawing.Color), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(16);
            writer.WriteColor((System.Drawing.Color)v);
        }));
        // Enum entries cast the value to int and WriteVarInt64 widens it to Int64, so an enum
        // member with value 2 is written as tag 18 followed by an eight-byte 2.
        NativeSerializationWriter.valueWriters.Add(typeof(C1.TalreNex.ImageAlignHorzEnum), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(18);
            writer.WriteVarInt64((int)((C1.TalreNex.ImageAlignHorzEnum)v));
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(C1.TalreNex.ImageAlignVertEnum), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(19);
            writer.WriteVarInt64((int)((C1.TalreNex.ImageAlignVertEnum)v));
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(C1.TalreNex.AlignHorzEnum), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(20);
            writer.WriteVarInt64((int)((C1.TalreNex.AlignHorzEnum)v));
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(C1.TalreNex.AlignVertEnum), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(21);
            writer.WriteVarInt64((int)((C1.TalreNex.AlignVertEnum)v));
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(C1.TalreNex.TextPositionEnum), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(22);
            writer.WriteVarInt64((int)((C1.TalreNex.TextPositionEnum)v));
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(C1.TalreNex.FlowAlignEnum), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(23);
            writer.WriteVarInt64((int)((C1.TalreNex.FlowAlignEnum)v));
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(C1.TalreNex.WordWrapMode), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(24);
            writer.WriteVarInt64((int)((C1.TalreNex.WordWrapMode)v));
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(System.DateTime), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(25);
            writer.WriteDateTime((System.DateTime)v);
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(System.Type), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(26);
            writer.WriteType((System.Type)v);
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(System.Drawing.Rectangle), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(27);
            writer.WriteRectangle((System.Drawing.Rectangle)v);
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(char), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(28);
            writer.WriteChar((char)v);
        }));
        // Array payloads are written after the tag by WriteCharArray and the other array helpers,
        // which set the element layout.
        NativeSerializationWriter.valueWriters.Add(typeof(char[]), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(29);
            writer.WriteCharArray((char[])v);
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(int[]), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(32);
            writer.WriteInt32Array((int[])v);
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(string[]), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(33);
            writer.WriteStringArray((string[])v);
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(float[]), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(34);
            writer.WriteSingleArray((float[])v);
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(double[]), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(35);
            writer.WriteDoubleArray((double[])v);
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(System.Drawing.Color[]), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(36);
            writer.WriteColorArray((System.Drawing.Color[])v);
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(System.Drawing.RectangleF), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(38);
            writer.WriteRectangleF((System.Drawing.RectangleF)v);
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(System.Drawing.PointF), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(39);
            writer.WritePointF((System.Drawing.PointF)v);
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(byte[]), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(40);
            writer.WriteByteArray((byte[])v);
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(C1.TalreNex.Unit[]), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(42);
            writer.WriteSerializableArray<C1.TalreNex.Unit>((C1.TalreNex.Unit[])v);
        }));
        NativeSerializationWriter.valueWriters.Add(typeof(C1.TalreNex.UnitPoint[]), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(44);
            writer.WriteSerializableArray<C1.TalreNex.UnitPoint>((C1.TalreNex.UnitPoint[])v);
        }));
        // PaperKind is stored like the layout enums above, as an int widened to Int64.
        NativeSerializationWriter.valueWriters.Add(typeof(System.Drawing.Printing.PaperKind), new NativeSerializationWriter.ValueWriterAction(delegate(NativeSerializationWriter writer, object v) {
            writer.WriteInt32(53);
            writer.WriteVarInt64((int)((System.Drawing.Printing.PaperKind)v));
        }));
    }
    /// <summary>
    /// Wraps the same stream the base writer receives; Encoding.Unicode makes
    /// BinaryWriter.Write(char) emit two UTF-16 bytes per char, in line with WriteUnicodeString.
    /// </summary>
    public NativeSerializationWriter(System.IO.Stream stream) : base(stream) {
        this.binaryWriter = new NativeSerializationWriter.UnicodeBinaryWriter(stream);
    }
    /// <summary>
    /// Writes the Context's id for obj when an id is wanted, otherwise a four-byte zero; a null obj
    /// always gets zero, so zero is what marks a missing id in the output.
    /// </summary>
    private void WriteObjectId(object obj, bool writeId) {
        if (writeId && obj != null) {
            this.binaryWriter.Write(this.Context.GetObjectId(obj));
            return;
        }
        this.binaryWriter.Write(0);
    }
    /// <summary>
    /// Closes the inner writer once and clears the field, so a second Dispose does nothing; the
    /// stream stays open because UnicodeBinaryWriter ignores disposal.
    /// </summary>
    public override void Dispose() {
        if (this.binaryWriter != null) {
            this.binaryWriter.Close();
            this.binaryWriter = null;
        }
    }
    /// <summary>
    /// Writes the type header of a nested object. With writeType false a UInt32 zero is written. A
    /// nonzero id from Context.GetTypeId is written with its top bit set, e.g. id 3 becomes
    /// 0x80000003, which keeps it apart from zero; an id of 0 falls back to the type name as a
    /// length-prefixed UTF-16 string.
    /// </summary>
    public override void WriteObject(object obj, bool writeType) {
        if (writeType) {
            System.Type type = obj.GetType();
            int typeId = this.Context.GetTypeId(type);
            if (typeId != 0) {
                this.WriteUInt32((uint)(typeId | -2147483648));
                return;
            }
            this.binaryWriter.WriteUnicodeString(this.Context.GetTypeName(type));
            return;
        }
        this.WriteUInt32(0u);
    }
    public override void WriteInt32(int value) {
        this.binaryWriter.Write(value);
    }
    public override void WriteInt64(long value) {
        this.binaryWriter.Write(value);
    }
    /// <summary>
    /// A Boolean flag comes first: true means null and ends the value, false is followed by the
    /// length-prefixed UTF-16 text, so null stays distinguishable from any string.
    /// </summary>
    public override void WriteString(string value) {
        if (value == null) {
            this.binaryWriter.Write(true);
            return;
        }
        this.binaryWriter.Write(false);
        this.binaryWriter.WriteUnicodeString(value);
    }
    public override void WriteBoolean(bool value) {
        this.binaryWriter.Write(value);
    }
    /// <summary>
    /// Written by BinaryWriter as a fixed eight-byte Int64, whatever the magnitude of value.
    /// </summary>
    public override void WriteVarInt64(long value) {
        this.binaryWriter.Write(value);
    }
    public override void WriteDouble(double value) {
        this.binaryWriter.Write(value);
    }
    public override void WriteByte(byte value) {
        this.binaryWriter.Write(value);
    }
    public override void WriteInt16(short value) {
        this.binaryWriter.Write(value);
    }
    public override void WriteUInt32(uint value) {
        this.binaryWriter.Write(value);
    }
    public override void WriteUInt16(ushort value) {
        this.binaryWriter.Write(value);
    }
    public override void WriteUInt64(ulong value) {
        this.binaryWriter.Write(value);
    }
    public override void WriteSingle(float value) {
        this.binaryWriter.Write(value);
    }
    /// <summary>
    /// BinaryWriter writes a decimal as 16 bytes.
    /// </summary>
    public override void WriteDecimal(decimal value) {
        this.binaryWriter.Write(value);
    }
    /// <summary>
    /// ToArgb drops any color name; only the 32-bit ARGB number is written.
    /// </summary>
    public override void WriteColor(System.Drawing.Color value) {
        this.binaryWriter.Write(value.ToArgb());
    }
    /// <summary>
    /// Only Ticks is written, so DateTime.Kind is not part of the output.
    /// </summary>
    public override void WriteDateTime(System.DateTime value) {
        this.binaryWriter.Write(value.Ticks);
    }
    /// <summary>
    /// A null type is written as an empty name; otherwise the name comes from Context.GetTypeName,
    /// without the numeric id that WriteObject tries first.
    /// </summary>
    public override void WriteType(System.Type type) {
        if (type == null) {
            this.binaryWriter.WriteUnicodeString(string.Empty);
            return;
        }
        this.binaryWriter.WriteUnicodeString(this.Context.GetTypeName(type));
    }
    /// <summary>
    /// With Encoding.Unicode this is one UTF-16 code unit, two bytes.
    /// </summary>
    public override void WriteChar(char value) {
        this.binaryWriter.Write(value);
    }
    /// <summary>
    /// Writes an Int32 byte count and then the whole stream from position 0, whatever its current
    /// position, so the stream must be seekable and report its Length; null is written as count 0
    /// with no bytes following. The bytes are copied straight to the underlying stream.
    /// </summary>
    public override void WriteStream(System.IO.Stream stream) {
        if (stream == null) {
            this.WriteInt32(0);
            return;
        }
        this.WriteInt32((int)stream.Length);
        stream.Seek(0L, System.IO.SeekOrigin.Begin);
        ConversionHelpers.CopyStream(stream, this.binaryWriter.BaseStream);
    }
    /// <summary>
    /// The value writes its own fields, then an Int32 zero follows as an end marker, the same
    /// trailer WriteNestedObject puts after Serialize.
    /// </summary>
    public override void WriteSerializable<T>(T value) {
        value.Serialize(this);
        this.WriteInt32(0);
    }
    /// <summary>
    /// Layout: false null flag, form 1, type header from WriteObject, object id, the object's own
    /// fields, then an Int32 zero trailer. Progress is reported only after the whole object, nested
    /// children included, has been written. A null obj writes just the true flag.
    /// </summary>
    public override void WriteNestedObject(C1.TalreNex.NativeSerialization.IC1NativeSerializable obj, bool writeId, bool writeType) {
        if (obj == null) {
            this.binaryWriter.Write(true);
            return;
        }
        this.binaryWriter.Write(false);
        // Form 1 goes through the int overload, four bytes, the same width as the tags written
        // with WriteInt32 in the other branches.
        this.binaryWriter.Write(1);
        this.WriteObject(obj, writeType);
        this.WriteObjectId(obj, writeId);
        obj.Serialize(this);
        this.WriteInt32(0);
        this.Context.ReportProgress(obj);
    }
    /// <summary>
    /// Form 2: the type header written is the serializer's type rather than obj's, the id follows,
    /// and the serializer then writes the value itself with option; no trailer is added here.
    /// </summary>
    public override void WriteObjectWithOptions(object obj, ObjectSerializer serializer, bool writeId, bool option, bool writeType) {
        if (obj == null) {
            this.binaryWriter.Write(true);
            return;
        }
        this.binaryWriter.Write(false);
        this.binaryWriter.Write(2);
        this.WriteObject(serializer, writeType);
        this.WriteObjectId(obj, writeId);
        serializer.WriteValue(this, obj, option);
        this.Context.ReportProgress(obj);
    }
    /// <summary>
    /// Order of checks matters: an IC1NativeSerializable never reaches FindSerializer, and an
    /// object with a serializer never reaches the LengthBase, image, icon or table branches.
    /// throwIfUnsupported only affects the final TypeConverter fallback.
    /// </summary>
    public override void WriteNestedObject(object obj, bool writeId, bool throwIfUnsupported) {
        if (obj == null) {
            this.WriteBoolean(true);
            return;
        }
        C1.TalreNex.NativeSerialization.IC1NativeSerializable serializable = obj as C1.TalreNex.NativeSerialization.IC1NativeSerializable;
        if (serializable != null) {
            // Resolves to the IC1NativeSerializable overload, whose third argument is writeType,
            // so the type header is always written on this path.
            this.WriteNestedObject(serializable, writeId, true);
            return;
        }
        ObjectSerializer serializer = DocumentSerializer.FindSerializer(obj);
        if (serializer != null) {
            this.WriteObjectWithOptions(obj, serializer, writeId, true, true);
            return;
        }
        // LengthBase, Image and Icon are tested with a cast, so subclasses match, unlike the
        // exact-type table below; each writes the false flag, its tag, then its data.
        C1.TalreNex.LengthBase length = obj as C1.TalreNex.LengthBase;
        if (length != null) {
            this.WriteBoolean(false);
            this.WriteInt32(49);
            this.WriteLengthData(length);
            return;
        }
        System.Drawing.Image image = obj as System.Drawing.Image;
        if (image != null) {
            this.WriteBoolean(false);
            this.WriteInt32(47);
            this.WriteImageData(image);
            return;
        }
        System.Drawing.Icon icon = obj as System.Drawing.Icon;
        if (icon != null) {
            this.WriteBoolean(false);
            this.WriteInt32(48);
            this.WriteIconData(icon);
            return;
        }
        NativeSerializationWriter.ValueWriterAction valueWriter;
        // Exact runtime type lookup: a boxed int finds the int entry, but a subclass of a listed
        // type does not.
        if (NativeSerializationWriter.valueWriters.TryGetValue(obj.GetType(), out valueWriter)) {
            this.WriteBoolean(false);
            valueWriter(this, obj);
            return;
        }
        System.Type type = obj.GetType();
        System.ComponentModel.TypeConverter converter = DocumentSerializer.GetAliasInfo(type);
        // The converter must convert both to and from string; if either direction is missing, or
        // ConvertTo throws, the object counts as unsupported.
        bool unsupported = converter == null || !converter.CanConvertFrom(typeof(string)) || !converter.CanConvertTo(typeof(string));
        string text = null;
        if (!unsupported) {
            try {
                text = (string)converter.ConvertTo(obj, typeof(string));
            } catch {
                unsupported = true;
            }
        }
        // Unsupported objects either throw or are written as the bare true flag, the same bytes as
        // a null object.
        if (unsupported) {
            if (throwIfUnsupported) {
                throw new System.Exception(string.Format("Cannot serialize object of type [{0}].", obj.GetType().Name));
            }
            this.binaryWriter.Write(true);
            return;
        }
        // Form 3: type name, converted text, then the object id, which here comes after the
        // payload rather than before it.
        this.binaryWriter.Write(false);
        this.binaryWriter.Write(3);
        this.binaryWriter.WriteUnicodeString(this.Context.GetTypeName(type));
        this.binaryWriter.WriteUnicodeString(text);
        this.WriteObjectId(obj, writeId);
    }
    /// <summary>
    /// A reference is only the object id, or zero when obj is null.
    /// </summary>
    public override void WriteReference(object obj) {
        this.WriteObjectId(obj, true);
    }
    /// <summary>
    /// Keeps the image's original encoding when ImageToStream can produce it and falls back to PNG
    /// when it returns null; if both return null, WriteStream writes length 0, the same as a null
    /// image.
    /// </summary>
    public override void WriteImageData(System.Drawing.Image image) {
        if (image == null) {
            this.WriteInt32(0);
            return;
        }
        System.IO.MemoryStream stream = ImageTools.ImageToStream(image, image.RawFormat);
        if (stream == null) {
            stream = ImageTools.ImageToStream(image, System.Drawing.Imaging.ImageFormat.Png);
        }
        this.WriteStream(stream);
    }
    /// <summary>
    /// Icon.Save leaves the memory stream positioned at its end; WriteStream rewinds it before
    /// copying, and the using block disposes it afterwards.
    /// </summary>
    public override void WriteIconData(System.Drawing.Icon icon) {
        if (icon == null) {
            this.WriteInt32(0);
            return;
        }
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream()) {
            icon.Save(stream);
            this.WriteStream(stream);
        }
    }
    /// <summary>
    /// Writes an Int32 kind and the data for that kind: 1 for null and 2 for LengthAuto with no
    /// data, 3 for an absolute length with its double value and units, 4 for a reference length
    /// with its dimension and elements, 5 for an expression.
    /// </summary>
    public override void WriteLengthData(C1.TalreNex.LengthBase length) {
        if (length == null) {
            this.WriteInt32(1);
            return;
        }
        if (length is C1.TalreNex.LengthAuto) {
            this.WriteInt32(2);
            return;
        }
        C1.TalreNex.LengthAbs absLength = length as C1.TalreNex.LengthAbs;
        if (absLength != null) {
            this.WriteInt32(3);
            this.WriteDouble(absLength.Value);
            // Units is cast to int and widened to Int64 like the enum entries of the table.
            this.WriteVarInt64((int)absLength.Units);
            return;
        }
        C1.TalreNex.LengthRef refLength = length as C1.TalreNex.LengthRef;
        if (refLength != null) {
            this.WriteInt32(4);
            this.WriteVarInt64((int)refLength.Dimension);
            this.WriteSerializableArray<C1.TalreNex.LengthRef.UnitRefElem>(refLength.Elements);
            return;
        }
        C1.TalreNex.LengthExp expLength = length as C1.TalreNex.LengthExp;
        if (expLength != null) {
            // An expression is its element count followed by one tagged entry per element in the
            // same order; these element tags are their own set and reuse numbers from the outer
            // kinds.
            this.WriteInt32(5);
            this.WriteInt32(expLength.Elements.Length);
            for (int i = 0; i < expLength.Elements.Length; i++) {
                object element = expLength.Elements[i];
                // Operators are compared by reference against the shared LengthExp instances, so
                // only those exact objects take these tags.
                if (element == C1.TalreNex.LengthExp.Add) {
                    this.WriteInt32(6);
                    continue;
                }
                if (element == C1.TalreNex.LengthExp.Sub) {
                    this.WriteInt32(7);
                    continue;
                }
                if (element == C1.TalreNex.LengthExp.Mul) {
                    this.WriteInt32(8);
                    continue;
                }
                if (element == C1.TalreNex.LengthExp.Div) {
                    this.WriteInt32(9);
                    continue;
                }
                if (element == C1.TalreNex.LengthExp.Percent) {
                    this.WriteInt32(10);
                    continue;
                }
                if (element == C1.TalreNex.LengthExp.UnMinus) {
                    this.WriteInt32(11);
                    continue;
                }
                if (element == C1.TalreNex.LengthExp.UnPlus) {
                    this.WriteInt32(12);
                    continue;
                }
                if (element == C1.TalreNex.LengthExp.Bracket) {
                    this.WriteInt32(1);
                    continue;
                }
                if (element == C1.TalreNex.LengthExp.EmptyArg) {
                    this.WriteInt32(2);
                    continue;
                }
                // A function writes 14 for Min or 13 for Max, then its operand count; any other
                // function algorithm throws, which stops the whole write.
                C1.TalreNex.LengthExp.OpFunction function = expLength.Elements[i] as C1.TalreNex.LengthExp.OpFunction;
                if (function != null) {
                    if ((object)function.FunctionAlg == (object)C1.TalreNex.LengthExp.Min) {
                        this.WriteInt32(14);
                    } else {
                        if ((object)function.FunctionAlg != (object)C1.TalreNex.LengthExp.Max) {
                            throw new System.Exception();
                        }
                        this.WriteInt32(13);
                    }
                    this.WriteInt32(function.OperandCount);
                    continue;
                }
                // Unit elements are written through their AsUnit length; the recursive call writes
                // the inner length in full, so expressions may nest to any depth.
                if (expLength.Elements[i] is C1.TalreNex.Unit) {
                    this.WriteInt32(3);
                    this.WriteLengthData(((C1.TalreNex.Unit)expLength.Elements[i]).AsUnit);
                    continue;
                }
                C1.TalreNex.LengthBase nested = expLength.Elements[i] as C1.TalreNex.LengthBase;
                if (nested != null) {
                    this.WriteInt32(4);
                    this.WriteLengthData(nested);
                } else {
                    // Any other element goes through WriteNestedObject with no id and
                    // throwIfUnsupported true, so an element it cannot write throws instead of
                    // becoming a null flag.
                    this.WriteInt32(5);
                    this.WriteNestedObject(expLength.Elements[i], false, true);
                }
            }
            return;
        }
    }
    /// <summary>
    /// BinaryWriter whose disposal does nothing, so closing it leaves the shared stream open, with
    /// an added raw UTF-16 string form.
    /// </summary>
    private class UnicodeBinaryWriter : System.IO.BinaryWriter {
        protected override void Dispose(bool disposing) {
        }
        /// <summary>
        /// Writes an Int32 byte count and then the chars' memory copied as bytes in the machine's
        /// byte order, so "ab" gives a prefix of 4 and four bytes. value must not be null;
        /// WriteString and WriteNestedObject handle null before calling this.
        /// </summary>
        public void WriteUnicodeString(string value) {
            int byteCount = value.Length * 2;
            if (this.buffer == null || this.buffer.Length < byteCount) {
                this.buffer = new byte[byteCount];
            }
            System.Buffer.BlockCopy(value.ToCharArray(), 0, this.buffer, 0, byteCount);
            this.Write(byteCount);
            this.Write(this.buffer, 0, byteCount);
        }
        /// <summary>
        /// Scratch buffer kept between calls; it is replaced only when a longer string arrives, so
        /// it never shrinks.
        /// </summary>
        private byte[] buffer;
        public UnicodeBinaryWriter(System.IO.Stream stream) : base(stream, System.Text.Encoding.Unicode) {
        }
    }
    /// <summary>
    /// Signature shared by every valueWriters entry; value is the boxed object, which each entry
    /// casts back to its key type.
    /// </summary>
    private delegate void ValueWriterAction(NativeSerializationWriter writer, object value);
}
