using System.Data;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Map;
using Xunit;

namespace Tests.RoadsoftCore
{
	public class MapHistoryTests
	{
		[Fact]
		public void HistoryFormOpensOnTheEmbeddedHistory()
		{
			// Find searches nested controls as well, so the grid is found even inside a container.
			using (var form = new UpdateHistoryForm())
			{
				form.Show();
				var grid = form.Controls.Find("_Grid", true).OfType<DataGridView>().Single();
				var view = Assert.IsType<DataView>(grid.DataSource);
				Assert.Equal(0, view.Count); // the release history is an empty placeholder
			}
		}
	}
}
