using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.CybeLor.Design
{
	/// <summary>
	/// Design-time editor of one list style: a copy of the style is edited in a property grid and
	/// read back through Style when the dialog closes with OK.
	/// </summary>
	internal class StyleEditorForm : Form
	{
		private readonly Style style;

		internal StyleEditorForm(Style source)
		{
			style = new Style(source);
			Text = "Style";
			ClientSize = new Size(360, 420);
			StartPosition = FormStartPosition.CenterParent;
			PropertyGrid grid = new PropertyGrid();
			grid.Dock = DockStyle.Fill;
			grid.SelectedObject = style;
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.Dock = DockStyle.Bottom;
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.Dock = DockStyle.Bottom;
			Controls.Add(grid);
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
		}

		internal Style Style
		{
			get { return style; }
		}
	}
}
