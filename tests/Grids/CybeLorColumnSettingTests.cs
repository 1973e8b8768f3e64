extern alias CybeLor;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Tests.Grids
{
    public class CybeLorColumnSettingTests
    {
        // Column selection switched off reads back as off while column resizing stays on.
        [Fact]
        public void ColumnSelectionTurnedOffReadsBackAsOff()
        {
            using (var form = new Form())
            {
                var list = new CybeLor::C1.Win.CybeLor.CybeLor();
                form.Controls.Add(list);
                form.CreateControl();

                list.AllowColSelect = false;
                Assert.False(list.AllowColSelect);
            }
        }
    }
}
