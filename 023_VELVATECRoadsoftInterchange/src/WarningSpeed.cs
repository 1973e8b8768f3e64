/*
 * Lists warning-sign speeds from 5 to 100 MPH in steps of five, with Undefined as zero; each
 * member carries a Description text such as "45 MPH".
 */
namespace VELVATEC.Roadsoft.Interchange
{
	using System.ComponentModel;
	using DALRINOR.Common.PCL;
	
	/// <summary>
	/// An enumeration of the speed to use for warning signs for single point and spiral ramps.
	/// </summary>
	[TypeConverter( typeof( EnumDescriptionTypeConverter<WarningSpeed> ) )]
	public enum WarningSpeed
	{
		[Description( "Undefined" )]
		Undefined = 0,

		/// <summary>
		/// Stored values are ordinals, not speeds: MPH5 is 1 and each step adds 1, so the speed is
		/// the value times five, e.g. MPH35 = 7 gives 35.
		/// </summary>
		[Description( "5 MPH" )]
		MPH5 = 1,

		[Description( "10 MPH" )]
		MPH10 = 2,

		[Description( "15 MPH" )]
		MPH15 = 3,

		[Description( "20 MPH" )]
		MPH20 = 4,

		[Description( "25 MPH" )]
		MPH25 = 5,
		
		[Description( "30 MPH" )]
		MPH30 = 6,
		
		[Description( "35 MPH" )]
		MPH35 = 7,
		
		[Description( "40 MPH" )]
		MPH40 = 8,
		
		[Description( "45 MPH" )]
		MPH45 = 9,
		
		[Description( "50 MPH" )]
		MPH50 = 10,
		
		[Description( "55 MPH" )]
		MPH55 = 11,
		
		[Description( "60 MPH" )]
		MPH60 = 12,
		
		[Description( "65 MPH" )]
		MPH65 = 13,
		
		[Description( "70 MPH" )]
		MPH70 = 14,
		
		[Description( "75 MPH" )]
		MPH75 = 15,
		
		[Description( "80 MPH" )]
		MPH80 = 16,
		
		[Description( "85 MPH" )]
		MPH85 = 17,
		
		[Description( "90 MPH" )]
		MPH90 = 18,
		
		[Description( "95 MPH" )]
		MPH95 = 19,
		
		[Description( "100 MPH" )]
		MPH100 = 20
	}
}
