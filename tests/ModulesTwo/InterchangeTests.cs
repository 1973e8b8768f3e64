using System.Collections.Generic;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Interchange;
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
	
		// The summary form opens with no interchange current: both summaries are blank, the designer's
		// sample texts gone.
		[Fact]
		public void SummaryFormOpensBlankWithNoInterchange()
		{
			using (var form = new InterchangeSummaryForm(new InterchangeDataManager(null, null)))
			{
				form.Show();
				Assert.Equal(string.Empty, form.Controls.Find("_InterchangeSummaryLabel", true)[0].Text);
				Assert.Equal(string.Empty, form.Controls.Find("_ElementSummaryLabel", true)[0].Text);
				Assert.Equal(string.Empty, form.ICN);
				form.Close();
			}
		}
	}
}
