using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace C1.Win.C1Chart3D
{
	/// <summary>
	/// Dialog that edits a chart through a property grid, as a wizard or as a properties editor.
	/// The chart's state is captured when the state is set; Cancel puts that state back.
	/// </summary>
	internal class Chart3DWizard : Form
	{
		private ChartState _state;
		private PropertyGrid _grid;
		private Button _ok;
		private Button _cancel;

		public Chart3DWizard()
		{
			_grid = new PropertyGrid();
			_grid.Dock = DockStyle.Fill;
			_ok = new Button();
			_ok.Text = Localizer.GetString("OK");
			_ok.DialogResult = DialogResult.OK;
			_cancel = new Button();
			_cancel.Text = Localizer.GetString("Cancel");
			_cancel.DialogResult = DialogResult.Cancel;
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.FlowDirection = FlowDirection.RightToLeft;
			buttons.Dock = DockStyle.Bottom;
			buttons.Height = _ok.Height + 8;
			buttons.Controls.Add(_cancel);
			buttons.Controls.Add(_ok);
			Controls.Add(_grid);
			Controls.Add(buttons);
			AcceptButton = _ok;
			CancelButton = _cancel;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Size = new Size(400, 500);
		}

		/// <summary>
		/// The state of the chart being edited; the grid shows that chart.
		/// </summary>
		public ChartState State
		{
			get { return _state; }
			set
			{
				_state = value;
				_grid.SelectedObject = value != null ? value.Chart : null;
			}
		}

		/// <summary>
		/// The page the dialog opens at; the dialog has one page, the property grid.
		/// </summary>
		public int StartPage { get; set; }

		public DialogResult ShowAsWizard(IUIService uiService)
		{
			Text = Localizer.GetString("Chart Wizard");
			return Run(uiService);
		}

		public DialogResult ShowAsProperties(IUIService uiService)
		{
			Text = Localizer.GetString("Chart Properties");
			return Run(uiService);
		}

		/// <summary>
		/// Shows the properties editor for the chart at the given screen rectangle (an empty
		/// rectangle leaves the position to the dialog) and returns the dialog's final bounds in it.
		/// </summary>
		public static DialogResult ShowProperties(C1Chart3D chart, ref Rectangle rect)
		{
			using (Chart3DWizard wizard = new Chart3DWizard())
			{
				wizard.State = new ChartState(chart);
				if (!rect.IsEmpty)
				{
					wizard.StartPosition = FormStartPosition.Manual;
					wizard.Bounds = rect;
				}
				DialogResult result = wizard.ShowAsProperties(null);
				rect = wizard.Bounds;
				return result;
			}
		}

		private DialogResult Run(IUIService uiService)
		{
			DialogResult result = uiService != null ? uiService.ShowDialog(this) : ShowDialog();
			if (result != DialogResult.OK && _state != null)
				_state.RestoreChart(_state.Chart);
			return result;
		}
	}
}
