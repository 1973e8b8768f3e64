/*
 * Turns a stream produced by the matching writer back into values: subclasses supply the primitive
 * reads, and this base builds composite values on top of them. Every array reader first takes an
 * Int32 count through ReadArrayLength, rejects negatives, maps a count of zero to a null result,
 * and then calls the element reader once per item, so an empty array written out comes back as
 * null. Rectangles and points are read component by component in X, Y, Width, Height order, and
 * the skip methods consume placeholder doubles without returning them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using C1.TalreNex.NativeSerialization;
using C1.TalreNex;

internal abstract class NativeReader : NativeReaderContext
{
	public NativeReader(Stream stream) : base(stream)
	{
	}

	public abstract void ReadStringAndEncoding(out string name, out int value);
	public abstract bool ReadFlag();
	public abstract int ReadInt32();
	public abstract long ReadInt64();
	public abstract string ReadString();
	public abstract bool ReadBoolean();
	public abstract long ReadVarInt64();
	public abstract double ReadDouble();
	public abstract byte ReadByte();
	public abstract short ReadInt16();
	public abstract uint ReadUInt32();
	public abstract ushort ReadUInt16();
	public abstract ulong ReadUInt64();
	public abstract float ReadSingle();
	public abstract decimal ReadDecimal();
	public abstract System.Drawing.Color ReadColor();
	public abstract System.DateTime ReadDateTime();
	public abstract Type ReadType();
	public abstract char ReadChar();
	public abstract MemoryStream ReadStream();
	public abstract void ReadSerializable<T>(ref T val) where T : IC1NativeSerializable;
	public abstract object ReadObject(object obj, ObjectSerializer serializer, Type expectedType);
	public abstract void ReadIntoObject(ObjectHandler val);
	public abstract void ReadIntoList(System.Collections.IList val);
	
	public abstract void SkipZeroRectangleF();
	
	public abstract Image ReadImage();
	public abstract Icon ReadIcon();
	public abstract LengthBase ReadLength();

	public System.Text.Encoding ReadEncoding()
	{
		// The Int32 is a code page number, as written by WriteEncodingField from
		// Encoding.CodePage; for example 65001 yields UTF-8.
		return Encoding.GetEncoding(this.ReadInt32());
	}

	/// <summary>
	/// Shared by every array reader so that a negative count fails with InvalidDataException before
	/// any element is read.
	/// </summary>
	private int ReadArrayLength()
	{
		int length = this.ReadInt32();
		if (length < 0)
			throw new InvalidDataException();
		return length;
	}

	public T[] ReadSerializableArray<T>() where T : IC1NativeSerializable
	{
		int length = this.ReadArrayLength();

		if (length == 0)
			return null;

		List<T> arr = new List<T>();

		for (int i = 0; i < length; i++)
		{
			// Each item starts as default(T) and is passed by ref so the subclass can fill it in
			// or replace it.
			T item = default(T);
			this.ReadSerializable(ref item);
			arr.Add(item);
		}

		return arr.ToArray();
	}

	public T[] ReadObjectArray<T>()
	{
		int length = this.ReadArrayLength();

		if (length == 0)
			return null;

		List<T> arr = new List<T>();

		for (int i = 0; i < length; i++)
		{
			// No existing object, serializer or expected type is supplied, and the returned object
			// is cast to T, which throws InvalidCastException on a mismatch.
			arr.Add((T)this.ReadObject(null, null, null));
		}

		return arr.ToArray();
	}

	public int[] ReadInt32Array()
	{
		int length = this.ReadArrayLength();

		if (length == 0)
			return null;

		List<int> arr = new List<int>();

		for (int i = 0; i < length; i++)
		{
			arr.Add(this.ReadInt32());
		}

		return arr.ToArray();
	}

	public string[] ReadStringArray()
	{
		int length = this.ReadArrayLength();

		if (length == 0)
			return null;

		List<string> arr = new List<string>();

		for (int i = 0; i < length; i++)
		{
			arr.Add(this.ReadString());
		}

		return arr.ToArray();
	}

	public float[] ReadSingleArray()
	{
		int length = this.ReadArrayLength();

		if (length == 0)
			return null;

		List<float> arr = new List<float>();

		for (int i = 0; i < length; i++)
		{
			arr.Add(this.ReadSingle());
		}

		return arr.ToArray();
	}

	public double[] ReadDoubleArray()
	{
		int length = this.ReadArrayLength();

		if (length == 0)
			return null;

		List<double> arr = new List<double>();

		for (int i = 0; i < length; i++)
		{
			arr.Add(this.ReadDouble());
		}

		return arr.ToArray();
	}

	public System.Drawing.Color[] ReadColorArray()
	{
		int length = this.ReadArrayLength();

		if (length == 0)
			return null;

		List<System.Drawing.Color> arr = new List<System.Drawing.Color>();

		for (int i = 0; i < length; i++)
		{
			arr.Add(this.ReadColor());
		}

		return arr.ToArray();
	}

	public float[] ReadMatrixElements()
	{
		return this.ReadSingleArray();
	}

	public Matrix ReadMatrix()
	{
		float[] elements = this.ReadSingleArray();
		// Takes the six elements in Matrix constructor order (m11, m12, m21, m22, dx, dy),
		// matching what WriteMatrix stores from Matrix.Elements; a null matrix was written as six
		// zeros, which gives an all-zero matrix here.
		return new Matrix(elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]);
	}

	public System.Drawing.RectangleF ReadRectangleF()
	{
		RectangleF val = new RectangleF();
		val.X = this.ReadSingle();
		val.Y = this.ReadSingle();
		val.Width = this.ReadSingle();
		val.Height = this.ReadSingle();
		return val;
	}

	public System.Drawing.PointF ReadPointF()
	{
		PointF val = new PointF();
		val.X = this.ReadSingle();
		val.Y = this.ReadSingle();
		return val;
	}

	public System.Drawing.Rectangle ReadRectangle()
	{
		Rectangle val = new Rectangle();
		val.X = this.ReadInt32();
		val.Y = this.ReadInt32();
		val.Width = this.ReadInt32();
		val.Height = this.ReadInt32();
		return val;
	}

	public byte[] ReadByteArray()
	{
		int length = this.ReadArrayLength();

		if (length == 0)
			return null;

		List<byte> arr = new List<byte>();

		for (int i = 0; i < length; i++)
		{
			arr.Add(this.ReadByte());
		}

		return arr.ToArray();
	}

	public char[] ReadCharArray()
	{
		int length = this.ReadArrayLength();

		if (length == 0)
			return null;

		List<char> arr = new List<char>();

		for (int i = 0; i < length; i++)
		{
			arr.Add(this.ReadChar());
		}

		return arr.ToArray();
	}

	/// <summary>
	/// Consumes four doubles, the placeholder WriteZeroRectangleF produces, and discards them so
	/// the stream stays aligned for the next field.
	/// </summary>
	public void SkipZeroRectangleFPair()
	{
		this.ReadDouble();
		this.ReadDouble();
		this.ReadDouble();
		this.ReadDouble();
	}

	public void SkipZeroRectangle()
	{
		this.ReadDouble();
		this.ReadDouble();
		this.ReadDouble();
		this.ReadDouble();
	}

	/// <summary>
	/// Consumes the two doubles written by WriteZeroPointF.
	/// </summary>
	public void SkipZeroPointF()
	{
		this.ReadDouble();
		this.ReadDouble();
	}

	public Rectangle[] ReadRectangleArray()
	{
		int length = this.ReadArrayLength();

		if (length == 0)
			return null;

		List<Rectangle> arr = new List<Rectangle>();

		for (int i = 0; i < length; i++)
		{
			arr.Add(this.ReadRectangle());
		}

		return arr.ToArray();
	}

	public Dictionary<string, string> ReadStringDictionary()
	{
		// The count is read directly rather than through ReadArrayLength, so a negative count
		// skips the loop and returns an empty dictionary, while zero returns null.
		int length = this.ReadInt32();

		if (length == 0)
			return null;

		Dictionary<string, string> dict = new Dictionary<string, string>();

		for (int i=0; i<length; i++)
		{
			string key = this.ReadString();
			string val = this.ReadString();

			// Dictionary.Add throws ArgumentException if the stream holds the same key twice.
			dict.Add(key, val);
		}

		return dict;
	}

	public Style ReadStyle(Style defaultV)
	{
		// The default style is handed to ReadObject as the existing object, with Style as the
		// expected type, and the result is cast back to Style.
		return (Style)this.ReadObject(defaultV, null, typeof(Style));
	}

	private int _position;
	public int Position
	{
		get { return _position; }
		internal set {_position = value;}
	}
}
