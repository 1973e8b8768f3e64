using System.Collections.Generic;
using Xunit;
using InterchangeItem = VELVATEC.Roadsoft.Interchange.Interchange;

namespace Tests.ModulesTwo
{
	public class InterchangeTests
	{
		// An interchange is identified by its ICN alone: two instances loaded for the same ICN are the
		// same interchange (equal, same hash, one entry in a set), another ICN is another interchange.
		[Fact]
		public void InterchangesAreTheSameByICN()
		{
			var first = new InterchangeItem("1204");
			var again = new InterchangeItem("1204");
			var other = new InterchangeItem("1205");

			Assert.True(first == again);
			Assert.False(first != again);
			Assert.True(first != other);
			Assert.False(first == null);
			Assert.Equal(2, new HashSet<InterchangeItem> { first, again, other }.Count);
		}
	}
}
