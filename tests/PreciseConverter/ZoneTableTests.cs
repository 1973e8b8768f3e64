using System.Text.RegularExpressions;
using PreciseConverter;
using Xunit;

namespace Tests.PreciseConverter
{
    public class ZoneTableTests
    {
        [Fact]
        public void ZoneTableShowsAllSixtyZonesWhenTheFormLoads()
        {
            // The second form's job: its Load handler fills the three columns of the UTM zone table.
            using (var form = new Form2())
            {
                form.Show();
                string text = form.Controls["label_zonetable"].Text + form.Controls["label_zonetable2"].Text
                    + form.Controls["label_zonetable3"].Text;
                Assert.Equal(60, Regex.Matches(text, @"Zone \d+ = ").Count);
                Assert.Contains("Zone 24 = 42°W to 36°W", text);
            }
        }
    }
}
