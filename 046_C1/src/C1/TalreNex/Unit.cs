using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Xml.Serialization;
using System.Reflection;

namespace C1.TalreNex
{
	using NativeSerialization;

	/// <summary>
	/// Class Unit represents a unit where <see cref="UnitTypeEnum"/> describes unit type.
	/// </summary>
	[Serializable, TypeConverter(typeof(Unit.TypeConverter))]
	internal struct Unit : IC1NativeSerializable
	{
		#region fields

		/// <summary>
		/// Holds the length; a default-constructed struct leaves it null, which AsUnit replaces
		/// with the predefined empty length on first read.
		/// </summary>
		private LengthBase _unit;

		#endregion

		static Unit()
		{
			s_Auto = new Unit(LengthBase.Auto);
			s_Empty = new Unit(LengthAbs.Predefined.Empty);
			s_LineWidth = new Unit(LengthAbs.Predefined.LineWidth);
			s_BoldLineWidth = new Unit(LengthAbs.Predefined.BoldLineWidth);
		}

		/// <summary>
		/// Creates a new instance of <see cref="Unit"/> structure.
		/// </summary>
		/// <param name="str">Length in string form which is parsed.</param>
		/// <exception cref="FormatException">Thrown if the string is in wrong format.</exception>
		public Unit(string str)
		{
			_unit = LengthBase.Parse(str, true);
		}

		/// <summary>
		/// Creates a new instance of <see cref="Unit"/> structure.
		/// </summary>
		/// <param name="value">Numeric part of the length.</param>
		/// <param name="unitType">Dimension unit of the length.</param>
		/// <exception cref="ArgumentException">Thrown if value is out of acceptable range.</exception>
		public Unit(double value, UnitTypeEnum unitType)
		{
			_unit = new LengthAbs(value, unitType);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public Unit(LengthBase lengthBase)
		{
			// A null length is stored as the predefined empty length, so no instance built here
			// holds null.
			if (lengthBase == null)
			{
				_unit = LengthAbs.Predefined.Empty;
			}
			else
			{
				_unit = lengthBase;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public Unit(double percent, ReferenceEnum source, DimensionEnum dimension)
		{
			// Stores a percentage expression of the referenced element's size rather than a fixed
			// number, so the result is known only at layout time.
			_unit = new LengthExp(
				percent,
				new LengthRef(source, dimension),
				LengthExp.Percent
				);
		}

		// defined dimension relative to parent
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Unit(double percent, DimensionEnum dimension)
			: this(percent, ReferenceEnum.Parent, dimension)
		{
		}

		#region properties
		/// <summary>
		/// Gets the length as an absolute length.
		/// </summary>
		/// <exception cref="System.Exception">System.Exception</exception>
		private LengthAbs AsAbs
		{
			get
			{
				// Only absolute lengths carry a number and unit; auto, reference and percentage
				// lengths make Value and Units throw here.
				LengthAbs al = AsUnit as LengthAbs;
				if (al == null)
				{
					throw new Exception(string.Format("Length [{0}] cannot be represented as number.", this));
				}
				return al;
			}
		}

		internal bool DependsOnAuto
		{
			get
			{
				return AsUnit.DependsOnAuto;
			}
		}
		#endregion
		#region object model

		/// <summary>
		/// Returns a string representation of the length.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return AsUnit.ToString();
		}

		/// <summary>
		/// Compares this object with another object with respect to their value.
		/// </summary>
		/// <param name="obj">The object this object is compared with.</param>
		/// <returns>True if the lengths of the objects are equal and false otherwise.</returns>
		public override bool Equals(object obj)
		{
			// Units compare by their underlying lengths; any other type falls through to the
			// default struct comparison.
			if (obj is Unit)
			{
				return AsUnit.Equals(((Unit)obj).AsUnit);
			}
			return base.Equals(obj);
		}

		/// <summary>
		/// Returns hash code of this object.
		/// </summary>
		/// <returns>Integer representing hash code of this object.</returns>
		public override int GetHashCode()
		{
			return AsUnit.GetHashCode();
		}

		/// <summary>
		/// Method converts current Length instance into specified unit type.
		/// </summary>
		/// <param name="destUnitType">Destinational length unit.</param>
		/// <returns>Double value of current Length instance transformed into destUnitType units.</returns>
		public double ConvertUnit(UnitTypeEnum destUnitType)
		{
			// Pixels need a resolution, and this overload passes none, so conversion to or from
			// pixels is refused.
			if (destUnitType == UnitTypeEnum.Pixel)
			{
				throw new Exception("Cannot convert value to pixels.");
			}
			LengthAbs al = (AsUnit as LengthAbs);
			if (al == null)
			{
				throw new Exception("Unit is not absolute.");
			}
			if (al.Units == UnitTypeEnum.Pixel)
			{
				throw new Exception("Cannot convert value from pixels.");
			}
			// Both resolutions are passed as zero because neither side of the conversion is in
			// pixels.
			return ConversionHelpers.ConvertUnits(al.Value, al.Units, destUnitType, 0f, 0f);
		}

		/// <summary>
		/// Method converts current Length instance into specified unit type.
		/// </summary>
		/// <param name="destUnitType">Destinational length unit.</param>
		/// <param name="destDpi">Resolution used for conversion between inches and pixels.</param>
		/// <returns>Double value of current Length instance transformed into destUnitType units.</returns>
		public double ConvertUnit(UnitTypeEnum destUnitType, float destDpi)
		{
			LengthAbs al = (AsUnit as LengthAbs);
			if (al == null)
			{
				throw new Exception("Unit is not absolute.");
			}
			if (al.Units == UnitTypeEnum.Pixel)
			{
				throw new Exception("Cannot convert value from pixels.");
			}
			// The source resolution is zero because pixel sources were rejected above; only the
			// destination may be pixels.
			return ConversionHelpers.ConvertUnits(al.Value, al.Units, destUnitType, 0f, destDpi);
		}

		public double ConvertUnit(float sourceDpi, UnitTypeEnum destUnitType, float destDpi)
		{
			LengthAbs al = (AsUnit as LengthAbs);
			if (al == null)
			{
				throw new Exception("Unit is not absolute.");
			}
			// Unlike the other overloads, pixel sources are allowed here because the caller
			// supplies the source resolution.
			return ConversionHelpers.ConvertUnits(al.Value, al.Units, destUnitType, sourceDpi, destDpi);
		}

		#endregion

		#region properties

		/// <summary>
		/// Indicates whether the length instance is empty.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				// Checks IsAbs first because Value throws for lengths that are not absolute.
				return IsAbs && Value == 0;
			}
		}

		/// <summary>
		/// Gets double number representing numeric part of the length.
		/// </summary>
		public double Value
		{
			get
			{
				return AsAbs.Value;
			}
		}

		/// <summary>
		/// Gets measurement unit of the length.
		/// </summary>
		public UnitTypeEnum Units
		{
			get
			{
				return AsAbs.Units;
			}
		}

		public bool IsAuto
		{
			get
			{
				return AsUnit.IsAuto;
			}
		}

		public bool IsAbs
		{
			get
			{
				return AsUnit is LengthAbs;
			}
		}

		public bool IsParentWidth
		{
			get
			{
				// Reads the field directly rather than AsUnit; a null field is not a LengthRef and
				// gives false, the same result as the empty default.
				LengthRef lr = _unit as LengthRef;
				if (lr == null)
				{
					return false;
				}
				// Matches only a single parent reference whose dimension is width; a percentage of
				// the parent is a LengthExp, not a LengthRef, and is not matched.
				return lr.Elements.Length == 1 && lr.Elements[0].Source == ReferenceEnum.Parent && lr.Dimension == DimensionEnum.Width;
			}
		}

		public bool IsParentHeight
		{
			get
			{
				LengthRef lr = _unit as LengthRef;
				if (lr == null)
				{
					return false;
				}
				return lr.Elements.Length == 1 && lr.Elements[0].Source == ReferenceEnum.Parent && lr.Dimension == DimensionEnum.Height;
			}
		}

		public bool IsParent
		{
			get
			{
				LengthRef lr = _unit as LengthRef;
				if (lr == null)
				{
					return false;
				}
				return lr.Elements.Length == 1 && lr.Elements[0].Source == ReferenceEnum.Parent && lr.Dimension == DimensionEnum.Default;
			}
		}

		/// <summary>
		/// Returns Object representing this Unit object (used for serialization by MS framework).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public LengthBase AsUnit
		{
			get
			{
				// Replaces a null field lazily because a default(Unit) never runs a constructor.
				if (_unit == null)
				{
					_unit = LengthAbs.Predefined.Empty;
				}
				return _unit;
			}
		}

		#endregion

		#region static members
		/// <summary>
		/// The order matters: strings are parsed, numbers get the default unit, then lengths and
		/// Units are wrapped; anything else throws.
		/// </summary>
		public static Unit FromObject(object obj)
		{
			if (obj == null)
			{
				throw new Exception("Unit structure cannot be created from null.");
			}
			string s = obj as string;
			if (s != null)
			{
				return new Unit(s);
			}
			if (ConversionHelpers.IsNumericValue(obj))
			{
				return new Unit(ConversionHelpers.ToDoubleValue(obj), UnitTypeEnum.Default);
			}
			LengthBase lb = obj as LengthBase;
			if (lb != null)
			{
				return new Unit(lb);
			}
			if (obj is Unit)
			{
				return new Unit(((Unit)obj).AsUnit);
			}
			throw new Exception(string.Format("Unit structure cannot be created from object of type [{0}].", obj.GetType()));
		}
		#endregion
		#region operators
		public static bool operator ==(Unit u1, Unit u2)
		{
			return u1.AsUnit.Equals(u2.AsUnit);
		}

		public static bool operator !=(Unit u1, Unit u2)
		{
			return !u1.AsUnit.Equals(u2.AsUnit);
		}

		public static Unit operator +(Unit u1, Unit u2)
		{
			// The result takes the left operand's unit, e.g. 1in + 2.54cm gives 2in. Both operands
			// must be absolute and not in pixels, or ConvertUnit throws.
			return new Unit(u1.Value + u2.ConvertUnit(u1.Units), u1.Units);
		}

		public static Unit operator -(Unit u1, Unit u2)
		{
			return new Unit(u1.Value - u2.ConvertUnit(u1.Units), u1.Units);
		}
		#endregion operators
		#region conversions

		public static implicit operator double(Unit value)
		{
			LengthAbs al = value.AsUnit as LengthAbs;
			// Only an absolute length in the default unit converts implicitly; "1in" or auto
			// throws InvalidCastException.
			if (al != null && al.Units == UnitTypeEnum.Default)
			{
				return al.Value;
			}
			throw new InvalidCastException(string.Format("Length [{0}] cannot be represented as number.", value.AsUnit));
		}

		public static implicit operator string(Unit value)
		{
			return value.AsUnit.ToString();
		}

		public static implicit operator Unit(double value)
		{
			return new Unit(new LengthAbs(value, UnitTypeEnum.Default));
		}

		public static implicit operator Unit(int value)
		{
			return new Unit(new LengthAbs(value, UnitTypeEnum.Default));
		}

		public static implicit operator Unit(string value)
		{
			return new Unit(value);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static implicit operator Unit(LengthBase value)
		{
			return new Unit(value);
		}

		public static Unit Auto
		{
			get { return s_Auto; }
		}
		public static Unit Empty
		{
			get { return s_Empty; }
		}
		public static Unit LineWidth
		{
			get { return s_LineWidth; }
		}
		public static Unit BoldLineWidth
		{
			get { return s_BoldLineWidth; }
		}

		#region Implementation of IC1NativeSerializable

		void IC1NativeSerializable.Serialize(NativeWriter writer)
		{
			// Writes the field directly, so a default-constructed Unit writes a null length;
			// reading it back leaves null, which AsUnit then replaces with empty.
			writer.WriteNestedObject((object)_unit, false, true);
		}

		void IC1NativeSerializable.Deserialize(NativeReader reader)
		{
			_unit = (LengthBase)reader.ReadObject(null, null, null);
		}
		#endregion

		#region TypeConverter
		public class TypeConverter : TypeConverterBase
		{
			protected override object ObjFromString(ITypeDescriptorContext context, string str)
			{
				return new Unit(LengthBase.Parse(str, true));
			}

			protected override string StringFromObj(ITypeDescriptorContext context, object o)
			{
				return o.ToString();
			}

			public override bool CanConvertTo(ITypeDescriptorContext context, Type type)
			{
				return type == typeof(InstanceDescriptor) ||
							 base.CanConvertTo(context, type);
			}

			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type type)
			{
				if (type == typeof(InstanceDescriptor))
				{
					// The designer recreates the value by calling the string constructor with its
					// text, so ToString must produce text that LengthBase.Parse accepts.
					ConstructorInfo ci = typeof(Unit).GetConstructor(new Type[] { typeof(string) });
					if (ci != null)
					{
						return new InstanceDescriptor(ci, new object[] { value.ToString() });
					}
				}
				return base.ConvertTo(context, culture, value, type);
			}
		}
		#endregion

		#region private
		private static Unit s_Auto;
		private static Unit s_Empty;
		private static Unit s_LineWidth;
		/// <summary>
		/// Width of bold line.
		/// </summary>
		private static Unit s_BoldLineWidth;

		#endregion private
		#endregion
	}
}
