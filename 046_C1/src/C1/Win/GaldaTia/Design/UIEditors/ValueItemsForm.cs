using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.GaldaTia.Design.UIEditors
{
	/// <summary>
	/// Design-time editor of a column's value items: a copy is edited in a property grid and copied
	/// back by GetObjectValues after OK.
	/// </summary>
	internal class ValueItemsForm : Form
	{
		private readonly PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill };
		private ValueItems edited;

		internal ValueItemsForm()
		{
			ClientSize = new Size(360, 420);
			StartPosition = FormStartPosition.CenterParent;
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
			Controls.Add(grid);
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
		}

		internal void SetObjectValues(ValueItems source)
		{
			edited = source.Clone();
			grid.SelectedObject = edited;
		}

		internal void GetObjectValues(ValueItems target)
		{
			if (edited != null)
				target.CopySettingsFrom(edited);
		}
	}
}
