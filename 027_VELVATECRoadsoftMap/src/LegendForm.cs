/*
 * Shows and edits the legend of the layer that is active in a view manager's current view. Setting
 * ViewManager starts a chain of setters: it hooks CurrentViewChanged and sets CurrentView. That
 * hooks ActiveLayerChanged and sets CurrentLayer, which picks the layer's legend manager and sets
 * CurrentLegendManager. That last setter hooks PropertyChanged, fills the grid and name box, and
 * enables the buttons. Each setter unhooks its old object and nulls the next level before hooking
 * the new one. The button handlers run legend manager operations, update the layer, and reload the
 * grid.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Map.Properties;
using VELVATEC.Roadsoft.Shared;
using System.Threading;
using System.ComponentModel;
using C1.Win.C1SuperTooltip;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common;
using DALRINOR.Common.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Tatuk;
using WeifenLuo.WinFormsUI.Docking;
using View = VELVATEC.Roadsoft.Core.View;

namespace VELVATEC.Roadsoft.Map
{
	/// <summary>
	/// Dockable form that can display a specific view's current legend and provides the
	/// main UI for modifying the current legend and for loading and deleting saved legends.
	/// </summary>
	public class LegendForm : RSLDCBaseDockableForm
	{
		/// <summary>
		/// Holds the constructor argument unsubscribed until Shown, when it is pushed through the
		/// ViewManager setter.
		/// </summary>
		ViewManager _ViewManager;
		View _CurrentView;
		RSMapLayer _CurrentLayer;
		LegendManager _CurrentLegendManager;

		IContainer components;
		TableLayoutPanel _tableLayoutPanel;
		Panel _DividerPanel;
		Button _LegendClearButton;
		Button _LegendLoadButton;
		Button _LegendBuilderButton;
		Label _LabelName;
		DataGridView _ItemsGrid;
		C1SuperTooltip _c1SuperTooltip;
		Button _DeleteLegendButton;
		DataGridViewTextBoxColumn _ColorColumn;
		DataGridViewTextBoxColumn _LabelsColumn;
		DataGridViewTextBoxColumn _PropertiesColumn;
		TextBox _NameTextBox;
		Button _RefreshLegendButton;

		LegendForm()
		{
			InitializeComponent();
			_DeleteLegendButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.delete;
			_LegendBuilderButton.Image = Resources.legend;
			_LegendLoadButton.Image = Resources.folder_page;
			_LegendClearButton.Image = Resources.clear;
			_RefreshLegendButton.Image = Resources.arrow_refresh_small;
			_ItemsGrid.AutoGenerateColumns = false;
		}

		/// <summary>
		/// Constructor which sets up the legend form for the given view manager.
		/// </summary>
		/// <param name="viewManager"></param>
		public LegendForm(ViewManager viewManager)
			: this()
		{
			_ViewManager = viewManager;
		}

		/// <summary>
		/// The grid reload is scheduled through DelayedEventHandler with a 500 ms delay, only when
		/// the first DelayedEvent call for this key returns false. The delayed work is marshalled
		/// back with DoOnUIThread.
		/// </summary>
		void _CurrentLayerLegendManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			try
			{
				const string key = "RSLegendManager.PropertyChanged";
				if (!DelayedEventHandler.DelayedEvent(this, key, true))
				{
					DelayedEventHandler.DelayedEvent(this, key, SynchronizationContext.Current, 500, () => this.DoOnUIThread(() =>
					{
						_ItemsGrid.DataSource = _CurrentLegendManager.GetLegendItemList();
						ClearGridSelection();
						PopulateLegendName();
					}), true);
				}

				// A Name or SavedLegendPath change refreshes the name box at once, without waiting
				// for the delayed grid reload.
				this.DoOnUIThread(() =>
				{
					if (e.PropertyName == "SavedLegendPath" || e.PropertyName == "Name")
					{
						PopulateLegendName();
					}
				});
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		void _CurrentView_ActiveLayerChanged(object sender, ActiveLayerChangedEventArgs<RSMapLayer> e)
		{
			try
			{
				CurrentLayer = _CurrentView.ActiveLayer;
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		void LegendForm_Shown(object sender, EventArgs e)
		{
			try
			{
				// The field is nulled first so the setter's inequality check sees a change;
				// otherwise _ViewManager would equal vm and the setter would skip every
				// subscription.
				var vm = _ViewManager;
				_ViewManager = null;
				ViewManager = vm;

				ClearGridSelection();
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		void _ItemsGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			try
			{
				//populate the color column.
				if (e.ColumnIndex == _ColorColumn.Index)
				{
					var li = _ItemsGrid.Rows[e.RowIndex].DataBoundItem as LegendItemInfo;
					if (li == null)
					{
						return;
					}
					e.CellStyle.BackColor = li.Color;
				}
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		void _ItemsGrid_SelectionChanged(object sender, EventArgs e)
		{
			try
			{
				// Any selection is undone 500 ms later, which keeps the grid display-only.
				const string delayID = "SelectionChanged";
				if (DelayedEventHandler.DelayedEvent(_ItemsGrid, delayID, true))
				{
					return;
				}
				DelayedEventHandler.DelayedEvent(_ItemsGrid, delayID, SynchronizationContext.Current, 500, () =>
				{
					ClearGridSelection();
				}, true);
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		void _LegendBuilderButton_Click(object sender, EventArgs e)
		{
			try
			{
				_CurrentLegendManager.ShowLegendBuilder();
				_ItemsGrid.DataSource = _CurrentLegendManager.GetLegendItemList();
				ClearGridSelection();
				PopulateLegendName();
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		void _LegendClearButton_Click(object sender, EventArgs e)
		{
			try
			{
				// An empty legend returns before the confirmation prompt is shown.
				if (CurrentLegendManager.Count <= 0)
				{
					return;
				}

				if (MessageBox.Show(this, "Clear current legend?", "Clear Legend",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}

				// The clear runs inside HushHelper on MapLayer.UpdateHushSync, followed by a
				// single CurrentLayer.Update call once the block closes.
				using (new HushHelper(MapLayer.UpdateHushSync))
				{
					CurrentLegendManager.ClearLegend();
				}
				CurrentLayer.Update();

				// Only managers other than RSLegendManager get their grid reloaded here.
				if (!(CurrentLegendManager is RSLegendManager))
				{
					_ItemsGrid.DataSource = CurrentLegendManager.GetLegendItemList();
					ClearGridSelection();
				}
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		void _DeleteLegendButton_Click(object sender, EventArgs e)
		{
			try
			{
				// Unlike Load and Builder, this handler does not reload the grid or the name box
				// itself.
				using (new HushHelper(MapLayer.UpdateHushSync))
				{
					CurrentLegendManager.Delete();
				}
				CurrentLayer.Update();
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		void _LegendLoadButton_Click(object sender, EventArgs e)
		{
			try
			{
				using (new HushHelper(MapLayer.UpdateHushSync))
				{
					// Labels are reapplied from the layer's VectorParameters inside the hush
					// block, before the single layer update.
					CurrentLegendManager.Load();
					_CurrentLegendManager.SetLabels(_CurrentLayer.VectorParameters.Labels);
				}
				_CurrentLayer.Update();
				_ItemsGrid.DataSource = _CurrentLegendManager.GetLegendItemList();
				ClearGridSelection();
				PopulateLegendName();
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		void _RefreshLegendButton_Click(object sender, EventArgs e)
		{
			try
			{
				// The refresh button is never disabled by the CurrentLegendManager setter, so this
				// count check is what stops work on an empty legend.
				if (CurrentLegendManager.Count <= 0)
				{
					return;
				}

				CurrentLegendManager.Reapply();
				_CurrentLayer.Update();
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		void _ViewManager_CurrentViewChanged(object sender, EventArgs e)
		{
			try
			{
				CurrentView = _ViewManager.CurrentView;
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		RSMapLayer CurrentLayer
		{
			[DebuggerStepThrough]
			get { return _CurrentLayer; }
			set
			{
				// The old manager is released before _CurrentLayer changes, and _CurrentLayer is
				// assigned before the new manager is set. The CurrentLegendManager setter reads
				// _CurrentLayer.Type, so this order matters. A BuiltinMapLayer supplies its
				// RSLegendManager instead of LegendManager; for a DisplayName of "Roads", Text
				// becomes "Roads Legend".
				if (_CurrentLayer != value)
				{
					if (_CurrentLayer != null)
					{
						CurrentLegendManager = null;
						Text = "[] Legend";
					}
					_CurrentLayer = value;
					if (_CurrentLayer != null)
					{
						CurrentLegendManager = _CurrentLayer is BuiltinMapLayer ? ((BuiltinMapLayer)_CurrentLayer).RSLegendManager : _CurrentLayer.LegendManager;
						Text = _CurrentLayer.DisplayName + " Legend";
					}
				}
			}
		}

		LegendManager CurrentLegendManager
		{
			get { return _CurrentLegendManager; }
			set
			{
				// Releasing the old manager unhooks PropertyChanged and blanks the grid, the name
				// box and four buttons. A new manager enables Clear, Load and Builder only for a
				// UserVectorLayer, and Delete only if the manager is also an RSLegendManager.
				if (_CurrentLegendManager != value)
				{
					if (_CurrentLegendManager != null)
					{
						_CurrentLegendManager.PropertyChanged -= _CurrentLayerLegendManager_PropertyChanged;
						_NameTextBox.Text = String.Empty;
						_ItemsGrid.DataSource = null;
						_LegendClearButton.Enabled = false;
						_LegendLoadButton.Enabled = false;
						_LegendBuilderButton.Enabled = false;
						_DeleteLegendButton.Enabled = false;
					}
					_CurrentLegendManager = value;
					if (_CurrentLegendManager != null)
					{
						_CurrentLegendManager.PropertyChanged += _CurrentLayerLegendManager_PropertyChanged;
						PopulateLegendName();
						_ItemsGrid.DataSource = _CurrentLegendManager.GetLegendItemList();
						ClearGridSelection();
						_LegendClearButton.Enabled = _CurrentLayer.Type == LayerType.UserVectorLayer;
						_LegendLoadButton.Enabled = _CurrentLayer.Type == LayerType.UserVectorLayer;
						_LegendBuilderButton.Enabled = _CurrentLayer.Type == LayerType.UserVectorLayer;
						_DeleteLegendButton.Enabled = _CurrentLayer.Type == LayerType.UserVectorLayer && _CurrentLegendManager is RSLegendManager;
					}
				}
			}
		}

		View CurrentView
		{
			[DebuggerStepThrough]
			get { return _CurrentView; }
			set
			{
				// Nulling CurrentLayer on the way out unhooks the legend manager of the previous
				// view's layer.
				if (_CurrentView != value)
				{
					if (_CurrentView != null)
					{
						_CurrentView.ActiveLayerChanged -= _CurrentView_ActiveLayerChanged;
						CurrentLayer = null;
					}
					_CurrentView = value;
					if (_CurrentView != null)
					{
						_CurrentView.ActiveLayerChanged += _CurrentView_ActiveLayerChanged;
						CurrentLayer = _CurrentView.ActiveLayer;
					}
				}
			}
		}

		ViewManager ViewManager
		{
			get { return _ViewManager; }
			set
			{
				// Nulling CurrentView on the way out tears down the view and layer subscriptions
				// beneath the old manager.
				if (_ViewManager != value)
				{
					if (_ViewManager != null)
					{
						_ViewManager.CurrentViewChanged -= _ViewManager_CurrentViewChanged;
						CurrentView = null;
					}
					_ViewManager = value;
					if (_ViewManager != null)
					{
						_ViewManager.CurrentViewChanged += _ViewManager_CurrentViewChanged;
						CurrentView = _ViewManager.CurrentView;
					}
				}
			}
		}

		void ClearGridSelection()
		{
			try
			{
				// The first selected cell is deselected explicitly before ClearSelection. Failures
				// are only traced, because this also runs from delayed callbacks.
				if (_ItemsGrid.SelectedCells.Count > 0)
				{
					_ItemsGrid.SelectedCells[0].Selected = false;
				}
				_ItemsGrid.ClearSelection();
			}
			catch (Exception ex)
			{
				Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Clearing selected cells: " + ex.ToHumanReadableString(), typeof(LegendForm).Name);
			}
		}

		void PopulateLegendName()
		{
			// Precedence is Name first, then the RSLegendManager placeholder, then
			// SavedLegendPath, then "[Unnamed Legend]" when items exist, and otherwise "[No Legend
			// Applied]". It requires a non-null _CurrentLegendManager.
			if (!_CurrentLegendManager.Name.IsNullOrEmpty())
			{
				_NameTextBox.Text = _CurrentLegendManager.Name;
				return;
			}
			if (_CurrentLegendManager is RSLegendManager)
			{
				_NameTextBox.Text = "[No Legend Applied]";
				return;
			}
			if (!_CurrentLegendManager.SavedLegendPath.IsNullOrEmpty())
			{
				_NameTextBox.Text = _CurrentLegendManager.SavedLegendPath;
				return;
			}
			if (_CurrentLegendManager.Count > 0)
			{
				_NameTextBox.Text = "[Unnamed Legend]";
				return;
			}
			_NameTextBox.Text = "[No Legend Applied]";
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					try
					{
						components.Dispose();
					}
					catch (Exception ex)
					{
						Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") disposing of components: " + ex.ToHumanReadableString(), typeof(LegendForm).Name);
					}
				}
				try
				{
					// Setting ViewManager to null unhooks the whole chain of event handlers, from
					// the view manager down to the legend manager. Each step traces its own
					// exception so that base.Dispose still runs.
					ViewManager = null;
				}
				catch (Exception ex)
				{
					Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to set ViewManager=null: " + ex.ToHumanReadableString(), typeof(LegendForm).Name);
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// A five-column, five-row table holds the controls. Row 0 has the Builder, Load, Clear,
		/// Refresh and Delete buttons in columns 0 to 4, and rows 1 to 3 hold the divider, caption
		/// and read-only name box. Row 4 is the grid, which fills the rest; its hand-made columns
		/// bind Label and Properties, because the constructor turns off AutoGenerateColumns.
		/// </summary>
		void InitializeComponent()
		{
			components = new Container();
			DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
			_tableLayoutPanel = new TableLayoutPanel();
			_DeleteLegendButton = new Button();
			_LabelName = new Label();
			_ItemsGrid = new DataGridView();
			_ColorColumn = new DataGridViewTextBoxColumn();
			_LabelsColumn = new DataGridViewTextBoxColumn();
			_PropertiesColumn = new DataGridViewTextBoxColumn();
			_DividerPanel = new Panel();
			_LegendBuilderButton = new Button();
			_LegendLoadButton = new Button();
			_LegendClearButton = new Button();
			_NameTextBox = new TextBox();
			_c1SuperTooltip = new C1SuperTooltip(components);
			_RefreshLegendButton = new Button();
			_tableLayoutPanel.SuspendLayout();
			((ISupportInitialize)_ItemsGrid).BeginInit();
			SuspendLayout();
			// 
			// _tableLayoutPanel
			// 
			_tableLayoutPanel.ColumnCount = 5;
			_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			_tableLayoutPanel.Controls.Add(_RefreshLegendButton, 3, 0);
			_tableLayoutPanel.Controls.Add(_DeleteLegendButton, 4, 0);
			_tableLayoutPanel.Controls.Add(_LabelName, 0, 2);
			_tableLayoutPanel.Controls.Add(_ItemsGrid, 0, 4);
			_tableLayoutPanel.Controls.Add(_DividerPanel, 0, 1);
			_tableLayoutPanel.Controls.Add(_LegendBuilderButton, 0, 0);
			_tableLayoutPanel.Controls.Add(_LegendLoadButton, 1, 0);
			_tableLayoutPanel.Controls.Add(_LegendClearButton, 2, 0);
			_tableLayoutPanel.Controls.Add(_NameTextBox, 0, 3);
			_tableLayoutPanel.Dock = DockStyle.Fill;
			_tableLayoutPanel.Location = new Point(0, 0);
			_tableLayoutPanel.Name = "_tableLayoutPanel";
			_tableLayoutPanel.RowCount = 5;
			_tableLayoutPanel.RowStyles.Add(new RowStyle());
			_tableLayoutPanel.RowStyles.Add(new RowStyle());
			_tableLayoutPanel.RowStyles.Add(new RowStyle());
			_tableLayoutPanel.RowStyles.Add(new RowStyle());
			_tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			_tableLayoutPanel.Size = new Size(384, 520);
			_tableLayoutPanel.TabIndex = 0;
			// 
			// _DeleteLegendButton
			// 
			_DeleteLegendButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			_DeleteLegendButton.AutoSize = true;
			_DeleteLegendButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			_DeleteLegendButton.Location = new Point(131, 3);
			_DeleteLegendButton.Name = "_DeleteLegendButton";
			_DeleteLegendButton.Padding = new Padding(2);
			_DeleteLegendButton.Size = new Size(26, 26);
			_DeleteLegendButton.TabIndex = 11;
			_DeleteLegendButton.TextAlign = ContentAlignment.MiddleRight;
			_c1SuperTooltip.SetToolTip(_DeleteLegendButton, "Delete a saved legend.");
			_DeleteLegendButton.UseVisualStyleBackColor = true;
			_DeleteLegendButton.Click += _DeleteLegendButton_Click;
			// 
			// _LabelName
			// 
			_LabelName.AutoSize = true;
			_tableLayoutPanel.SetColumnSpan(_LabelName, 5);
			_LabelName.Location = new Point(3, 42);
			_LabelName.Name = "_LabelName";
			_LabelName.Size = new Size(83, 13);
			_LabelName.TabIndex = 7;
			_LabelName.Text = "Current Legend:";
			// 
			// _ItemsGrid
			// 
			_ItemsGrid.AllowUserToAddRows = false;
			_ItemsGrid.AllowUserToDeleteRows = false;
			_ItemsGrid.AllowUserToResizeColumns = false;
			_ItemsGrid.AllowUserToResizeRows = false;
			_ItemsGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
			_ItemsGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
			headerStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			headerStyle.BackColor = SystemColors.Control;
			headerStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			headerStyle.ForeColor = SystemColors.WindowText;
			headerStyle.SelectionBackColor = SystemColors.Highlight;
			headerStyle.SelectionForeColor = SystemColors.HighlightText;
			headerStyle.WrapMode = DataGridViewTriState.False;
			_ItemsGrid.ColumnHeadersDefaultCellStyle = headerStyle;
			_ItemsGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			_ItemsGrid.ColumnHeadersVisible = false;
			_ItemsGrid.Columns.AddRange(new DataGridViewColumn[] { _ColorColumn, _LabelsColumn, _PropertiesColumn });
			_tableLayoutPanel.SetColumnSpan(_ItemsGrid, 5);
			_ItemsGrid.Dock = DockStyle.Fill;
			_ItemsGrid.EditMode = DataGridViewEditMode.EditProgrammatically;
			_ItemsGrid.Location = new Point(3, 84);
			_ItemsGrid.MultiSelect = false;
			_ItemsGrid.Name = "_ItemsGrid";
			_ItemsGrid.ReadOnly = true;
			_ItemsGrid.RowHeadersVisible = false;
			_ItemsGrid.Size = new Size(378, 433);
			_ItemsGrid.TabIndex = 10;
			_ItemsGrid.CellFormatting += _ItemsGrid_CellFormatting;
			_ItemsGrid.SelectionChanged += _ItemsGrid_SelectionChanged;
			// 
			// _ColorColumn
			// 
			_ColorColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			_ColorColumn.HeaderText = "";
			_ColorColumn.MinimumWidth = 20;
			_ColorColumn.Name = "_ColorColumn";
			_ColorColumn.ReadOnly = true;
			_ColorColumn.Width = 20;
			// 
			// _LabelsColumn
			// 
			_LabelsColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			_LabelsColumn.DataPropertyName = "Label";
			_LabelsColumn.FillWeight = 25F;
			_LabelsColumn.HeaderText = "Items";
			_LabelsColumn.Name = "_LabelsColumn";
			_LabelsColumn.ReadOnly = true;
			_LabelsColumn.Width = 5;
			// 
			// _PropertiesColumn
			// 
			_PropertiesColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			_PropertiesColumn.DataPropertyName = "Properties";
			_PropertiesColumn.HeaderText = "";
			_PropertiesColumn.Name = "_PropertiesColumn";
			_PropertiesColumn.ReadOnly = true;
			// 
			// _DividerPanel
			// 
			_DividerPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			_DividerPanel.BorderStyle = BorderStyle.Fixed3D;
			_tableLayoutPanel.SetColumnSpan(_DividerPanel, 5);
			_DividerPanel.Location = new Point(3, 35);
			_DividerPanel.Name = "_DividerPanel";
			_DividerPanel.Size = new Size(378, 4);
			_DividerPanel.TabIndex = 0;
			// 
			// _LegendBuilderButton
			// 
			_LegendBuilderButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			_LegendBuilderButton.AutoSize = true;
			_LegendBuilderButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			_LegendBuilderButton.Location = new Point(3, 3);
			_LegendBuilderButton.Name = "_LegendBuilderButton";
			_LegendBuilderButton.Padding = new Padding(2);
			_LegendBuilderButton.Size = new Size(26, 26);
			_LegendBuilderButton.TabIndex = 6;
			_LegendBuilderButton.TextAlign = ContentAlignment.MiddleRight;
			_c1SuperTooltip.SetToolTip(_LegendBuilderButton, "Open Legend Builder to edit or create a legend.");
			_LegendBuilderButton.UseVisualStyleBackColor = true;
			_LegendBuilderButton.Click += _LegendBuilderButton_Click;
			// 
			// _LegendLoadButton
			// 
			_LegendLoadButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			_LegendLoadButton.AutoSize = true;
			_LegendLoadButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			_LegendLoadButton.Location = new Point(35, 3);
			_LegendLoadButton.Name = "_LegendLoadButton";
			_LegendLoadButton.Padding = new Padding(2);
			_LegendLoadButton.Size = new Size(26, 26);
			_LegendLoadButton.TabIndex = 5;
			_LegendLoadButton.TextAlign = ContentAlignment.MiddleRight;
			_c1SuperTooltip.SetToolTip(_LegendLoadButton, "Load and apply a saved legend.");
			_LegendLoadButton.UseVisualStyleBackColor = true;
			_LegendLoadButton.Click += _LegendLoadButton_Click;
			// 
			// _LegendClearButton
			// 
			_LegendClearButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			_LegendClearButton.AutoSize = true;
			_LegendClearButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			_LegendClearButton.Location = new Point(67, 3);
			_LegendClearButton.Name = "_LegendClearButton";
			_LegendClearButton.Padding = new Padding(2);
			_LegendClearButton.Size = new Size(26, 26);
			_LegendClearButton.TabIndex = 4;
			_LegendClearButton.TextAlign = ContentAlignment.MiddleRight;
			_c1SuperTooltip.SetToolTip(_LegendClearButton, "Clear the currently applied legend.");
			_LegendClearButton.UseVisualStyleBackColor = true;
			_LegendClearButton.Click += _LegendClearButton_Click;
			// 
			// _NameTextBox
			// 
			_NameTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			_tableLayoutPanel.SetColumnSpan(_NameTextBox, 5);
			_NameTextBox.Location = new Point(3, 58);
			_NameTextBox.Name = "_NameTextBox";
			_NameTextBox.ReadOnly = true;
			_NameTextBox.Size = new Size(378, 20);
			_NameTextBox.TabIndex = 12;
			// 
			// _c1SuperTooltip
			// 
			_c1SuperTooltip.Font = new Font("Tahoma", 8F);
			_c1SuperTooltip.RightToLeft = RightToLeft.Inherit;
			// 
			// _RefreshLegendButton
			// 
			_RefreshLegendButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			_RefreshLegendButton.AutoSize = true;
			_RefreshLegendButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			_RefreshLegendButton.Location = new Point(99, 3);
			_RefreshLegendButton.Name = "_RefreshLegendButton";
			_RefreshLegendButton.Padding = new Padding(2);
			_RefreshLegendButton.Size = new Size(26, 26);
			_RefreshLegendButton.TabIndex = 13;
			_RefreshLegendButton.TextAlign = ContentAlignment.MiddleRight;
			_c1SuperTooltip.SetToolTip(_RefreshLegendButton, "Refresh current legend");
			_RefreshLegendButton.UseVisualStyleBackColor = true;
			_RefreshLegendButton.Click += _RefreshLegendButton_Click;
			// 
			// LegendForm
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(384, 520);
			Controls.Add(_tableLayoutPanel);
			DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom;
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			Icon = Resources.legend_icon;
			Name = "LegendForm";
			ShowHint = DockState.Float;
			StartPosition = FormStartPosition.Manual;
			Text = "Legend";
			Shown += LegendForm_Shown;
			_tableLayoutPanel.ResumeLayout(false);
			_tableLayoutPanel.PerformLayout();
			((ISupportInitialize)_ItemsGrid).EndInit();
			ResumeLayout(false);
		}
	}
}
