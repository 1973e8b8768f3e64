using System;

using DALRINOR.Common.Extensions.PCL;

namespace VELVATEC.Roadsoft.PavementMark.Linear
{
    partial class LinearMarkModuleDockParentForm
    {
        private System.ComponentModel.IContainer components = null;
        private WeifenLuo.WinFormsUI.Docking.DockPanel _DockPanel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button _SettingsButton;
        private System.Windows.Forms.ContextMenuStrip _SettingsContextMenuStrip;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.CheckBox _MapSyncCheckBox;
        private System.Windows.Forms.Button _SplitAdjustButton;
        private System.Windows.Forms.Button _CreateProjectButton;
        private System.Windows.Forms.ContextMenuStrip _CreateProjectContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _ProjectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _EditLookupsToolStripMenuItem;
        private WeifenLuo.WinFormsUI.Docking.DockPanel _DockPanelTop;
        private System.Windows.Forms.ToolStripMenuItem fromFilterBuilderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _EditDefaultsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _EditLinearMarkTypesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem _ViewHistoryToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip _SplitContextMenu;
        private System.Windows.Forms.ToolStripMenuItem _MenuSplitSegment;
        private System.Windows.Forms.ToolStripMenuItem _MenuAdjustSegment;
        private System.Windows.Forms.ToolStripMenuItem _MenuDeleteSegment;
        private System.Windows.Forms.ContextMenuStrip _SegmentsGridContextMenu;
        private System.Windows.Forms.ToolStripMenuItem _SelectAllMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _UnSelectAllMenuItem;

        #region Implement IModuleDockParent

        /// <summary>
        /// The current <see cref="WeifenLuo.WinFormsUI.Docking.DockState"/> indicating where the parent form is positioned (e.g., Docked, DockLeft, DockRight, DockTop, DockBottom, Floating)
        /// </summary>
        WeifenLuo.WinFormsUI.Docking.DockState VELVATEC.Roadsoft.Shared.IModuleDockParent.DockState
        {
            get { return this.DockState; }
        } // DockState

        /// <summary>
        /// Emitted when the parent form changes its <see cref="WeifenLuo.WinFormsUI.Docking.DockState"/>.
        /// </summary>
        event System.EventHandler VELVATEC.Roadsoft.Shared.IModuleDockParent.DockStateChanged
        {
            add { this.DockStateChanged += value; }
            remove { this.DockStateChanged -= value; }
        } // IModuleDockParent.DockStateChanged

        #endregion Implement IModuleDockParent

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing ) {
                if( this.components != null ) {
                    this.components.Dispose();
                }
                try {
                    if( null != _ViewManager ) {
                        _ViewManager.Disposing -= this.ViewManager_Disposing;
                    }
                } catch( Exception ex ) {
                    System.Diagnostics.Trace.WriteLine( "Swallowed exception (" + ex.GetType().Name + ") Disposing of ViewManager: " + ex.ToHumanReadableString(), this.GetType().Name );
                } // catch

                try {
                    if( _InspectionForm != null ) {
                        _InspectionForm.Dispose();
                    }
                    InspectionForm = null;
                } catch( Exception ex ) {
                    System.Diagnostics.Trace.WriteLine( "Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the InspectionForm: " + ex.ToHumanReadableString(), this.GetType().Name );
                } // catch

                try {
                    if( _LinearMarkDataCollectForm != null ) {
                        _LinearMarkDataCollectForm.Dispose();
                    }
                } catch( Exception ex ) {
                    System.Diagnostics.Trace.WriteLine( "Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the LinearMarkDataCollectForm: " + ex.ToHumanReadableString(), this.GetType().Name );
                } // catch
                LinearMarkDataCollectForm = null;

                try {
                    if( _LinearMarkMapForm != null ) {
                        _LinearMarkMapForm.Dispose();
                    }
                } catch( Exception ex ) {
                    System.Diagnostics.Trace.WriteLine( "Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the LinearMarkMapForm: " + ex.ToHumanReadableString(), this.GetType().Name );
                } // catch
                LinearMarkMapForm = null;

                try {
                    if( _LinearMarkSegmentInfoForm != null ) {
                        _LinearMarkSegmentInfoForm.Dispose();
                    }
                    LinearMarkSegmentInfoForm = null;
                } catch( Exception ex ) {
                    System.Diagnostics.Trace.WriteLine( "Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the LinearMarkSegmentInfoForm: " + ex.ToHumanReadableString(), this.GetType().Name );
                } // catch

                try {
                    if( _ProjectForm != null ) {
                        _ProjectForm.Dispose();
                    }
                } catch( Exception ex ) {
                    System.Diagnostics.Trace.WriteLine( "Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the ProjectForm: " + ex.ToHumanReadableString(), this.GetType().Name );
                } // catch
                ProjectForm = null;

                try {
                    if( _SegmentTotalsForm != null ) {
                        _SegmentTotalsForm.Dispose();
                    }
                } catch( Exception ex ) {
                    System.Diagnostics.Trace.WriteLine( "Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the SegmentTotalsForm: " + ex.ToHumanReadableString(), this.GetType().Name );
                } // catch
                SegmentTotalsForm = null;
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LinearMarkModuleDockParentForm));
            this._DockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._DockPanelTop = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._SettingsButton = new System.Windows.Forms.Button();
            this._CreateProjectButton = new System.Windows.Forms.Button();
            this._SplitAdjustButton = new System.Windows.Forms.Button();
            this._SegmentsGridContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._MenuSplitSegment = new System.Windows.Forms.ToolStripMenuItem();
            this._MenuAdjustSegment = new System.Windows.Forms.ToolStripMenuItem();
            this._MenuDeleteSegment = new System.Windows.Forms.ToolStripMenuItem();
            this._SelectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._UnSelectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._SettingsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._EditLookupsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._EditDefaultsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._EditLinearMarkTypesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._ViewHistoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this._MapSyncCheckBox = new System.Windows.Forms.CheckBox();
            this._CreateProjectContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._ProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fromFilterBuilderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._SplitContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this._SegmentsGridContextMenu.SuspendLayout();
            this._SettingsContextMenuStrip.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this._CreateProjectContextMenuStrip.SuspendLayout();
            this._SplitContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // _DockPanel
            // 
            this._DockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DockPanel.Location = new System.Drawing.Point(3, 270);
            this._DockPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._DockPanel.Name = "_DockPanel";
            this._DockPanel.Size = new System.Drawing.Size(744, 447);
            this._DockPanel.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ContextMenuStrip = this._SegmentsGridContextMenu;
            this.tableLayoutPanel1.Controls.Add(this._DockPanelTop, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._DockPanel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 66.66666F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(750, 721);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // _DockPanelTop
            // 
            this._DockPanelTop.AllowEndUserNestedDocking = false;
            this._DockPanelTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DockPanelTop.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
            this._DockPanelTop.Location = new System.Drawing.Point(3, 43);
            this._DockPanelTop.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._DockPanelTop.Name = "_DockPanelTop";
            this._DockPanelTop.Size = new System.Drawing.Size(744, 219);
            this._DockPanelTop.TabIndex = 2;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this._SettingsButton);
            this.flowLayoutPanel1.Controls.Add(this._CreateProjectButton);
            this.flowLayoutPanel1.Controls.Add(this._SplitAdjustButton);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(750, 39);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // _SettingsButton
            // 
            this._SettingsButton.AutoSize = true;
            this._SettingsButton.Location = new System.Drawing.Point(3, 4);
            this._SettingsButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._SettingsButton.Name = "_SettingsButton";
            this._SettingsButton.Size = new System.Drawing.Size(84, 34);
            this._SettingsButton.TabIndex = 0;
            this._SettingsButton.Text = "Settings";
            this._SettingsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SettingsButton.UseVisualStyleBackColor = true;
            this._SettingsButton.Click += new System.EventHandler(this.SettingsButton_Click);
            // 
            // _CreateProjectButton
            // 
            this._CreateProjectButton.AutoSize = true;
            this._CreateProjectButton.Location = new System.Drawing.Point(93, 4);
            this._CreateProjectButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._CreateProjectButton.Name = "_CreateProjectButton";
            this._CreateProjectButton.Size = new System.Drawing.Size(121, 34);
            this._CreateProjectButton.TabIndex = 2;
            this._CreateProjectButton.Text = "Create Project";
            this._CreateProjectButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CreateProjectButton.UseVisualStyleBackColor = true;
            this._CreateProjectButton.Click += new System.EventHandler(this.CreateProjectButton_Click);
            // 
            // _SplitAdjustButton
            // 
            this._SplitAdjustButton.AutoSize = true;
            this._SplitAdjustButton.Location = new System.Drawing.Point(220, 4);
            this._SplitAdjustButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._SplitAdjustButton.Name = "_SplitAdjustButton";
            this._SplitAdjustButton.Size = new System.Drawing.Size(163, 34);
            this._SplitAdjustButton.TabIndex = 1;
            this._SplitAdjustButton.Text = "Split/Adjust Segment";
            this._SplitAdjustButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SplitAdjustButton.UseVisualStyleBackColor = true;
            this._SplitAdjustButton.Click += new System.EventHandler(this._SplitAdjustButton_Click);
            // 
            // _SegmentsGridContextMenu
            // 
            this._SegmentsGridContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._SelectAllMenuItem,
            this._UnSelectAllMenuItem});
            this._SegmentsGridContextMenu.Name = "_SegmentsGridContextMenu";
            this._SegmentsGridContextMenu.Size = new System.Drawing.Size(138, 48);
            this._SegmentsGridContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this._SegmentsGridContextMenu_Opening);
            // 
            // _MenuSplitSegment
            // 
            this._MenuSplitSegment.Name = "_MenuSplitSegment";
            this._MenuSplitSegment.Size = new System.Drawing.Size(201, 22);
            this._MenuSplitSegment.Text = "Split Current Segment";
            this._MenuSplitSegment.Click += new System.EventHandler(this.MenuTbr_SplitSegment_Click);
            // 
            // _MenuAdjustSegment
            // 
            this._MenuAdjustSegment.Name = "_MenuAdjustSegment";
            this._MenuAdjustSegment.Size = new System.Drawing.Size(201, 22);
            this._MenuAdjustSegment.Text = "Adjust Current Segment";
            this._MenuAdjustSegment.Click += new System.EventHandler(this.MenuTbr_AdjustSegment_Click);
            // 
            // _MenuDeleteSegment
            // 
            this._MenuDeleteSegment.Name = "_MenuDeleteSegment";
            this._MenuDeleteSegment.Size = new System.Drawing.Size(201, 22);
            this._MenuDeleteSegment.Text = "Delete Current Segment";
            this._MenuDeleteSegment.Click += new System.EventHandler(this.MenuTbr_DeleteSegment_Click);
            // 
            // _SelectAllMenuItem
            // 
            this._SelectAllMenuItem.Name = "_SelectAllMenuItem";
            this._SelectAllMenuItem.Size = new System.Drawing.Size(137, 22);
            this._SelectAllMenuItem.Text = "Select All";
            this._SelectAllMenuItem.Click += new System.EventHandler(this._SelectAllMenuItem_Click);
            // 
            // _UnSelectAllMenuItem
            // 
            this._UnSelectAllMenuItem.Name = "_UnSelectAllMenuItem";
            this._UnSelectAllMenuItem.Size = new System.Drawing.Size(137, 22);
            this._UnSelectAllMenuItem.Text = "UnSelect All";
            this._UnSelectAllMenuItem.Click += new System.EventHandler(this._UnSelectAllMenuItem_Click);
            // 
            // _SettingsContextMenuStrip
            // 
            this._SettingsContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._EditLookupsToolStripMenuItem,
            this._EditDefaultsToolStripMenuItem,
            this._EditLinearMarkTypesToolStripMenuItem,
            this.toolStripSeparator1,
            this._ViewHistoryToolStripMenuItem});
            this._SettingsContextMenuStrip.Name = "_SettingsContextMenuStrip";
            this._SettingsContextMenuStrip.Size = new System.Drawing.Size(192, 98);
            // 
            // _EditLookupsToolStripMenuItem
            // 
            this._EditLookupsToolStripMenuItem.Name = "_EditLookupsToolStripMenuItem";
            this._EditLookupsToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this._EditLookupsToolStripMenuItem.Text = "Edit Lookups";
            this._EditLookupsToolStripMenuItem.Click += new System.EventHandler(this.EditLookupsToolStripMenuItem_Click);
            // 
            // _EditDefaultsToolStripMenuItem
            // 
            this._EditDefaultsToolStripMenuItem.Name = "_EditDefaultsToolStripMenuItem";
            this._EditDefaultsToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this._EditDefaultsToolStripMenuItem.Text = "Edit Defaults";
            this._EditDefaultsToolStripMenuItem.Click += new System.EventHandler(this.EditDefaultsToolStripMenuItem_Click);
            // 
            // _EditLinearMarkTypesToolStripMenuItem
            // 
            this._EditLinearMarkTypesToolStripMenuItem.Name = "_EditLinearMarkTypesToolStripMenuItem";
            this._EditLinearMarkTypesToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this._EditLinearMarkTypesToolStripMenuItem.Text = "Edit Linear Mark Types";
            this._EditLinearMarkTypesToolStripMenuItem.Click += new System.EventHandler(this.EditLinearMarkTypesToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(188, 6);
            // 
            // _ViewHistoryToolStripMenuItem
            // 
            this._ViewHistoryToolStripMenuItem.Name = "_ViewHistoryToolStripMenuItem";
            this._ViewHistoryToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this._ViewHistoryToolStripMenuItem.Text = "View History";
            this._ViewHistoryToolStripMenuItem.Click += new System.EventHandler(this.ViewHistoryButton_Click);
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this._MapSyncCheckBox);
            this.flowLayoutPanel2.Location = new System.Drawing.Point(57, 574);
            this.flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(370, 131);
            this.flowLayoutPanel2.TabIndex = 3;
            // 
            // _MapSyncCheckBox
            // 
            this._MapSyncCheckBox.AutoSize = true;
            this._MapSyncCheckBox.BackColor = System.Drawing.SystemColors.Control;
            this._MapSyncCheckBox.Location = new System.Drawing.Point(3, 4);
            this._MapSyncCheckBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._MapSyncCheckBox.Name = "_MapSyncCheckBox";
            this._MapSyncCheckBox.Size = new System.Drawing.Size(184, 17);
            this._MapSyncCheckBox.TabIndex = 0;
            this._MapSyncCheckBox.Text = "Sync Map With Module Selection";
            this._MapSyncCheckBox.UseVisualStyleBackColor = false;
            this._MapSyncCheckBox.CheckedChanged += new System.EventHandler(this.SyncMapCheckbox_CheckedChanged);
            // 
            // _CreateProjectContextMenuStrip
            // 
            this._CreateProjectContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ProjectToolStripMenuItem,
            this.fromFilterBuilderToolStripMenuItem});
            this._CreateProjectContextMenuStrip.Name = "_CreateProjectContextMenuStrip";
            this._CreateProjectContextMenuStrip.Size = new System.Drawing.Size(181, 48);
            // 
            // _ProjectToolStripMenuItem
            // 
            this._ProjectToolStripMenuItem.Name = "_ProjectToolStripMenuItem";
            this._ProjectToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this._ProjectToolStripMenuItem.Text = "From Map Selection";
            this._ProjectToolStripMenuItem.Click += new System.EventHandler(this.FromMapSelectionToolStripMenuItem_Click);
            // 
            // fromFilterBuilderToolStripMenuItem
            // 
            this.fromFilterBuilderToolStripMenuItem.Name = "fromFilterBuilderToolStripMenuItem";
            this.fromFilterBuilderToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.fromFilterBuilderToolStripMenuItem.Text = "From Filter Builder";
            this.fromFilterBuilderToolStripMenuItem.Click += new System.EventHandler(this.FromFilterBuilderToolStripMenuItem_Click);
            // 
            // _SplitContextMenu
            // 
            this._SplitContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._MenuSplitSegment,
            this._MenuAdjustSegment,
            this._MenuDeleteSegment});
            this._SplitContextMenu.Name = "_ContextMenu";
            this._SplitContextMenu.Size = new System.Drawing.Size(202, 70);
            // 
            // LinearMarkModuleDockParentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(750, 721);
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "LinearMarkModuleDockParentForm";
            this.Text = "Linear Mark Module";
            this.DockStateChanged += new System.EventHandler(this.Form_DockStateChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LinearMarkModuleDockParentForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LinearMarkModuleDockParentForm_FormClosed);
            this.Load += new System.EventHandler(this.LinearMarkModuleDockParentForm_Load);
            this.Shown += new System.EventHandler(this.LinearMarkModuleDockParentForm_Shown);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this._SegmentsGridContextMenu.ResumeLayout(false);
            this._SettingsContextMenuStrip.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this._CreateProjectContextMenuStrip.ResumeLayout(false);
            this._SplitContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
