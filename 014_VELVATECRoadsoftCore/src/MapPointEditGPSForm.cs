/*
 * Shows a modal dialog where the user types a decimal latitude and longitude, and turns that entry
 * into a point in the map viewer's coordinate system. GetCoordinate builds the form, shows it
 * owned by the active form, and reads the stored result only if the dialog closed with OK. The
 * Locate button, also fired by Enter, validates both boxes, projects the values through a
 * ProjectionHelper made from the viewer's CS, stores the raw and projected values, and closes with
 * OK.
 */
using System;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using DALRINOR.GPS;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using System.Diagnostics;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;

namespace VELVATEC.Roadsoft.Core
{
	public class MapPointEditGPSForm : RSLDCBaseForm
	{
		/// <summary>
		/// Pairs the typed latitude and longitude, kept unprojected, with the projected map point.
		/// </summary>
		public struct EnteredCoordinate
		{
			public double Latitude { get; private set; }
			public double Longitude { get; private set; }
			public DRAROVEL_Point GPSPoint { get; private set; }

			public EnteredCoordinate(double latitude, double longitude, DRAROVEL_Point gpsPoint) : this()
			{
				Latitude = latitude;
				Longitude = longitude;
				GPSPoint = gpsPoint;
			}
		}

		private ProjectionHelper _ProjectionHelper;
		private EnteredCoordinate _EnteredCoordinate;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox _LatitudeTextBox;
		private System.Windows.Forms.TextBox _LongitudeTextBox;
		private System.Windows.Forms.Button _LocateButton;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox textBox3;
		private C1.Win.C1SuperTooltip.C1SuperTooltip _C1SuperTooltip;

		/// <summary>
		/// Gets a coordinate that the user enters as a latitude/longitude.
		/// </summary>
		/// <param name="viewer">The map viewer</param>
		/// <param name="previousLat">previous latitude entry</param>
		/// <param name="previousLon">previous longitude entry</param>
		/// <returns></returns>
		public static EnteredCoordinate GetCoordinate(DRAROVEL_ViewerWnd viewer, double previousLat, double previousLon)
		{
			// A cancelled or closed dialog returns this default value, with zero latitude and
			// longitude.
			var retValue = new EnteredCoordinate();
			using (var f = new MapPointEditGPSForm(viewer, previousLat, previousLon))			
			{
				if (f.ShowDialog(Form.ActiveForm) == DialogResult.OK)
				{
					retValue = f._EnteredCoordinate;
				}
			}
			return retValue;
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="viewer">The map viewer</param>
		MapPointEditGPSForm(DRAROVEL_ViewerWnd viewer, double previousLat, double previousLon)
		{
			InitializeComponent();
			_ProjectionHelper = new ProjectionHelper(viewer.CS);

			// A previous value of 0 is taken as no previous entry and leaves the box empty.
			if (previousLat != 0)
			{
				_LatitudeTextBox.Text = previousLat.ToString();
			}
			if (previousLon != 0)
			{
				_LongitudeTextBox.Text = previousLon.ToString();
			}
		}

		private void _LocateButton_Click(object sender, EventArgs e)
		{
			try
			{
				double lat, lon;				
				if (!ValidateLatLonEntryValues(out lat, out lon))
					return;

				//using the entered coordinates, get map coordinates;
				var coordinate = new Coordinate(lon, lat);

				// Longitude is x and latitude y; Project receives both by reference, and the
				// values left in them become the map position.
				double fx = coordinate.Longitude;
				double fy = coordinate.Latitude;
				_ProjectionHelper.Project(ref fx, ref fy);

				var gpsPoint = (new Coordinate(fx, fy)).ToDRAROVELPoint();
				// Stored before closing, because GetCoordinate reads it after ShowDialog returns.
				_EnteredCoordinate = new EnteredCoordinate(lat, lon, gpsPoint);
				
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
				this.Close();
			}
			catch (Exception ex)
			{
				// The message is shown and the dialog stays open for another try.
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Selecting all text on focus lets typing replace the old value.
		/// </summary>
		private void TextBox_Enter(object sender, EventArgs e)
		{
			try
			{
				(sender as TextBox).SelectAll();
			}
			catch (Exception ex)
			{
				Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Selecting text on textbox enter: " + ex.ToString(), this.GetType().Name);
			}
		}

		/// <summary>
		/// This method is used to check/validate the lat/lon value enries.
		/// </summary>
		/// <param name="lat"></param>
		/// <param name="lon"></param>
		/// <returns></returns>
		private bool ValidateLatLonEntryValues(out double lat, out double lon)
		{
			lat = 0;
			lon = 0;

			// A failed parse leaves 0, so unparsable text and an entry of exactly 0 are both
			// rejected, with a balloon shown for 2000 ms.
			double.TryParse(_LatitudeTextBox.Text, out lat);
			double.TryParse(_LongitudeTextBox.Text, out lon);

			if (lat == 0 || lon == 0)
			{
				var errorString = "Invalid Latitude/Longitude value entered.";
				_C1SuperTooltip.Show(errorString, this._LocateButton, 2000);
				return false;
			}

			return true;
		}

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

		/// <summary>
		/// Both text boxes share TextBox_Enter, and AcceptButton makes the Enter key run
		/// _LocateButton_Click.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this._LatitudeTextBox = new System.Windows.Forms.TextBox();
			this._LongitudeTextBox = new System.Windows.Forms.TextBox();
			this._LocateButton = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this._C1SuperTooltip = new C1.Win.C1SuperTooltip.C1SuperTooltip(this.components);
			this._TableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _TableLayoutPanel
			// 
			this._TableLayoutPanel.AutoSize = true;
			this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._TableLayoutPanel.ColumnCount = 2;
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._TableLayoutPanel.Controls.Add(this.label1, 0, 1);
			this._TableLayoutPanel.Controls.Add(this.label2, 0, 3);
			this._TableLayoutPanel.Controls.Add(this._LatitudeTextBox, 0, 2);
			this._TableLayoutPanel.Controls.Add(this._LongitudeTextBox, 0, 4);
			this._TableLayoutPanel.Controls.Add(this._LocateButton, 1, 5);
			this._TableLayoutPanel.Controls.Add(this.label3, 1, 2);
			this._TableLayoutPanel.Controls.Add(this.label4, 1, 4);
			this._TableLayoutPanel.Controls.Add(this.textBox3, 0, 0);
			this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			this._TableLayoutPanel.RowCount = 6;
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanel.Size = new System.Drawing.Size(313, 261);
			this._TableLayoutPanel.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 41);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Latitude:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(3, 80);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(57, 13);
			this.label2.TabIndex = 1;
			this.label2.Text = "Longitude:";
			// 
			// _LatitudeTextBox
			// 
			this._LatitudeTextBox.Location = new System.Drawing.Point(3, 57);
			this._LatitudeTextBox.Name = "_LatitudeTextBox";
			this._LatitudeTextBox.Size = new System.Drawing.Size(164, 20);
			this._LatitudeTextBox.TabIndex = 4;
			this._LatitudeTextBox.Enter += new System.EventHandler(this.TextBox_Enter);
			// 
			// _LongitudeTextBox
			// 
			this._LongitudeTextBox.Location = new System.Drawing.Point(3, 96);
			this._LongitudeTextBox.Name = "_LongitudeTextBox";
			this._LongitudeTextBox.Size = new System.Drawing.Size(164, 20);
			this._LongitudeTextBox.TabIndex = 5;
			this._LongitudeTextBox.Enter += new System.EventHandler(this.TextBox_Enter);
			// 
			// _LocateButton
			// 
			this._LocateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._LocateButton.Location = new System.Drawing.Point(235, 122);
			this._LocateButton.Name = "_LocateButton";
			this._LocateButton.Size = new System.Drawing.Size(75, 23);
			this._LocateButton.TabIndex = 6;
			this._LocateButton.TabStop = false;
			this._LocateButton.Text = "Locate";
			this._LocateButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._LocateButton.UseVisualStyleBackColor = true;
			this._LocateButton.Click += new System.EventHandler(this._LocateButton_Click);
			// 
			// label3
			// 
			this.label3.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(173, 60);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(67, 13);
			this.label3.TabIndex = 2;
			this.label3.Text = "e.g. 47.1150";
			// 
			// label4
			// 
			this.label4.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(173, 99);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(70, 13);
			this.label4.TabIndex = 3;
			this.label4.Text = "e.g. -88.5452";
			// 
			// textBox3
			// 
			this.textBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this._TableLayoutPanel.SetColumnSpan(this.textBox3, 2);
			this.textBox3.Location = new System.Drawing.Point(3, 3);
			this.textBox3.Multiline = true;
			this.textBox3.Name = "textBox3";
			this.textBox3.ReadOnly = true;
			this.textBox3.Size = new System.Drawing.Size(307, 35);
			this.textBox3.TabIndex = 7;
			this.textBox3.TabStop = false;
			this.textBox3.Text = "Enter a decimal latitude/longitude to draw a point on the map.";
			// 
			// _C1SuperTooltip
			// 
			this._C1SuperTooltip.Font = new System.Drawing.Font("Tahoma", 8F);
			this._C1SuperTooltip.IsBalloon = true;
			this._C1SuperTooltip.RightToLeft = System.Windows.Forms.RightToLeft.Inherit;
			// 
			// MapPointEditGPSForm
			// 
			this.AcceptButton = this._LocateButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ClientSize = new System.Drawing.Size(313, 261);
			this.Controls.Add(this._TableLayoutPanel);
			this.Icon = Properties.Resources.intersection_icon;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MapPointEditGPSForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "GPS Point Locater";
			this._TableLayoutPanel.ResumeLayout(false);
			this._TableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
