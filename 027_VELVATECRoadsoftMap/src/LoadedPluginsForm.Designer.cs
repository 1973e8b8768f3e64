namespace VELVATEC.Roadsoft.Map
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using VELVATEC.Roadsoft.Core;
    using VELVATEC.Roadsoft.Shared;

    public class LoadedPluginsForm : RSLDCBaseForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel _AboutTabelLayoutPanel;
        private System.Windows.Forms.Label _ReferencedAssembliesLabel;
        private System.Windows.Forms.PictureBox _LogoPicturebox;
        private System.Windows.Forms.ListBox _LoadedPluginsListBox;
        private Label label1;
        private ListBox _DetailsListBox;
        
        public LoadedPluginsForm()
        {
            this.InitializeComponent();
        }
        
        private void LoadedPluginsForm_Load(object sender, EventArgs e)
        {
            try
            {
                this._LoadedPluginsListBox.DisplayMember = "AssemblyFileName";
                this._LoadedPluginsListBox.DataSource = Utils.Plugins.LoadedPluginAssemblies;
            }
            catch (Exception ex)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
            }
        }

        private void _LoadedPluginsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                this._DetailsListBox.Items.Clear();

                if(this._LoadedPluginsListBox.DataSource == null)
                    return;
                if(this._LoadedPluginsListBox.SelectedItem == null)
                    return;

                PluginAssemblyModuleManagerInfo info = (PluginAssemblyModuleManagerInfo)this._LoadedPluginsListBox.SelectedItem;
                
                this._DetailsListBox.Items.Add(info.AssemblyName.CodeBase);

                foreach(System.Type t in info.ModuleManagerTypesList)
                    this._DetailsListBox.Items.Add("Module Manager: " + t.Name);

            }
            catch (Exception ex)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
            }
        }

        #region Dispose( bool disposing )
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion Dispose( bool disposing )
        #region InitializeComponent()
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoadedPluginsForm));
            this._AboutTabelLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._LogoPicturebox = new System.Windows.Forms.PictureBox();
            this._ReferencedAssembliesLabel = new System.Windows.Forms.Label();
            this._LoadedPluginsListBox = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this._DetailsListBox = new System.Windows.Forms.ListBox();
            this._AboutTabelLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._LogoPicturebox)).BeginInit();
            this.SuspendLayout();
            // 
            // _AboutTabelLayoutPanel
            // 
            this._AboutTabelLayoutPanel.AutoSize = true;
            this._AboutTabelLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._AboutTabelLayoutPanel.ColumnCount = 1;
            this._AboutTabelLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
            this._AboutTabelLayoutPanel.Controls.Add(this._LogoPicturebox, 0, 0);
            this._AboutTabelLayoutPanel.Controls.Add(this._ReferencedAssembliesLabel, 0, 1);
            this._AboutTabelLayoutPanel.Controls.Add(this._LoadedPluginsListBox, 0, 2);
            this._AboutTabelLayoutPanel.Controls.Add(this._DetailsListBox, 0, 4);
            this._AboutTabelLayoutPanel.Controls.Add(this.label1, 0, 3);
            this._AboutTabelLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._AboutTabelLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._AboutTabelLayoutPanel.Name = "_AboutTabelLayoutPanel";
            this._AboutTabelLayoutPanel.RowCount = 5;
            this._AboutTabelLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._AboutTabelLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._AboutTabelLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._AboutTabelLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._AboutTabelLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._AboutTabelLayoutPanel.Size = new System.Drawing.Size(270, 263);
            this._AboutTabelLayoutPanel.TabIndex = 9;
            // 
            // _LogoPicturebox
            // 
            this._LogoPicturebox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._LogoPicturebox.Image = ((System.Drawing.Image)(resources.GetObject("_LogoPicturebox.Image")));
            this._LogoPicturebox.Location = new System.Drawing.Point(3, 3);
            this._LogoPicturebox.Name = "_LogoPicturebox";
            this._LogoPicturebox.Size = new System.Drawing.Size(128, 38);
            this._LogoPicturebox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._LogoPicturebox.TabIndex = 11;
            this._LogoPicturebox.TabStop = false;
            // 
            // _ReferencedAssembliesLabel
            // 
            this._ReferencedAssembliesLabel.AutoSize = true;
            this._ReferencedAssembliesLabel.Location = new System.Drawing.Point(3, 44);
            this._ReferencedAssembliesLabel.Name = "_ReferencedAssembliesLabel";
            this._ReferencedAssembliesLabel.Size = new System.Drawing.Size(133, 13);
            this._ReferencedAssembliesLabel.TabIndex = 8;
            this._ReferencedAssembliesLabel.Text = "Loaded Plugin Assemblies:";
            // 
            // _LoadedPluginsListBox
            // 
            this._LoadedPluginsListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._LoadedPluginsListBox.FormattingEnabled = true;
            this._LoadedPluginsListBox.Location = new System.Drawing.Point(3, 60);
            this._LoadedPluginsListBox.Name = "_LoadedPluginsListBox";
            this._LoadedPluginsListBox.Size = new System.Drawing.Size(264, 82);
            this._LoadedPluginsListBox.TabIndex = 12;
            this._LoadedPluginsListBox.SelectedIndexChanged += new System.EventHandler(this._LoadedPluginsListBox_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 153);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(134, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "Selected Plugin Properties:";
            // 
            // _DetailsListBox
            // 
            this._DetailsListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DetailsListBox.FormattingEnabled = true;
            this._DetailsListBox.Location = new System.Drawing.Point(3, 169);
            this._DetailsListBox.Name = "_DetailsListBox";
            this._DetailsListBox.Size = new System.Drawing.Size(264, 82);
            this._DetailsListBox.TabIndex = 14;
            // 
            // LoadedPluginsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(270, 263);
            this.Controls.Add(this._AboutTabelLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoadedPluginsForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Loaded Plugins";
            this.Load += new System.EventHandler(this.LoadedPluginsForm_Load);
            this._AboutTabelLayoutPanel.ResumeLayout(false);
            this._AboutTabelLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._LogoPicturebox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion InitializeComponent()
    }
}
