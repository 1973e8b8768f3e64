using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DALRINOR.Common.WinForms
{
    /// <summary>
    /// A program's About box: its logo, a message, and the name and full name of the program's assembly and of
    /// every assembly that the version provider lists.
    /// </summary>
    public class AboutForm : Form
    {
        public AboutForm(IVersionInfoProvider versionInfoProvider, Image logo, string message)
        {
            // versionInfoProvider must not be null. The caption uses the short name of its
            // assembly.
            Text = "About " + versionInfoProvider.Assembly.GetName().Name;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(560, 480);

            // There are four rows: logo, message, the list filling the remaining space, and OK.
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 4, Padding = new Padding(8) };
            layout.RowStyles.Add(new RowStyle());
            layout.RowStyles.Add(new RowStyle());
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            layout.RowStyles.Add(new RowStyle());
            // Without a logo, row 0 stays empty and its auto-sized height collapses to nothing.
            if (logo != null)
                layout.Controls.Add(new PictureBox { Image = logo, SizeMode = PictureBoxSizeMode.AutoSize }, 0, 0);
            layout.Controls.Add(new Label { Text = message ?? string.Empty, AutoSize = true, MaximumSize = new Size(540, 0) }, 0, 1);

            var list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.Nonclickable };
            list.Columns.Add("Assembly", 160);
            list.Columns.Add("Full name", 360);
            // Null entries from the provider are skipped.
            foreach (var info in versionInfoProvider.GetVersionInfos().Where(i => i != null))
                list.Items.Add(new ListViewItem(new[] { info.AssemblyName, info.AssemblyFullName }));
            layout.Controls.Add(list, 0, 2);

            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right };
            layout.Controls.Add(ok, 0, 3);
            AcceptButton = ok;
            // OK is both the accept and the cancel button, so Enter and Esc both close with
            // DialogResult.OK.
            CancelButton = ok;
            Controls.Add(layout);
        }
    }
}
