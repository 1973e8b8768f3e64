using VELVATEC.Roadsoft.Crash;
using Xunit;

namespace Tests.ModulesTwo
{
	public class CrashRuleTests
	{
		// The recent export folders keep the newest first and at most six: a seventh drops the oldest,
		// and a folder given again (whatever its case) moves to the front in its new spelling.
		[Fact]
		public void RecentExportPathsKeepSixNewestFirst()
		{
			var settings = new CrashModuleSettings();
			for (int i = 1; i <= 7; i++)
			{
				settings.AddRecentExportPath(@"C:\p" + i);
			}
			Assert.Equal(new[] { @"C:\p7", @"C:\p6", @"C:\p5", @"C:\p4", @"C:\p3", @"C:\p2" }, settings.RecentExportPaths);
			settings.AddRecentExportPath(@"c:\P3");
			Assert.Equal(new[] { @"c:\P3", @"C:\p7", @"C:\p6", @"C:\p5", @"C:\p4", @"C:\p2" }, settings.RecentExportPaths);
		}
	}
}
