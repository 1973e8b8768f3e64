namespace VELVATEC.Roadsoft.Interchange
{
	using System.ComponentModel;
	using DALRINOR.Common.PCL;
	
	/// <summary>
	/// An enumeration of the number of lanes an element has.
	/// This is substituted currently with local lanes at an interchange,
	/// interchange ramps aggregate lanes, and ramp access points do not have lanes.
	/// </summary>
	[TypeConverter( typeof( EnumDescriptionTypeConverter<NumberOfLanes> ) )]
	public enum NumberOfLanes
	{
		/// <summary>
		/// The numeric value of each member equals its lane count, from 0 (Undefined) to 10, so a
		/// cast gives the count directly. The Description text is what the type converter shows.
		/// </summary>
		[Description( "Undefined" )]
		Undefined = 0,

		[Description( "One" )]
		One = 1,

		[Description( "Two" )]
		Two = 2,

		[Description( "Three" )]
		Three = 3,

		[Description( "Four" )]
		Four = 4,

		[Description( "Five" )]
		Five = 5,

		[Description( "Six" )]
		Six = 6,

		[Description( "Seven" )]
		Seven = 7,

		[Description( "Eight" )]
		Eight = 8,

		[Description( "Nine" )]
		Nine = 9,

		[Description( "Ten" )]
		Ten = 10
	}
}
