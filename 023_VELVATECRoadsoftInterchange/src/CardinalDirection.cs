namespace VELVATEC.Roadsoft.Interchange
{
	using System.ComponentModel;
	using DALRINOR.Common.PCL;

	/// <summary>
	/// An enumeration of the maneuver directions.
	/// </summary>
	[TypeConverter( typeof( EnumDescriptionTypeConverter<CardinalDirection> ) )]
	public enum CardinalDirection
	{
		/// <summary>
		/// Undefined is 0, the enum default, so an unset field reads as Undefined.
		/// </summary>
		Undefined = 0,
		North = 1,
		NorthEast = 2,
		East = 3,
		SouthEast = 4,
		South = 5,
		SouthWest = 6,
		West = 7,
		NorthWest = 8
	};
}
