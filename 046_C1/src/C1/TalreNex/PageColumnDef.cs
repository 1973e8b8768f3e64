/*
 * Defines one page column by its width and the spacing after it. The property setters allow only
 * an auto or absolute width and an absolute spacing; the constructors assign the fields directly
 * without those checks. Defaults are an auto width and 5 mm spacing. Native serialization writes
 * only values that differ from these defaults. TypeConverter2 lets designer code rebuild a column
 * through the (string, string) constructor.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Runtime;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using C1.TalreNex.NativeSerialization;

namespace C1.TalreNex
{
	[Serializable]
	[ClassSerialization(true, true), TypeConverter(typeof(PageColumnDef.TypeConverter2))]
	internal class PageColumnDef : ICloneable, IC1NativeSerializable
	{
		/// <summary>
		/// Converts a column to an InstanceDescriptor for designer code generation; every other
		/// target type is passed to the base converter.
		/// </summary>
		public class TypeConverter2 : TypeConverter
		{
			public override bool CanConvertTo(ITypeDescriptorContext context, Type type)
			{
				if (type == typeof(InstanceDescriptor))
				{
					return true;
				}
				return base.CanConvertTo(context, type);
			}

			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type type)
			{
				if (type == typeof(InstanceDescriptor))
				{
					PageColumnDef pageColumnDef = (PageColumnDef)value;
					ConstructorInfo constructor = typeof(PageColumnDef).GetConstructor(new Type[2]
					{
						typeof(string),
						typeof(string)
					});
					if (constructor != null)
					{
						// Width and Spacing are turned into text here and parsed again by the
						// Unit(string) constructor when the generated code runs.
						return new InstanceDescriptor(constructor, new object[2]
						{
							pageColumnDef.Width.ToString(),
							pageColumnDef.Spacing.ToString()
						});
					}
				}
				return base.ConvertTo(context, culture, value, type);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal const int c_pidFirst = 1;

		private const int c_pidWidth = 1;

		private const int c_pidSpacing = 2;

		internal static LengthAuto c_DefWidth = LengthBase.Auto;

		internal static LengthAbs c_DefSpacing = new LengthAbs(5.0, UnitTypeEnum.Mm);

		/// <summary>
		/// A new column starts at the defaults, so fields left unread during deserialization keep
		/// them.
		/// </summary>
		private Unit _width = (Unit)(LengthBase)c_DefWidth;

		private Unit _spacing = (Unit)(LengthBase)c_DefSpacing;

		[XmlAttribute("Width")]
		public Unit Width
		{
			get
			{
				return _width;
			}
			set
			{
				// A width that is neither absolute nor auto throws, and the field keeps its old
				// value.
				if (!value.IsAbs && !value.IsAuto)
				{
					throw new ArgumentException("The column's width should be specified as auto or in absolute units.");
				}
				_width = value;
			}
		}

		[XmlAttribute("Spacing")]
		public Unit Spacing
		{
			get
			{
				return _spacing;
			}
			set
			{
				if (!value.IsAbs)
				{
					throw new ArgumentException("The column's spacing should be specified in absolute units.");
				}
				_spacing = value;
			}
		}

		public PageColumnDef()
		{
		}

		public PageColumnDef(string width, string spacing)
		{
			_width = new Unit(width);
			_spacing = new Unit(spacing);
		}

		public PageColumnDef(Unit width, Unit spacing)
		{
			_width = width;
			_spacing = spacing;
		}

		internal virtual void NS_Serialize(NativeWriter writer)
		{
			// A value equal to its default is not written; on reading, the field then stays at the
			// default set by its initializer.
			writer.WriteSerializableFieldIfChanged<Unit>(1, _width, (Unit)(LengthBase)c_DefWidth);
			writer.WriteSerializableFieldIfChanged<Unit>(2, _spacing, (Unit)(LengthBase)c_DefSpacing);
		}

		internal virtual void NS_Deserialize(NativeReader reader)
		{
			while (reader.ReadFlag())
			{
				NS_DeserializeProp(reader);
			}
		}

		internal virtual void NS_DeserializeProp(NativeReader reader)
		{
			switch (reader.Position)
			{
			case 1:
				// Reads straight into the field, so the setter checks do not apply.
				reader.ReadSerializable<Unit>(ref _width);
				break;
			case 2:
				reader.ReadSerializable<Unit>(ref _spacing);
				break;
			}
		}

		protected bool ShouldSerializeWidth()
		{
			// Default checks used by XML and designer serialization; they mirror the conditions
			// used by NS_Serialize.
			return !_width.Equals(c_DefWidth);
		}

		protected bool ShouldSerializeSpacing()
		{
			return !_spacing.Equals(c_DefSpacing);
		}

		public PageColumnDef Clone()
		{
			PageColumnDef pageColumnDef = new PageColumnDef();
			pageColumnDef.AssignFrom(this);
			return pageColumnDef;
		}

		public void AssignFrom(PageColumnDef source)
		{
			_width = source._width;
			_spacing = source._spacing;
		}

		public bool Compare(PageColumnDef other)
		{
			// Uses Unit's == operator on both values; other must not be null.
			return _width == other._width && _spacing == other._spacing;
		}

		object ICloneable.Clone()
		{
			return Clone();
		}

		void IC1NativeSerializable.Serialize(NativeWriter writer)
		{
			NS_Serialize(writer);
		}

		void IC1NativeSerializable.Deserialize(NativeReader reader)
		{
			NS_Deserialize(reader);
		}
	}
}
