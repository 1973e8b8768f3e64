using System.Data;
using System.IO;
using System.Linq;
using C1.Win.BeldaTor;
using C1.Win.FlexReport;
using Xunit;

namespace Tests.Reports
{
	public class ReportDefinitionTests
	{
		/// <summary>
		/// Two reports; Load picks "Cities" by name. Only the sections with a height and no Visible
		/// 0 show anything.
		/// </summary>
		const string Definition = @"<Reports><Report><Name>Other</Name></Report><Report>
  <Name>Cities</Name>
  <Layout><Orientation>2</Orientation><MarginLeft>720</MarginLeft></Layout>
  <Groups><Group><Name>ByCity</Name><GroupBy>City</GroupBy></Group></Groups>
  <Sections>
    <Section><Type>0</Type><Height>300</Height></Section><Section><Type>1</Type><Height>0</Height></Section>
    <Section><Type>2</Type><Height>0</Height></Section><Section><Type>3</Type><Height>600</Height></Section>
    <Section><Type>4</Type><Height>0</Height></Section>
    <Section><Type>5</Type><Height>300</Height></Section><Section><Type>6</Type><Visible>0</Visible></Section>
  </Sections>
  <Fields>
    <Field><Name>Title</Name><Section>3</Section><Text>Customers</Text><Width>3000</Width><Font><Name>Arial</Name><Size>14</Size><Bold>-1</Bold></Font></Field>
    <Field><Name>CityHdr</Name><Section>5</Section><Text>City</Text><Calculated>-1</Calculated><Width>3000</Width></Field>
    <Field><Name>Name</Name><Section>0</Section><Text>[Name]</Text><Calculated>-1</Calculated><Left>720</Left><Width>3000</Width></Field>
  </Fields>
</Report></Reports>";

		[Fact]
		public void LoadsAReportFromItsDefinitionAndRendersIt()
		{
			string file = Path.GetTempFileName();
			File.WriteAllText(file, Definition);
			var report = new C1FlexReport();
			try
			{
				// Loading from a file is fine because the report is kept in memory: the file is
				// gone before Generate.
				report.Load(file, "Cities");
			}
			finally
			{
				File.Delete(file);
			}
			var table = new DataTable();
			table.Columns.Add("City");
			table.Columns.Add("Name");
			table.Rows.Add("Berlin", "Anna");
			table.Rows.Add("Berlin", "Bert");
			table.Rows.Add("Paris", "Chloe");
			// Rows with the same City sit together, so each city forms one group.
			report.DataSource.Recordset = table;
			report.Generate();

			Assert.True(((Field)report.Fields["Title"]).Font.Bold);
			C1Page page = report.GetPage(0);
			var texts = page.Fragments.Cast<RenderAreaFragment>().SelectMany(a => a.Children).Cast<RenderTextFragment>().Select(f => f.GetText());
			// The title comes once. The city header comes once per group, then a name for each
			// row.
			Assert.Equal(new[] { "Customers", "Berlin", "Anna", "Bert", "Paris", "Chloe" }, texts);
			// landscape letter page (11 x 8.5 inch) with a half-inch left margin: the name sits half an inch further in
			var anna = (RenderAreaFragment)page.Fragments[2];
			// Each 720 is half an inch, 48 units at 96 per inch: the margin plus the field's own
			// Left.
			Assert.Equal(48 + 48, anna.Children[0].Bounds.Left + anna.Bounds.Left);
		}
	}
}
