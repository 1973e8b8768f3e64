using System;
using System.Windows.Forms;
using System.Data;
using Devart.Data.Universal;
using System.Text;
using C1.Win.C1Input;
using LorlaRel.RENNORIX;
using ClassLibGlobal;

namespace zalleren
{
    partial class J : Form
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid_treeview;
        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(J));
            this.c1FlexGrid_treeview = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.check_verbunden = new System.Windows.Forms.CheckBox();
            this.b_refresh = new System.Windows.Forms.Button();
            this.b_aufklappen = new System.Windows.Forms.Button();
            this.b_einklappen = new System.Windows.Forms.Button();
            this.b_aufklappen_ohne_elemente = new System.Windows.Forms.Button();
            this.imageList_explorer = new System.Windows.Forms.ImageList(this.components);
            this.panel_tasten = new System.Windows.Forms.Panel();
            this.dset_parcours1 = new zalleren.dset_parcours();
            this.biso_tab_turnier = new System.Windows.Forms.BindingSource(this.components);
            this.biso_tab_pruefung = new System.Windows.Forms.BindingSource(this.components);
            this.biso_tab_parcours = new System.Windows.Forms.BindingSource(this.components);
            this.biso_tab_element = new System.Windows.Forms.BindingSource(this.components);
            this.tab_turnierTableAdapter = new zalleren.dset_parcoursTableAdapters.tab_turnierTableAdapter();
            this.tab_parcoursTableAdapter = new zalleren.dset_parcoursTableAdapters.tab_parcoursTableAdapter();
            this.tab_pruefungTableAdapter = new zalleren.dset_parcoursTableAdapters.tab_pruefungTableAdapter();
            this.tab_elementTableAdapter = new zalleren.dset_parcoursTableAdapters.tab_elementTableAdapter();
            this.c1CommandHolder1 = new C1.Win.C1Command.C1CommandHolder();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid_treeview)).BeginInit();
            this.panel_tasten.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dset_parcours1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.biso_tab_turnier)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.biso_tab_pruefung)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.biso_tab_parcours)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.biso_tab_element)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).BeginInit();
            this.SuspendLayout();
            // 
            // c1FlexGrid_treeview
            // 
            this.c1FlexGrid_treeview.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGrid_treeview.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.c1FlexGrid_treeview.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.c1FlexGrid_treeview.AutoSearch = C1.Win.C1FlexGrid.AutoSearchEnum.MatchPart;
            this.c1FlexGrid_treeview.BackColor = System.Drawing.SystemColors.Window;
            this.c1FlexGrid_treeview.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.None;
            this.c1FlexGrid_treeview.ColumnInfo = "2,1,0,0,0,95,Columns:";
            this.c1FlexGrid_treeview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGrid_treeview.ExtendLastCol = true;
            this.c1FlexGrid_treeview.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.c1FlexGrid_treeview.ForeColor = System.Drawing.SystemColors.ControlText;
            this.c1FlexGrid_treeview.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGrid_treeview.Name = "c1FlexGrid_treeview";
            this.c1FlexGrid_treeview.Rows.DefaultSize = 19;
            this.c1FlexGrid_treeview.Rows.Fixed = 0;
            this.c1FlexGrid_treeview.Rows.Frozen = 0;
            this.c1FlexGrid_treeview.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.c1FlexGrid_treeview.ShowSortPosition = C1.Win.C1FlexGrid.ShowSortPositionEnum.None;
            this.c1FlexGrid_treeview.ShowThemedHeaders = C1.Win.C1FlexGrid.ShowThemedHeadersEnum.Default;
            this.c1FlexGrid_treeview.Size = new System.Drawing.Size(227, 371);
            this.c1FlexGrid_treeview.StyleInfo = resources.GetString("c1FlexGrid_treeview.StyleInfo");
            this.c1FlexGrid_treeview.TabIndex = 0;
            this.c1FlexGrid_treeview.TabStop = false;
            this.c1FlexGrid_treeview.Tree.Column = 1;
            this.c1FlexGrid_treeview.Tree.Style = C1.Win.C1FlexGrid.TreeStyleFlags.Symbols;
            this.c1FlexGrid_treeview.Click += new System.EventHandler(this.c1FlexGrid_treeview_Click);
            this.c1FlexGrid_treeview.DoubleClick += new System.EventHandler(this.c1FlexGrid_treeview_DoubleClick);
            // 
            // check_verbunden
            // 
            this.check_verbunden.BackColor = System.Drawing.Color.Transparent;
            this.check_verbunden.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.check_verbunden.Checked = true;
            this.check_verbunden.CheckState = System.Windows.Forms.CheckState.Checked;
            this.check_verbunden.Image = ((System.Drawing.Image)(resources.GetObject("check_verbunden.Image")));
            this.check_verbunden.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.check_verbunden.Location = new System.Drawing.Point(0, 46);
            this.check_verbunden.Name = "check_verbunden";
            this.check_verbunden.Size = new System.Drawing.Size(66, 24);
            this.check_verbunden.TabIndex = 11;
            this.toolTip1.SetToolTip(this.check_verbunden, "Verbindung zwischen Karte und Liste an und ausschalten");
            this.check_verbunden.UseVisualStyleBackColor = false;
            // 
            // b_refresh
            // 
            this.b_refresh.BackColor = System.Drawing.Color.White;
            this.b_refresh.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.b_refresh.Cursor = System.Windows.Forms.Cursors.Hand;
            this.b_refresh.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.b_refresh.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightGray;
            this.b_refresh.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.b_refresh.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gainsboro;
            this.b_refresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.b_refresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.b_refresh.ForeColor = System.Drawing.Color.Black;
            this.b_refresh.Image = ((System.Drawing.Image)(resources.GetObject("b_refresh.Image")));
            this.b_refresh.Location = new System.Drawing.Point(72, 46);
            this.b_refresh.Name = "b_refresh";
            this.b_refresh.Size = new System.Drawing.Size(66, 24);
            this.b_refresh.TabIndex = 6;
            this.b_refresh.TabStop = false;
            this.toolTip1.SetToolTip(this.b_refresh, "Navigationsbäume neu erzeugen (Änderungen zwischenspeichern,wenn \r\nsie Veränderu" +
        "ngen vorgenommen haben.");
            this.b_refresh.UseVisualStyleBackColor = false;
            this.b_refresh.Click += new System.EventHandler(this.b_refresh_Click);
            // 
            // b_aufklappen
            // 
            this.b_aufklappen.BackColor = System.Drawing.Color.White;
            this.b_aufklappen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.b_aufklappen.Cursor = System.Windows.Forms.Cursors.Hand;
            this.b_aufklappen.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.b_aufklappen.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightGray;
            this.b_aufklappen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.b_aufklappen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gainsboro;
            this.b_aufklappen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.b_aufklappen.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.b_aufklappen.ForeColor = System.Drawing.Color.Black;
            this.b_aufklappen.Image = ((System.Drawing.Image)(resources.GetObject("b_aufklappen.Image")));
            this.b_aufklappen.Location = new System.Drawing.Point(0, 20);
            this.b_aufklappen.Name = "b_aufklappen";
            this.b_aufklappen.Size = new System.Drawing.Size(98, 24);
            this.b_aufklappen.TabIndex = 0;
            this.b_aufklappen.TabStop = false;
            this.toolTip1.SetToolTip(this.b_aufklappen, "Parcours aufklappen");
            this.b_aufklappen.UseVisualStyleBackColor = false;
            this.b_aufklappen.Click += new System.EventHandler(this.b_aufklappen_Click);
            // 
            // b_einklappen
            // 
            this.b_einklappen.BackColor = System.Drawing.Color.White;
            this.b_einklappen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.b_einklappen.Cursor = System.Windows.Forms.Cursors.Hand;
            this.b_einklappen.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.b_einklappen.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightGray;
            this.b_einklappen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.b_einklappen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gainsboro;
            this.b_einklappen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.b_einklappen.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.b_einklappen.ForeColor = System.Drawing.Color.Black;
            this.b_einklappen.Image = ((System.Drawing.Image)(resources.GetObject("b_einklappen.Image")));
            this.b_einklappen.Location = new System.Drawing.Point(128, 20);
            this.b_einklappen.Name = "b_einklappen";
            this.b_einklappen.Size = new System.Drawing.Size(98, 24);
            this.b_einklappen.TabIndex = 1;
            this.b_einklappen.TabStop = false;
            this.toolTip1.SetToolTip(this.b_einklappen, "Parcours einklappen");
            this.b_einklappen.UseVisualStyleBackColor = false;
            this.b_einklappen.Click += new System.EventHandler(this.b_einklappen_Click);
            // 
            // b_aufklappen_ohne_elemente
            // 
            this.b_aufklappen_ohne_elemente.BackColor = System.Drawing.Color.WhiteSmoke;
            this.b_aufklappen_ohne_elemente.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.b_aufklappen_ohne_elemente.Cursor = System.Windows.Forms.Cursors.Hand;
            this.b_aufklappen_ohne_elemente.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.b_aufklappen_ohne_elemente.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightGray;
            this.b_aufklappen_ohne_elemente.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.b_aufklappen_ohne_elemente.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSteelBlue;
            this.b_aufklappen_ohne_elemente.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.b_aufklappen_ohne_elemente.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.b_aufklappen_ohne_elemente.ForeColor = System.Drawing.Color.Black;
            this.b_aufklappen_ohne_elemente.Image = ((System.Drawing.Image)(resources.GetObject("b_aufklappen_ohne_elemente.Image")));
            this.b_aufklappen_ohne_elemente.Location = new System.Drawing.Point(0, 0);
            this.b_aufklappen_ohne_elemente.Name = "b_aufklappen_ohne_elemente";
            this.b_aufklappen_ohne_elemente.Size = new System.Drawing.Size(227, 24);
            this.b_aufklappen_ohne_elemente.TabIndex = 27;
            this.b_aufklappen_ohne_elemente.TabStop = false;
            this.toolTip1.SetToolTip(this.b_aufklappen_ohne_elemente, "Parcours aufklappen (ohne Elemente)");
            this.b_aufklappen_ohne_elemente.UseVisualStyleBackColor = false;
            this.b_aufklappen_ohne_elemente.Click += new System.EventHandler(this.b_aufklappen_ohne_elemente_Click);
            // 
            // imageList_explorer
            // 
            this.imageList_explorer.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_explorer.ImageStream")));
            this.imageList_explorer.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList_explorer.Images.SetKeyName(0, "1485600036_folder-open.png");
            this.imageList_explorer.Images.SetKeyName(1, "1485600020_article.png");
            this.imageList_explorer.Images.SetKeyName(2, "1485600027_folder-closed.png");
            this.imageList_explorer.Images.SetKeyName(3, "1485600048_gfx-02.png");
            // 
            // panel_tasten
            // 
            this.panel_tasten.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel_tasten.BackgroundImage")));
            this.panel_tasten.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel_tasten.Controls.Add(this.b_aufklappen_ohne_elemente);
            this.panel_tasten.Controls.Add(this.check_verbunden);
            this.panel_tasten.Controls.Add(this.b_refresh);
            this.panel_tasten.Controls.Add(this.b_aufklappen);
            this.panel_tasten.Controls.Add(this.b_einklappen);
            this.panel_tasten.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel_tasten.ForeColor = System.Drawing.Color.Gainsboro;
            this.panel_tasten.Location = new System.Drawing.Point(0, 415);
            this.panel_tasten.Name = "panel_tasten";
            this.panel_tasten.Size = new System.Drawing.Size(227, 70);
            this.panel_tasten.TabIndex = 13;
            // 
            // dset_parcours1
            // 
            this.dset_parcours1.DataSetName = "dset_parcours";
            this.dset_parcours1.EnforceConstraints = false;
            this.dset_parcours1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // biso_tab_turnier
            // 
            this.biso_tab_turnier.AllowNew = false;
            this.biso_tab_turnier.DataMember = "tab_turnier";
            this.biso_tab_turnier.DataSource = this.dset_parcours1;
            // 
            // biso_tab_pruefung
            // 
            this.biso_tab_pruefung.AllowNew = false;
            this.biso_tab_pruefung.DataMember = "tab_pruefung";
            this.biso_tab_pruefung.DataSource = this.dset_parcours1;
            // 
            // biso_tab_parcours
            // 
            this.biso_tab_parcours.AllowNew = false;
            this.biso_tab_parcours.DataMember = "tab_parcours";
            this.biso_tab_parcours.DataSource = this.dset_parcours1;
            // 
            // biso_tab_element
            // 
            this.biso_tab_element.AllowNew = false;
            this.biso_tab_element.DataMember = "tab_element";
            this.biso_tab_element.DataSource = this.dset_parcours1;
            // 
            // tab_turnierTableAdapter
            // 
            this.tab_turnierTableAdapter.ClearBeforeFill = true;
            // 
            // tab_parcoursTableAdapter
            // 
            this.tab_parcoursTableAdapter.ClearBeforeFill = true;
            // 
            // tab_pruefungTableAdapter
            // 
            this.tab_pruefungTableAdapter.ClearBeforeFill = true;
            // 
            // tab_elementTableAdapter
            // 
            this.tab_elementTableAdapter.ClearBeforeFill = true;
            // 
            // c1CommandHolder1
            // 
            this.c1CommandHolder1.Owner = this;
            // 
            // J
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(227, 485);
            this.Controls.Add(this.c1FlexGrid_treeview);
            this.Controls.Add(this.panel_tasten);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "J";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Steuerung";
            this.Load += new System.EventHandler(this.J_Load);
            this.Shown += new System.EventHandler(this.J_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid_treeview)).EndInit();
            this.panel_tasten.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dset_parcours1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.biso_tab_turnier)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.biso_tab_pruefung)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.biso_tab_parcours)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.biso_tab_element)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ImageList imageList_explorer;
        private System.Windows.Forms.Button b_refresh;
        private System.Windows.Forms.Panel panel_tasten;
        internal System.Windows.Forms.CheckBox check_verbunden;
        private System.Windows.Forms.Button b_aufklappen_ohne_elemente;
        private dset_parcours dset_parcours1;
        private System.Windows.Forms.BindingSource biso_tab_turnier;
        private System.Windows.Forms.BindingSource biso_tab_pruefung;
        private System.Windows.Forms.BindingSource biso_tab_parcours;
        private System.Windows.Forms.BindingSource biso_tab_element;
        private zalleren.dset_parcoursTableAdapters.tab_turnierTableAdapter tab_turnierTableAdapter;
        private zalleren.dset_parcoursTableAdapters.tab_parcoursTableAdapter tab_parcoursTableAdapter;
        private dset_parcoursTableAdapters.tab_pruefungTableAdapter tab_pruefungTableAdapter;
        private dset_parcoursTableAdapters.tab_elementTableAdapter tab_elementTableAdapter;
        private System.Windows.Forms.Button b_aufklappen;
        private System.Windows.Forms.Button b_einklappen;
        private C1.Win.C1Command.C1CommandHolder c1CommandHolder1;
        #endregion

        
    }
}
