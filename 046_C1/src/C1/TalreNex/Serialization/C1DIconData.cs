/*
 * Wraps an Icon so it can be written as text: the nested TypeConverter saves the icon in icon
 * format, compresses that data at best compression and Base64-encodes it. Converting a string back
 * throws NotSupportedException.
 */
using System;
using System.Drawing;
using System.IO;

using C1.Zip;

namespace C1.TalreNex.Serialization
{
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[System.ComponentModel.TypeConverter(typeof(TypeConverter))]
	internal sealed class C1DIconData
	{
		private Icon _icon;

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public C1DIconData(Icon icon)
		{
			this._icon = icon;
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public Icon Icon
		{
			get { return this._icon; }
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public class TypeConverter : TypeConverterBase
		{
			/// <summary>
			/// A null icon gives null. The MemoryStream holding the saved icon is disposed after
			/// compression has produced its own stream and the Base64 string has been built.
			/// </summary>
			private static string Encode(Icon icon)
			{
				if (icon == null) return null;

				using (MemoryStream memoryStream = new MemoryStream())
				{
					icon.Save(memoryStream);

					return Convert.ToBase64String(ConversionHelpers.CompressToNewStream(memoryStream, CompressionLevelEnum.BestCompression).ToArray());
				}
			}

			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			protected override object ObjFromString(System.ComponentModel.ITypeDescriptorContext context, string str)
			{
				throw new NotSupportedException();
			}

			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			protected override string StringFromObj(System.ComponentModel.ITypeDescriptorContext context, object o)
			{
				return Encode(((C1DIconData)o).Icon);
			}
		}
	}
}
