/*
 * A length in unit type T: it builds a T from a decimal, double or int in a given unit or from a
 * string, converts to each concrete unit, and ToMyUnits turns any length into T's unit.
 */
using System;
using VELVATEC.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.Length
{
    public interface ILength<T> : IEquatable<T> where T : Length
    {
        T FromDecimal(decimal length, GlobalLengthUnit unit);

        T FromDouble(double length, GlobalLengthUnit unit);

        T FromInt(int length, GlobalLengthUnit unit);

        T FromString(string str);

        Centimeter ToCentimeters();

        decimal ToDecimal();

        Foot ToFeet();

        Inch ToInches();

        Kilometer ToKilometers();

        Meter ToMeters();

        Mile ToMiles();

        Millimeter ToMillimeters();

        T ToMyUnits(Length length);

        string ToString();

        Yard ToYards();
    }
}
