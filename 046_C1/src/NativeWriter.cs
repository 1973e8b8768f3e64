/*
 * Serializes values into a stream as tagged fields: each Write...Field method writes the Int32
 * field tag and then the payload through one of the abstract primitive writers that subclasses
 * implement. The IfChanged and IfNotNull variants, and most array field methods, emit nothing at
 * all, tag included, when the value equals its default or is null or empty. Array writers prefix
 * an Int32 count and write 0 for null, so NativeReader's array readers turn both null and empty
 * arrays into null. Rectangles, points and matrices are flattened into their components in a fixed
 * order that NativeReader reads back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using C1.TalreNex.NativeSerialization;
using C1.TalreNex;

internal abstract class NativeWriter : NativeReaderContext
{
	/// <summary>
	/// The stream is handed to NativeReaderContext, the same base that NativeReader uses.
	/// </summary>
	public NativeWriter(Stream stream) : base(stream)
	{
	}

	/// <summary>
	/// Six zero floats written in place of a null Matrix, so the output still holds a count of 6
	/// and ReadMatrix finds six elements.
	/// </summary>
	private static readonly float[] emptyMatrix = new float[6];

	public abstract void WriteObject(object val, bool expectedStatic);
	public abstract void WriteInt32(int val);
	public abstract void WriteInt64(long val);
	public abstract void WriteString(string val);
	public abstract void WriteBoolean(bool val);
	public abstract void WriteVarInt64(long val);
	public abstract void WriteDouble(double val);
	public abstract void WriteByte(byte val);
	public abstract void WriteInt16(short val);
	public abstract void WriteUInt32(uint val);
	public abstract void WriteUInt16(ushort val);
	public abstract void WriteUInt64(ulong val);
	public abstract void WriteSingle(float val);
	public abstract void WriteDecimal(decimal val);
	public abstract void WriteColor(System.Drawing.Color val);
	public abstract void WriteDateTime(System.DateTime val);
	public abstract void WriteType(Type val);
	public abstract void WriteChar(char val);
	public abstract void WriteStream(Stream val);
	public abstract void WriteSerializable<T>(T val) where T : IC1NativeSerializable;
	public abstract void WriteNestedObject(IC1NativeSerializable val, bool doNotNull, bool doNotWriteNullType);
	public abstract void WriteObjectWithOptions(object val, ObjectSerializer serializer, bool expectedStatic, bool writeInitialized, bool doNotWriteNullType);
	public abstract void WriteNestedObject(object val, bool expectedStatic, bool writeInitialized);
	public abstract void WriteReference(object val);
	public abstract void WriteImageData(Image val);
	public abstract void WriteIconData(Icon val);
	public abstract void WriteLengthData(LengthBase val);

	/// <summary>
	/// The tag is written before the payload; this tag-then-value order is the layout every field
	/// helper below shares.
	/// </summary>
	public void WriteImageField(int expectedField, Image image)
	{
		this.WriteInt32(expectedField);
		this.WriteImageData(image);
	}

	/// <summary>
	/// Null images are dropped entirely: neither tag nor data is written.
	/// </summary>
	public void WriteImageFieldIfNotNull(int expectedField, Image image)
	{
		if (image != null)
			this.WriteImageField(expectedField, image);
	}

	/// <summary>
	/// Same tag-then-data layout as WriteImageField, using the icon payload writer; the IfNotNull
	/// variant below drops null icons entirely.
	/// </summary>
	public void WriteIconField(int expectedField, Icon image)
	{
		this.WriteInt32(expectedField);
		this.WriteIconData(image);
	}

	public void WriteIconFieldIfNotNull(int expectedField, Icon image)
	{
		if (image != null)
			this.WriteIconField(expectedField, image);
	}

	public void WriteEncodingField(int expectedField, System.Text.Encoding value)
	{
		this.WriteInt32(expectedField);
		// Only the code page number is stored, and ReadEncoding rebuilds the Encoding from it with
		// Encoding.GetEncoding; a null encoding throws when CodePage is read.
		this.WriteInt32(value.CodePage);
	}

	public void WriteInt32Field(int expectedField, int value)
	{
		this.WriteInt32(expectedField);
		this.WriteInt32(value);
	}

	/// <summary>
	/// Example: value 5 with default 0 writes the tag and then 5; value 0 with default 0 writes
	/// nothing, so the field is absent from the stream.
	/// </summary>
	public void WriteInt32FieldIfChanged(int expectedField, int value, int defaultV)
	{
		if (value != defaultV)
			this.WriteInt32Field(expectedField, value);
	}

	public void WriteInt64Field(int expectedField, long value)
	{
		this.WriteInt32(expectedField);
		this.WriteInt64(value);
	}

	public void WriteStringField(int expectedField, string value)
	{
		this.WriteInt32(expectedField);
		this.WriteString(value);
	}

	public void WriteStringFieldIfNotEmpty(int expectedField, string value)
	{
		// Both null and the empty string are omitted, tag included.
		if (!String.IsNullOrEmpty(value))
			this.WriteStringField(expectedField, value);
	}

	public void WriteBooleanField(int expectedField, bool value)
	{
		this.WriteInt32(expectedField);
		this.WriteBoolean(value);
	}

	public void WriteBooleanFieldIfChanged(int expectedField, bool value, bool defaultV)
	{
		if (value != defaultV)
			this.WriteBooleanField(expectedField, value);
	}

	/// <summary>
	/// The tag is a fixed Int32 while the value goes through WriteVarInt64, whose encoding is left
	/// to the subclass.
	/// </summary>
	public void WriteVarInt64Field(int expectedField, long value)
	{
		this.WriteInt32(expectedField);
		this.WriteVarInt64(value);
	}

	public void WriteVarInt64FieldIfChanged(int expectedField, long value, long defaultV)
	{
		if (value != defaultV)
			this.WriteVarInt64Field(expectedField, value);
	}

	public void WriteDoubleField(int expectedField, double value)
	{
		this.WriteInt32(expectedField);
		this.WriteDouble(value);
	}

	/// <summary>
	/// The comparison is exact, and NaN never equals NaN, so a NaN value is written even when the
	/// default is also NaN.
	/// </summary>
	public void WriteDoubleFieldIfChanged(int expectedField, double value, double defaultV)
	{
		if (value != defaultV)
			this.WriteDoubleField(expectedField, value);
	}

	public void WriteByteField(int expectedField, byte value)
	{
		this.WriteInt32(expectedField);
		this.WriteByte(value);
	}

	public void WriteByteFieldIfChanged(int expectedField, byte value, byte defaultV)
	{
		if (value != defaultV)
			this.WriteByteField(expectedField, value);
	}

	public void WriteInt16Field(int expectedField, short value)
	{
		this.WriteInt32(expectedField);
		this.WriteInt16(value);
	}

	public void WriteUInt32Field(int expectedField, uint value)
	{
		this.WriteInt32(expectedField);
		this.WriteUInt32(value);
	}

	public void WriteUInt16Field(int expectedField, ushort value)
	{
		this.WriteInt32(expectedField);
		this.WriteUInt16(value);
	}

	public void WriteUInt64Field(int expectedField, ulong value)
	{
		this.WriteInt32(expectedField);
		this.WriteUInt64(value);
	}

	public void WriteUInt64FieldIfChanged(int expectedField, ulong value, ulong defaultV)
	{
		if (value != defaultV)
			this.WriteUInt64Field(expectedField, value);
	}

	public void WriteSingleField(int expectedField, float value)
	{
		this.WriteInt32(expectedField);
		this.WriteSingle(value);
	}

	/// <summary>
	/// Same exact comparison as the double variant, including the NaN case.
	/// </summary>
	public void WriteSingleFieldIfChanged(int expectedField, float value, float defaultV)
	{
		if (value != defaultV)
			this.WriteSingleField(expectedField, value);
	}

	public void WriteDecimalField(int expectedField, decimal value)
	{
		this.WriteInt32(expectedField);
		this.WriteDecimal(value);
	}

	public void WriteDecimalFieldIfChanged(int expectedField, decimal value, decimal defaultV)
	{
		if (value != defaultV)
			this.WriteDecimalField(expectedField, value);
	}

	public void WriteColorField(int expectedField, System.Drawing.Color value)
	{
		this.WriteInt32(expectedField);
		this.WriteColor(value);
	}

	public void WriteColorFieldIfChanged(int expectedField, System.Drawing.Color value, System.Drawing.Color defaultV)
	{
		// Equality is decided by ConversionHelpers.AreColorsEqual rather than the == operator on
		// Color.
		if (!ConversionHelpers.AreColorsEqual(value, defaultV))
			this.WriteColorField(expectedField, value);
	}

	public void WriteDateTimeField(int expectedField, System.DateTime value)
	{
		this.WriteInt32(expectedField);
		this.WriteDateTime(value);
	}

	public void WriteDateTimeFieldIfChanged(int expectedField, System.DateTime value, System.DateTime defaultV)
	{
		// DateTime inequality compares ticks only, so values that differ only in Kind count as
		// equal and are not written.
		if (value != defaultV)
			this.WriteDateTimeField(expectedField, value);
	}

	public void WriteTypeField(int expectedField, Type value)
	{
		this.WriteInt32(expectedField);
		this.WriteType(value);
	}

	public void WriteTypeFieldIfNotNull(int expectedField, Type value)
	{
		if (value != null)
			this.WriteTypeField(expectedField, value);
	}

	public void WriteCharField(int expectedField, char value)
	{
		this.WriteInt32(expectedField);
		this.WriteChar(value);
	}

	public void WriteCharFieldIfChanged(int expectedField, char value, char defaultV)
	{
		if (value != defaultV)
			this.WriteCharField(expectedField, value);
	}

	public void WriteStreamField(int expectedField, Stream val)
	{
		this.WriteInt32(expectedField);
		this.WriteStream(val);
	}

	public void WriteSerializableField<T>(int expectedField, T value) where T : IC1NativeSerializable
	{
		this.WriteInt32(expectedField);
		this.WriteSerializable(value);
	}

	public void WriteSerializableFieldIfChanged<T>(int expectedField, T value, T defaultV) where T : IC1NativeSerializable
	{
		// Compares value against defaultV boxed to object through Equals; the field is written
		// only when they differ.
		if (!value.Equals((object)defaultV))
			this.WriteSerializableField(expectedField, value);
	}

	public void WriteNestedField(int expectedField, IC1NativeSerializable value, bool doNotNull, bool doNotWriteNullType)
	{
		this.WriteInt32(expectedField);
		// doNotNull and doNotWriteNullType are passed through unchanged to the subclass's
		// WriteNestedObject.
		this.WriteNestedObject(value, doNotNull, doNotWriteNullType);
	}

	public void WriteNestedFieldIfNotNull(int expectedField, IC1NativeSerializable value, bool doNotNull, bool doNotWriteNullType)
	{
		if (value != null)
			this.WriteNestedField(expectedField, value, doNotNull, doNotWriteNullType);
	}

	/// <summary>
	/// Passes the serializer and all three flags straight to WriteObjectWithOptions after the tag.
	/// </summary>
	public void WriteObjectField(int expectedField, object value, ObjectSerializer serializer, bool expectedStatic, bool writeInitialized, bool doNotWriteNullType)
	{
		this.WriteInt32(expectedField);
		this.WriteObjectWithOptions(value, serializer, expectedStatic, writeInitialized, doNotWriteNullType);
	}

	public void WriteObjectFieldIfNotNull(int expectedField, object value, ObjectSerializer serializer, bool expectedStatic, bool writeInitialized, bool doNotWriteNullType)
	{
		if (value != null)
			this.WriteObjectField(expectedField, value, serializer, expectedStatic, writeInitialized, doNotWriteNullType);
	}

	public void WriteNestedObjectField(int expectedField, object value, bool expectedStatic, bool writeInitialized)
	{
		this.WriteInt32(expectedField);
		this.WriteNestedObject(value, expectedStatic, writeInitialized);
	}

	public void WriteNestedObjectFieldIfNotNull(int expectedField, object value, bool expectedStatic, bool writeInitialized)
	{
		if (value != null)
			this.WriteNestedObjectField(expectedField, value, expectedStatic, writeInitialized);
	}

	/// <summary>
	/// Writes the value through WriteReference after its tag; nothing is written when it is null.
	/// </summary>
	public void SerializedObject(int expectedField, object value)
	{
		if (value != null)
		{
			this.WriteInt32(expectedField);
			this.WriteReference(value);
		}
	}

	/// <summary>
	/// This helper and WriteColorArrayField write the tag even for a null array, which is then
	/// followed by a count of 0; the other array field helpers omit the field when the array is
	/// null or empty.
	/// </summary>
	public void WriteSerializableArrayField<T>(int expectedField, T[] value) where T : IC1NativeSerializable
	{
		this.WriteInt32(expectedField);
		this.WriteSerializableArray(value);
	}

	public void WriteObjectArrayField(int expectedField, object[] value, bool expectedStatic, bool writeInitialized)
	{
		if (value != null && value.Length > 0)
		{
			this.WriteInt32(expectedField);
			this.WriteObjectArray(value, expectedStatic, writeInitialized);
		}
	}

	public void WriteInt32ArrayField(int expectedField, int[] value)
	{
		if (value != null && value.Length > 0)
		{
			this.WriteInt32(expectedField);
			this.WriteInt32Array(value);
		}
	}

	public void WriteStringArrayField(int expectedField, string[] value)
	{
		if (value != null && value.Length > 0)
		{
			this.WriteInt32(expectedField);
			this.WriteStringArray(value);
		}
	}

	public void WriteStringDictionaryField(int expectedField, Dictionary<string, string> value)
	{
		// Uses Count instead of Length; an empty dictionary writes nothing, tag included.
		if (value != null && value.Count > 0)
		{
			this.WriteInt32(expectedField);
			this.WriteStringDictionary(value);
		}
	}

	public void WriteSingleArrayField(int expectedField, float[] value)
	{
		if (value != null && value.Length > 0)
		{
			this.WriteInt32(expectedField);
			this.WriteSingleArray(value);
		}
	}

	public void WriteDoubleArrayField(int expectedField, double[] value)
	{
		if (value != null && value.Length > 0)
		{
			this.WriteInt32(expectedField);
			this.WriteDoubleArray(value);
		}
	}

	public void WriteColorArrayField(int expectedField, System.Drawing.Color[] value)
	{
		this.WriteInt32(expectedField);
		this.WriteColorArray(value);
	}

	public void WriteRectangleFField(int expectedField, System.Drawing.RectangleF value)
	{
		this.WriteInt32(expectedField);
		this.WriteRectangleF(value);
	}


	public void WritePointFField(int expectedField, System.Drawing.PointF value)
	{
		this.WriteInt32(expectedField);
		this.WritePointF(value);
	}

	public void WriteRectangleField(int expectedField, System.Drawing.Rectangle value)
	{
		this.WriteInt32(expectedField);
		this.WriteRectangle(value);
	}

	public void WriteByteArrayField(int expectedField, byte[] value)
	{
		if (value != null && value.Length > 0)
		{
			this.WriteInt32(expectedField);
			this.WriteByteArray(value);
		}
	}

	public void WriteCharArrayField(int expectedField, char[] value)
	{
		if (value != null && value.Length > 0)
		{
			this.WriteInt32(expectedField);
			this.WriteCharArray(value);
		}
	}

	public void WriteListField(int expectedField, System.Collections.IList value, ObjectSerializer serializer, bool expectedStatic)
	{
		if (value != null && value.Count > 0)
		{
			// Lists go through the general object path with writeInitialized and
			// doNotWriteNullType both false, using the given serializer.
			this.WriteObjectField(expectedField, value, serializer, expectedStatic, false, false);
		}
	}

	public void WriteStyleField(int expectedField, C1.TalreNex.Style value)
	{
		// A style is written only if it reports ShouldSerialize, and then as a nested field with
		// doNotNull set to true.
		if (value != null && value.ShouldSerialize())
		{
			this.WriteNestedField(expectedField, value, true, false);
		}
	}

	public void WriteRectangleArrayField(int expectedField, System.Drawing.Rectangle[] value)
	{
		if (value != null && value.Length > 0)
		{
			this.WriteInt32(expectedField);
			this.WriteRectangleArray(value);
		}
	}

	public void WriteSerializableArray<T>(T[] val) where T : IC1NativeSerializable
	{
		// Null writes a single count of 0 and no elements; an empty array writes the same output,
		// so the two cannot be told apart on reading.
		if (val == null)
		{
			this.WriteInt32(0);
			return;
		}

		this.WriteInt32(val.Length);

		// Each element is written with WriteSerializable, matching the per-item ReadSerializable
		// call in ReadSerializableArray.
		for (int i = 0; i < val.Length; i++)
			this.WriteSerializable(val[i]);
	}


	public void WriteObjectArray(object[] val, bool expectedStatic, bool writeInitialized)
	{
		if (val == null)
		{
			this.WriteInt32(0);
			return;
		}

		this.WriteInt32(val.Length);

		for (int i = 0; i < val.Length; i++)
			this.WriteNestedObject(val[i], expectedStatic, writeInitialized);
	}

	public void WriteInt32Array(int[] val)
	{
		if (val == null)
		{
			this.WriteInt32(0);
			return;
		}

		// Example: {7, 9} writes 2, 7, 9 as three Int32 values.
		this.WriteInt32(val.Length);

		for (int i = 0; i < val.Length; i++)
			this.WriteInt32(val[i]);
	}

	public void WriteStringArray(string[] val)
	{
		if (val == null)
		{
			this.WriteInt32(0);
			return;
		}

		this.WriteInt32(val.Length);

		// Null elements inside the array are passed to WriteString as they are; how they are
		// encoded is up to the subclass.
		for (int i = 0; i < val.Length; i++)
			this.WriteString(val[i]);
	}

	public void WriteStringDictionary(Dictionary<string, string> value)
	{
		if (value == null)
		{
			this.WriteInt32(0);
			return;
		}

		// Entries are written in the dictionary's enumeration order, key then value, matching
		// ReadStringDictionary, which reads key then value.
		this.WriteInt32(value.Count);

		foreach (KeyValuePair<string, string> kvp in value)
		{
			this.WriteString(kvp.Key);
			this.WriteString(kvp.Value);
		}
	}

	public void WriteSingleArray(float[] val)
	{
		if (val == null)
		{
			this.WriteInt32(0);
			return;
		}

		this.WriteInt32(val.Length);

		for (int i = 0; i < val.Length; i++)
			this.WriteSingle(val[i]);
	}

	public void WriteDoubleArray(double[] val)
	{
		if (val == null)
		{
			this.WriteInt32(0);
			return;
		}

		this.WriteInt32(val.Length);

		for (int i = 0; i < val.Length; i++)
			this.WriteDouble(val[i]);
	}

	public void WriteColorArray(System.Drawing.Color[] val)
	{
		if (val == null)
		{
			this.WriteInt32(0);
			return;
		}

		this.WriteInt32(val.Length);

		for (int i = 0; i < val.Length; i++)
			this.WriteColor(val[i]);
	}

	public void WriteMatrix(System.Drawing.Drawing2D.Matrix val)
	{
		// Example: an identity matrix writes a count of 6 and then 1, 0, 0, 1, 0, 0 from
		// Matrix.Elements; null writes 6 and then six zeros.
		if (val == null)
			this.WriteSingleArray(emptyMatrix);
		else
			this.WriteSingleArray(val.Elements);
	}

	public void WriteRectangleF(System.Drawing.RectangleF val)
	{
		// The order X, Y, Width, Height as singles must match ReadRectangleF.
		this.WriteSingle(val.X);
		this.WriteSingle(val.Y);
		this.WriteSingle(val.Width);
		this.WriteSingle(val.Height);
	}

	public void WritePointF(System.Drawing.PointF val)
	{
		this.WriteSingle(val.X);
		this.WriteSingle(val.Y);
	}

	public void WriteRectangle(System.Drawing.Rectangle val)
	{
		// The integer rectangle uses Int32 components in the same order, matching ReadRectangle;
		// this differs from WriteZeroRectangle, which writes doubles.
		this.WriteInt32(val.X);
		this.WriteInt32(val.Y);
		this.WriteInt32(val.Width);
		this.WriteInt32(val.Height);
	}

	public void WriteByteArray(byte[] val)
	{
		if (val == null)
		{
			this.WriteInt32(0);
			return;
		}

		this.WriteInt32(val.Length);

		// Bytes are written one call at a time through WriteByte, mirroring the per-element loop
		// in ReadByteArray.
		for (int i = 0; i < val.Length; i++)
			this.WriteByte(val[i]);
	}

	public void WriteCharArray(char[] val)
	{
		if (val == null)
		{
			this.WriteInt32(0);
			return;
		}

		this.WriteInt32(val.Length);

		for (int i = 0; i < val.Length; i++)
			this.WriteChar(val[i]);
	}

	public void WriteZeroRectangleF()
	{
		// Writes four zero doubles as a placeholder; NativeReader.SkipZeroRectangleFPair consumes
		// exactly four doubles, which keeps the two in step.
		this.WriteDouble(0);
		this.WriteDouble(0);
		this.WriteDouble(0);
		this.WriteDouble(0);
	}

	public void WriteZeroRectangle()
	{
		// Also four doubles, not four Int32 values, so it pairs with SkipZeroRectangle rather than
		// ReadRectangle.
		this.WriteDouble(0);
		this.WriteDouble(0);
		this.WriteDouble(0);
		this.WriteDouble(0);
	}

	public void WriteZeroPointF()
	{
		// Two zero doubles, consumed by SkipZeroPointF.
		this.WriteDouble(0);
		this.WriteDouble(0);
	}

	public void WriteRectangleArray(System.Drawing.Rectangle[] val)
	{
		if (val == null)
		{
			this.WriteInt32(0);
			return;
		}

		this.WriteInt32(val.Length);

		// Each element uses the four-Int32 layout of WriteRectangle, which ReadRectangleArray
		// reads back one element at a time.
		for (int i = 0; i < val.Length; i++)
			this.WriteRectangle(val[i]);
	}
}
