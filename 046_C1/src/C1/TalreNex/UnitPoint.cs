using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

namespace C1.TalreNex
{
	using NativeSerialization;

	/// <summary>
	/// Represents point in 2D space defined by <see cref="Unit"/>s.
	/// </summary>
	[TypeConverter(typeof(UnitPoint.TypeConverter))]
	internal struct UnitPoint : IC1NativeSerializable
	{
		#region fields

		Unit _x;
		Unit _y;
		#endregion fields

		/// <summary>
		/// Initializes a new instance of <see cref="UnitPoint"/> structure.
		/// </summary>
		/// <param name="x">X coordinate.</param>
		/// <param name="y">Y coordinate.</param>
		public UnitPoint(Unit x, Unit y)
		{
			_x = x;
			_y = y;
		}

		public override string ToString()
		{
			return string.Format("{{X={0}, Y={1}}}", _x.ToString(), _y.ToString());
		}

		/// <summary>
		/// Parses string format and returns the corresponding point.
		/// </summary>
		/// <param name="s">String representation of point.</param>
		/// <param name="result">The parsed point.</param>
		/// <param name="throwException">Whether to throw an exception if the string is in wrong format.</param>
		public static bool Parse(string s, out UnitPoint result, bool throwException)
		{
			// Starts from Empty so that result is defined even when parsing fails.
			result = UnitPoint.Empty;
			// Exactly one comma is required; a length whose text contains a comma cannot be parsed
			// this way.
			string[] components = s.Split(new Char[] { ',' });

			if (components.Length != 2)
			{
				if (throwException)
				{
					throw new Exception(string.Format("String [{0}] does not represent an instance of type [{1}].", s, typeof(UnitPoint).Name));
				}
				return false;
			}

			// Passing false makes a bad component give null instead of throwing, so the failure is
			// reported once below as a whole-string error.
			LengthBase x = LengthBase.Parse(components[0], false);

			if (x != null)
			{
				LengthBase y = LengthBase.Parse(components[1], false);

				if (y != null)
				{
					result.X = (Unit)x;
					result.Y = (Unit)y;
					return true;
				}
			}

			if (throwException)
			{
				throw new Exception(string.Format("String [{0}] does not represent an instance of type [{1}].", s, typeof(UnitPoint).Name));
			}
			return false;
		}

		public Unit X
		{
			get { return _x; }
			set { _x = value; }
		}

		public Unit Y
		{
			get { return _y; }
			set { _y = value; }
		}

		/// <summary>
		/// Depends on Unit's static constructor having set Unit.Empty, which the runtime ensures
		/// before this read.
		/// </summary>
		private static UnitPoint s_Empty = new UnitPoint(Unit.Empty, Unit.Empty);

		/// <summary>
		/// Returns an instance of <see cref="UnitPoint"/> structure with empty values for coordinates.
		/// </summary>
		public static UnitPoint Empty
		{
			get
			{
				return s_Empty;
			}
		}

		#region Implementation of IC1NativeSerializable

		void IC1NativeSerializable.Serialize(NativeWriter writer)
		{
			writer.WriteSerializable<Unit>(_x);
			writer.WriteSerializable<Unit>(_y);
		}

		void IC1NativeSerializable.Deserialize(NativeReader reader)
		{
			reader.ReadSerializable<Unit>(ref _x);
			reader.ReadSerializable<Unit>(ref _y);
		}
		#endregion

		#region TypeConverter
		public class TypeConverter : TypeConverterBase
		{
			protected override object ObjFromString(ITypeDescriptorContext context, string str)
			{
				UnitPoint ret;
				UnitPoint.Parse(str, out ret, true);
				return ret;
			}

			protected override string StringFromObj(ITypeDescriptorContext context, object o)
			{
				UnitPoint p = (UnitPoint)o;
				// Uses the comma form that Parse expects rather than ToString's braced "{X=...,
				// Y=...}" form, which Parse would reject.
				return string.Format("{0},{1}", p.X.ToString(), p.Y.ToString());
			}
		}
		#endregion
	}
}
