/*
 * Shows a value mapping in a property grid and lets the user set every editable object-combo-box
 * mapping at once from a right-click menu. Assigning Data rebuilds the grid through BuildGridMap,
 * which hands the rebuild as an action to LongProcessRunnerForm, shows that form modally and
 * queues the grid work onto the grid's thread with BeginInvoke. The grid, layout panel and context
 * menu are created lazily by their property getters, and InitializeComponent relies on that to
 * build them. Picking a menu item writes that value into each matching option and rebuilds the
 * grid from the same Data.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.SmartPropertyGrid;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    internal sealed class ValueMappingControl : Control
    {
        private ValueMappingBase _Data;
        public ValueMappingBase Data
        {
            get { return _Data; }
            set
            {
                // The field is stored before the build because the right-click handler and
                // SetPropertyGridValues read _Data; every assignment rebuilds the grid, even for
                // the same mapping.
                _Data = value;
                InitializeData(value);
            }
        }

        private void InitializeData(ValueMappingBase mapping)
        {
            BuildGridMap(mapping);
        }

        public ValueMappingControl()
        {
            // Fills the parent with no margin; InitializeComponent then creates the panel and grid
            // through their lazy getters.
            this.Dock = DockStyle.Fill;
            this.Margin = new Padding(0);
            this.InitializeComponent();
        }


        private void BuildGridMap(ValueMappingBase mapping)
        {
            using (var wait = new LongProcessRunnerForm(() =>
            {
                // The action only queues this delegate with BeginInvoke and returns; the grid
                // update itself runs later on the grid's thread.
                MethodInvoker invoker = () =>
                {
                    // The grid stays hidden with its layout suspended while it is cleared and
                    // refilled, and is shown again only after ResumeLayout(true).
                    this.SmartPropertyGrid.Visible = false;
                    this.SmartPropertyGrid.SuspendLayout();
                    this.SmartPropertyGrid.Clear();

                    // First throws if no option uses the ComboBox editor; the "[External" check
                    // keeps the suffix from being appended a second time when the same options are
                    // rebuilt.
                    var externalLabel = mapping.MapOptions.First(pi => pi.Editor == ViewType.ComboBox);
                    if (!externalLabel.Label.Contains("[External"))
                    {
                        externalLabel.Label += " [External Field | Roadsoft Field]";
                    }
                    this.SmartPropertyGrid.AppendPropertyInstances(mapping.MapOptions);

                    this.SmartPropertyGrid.ResumeLayout(true);
                    this.SmartPropertyGrid.Visible = true;
                };
                this.SmartPropertyGrid.BeginInvoke(invoker);
            }, $"Mapping {mapping.ExternalValues.Count()} {mapping.ExternalFieldName} values. The more unique values there are the longer this process will take.")
            )
            {
                // The wait cursor is shown only while the modal dialog is open and is restored
                // once it closes.
                this.Cursor = Cursors.WaitCursor;
                wait.ShowDialog(this);
                this.Cursor = Cursors.Default;
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ValueMappingControl
            // 
            this.Text = "Field Mapping";
            this.Controls.Add(LayoutPanel);
            this.LayoutPanel.ResumeLayout(false);
            this.LayoutPanel.PerformLayout();
            this.SmartPropertyGrid.EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel _LayoutPanel;
        private System.Windows.Forms.TableLayoutPanel LayoutPanel
        {
            get
            {
                // Created on first read with 2 columns and 4 rows but one style of each; the grid
                // is placed in cell (0,0).
                if (this._LayoutPanel == null)
                {
                    this._LayoutPanel = new TableLayoutPanel();
                    this._LayoutPanel.SuspendLayout();
                    this._LayoutPanel.ColumnCount = 2;
                    this._LayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
                    this._LayoutPanel.Controls.Add(this.SmartPropertyGrid, 0, 0);
                    this._LayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
                    this._LayoutPanel.Location = new System.Drawing.Point(0, 0);
                    this._LayoutPanel.Name = "_TableLayoutPanel1";
                    this._LayoutPanel.RowCount = 4;
                    this._LayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 100.0f));
                    this._LayoutPanel.Size = new System.Drawing.Size(991, 501);
                    this._LayoutPanel.TabIndex = 0;
                }
                return this._LayoutPanel;
            }
        }

        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private VisualHint.SmartPropertyGrid.PropertyGrid SmartPropertyGrid
        {
            get
            {
                // Created on first read; the BeginInit here is matched by EndInit in
                // InitializeComponent, and the MouseClick handler is attached only on creation.
                if (this._SmartPropertyGrid == null)
                {
                    this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
                    this._SmartPropertyGrid.BeginInit();
                    this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
                    this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
                    this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 73);
                    this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
                    this._SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);
                    this._SmartPropertyGrid.Size = new System.Drawing.Size(50, 50);
                    this._SmartPropertyGrid.TabIndex = 1;
                    this._SmartPropertyGrid.Text = "propertyGrid1";
                    this._SmartPropertyGrid.MouseClick += _SmartPropertyGrid_MouseClick;
                }
                return this._SmartPropertyGrid;
            }
        }

        private ContextMenuStrip _CheckContextMenuStrip;
        private ContextMenuStrip CheckContextMenuStrip
        {
            get
            {
                // Created once and reused; its items are cleared and rebuilt on each right click.
                if (this._CheckContextMenuStrip == null)
                {
                    this._CheckContextMenuStrip = new ContextMenuStrip
                    {
                        Name = "_CheckContextMenuStrip",
                        Size = new System.Drawing.Size(150, 98)
                    };
                }
                return this._CheckContextMenuStrip;
            }
        }

        /// <summary>
        /// On a right click, lists the value options of the first editable ObjectComboBox entry
        /// under an "Apply To All" heading. It returns early for other buttons or when no entry
        /// uses that editor; if all such entries are read-only, First throws and the error is shown
        /// through CommonUtils.DisplayException.
        /// </summary>
        private void _SmartPropertyGrid_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Right)
                {
                    return;
                }

                var hasComboBox = _Data.MapOptions.Any(pmd => pmd.Editor == ViewType.ObjectComboBox);
                if (!hasComboBox)
                {
                    return;
                }

                CheckContextMenuStrip.Items.Clear();
                // The label is only a heading and has no click handler.
                CheckContextMenuStrip.Items.Add(new ToolStripLabel
                {
                    Text = "Apply To All",
                    Size = new System.Drawing.Size(150, 98)
                });
                // Choices come from the first editable ObjectComboBox entry only, cast to
                // ObjectPropertyInstance to reach its ValueOptions.
                foreach (var option in ((ObjectPropertyInstance)_Data.MapOptions.First(opt => !opt.ReadonlyDefault && opt.Editor == ViewType.ObjectComboBox)).ValueOptions)
                {
                    var button = new ToolStripButton
                    {
                        Text = option.ToString(),
                        Tag = option,
                    };

                    // Each handler captures its own option, since foreach declares a fresh
                    // variable for every iteration.
                    button.Click += (object o, EventArgs args) =>
                    {
                        this.SetPropertyGridValues(option);
                    };

                    CheckContextMenuStrip.Items.Add(button);
                }

                CheckContextMenuStrip.Show(Cursor.Position);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        /// <summary>
        /// Writes the chosen value into every editable ObjectComboBox entry, leaving read-only ones
        /// unchanged, then rebuilds the grid so it shows the new values.
        /// </summary>
        private void SetPropertyGridValues(object option)
        {
            foreach (var propInstance in _Data.MapOptions.Where(opt => !opt.ReadonlyDefault && opt.Editor == ViewType.ObjectComboBox))
            {
                propInstance.ValueAsObject = option;
            }
            this.BuildGridMap(this.Data);
        }
    }
}
