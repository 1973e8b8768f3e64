using VELVATEC.Roadsoft.TalvaDor;
using Xunit;

namespace Tests.ModulesThree
{
	public class SubmissionSettingsDisposeTests
	{
		// A Disposing handler that disposes the settings again hears Disposing once, and the
		// settings end disposed.
		[Fact]
		public void DisposeFromDisposingHandlerRaisesDisposingOnce()
		{
			var settings = new SubmissionFormSettings();
			int raised = 0;
			settings.Disposing += (sender, e) => { if (++raised == 1) settings.Dispose(); };
			settings.Dispose();
			Assert.Equal(1, raised);
			Assert.True(settings.IsDisposed);
		}
	}
}
