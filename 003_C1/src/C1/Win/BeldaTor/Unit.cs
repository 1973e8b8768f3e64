using System;

namespace C1.Win.BeldaTor
{
	/// <summary>
	/// A length: a value and the unit it is given in.
	/// </summary>
	public struct Unit
	{
		/// <summary>
		/// A zero length.
		/// </summary>
		public static readonly Unit Zero = new Unit(0, UnitTypeEnum.Inch);

		private readonly double _value;
		private readonly UnitTypeEnum _units;

		/// <summary>
		/// Creates a length of <paramref name="value"/> <paramref name="units"/>.
		/// </summary>
		public Unit(double value, UnitTypeEnum units)
		{
			_value = value;
			_units = units;
		}

		/// <summary>
		/// Gets the value, in <see cref="Units"/>.
		/// </summary>
		public double Value
		{
			get { return _value; }
		}

		/// <summary>
		/// Gets the unit of <see cref="Value"/>.
		/// </summary>
		public UnitTypeEnum Units
		{
			get { return _units; }
		}

		/// <summary>
		/// Gets the length in other units, e.g. 210 mm is 826.77 InHs (hundredths of an inch).
		/// </summary>
		public double Convert(UnitTypeEnum units)
		{
			if (units == _units)
				return _value;
			return _value / PerInch(_units) * PerInch(units);
		}

		/// <summary>
		/// Converts a value from one unit to another.
		/// </summary>
		public static double Convert(double value, UnitTypeEnum from, UnitTypeEnum to)
		{
			return new Unit(value, from).Convert(to);
		}

		/// <summary>
		/// Converts a length in pixels of the given resolution (dots per inch) to a unit.
		/// </summary>
		public static double Convert(double value, float dpi, UnitTypeEnum to)
		{
			return value / dpi * PerInch(to);
		}

		/// <summary>
		/// Units per inch. Document units are those of the parent element and have no fixed size.
		/// </summary>
		private static double PerInch(UnitTypeEnum units)
		{
			switch (units)
			{
				case UnitTypeEnum.Inch: return 1;
				case UnitTypeEnum.Mm: return 25.4;
				case UnitTypeEnum.Cm: return 2.54;
				case UnitTypeEnum.Pica: return 6;
				case UnitTypeEnum.Point: return 72;
				case UnitTypeEnum.Twip: return 1440;
				case UnitTypeEnum.InHs: return 100;
				case UnitTypeEnum.Display: return 96;
				case UnitTypeEnum.Dip: return 160;
				default: throw new ArgumentException("No fixed size: " + units, "units");
			}
		}
	}
}
