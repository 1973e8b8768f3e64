using VELVATEC.Roadsoft.Core;
using Xunit;

namespace Tests.RoadsoftCore
{
	public class StrategyTests
	{
		// A strategy shows as its name in the lists, whatever the name holds; a new one has no name yet.
		[Fact]
		public void StrategyShowsAsItsName()
		{
			Assert.Equal("Paving {2025}", new Strategy(3, "Paving {2025}", 1, 2025).ToString());
			Assert.Equal(string.Empty, new Strategy().ToString());
		}
	}
}
