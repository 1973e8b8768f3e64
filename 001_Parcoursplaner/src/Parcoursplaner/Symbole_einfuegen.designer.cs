using System;
using System.ComponentModel;
using System.Windows.Forms;

using LorlaRel.RENNORIX;

using ControlLibWinF;
using ClassLibGlobalWinF;
using System.Drawing;

namespace Parcoursplaner
{
    partial class Symbole_einfuegen
    {
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private C1.Win.C1Tile.C1TileControl c1TileControl_symbole;
		private C1.Win.C1Tile.Group group_symbole;
		private C1.Win.C1Tile.Tile kachel0;
		private C1.Win.C1Tile.Tile kachel1;

		/// <summary>
		/// Die verwendeten Ressourcen müssen bereinigt werden.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
            base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            C1.Win.C1Tile.ImageElement imageElement1 = new C1.Win.C1Tile.ImageElement();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Symbole_einfuegen));
            this.c1TileControl_symbole = new C1.Win.C1Tile.C1TileControl();
            this.group_symbole = new C1.Win.C1Tile.Group();
            this.kachel0 = new C1.Win.C1Tile.Tile();
            this.kachel1 = new C1.Win.C1Tile.Tile();
            this.SuspendLayout();
            // 
            // c1TileControl_symbole
            // 
            this.c1TileControl_symbole.DefaultTemplate.Elements.Add(imageElement1);
            this.c1TileControl_symbole.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1TileControl_symbole.GroupFont = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1TileControl_symbole.Groups.Add(this.group_symbole);
            this.c1TileControl_symbole.Location = new System.Drawing.Point(0, 0);
            this.c1TileControl_symbole.Name = "c1TileControl_symbole";
            this.c1TileControl_symbole.Orientation = C1.Win.C1Tile.LayoutOrientation.Vertical;
            this.c1TileControl_symbole.TileClicked += new System.EventHandler<C1.Win.C1Tile.TileEventArgs>(this.Datei_anzeigen);
            // 
            // group_symbole
            // 
            this.group_symbole.Name = "group_symbole";
            this.group_symbole.Text = "Symbole";
            this.group_symbole.Tiles.Add(this.kachel0);
            this.group_symbole.Tiles.Add(this.kachel1);
            // 
            // kachel0
            // 
            this.kachel0.Image = ((System.Drawing.Image)(resources.GetObject("kachel0.Image")));
            this.kachel0.Name = "kachel0";
            this.kachel0.Tag = "Symbol0";
            // 
            // kachel1
            // 
            this.kachel1.Image = ((System.Drawing.Image)(resources.GetObject("kachel1.Image")));
            this.kachel1.Name = "kachel1";
            this.kachel1.Tag = "Symbol1";
            // 
            // Symbole_einfuegen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(149, 487);
            this.Controls.Add(this.c1TileControl_symbole);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Location = new System.Drawing.Point(1, 1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Symbole_einfuegen";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Symbol einfügen";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Symbol_anzeigen);
            this.ResumeLayout(false);

		}

        #endregion
    }
}
