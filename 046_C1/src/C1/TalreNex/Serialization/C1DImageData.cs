/*
 * Wraps an Image so it can be written as text, as for the Image element of C1DBrush. The nested
 * TypeConverter encodes the picture into a stream, compresses it at best compression and
 * Base64-encodes the result. Converting a string back throws NotSupportedException.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

using C1.Zip;

namespace C1.TalreNex.Serialization
{
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[System.ComponentModel.TypeConverter(typeof(TypeConverter))]
	internal sealed class C1DImageData
	{
		private Image _image;

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public C1DImageData(Image image)
		{
			this._image = image;
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public Image Image
		{
			get { return this._image; }
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public class TypeConverter : TypeConverterBase
		{
			/// <summary>
			/// The image is first encoded in its own RawFormat. If ImageTools.ImageToStream returns
			/// null for that, PNG is tried, and if that also gives null, the result is null rather
			/// than an exception.
			/// </summary>
			private static string Encode(Image image)
			{
				if (image == null) return null;

				MemoryStream memoryStream = ImageTools.ImageToStream(image, image.RawFormat);

				if (memoryStream == null)
				{
					memoryStream = ImageTools.ImageToStream(image, ImageFormat.Png);
				}

				if (memoryStream == null) return null;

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
				return Encode(((C1DImageData)o).Image);
			}
		}
	}
}
