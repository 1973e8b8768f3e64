/*
 * Shows IRemodelable items in a grid sorted by Index and lets the user change the order and
 * visibility. The Up and Down buttons act through a RemodelableViewModel, and only the Visible
 * column accepts edits. Every PropertyChanged raised by the view model re-enables or disables Up
 * and Down according to the selected row's position. Save and Cancel only raise Saved or Canceled;
 * applying or discarding the changes is left to the subscriber.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;

namespace DALRINOR.Entity.View.WinForms
{
	/// <summary>
	/// Remodel control class.  Used to modify the ordering of properties in the view and set visibilities.
	/// </summary>
	public sealed class RemodelControl: Control
	{

		/// <summary>
		/// Supplies the move commands; its PropertyChanged event drives the Up and Down button
		/// states.
		/// </summary>
		RemodelableViewModel _ViewModel;

		/// <summary>
		/// Initializes the RemodelControl
		/// </summary>
		/// <param name="items">remodelable items</param>
		public void Initialize(IEnumerable<Common.PCL.IRemodelable> items)
		{
			Dock = DockStyle.Fill;

			var tableLayout = new TableLayoutPanel
			{
				Dock = DockStyle.Fill
			};

			var actionList = new FlowLayoutPanel();
			actionList.Dock = DockStyle.Fill;
			actionList.FlowDirection = FlowDirection.RightToLeft;
			actionList.AutoSize = true;
			actionList.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			actionList.Anchor = AnchorStyles.Right;

			var moveUpDownActionList = new FlowLayoutPanel()
			{
				Dock = DockStyle.Fill,
				FlowDirection = FlowDirection.TopDown,
				AutoSize = true,
				AutoSizeMode = AutoSizeMode.GrowAndShrink
			};

			var dgv = new DataGridView
			{
				Dock = DockStyle.Fill,
				SelectionMode = DataGridViewSelectionMode.FullRowSelect,
				RowHeadersVisible = false,
				AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells,
				AllowUserToResizeRows = false
			};

			var moveUp = new Button
			{
				Text = "Up",
				AutoSize = true,
				AutoSizeMode = AutoSizeMode.GrowAndShrink,
				Anchor = AnchorStyles.Left | AnchorStyles.Right
			};
			moveUp.Click += (sender, args) =>
			{
				try
				{
					_ViewModel.MoveUp.Execute(null);
					// After a move, reaching the first row disables Up at once; with no selected
					// row the indexing throws and the exception is displayed.
					if (dgv.SelectedRows[0].Index == 0)
					{
						moveUp.Enabled = false;
					}
				}
				catch (Exception ex)
				{
					ex.DisplayException();
				}
			};
			moveUpDownActionList.Controls.Add(moveUp);


			var moveDown = new Button
			{
				Text = "Down",
				AutoSize = true,
				AutoSizeMode = AutoSizeMode.GrowAndShrink,
				Anchor = AnchorStyles.Left | AnchorStyles.Right
			};
			moveDown.Click += (sender, args) =>
			{
				try
				{
					_ViewModel.MoveDown.Execute(null);
					// Reaching the last row disables Down, the mirror of the Up handler.
					if (dgv.SelectedRows[0].Index == dgv.RowCount - 1)
					{
						moveDown.Enabled = false;
					}
				}
				catch (Exception ex)
				{
					ex.DisplayException();
				}
			};
			moveUpDownActionList.Controls.Add(moveDown);


			var save = new Button
			{
				Text = "Save",
				AutoSize = true,
				AutoSizeMode = AutoSizeMode.GrowAndShrink,
				Anchor = AnchorStyles.Right
			};
			var cancel = new Button
			{
				Text = "Cancel",
				AutoSize = true,
				AutoSizeMode = AutoSizeMode.GrowAndShrink,
			};
			save.Click += (sender, args) =>
			{
				try
				{
					OnSaved();
				}
				catch (Exception ex)
				{
					ex.DisplayException();
				}
			};

			cancel.Click += (sender, args) =>
			{
				try
				{
					OnCanceled();
				}
				catch (Exception ex)
				{
					ex.DisplayException();
				}
			};

			tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent) { Width = 100 });
			tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			tableLayout.RowStyles.Add(new RowStyle(SizeType.Percent) { Height = 100 });
			tableLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));

			tableLayout.Controls.Add(dgv, 0, 0);
			tableLayout.Controls.Add(moveUpDownActionList, 1, 0);
			// Save sits anchored right in the wide column, and Cancel sits in the narrow column
			// under the move buttons.
			tableLayout.Controls.Add(save, 0, 1);
			tableLayout.Controls.Add(cancel, 1, 1);

			Controls.Add(tableLayout);

			// The handler is attached before DataSource is set so that it runs for this binding.
			dgv.DataBindingComplete += (sender, args) =>
			{
				try
				{
					// Expects a Name column and at least one row; with an empty list Rows[0]
					// throws and the exception is displayed.
					dgv.Columns["Name"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
					foreach (DataGridViewColumn col in dgv.Columns)
					{
						// Every column except Visible becomes read-only.
						col.ReadOnly = col.Name != "Visible";
					}
					if (dgv.Columns.Contains("Index"))
					{
						dgv.Columns["Index"].Visible = false;
					}
					if (dgv.Columns.Contains("IsSelected"))
					{
						dgv.Columns["IsSelected"].Visible = false;
					}
					dgv.ClearSelection();
					dgv.Rows[0].Selected = true;
					
				}
				catch (Exception ex)
				{
					ex.DisplayException();
				}
			};

			// The grid binds to a new list sorted by Index, but its entries are the same objects
			// passed in, so edits in the grid change those items.
			dgv.DataSource = items.OrderBy(ir => ir.Index).ToList();

			// The view model receives the items in their given order, together with the grid.
			_ViewModel = new RemodelableViewModel(items, dgv);

			_ViewModel.PropertyChanged += (sender, args) =>
			{
				try
				{
					if (dgv.SelectedRows.Count > 0)
					{
						// Up is enabled unless the first row is selected, and Down unless the last
						// is; with a single row, both are disabled.
						moveUp.Enabled = dgv.SelectedRows[0].Index != 0;
						moveDown.Enabled = dgv.SelectedRows[0].Index != dgv.RowCount - 1;
					}
				}
				catch (Exception ex)
				{
					ex.DisplayException();
				}
			};
		}

		/// <summary>
		/// An event called whenever Save is called
		/// </summary>
		public event EventHandler Saved;

		/// <summary>
		/// An event called whenever cancel is called.
		/// </summary>
		public event EventHandler Canceled;

		private void OnCanceled()
		{
			Canceled?.Invoke(this, EventArgs.Empty);
		}

		private void OnSaved()
		{
			Saved?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// On font change cascades font changes to contained controls.
		/// </summary>
		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			this.SetFontForAllControls(Font);
		}
	}
}
