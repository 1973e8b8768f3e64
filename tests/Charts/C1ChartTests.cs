using System;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1Chart;
using Xunit;

namespace Tests.Charts
{
	public class C1ChartTests
	{
		[Fact]
		public void UnlicensedChartShowsTheLicenceDialogAndIsRefused()
		{
			bool dialogShown = false;
			var timer = new Timer { Interval = 50 };
			timer.Tick += (sender, e) =>
			{
				foreach (Form f in Application.OpenForms)
				{
					if (f.GetType().Name.StartsWith("LicenseDialog"))
					{
						dialogShown = true;
						f.Close();
						break;
					}
				}
			};
			timer.Start();
			try
			{
				Assert.Throws<LicenseException>(() => new C1Chart());
			}
			finally
			{
				timer.Stop();
				timer.Dispose();
			}
			Assert.True(dialogShown);
		}
	}
}
