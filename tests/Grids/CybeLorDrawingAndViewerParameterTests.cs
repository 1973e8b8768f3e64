extern alias CybeLor;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using AttributeFlags = C1.Win.GaldaTia.Styles.AttributeFlags;

namespace Tests.Grids
{
    public class CybeLorDrawingAndViewerParameterTests
    {
        // Rows measured from their font follow each other by the height the list reports for them.
        [Fact]
        public void MeasuredRowsStartWhereThePreviousRowEnds()
        {
            var table = new DataTable();
            table.Columns.Add("Name");
            table.Rows.Add("pear");
            table.Rows.Add("apple");
            table.Rows.Add("fig");

            using (var form = new Form())
            {
                var list = new CybeLor::C1.Win.CybeLor.CybeLor();
                form.Controls.Add(list);
                list.DataSource = table;
                list.DisplayMember = "Name";
                // With a divider drawn, row tops must still step by the reported height, so
                // divider space belongs to that height.
                list.RowDivider.Style = CybeLor::C1.Win.CybeLor.LineStyleEnum.Single;
                form.CreateControl();

                var view = list.Splits[0];
                view.LayoutRows();
                Assert.Equal(view.GetRowHeight(0), view.GetRowTop(1) - view.GetRowTop(0));
                Assert.Equal(view.GetRowHeight(1), view.GetRowTop(2) - view.GetRowTop(1));
            }
        }

        // A cell style's own margins place the border and the content of a drawn cell.
        [Fact]
        public void DrawnCellTakesTheMarginsOfItsOwnStyle()
        {
            var context = new CybeLor::StyleContext();
            // Cell inherits from Normal, and the margins are set on Cell only.
            CybeLor::StyleEntry cell = context.Add("Cell", context.GetStyle("Normal"));
            cell.SetAttribute(AttributeFlags.Margins, new Margins(4, 4, 3, 3));

            using (var bitmap = new Bitmap(50, 30))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                Rectangle inner = context.ProcessDrawCellFlags(cell, graphics, new Rectangle(0, 0, 50, 30), CybeLor::C1.Win.CybeLor.DrawCellFlags.None);
                // Margins are left, right, top, bottom: 50 − 4 − 4 = 42 wide and 30 − 3 − 3 = 24
                // high, starting at (4, 3).
                Assert.Equal(new Rectangle(4, 3, 42, 24), inner);
            }
        }

        // Where the comma is the decimal separator, a number typed with a point keeps its value.
        [Fact]
        public void ParameterNumberWithAPointIsReadAsADecimalWhereTheCommaIsTheSeparator()
        {
            var type = typeof(C1.Win.FlexViewer.C1FlexViewerPane).Assembly.GetType("MultiLineTextEditor");
            // The editor is built without running its constructor, and only TryParseDouble is
            // exercised.
            object editor = FormatterServices.GetUninitializedObject(type);
            MethodInfo tryParse = type.GetMethod("TryParseDouble", BindingFlags.Instance | BindingFlags.NonPublic);
            // Only the UI culture is switched, and the finally block restores it for later tests.
            CultureInfo saved = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
                // Reflection copies the out value back into the argument array, where it is read
                // from index 1.
                object[] point = { "1.5", 0d };
                Assert.True((bool)tryParse.Invoke(editor, point));
                Assert.Equal(1.5, (double)point[1]);
                // In de-DE the point groups thousands and the comma marks decimals, giving 1000.5.
                object[] grouped = { "1.000,5", 0d };
                Assert.True((bool)tryParse.Invoke(editor, grouped));
                Assert.Equal(1000.5, (double)grouped[1]);
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = saved;
            }
        }
    }
}
