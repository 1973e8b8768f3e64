using System;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.GaldaTia.Designer
{
	/// <summary>
	/// Design-time column editor: lists the grid's data columns and edits the selected one in a
	/// property grid. Changes go to the columns while the form is open.
	/// </summary>
	internal class GridColumnEditorForm2 : Form
	{
		private readonly GaldaTia grid;
		private readonly ListBox columnList = new ListBox();
		private readonly PropertyGrid propertyGrid = new PropertyGrid();

		private GridColumnEditorForm2(GaldaTia grid)
		{
			this.grid = grid;
			Text = "C1DataColumn Editor";
			ClientSize = new Size(560, 380);
			StartPosition = FormStartPosition.CenterParent;

			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			columnList.Dock = DockStyle.Left;
			columnList.Width = 180;
			propertyGrid.Dock = DockStyle.Fill;
			columnList.SelectedIndexChanged += delegate { propertyGrid.SelectedObject = columnList.SelectedItem; };
			foreach (C1DataColumn column in grid.Columns)
				columnList.Items.Add(column);
			if (columnList.Items.Count > 0)
				columnList.SelectedIndex = 0;

			Controls.Add(propertyGrid);
			Controls.Add(columnList);
			Controls.Add(ok);
			AcceptButton = ok;
		}

		internal static GridColumnEditorForm2 GetEditorForm(GaldaTia grid)
		{
			return new GridColumnEditorForm2(grid);
		}

		internal GaldaTia GetGridUser()
		{
			return grid;
		}
	}
}
