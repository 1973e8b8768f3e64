using VELVATEC.Roadsoft.TrafficSignal;
using Xunit;

namespace Tests.ModulesTwo
{
	public class TrafficSignalRuleTests
	{
		// Settings stored before the 2019.3 field list are brought up once on load: every hidden signal field is
		// shown again; a field the user hides after that stays hidden through the next load.
		[Fact]
		public void OldSettingsShowEveryFieldOnce()
		{
			var settings = new TrafficSignalModuleSettings { ShowAge = false, ShowLens = false };
			settings.checkSettingsUpdate();
			Assert.True(settings.ShowAge);
			Assert.True(settings.ShowLens);

			settings.ShowAge = false;
			settings.checkSettingsUpdate();
			Assert.False(settings.ShowAge);
		}
	}
}
