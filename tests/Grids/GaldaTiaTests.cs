using System.Globalization;
using System.Threading;
using C1.Win.GaldaTia.Util;
using Xunit;

namespace Tests.Grids
{
    public class GaldaTiaTests
    {
        [Fact]
        public void NamedNumberFormatsFormatCellValuesByTheirKind()
        {
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                Assert.Equal("Yes", NumberFormat.FormatValue(1, "Yes/No", null));
                Assert.Equal("Off", NumberFormat.FormatValue(false, "On/Off", null));
                Assert.Equal("False", NumberFormat.FormatValue(0, "True/False", null));
                Assert.Equal("", NumberFormat.FormatValue(System.DBNull.Value, "Currency", null));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }
    }
}
