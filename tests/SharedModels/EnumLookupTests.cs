using System.ComponentModel;
using System.Linq;
using VELVATEC.Roadsoft.Intersection.OM;
using Xunit;

namespace Tests.SharedModels
{
	public class EnumLookupTests
	{
		[Fact]
		public void GeometryListShowsDescriptionsAndReadsThemBack()
		{
			// A property grid finds the list through the enum's [TypeConverter].
			TypeConverter converter = TypeDescriptor.GetConverter(typeof(Geometry));

			Geometry[] values = converter.GetStandardValues().Cast<Geometry>().ToArray();
			// The texts are the descriptions, not the member names, in the order of the standard
			// values.
			Assert.Equal(new[] { "Undefined", "T-Intersection", "Y-Intersection", "Cross-Intersection (4 legs)", "5+ Legs",
				"Roundabout", "Other circular (rotaries, traffic circles)", "Non-Conventional", "Midblock Pedestrian Crossing", "Over/Underpass" },
				values.Select(v => converter.ConvertToString(v)).ToArray());
			// Converting back goes from the description text to the enum value.
			Assert.Equal(Geometry.FourLeg, converter.ConvertFromString("Cross-Intersection (4 legs)"));
		}
	}
}
