/*
 * Wraps a byte array so it can be written as text: the nested TypeConverter compresses the bytes
 * at best compression and Base64-encodes the result. Conversion runs one way only, and turning a
 * string back into a C1DData throws NotSupportedException.
 */
using System;
using System.IO;

using C1.Zip;

namespace C1.TalreNex.Serialization
{
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[System.ComponentModel.TypeConverter(typeof(TypeConverter))]
	internal sealed class C1DData
	{
		private byte[] _data;

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public C1DData(byte[] data)
		{
			this._data = data;
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public byte[] Data
		{
			get { return this._data; }
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public class TypeConverter : TypeConverterBase
		{
			/// <summary>
			/// Null data gives null. Otherwise the bytes are copied into a MemoryStream and passed
			/// to ConversionHelpers.CompressToNewStream, and the compressed stream's contents
			/// become the Base64 string.
			/// </summary>
			private static string Encode(byte[] data)
			{
				if (data == null) return null;

				MemoryStream memoryStream = new MemoryStream();
				memoryStream.Write(data, 0, data.Length);

				return Convert.ToBase64String(ConversionHelpers.CompressToNewStream(memoryStream, CompressionLevelEnum.BestCompression).ToArray());
			}

			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			protected override object ObjFromString(System.ComponentModel.ITypeDescriptorContext context, string str)
			{
				throw new NotSupportedException();
			}

			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			protected override string StringFromObj(System.ComponentModel.ITypeDescriptorContext context, object o)
			{
				return Encode(((C1DData)o).Data);
			}
		}
	}
}
