using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Forms;
using VELVATEC.Roadsoft.Shared.Forms.EntityMirroring;
using WeifenLuo.WinFormsUI.Docking;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    public partial class EntityMirrorModuleDockParentForm
    {
        #region Fields

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TableLayoutPanel _MainPanel;
        private System.Windows.Forms.SplitContainer _ModuleSplitContainer;
        private System.Windows.Forms.SplitContainer _SelectionSplitContainer;
        private System.Windows.Forms.DataGridView _PRDataGridView;
        private System.Windows.Forms.DataGridView _ItemDataGridView;
        private WeifenLuo.WinFormsUI.Docking.DockPanel _DockPanel;

        #endregion Fields

        #region Methods

        #region Implementation of IModuleDockParent

        DockState IModuleDockParent.DockState => DockState;

        event EventHandler IModuleDockParent.DockStateChanged
        {
            add { DockStateChanged += value; }
            remove { DockStateChanged -= value; }
        }

        #endregion Implementation of IModuleDockParent

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._MainPanel = new System.Windows.Forms.TableLayoutPanel();
            this._ModuleSplitContainer = new System.Windows.Forms.SplitContainer();
            this._SelectionSplitContainer = new System.Windows.Forms.SplitContainer();
            this._PRDataGridView = new System.Windows.Forms.DataGridView();
            this._ItemDataGridView = new System.Windows.Forms.DataGridView();
            this._DockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this._MainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ModuleSplitContainer)).BeginInit();
            this._ModuleSplitContainer.Panel1.SuspendLayout();
            this._ModuleSplitContainer.Panel2.SuspendLayout();
            this._ModuleSplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SelectionSplitContainer)).BeginInit();
            this._SelectionSplitContainer.Panel1.SuspendLayout();
            this._SelectionSplitContainer.Panel2.SuspendLayout();
            this._SelectionSplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PRDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ItemDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _MainPanel
            // 
            this._MainPanel.ColumnCount = 1;
            this._MainPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._MainPanel.Controls.Add(this._ModuleSplitContainer, 0, 0);
            this._MainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._MainPanel.Location = new System.Drawing.Point(0, 0);
            this._MainPanel.Name = "_MainPanel";
            this._MainPanel.RowCount = 1;
            this._MainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._MainPanel.Size = new System.Drawing.Size(846, 539);
            this._MainPanel.TabIndex = 0;
            // 
            // _ModuleSplitContainer
            // 
            this._ModuleSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ModuleSplitContainer.Location = new System.Drawing.Point(3, 3);
            this._ModuleSplitContainer.Name = "_ModuleSplitContainer";
            this._ModuleSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // _ModuleSplitContainer.Panel1
            // 
            this._ModuleSplitContainer.Panel1.Controls.Add(this._SelectionSplitContainer);
            this._ModuleSplitContainer.Panel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            // 
            // _ModuleSplitContainer.Panel2
            // 
            this._ModuleSplitContainer.Panel2.Controls.Add(this._DockPanel);
            this._ModuleSplitContainer.Panel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._ModuleSplitContainer.Size = new System.Drawing.Size(840, 533);
            this._ModuleSplitContainer.SplitterDistance = 244;
            this._ModuleSplitContainer.TabIndex = 1;
            // 
            // _SelectionSplitContainer
            // 
            this._SelectionSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SelectionSplitContainer.Location = new System.Drawing.Point(0, 0);
            this._SelectionSplitContainer.Name = "_SelectionSplitContainer";
            // 
            // _SelectionSplitContainer.Panel1
            // 
            this._SelectionSplitContainer.Panel1.Controls.Add(this._PRDataGridView);
            // 
            // _SelectionSplitContainer.Panel2
            // 
            this._SelectionSplitContainer.Panel2.Controls.Add(this._ItemDataGridView);
            this._SelectionSplitContainer.Size = new System.Drawing.Size(840, 244);
            this._SelectionSplitContainer.SplitterDistance = 256;
            this._SelectionSplitContainer.TabIndex = 0;
            // 
            // _PRDataGridView
            // 
            this._PRDataGridView.AllowUserToAddRows = false;
            this._PRDataGridView.AllowUserToDeleteRows = false;
            this._PRDataGridView.AllowUserToResizeRows = false;
            this._PRDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this._PRDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._PRDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PRDataGridView.Location = new System.Drawing.Point(0, 0);
            this._PRDataGridView.MultiSelect = false;
            this._PRDataGridView.Name = "_PRDataGridView";
            this._PRDataGridView.ReadOnly = true;
            this._PRDataGridView.RowHeadersVisible = false;
            this._PRDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._PRDataGridView.Size = new System.Drawing.Size(256, 244);
            this._PRDataGridView.TabIndex = 0;
            // 
            // _ItemDataGridView
            // 
            this._ItemDataGridView.AllowUserToAddRows = false;
            this._ItemDataGridView.AllowUserToDeleteRows = false;
            this._ItemDataGridView.AllowUserToResizeRows = false;
            this._ItemDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this._ItemDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._ItemDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ItemDataGridView.Location = new System.Drawing.Point(0, 0);
            this._ItemDataGridView.MultiSelect = false;
            this._ItemDataGridView.Name = "_ItemDataGridView";
            this._ItemDataGridView.ReadOnly = true;
            this._ItemDataGridView.RowHeadersVisible = false;
            this._ItemDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._ItemDataGridView.Size = new System.Drawing.Size(580, 244);
            this._ItemDataGridView.TabIndex = 0;
            this._ItemDataGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this._SelectedItemDataGridView_MouseDown);
            // 
            // _DockPanel
            // 
            this._DockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DockPanel.DockBackColor = System.Drawing.SystemColors.Control;
            this._DockPanel.DockBottomPortion = 0.35D;
            this._DockPanel.DockLeftPortion = 0.35D;
            this._DockPanel.Location = new System.Drawing.Point(0, 0);
            this._DockPanel.Name = "_DockPanel";
            this._DockPanel.Size = new System.Drawing.Size(840, 285);
            this._DockPanel.TabIndex = 1;
            // 
            // EntityMirrorModuleDockParentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(846, 539);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this._MainPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "EntityMirrorModuleDockParentForm";
            this.Text = "EntityMirrorModuleDockParentForm";
            this._MainPanel.ResumeLayout(false);
            this._ModuleSplitContainer.Panel1.ResumeLayout(false);
            this._ModuleSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._ModuleSplitContainer)).EndInit();
            this._ModuleSplitContainer.ResumeLayout(false);
            this._SelectionSplitContainer.Panel1.ResumeLayout(false);
            this._SelectionSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SelectionSplitContainer)).EndInit();
            this._SelectionSplitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._PRDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ItemDataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public class ModuleForms
        {
            #region Constructors

            public ModuleForms(AssetContent assetContent, DocsForm documentAttachments,
                               IEnumerable<ModelListInitializationHelper> values)
            {
                AssetContent = assetContent;
                DocumentAttachments = documentAttachments;
                ActivitiesAndSubAssets = values;
            }

            #endregion Constructors

            #region Properties

            public AssetContent AssetContent { get; }

            public DocsForm DocumentAttachments { get; }

            public IEnumerable<ModelListInitializationHelper> ActivitiesAndSubAssets { get; }

            #endregion Properties
        }

        #endregion Methods
    }
}
