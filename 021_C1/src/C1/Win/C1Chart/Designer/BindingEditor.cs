/*
 * Designer panel that binds up to five data arrays of a chart series (X, Y, Y1, Y2, Y3) to fields
 * of the chart's data source, with one label and dropdown button per array. Chart fills every
 * button with the field names behind a leading placeholder entry. Group shows only the rows for
 * which the chart type supplies axis labels, and Series loads the current bindings into the
 * buttons. Clicking a button writes its field back to the matching array and, unless
 * suppressNotify is set, notifies the array and raises BindingChanged.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Text;

namespace C1.Win.C1Chart.Designer
{
	internal class BindingEditor : UserControl
	{
		/// <summary>
		/// Placeholder for an unbound array; the constructor replaces it with the localized text,
		/// and the click handler compares against it by value.
		/// </summary>
		private string _noData = "(none)";
		private System.Windows.Forms.Label label2;
		private ChartDataSeries chartSeries;
		private C1Chart	_chart;
		private ChartGroup chartGroup;
		private ImageList imageList1;
		private System.Windows.Forms.Label[] labels;
		private FieldButton[] buttons;
		private System.Windows.Forms.Label lblX;
		private System.Windows.Forms.Label lblY;
		private System.Windows.Forms.Label lblY1;
		private System.Windows.Forms.Label lblY2;
		private System.Windows.Forms.Label lblY3;
		private FieldButton btnX;
		private FieldButton btnY;
		private FieldButton btnY1;
		private FieldButton btnY2;
		private FieldButton btnY3;
		private IContainer components;
		/// <summary>
		/// When true, clicks still update the series' data field but skip BindingListChanged and
		/// the BindingChanged event.
		/// </summary>
		internal bool suppressNotify = false;
	
		public event EventHandler BindingChanged;


		private IDataFieldProvider dataFieldProvider = null;
		internal IDataFieldProvider DataFieldProvider 
		{
			get { return dataFieldProvider; }
			set { dataFieldProvider = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
		public C1Chart Chart
		{
			get { return _chart; }
			set
			{
				_chart = value;
				if (_chart != null)
				{
					string[] fields = null;

					// A provider, when set, takes over field discovery and yields no fields when
					// the chart has no data source; otherwise the names come from ChartHelpers.
					if (dataFieldProvider != null)
					{
						if (_chart.DataSource != null)
							fields = dataFieldProvider.GetFieldNames(_chart.DataSource);
						else
							fields = null;
					}
					else
						fields = ChartHelpers.GetBoundFieldNames(this._chart);

					string[] flds = null;
					
					if (fields != null)
					{
						// Field names move one slot right to make room for the placeholder:
						// {"A","B"} becomes {"(none)","A","B"}, and no fields gives just
						// {"(none)"}.
						flds = new string[fields.Length +1];
						fields.CopyTo(flds, 1);
					}
					else
					{
						flds = new string[1];
					}
					flds[0] = _noData;
					// All five buttons share the same array instance.
					btnX.ItemSource = flds;
					btnY.ItemSource = flds;
					btnY1.ItemSource = flds;
					btnY2.ItemSource = flds;
					btnY3.ItemSource = flds;
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
		public ChartDataSeries Series
		{
			get	{ return chartSeries; }
			set
			{
				chartSeries = value;
				if(chartSeries != null)
				{
					// An empty DataField shows as the placeholder, matching how the click handler
					// stores the placeholder back as an empty string.
					if(chartSeries.X.DataField.Length>0)
						btnX.Value = chartSeries.X.DataField;
					else
						btnX.Value = _noData;
					if(chartSeries.Y.DataField.Length>0)
						btnY.Value = chartSeries.Y.DataField;
					else
						btnY.Value = _noData;
					if(chartSeries.Y1.DataField.Length>0)
						btnY1.Value = chartSeries.Y1.DataField;
					else
						btnY1.Value = _noData;
					if(chartSeries.Y2.DataField.Length>0)
						btnY2.Value = chartSeries.Y2.DataField;
					else
						btnY2.Value = _noData;
					if(chartSeries.Y3.DataField.Length>0)
						btnY3.Value = chartSeries.Y3.DataField;
					else
						btnY3.Value = _noData;
					UpdateButtonImages();
				}

			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ChartGroup Group
		{
			get	{ return chartGroup; }
			set
			{
				chartGroup = value;
				if (chartGroup != null)
				{
					string[] t = ChartHelpers.GetAxisLabels(chartGroup.ChartType);
					
					// labels and buttons are parallel arrays, so row i stays visible only while
					// the chart type supplies an i-th label; a type with two labels shows only X
					// and Y.
					for (int i = 0; i < labels.Length; i++)
					{
						if (i < t.Length)
						{
							labels[i].Text = t[i];
							labels[i].Visible = true;
							buttons[i].Visible = true;
						}
						else
						{
							labels[i].Visible = false;
							buttons[i].Visible = false;
						}
					}
				}
			}
		}
	
		public BindingEditor()
		{
			_noData = Localizer.GetString("(none)");
			InitializeComponent();
			// Built after InitializeComponent creates the controls; the order X, Y, Y1, Y2, Y3
			// ties each label to its button by index.
			labels = new System.Windows.Forms.Label[]{this.lblX, this.lblY, this.lblY1, this.lblY2, this.lblY3};
			buttons = new FieldButton[]{this.btnX, this.btnY, this.btnY1, this.btnY2, this.btnY3};
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BindingEditor));
			this.lblX = new System.Windows.Forms.Label();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.label2 = new System.Windows.Forms.Label();
			this.lblY = new System.Windows.Forms.Label();
			this.lblY1 = new System.Windows.Forms.Label();
			this.lblY2 = new System.Windows.Forms.Label();
			this.lblY3 = new System.Windows.Forms.Label();
			this.btnX = new FieldButton();
			this.btnY = new FieldButton();
			this.btnY1 = new FieldButton();
			this.btnY2 = new FieldButton();
			this.btnY3 = new FieldButton();
			this.SuspendLayout();
			// 
			// lblX
			// 
			this.lblX.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblX.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblX.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblX.ImageList = this.imageList1;
			this.lblX.Location = new System.Drawing.Point(0, 21);
			this.lblX.Name = "lblX";
			this.lblX.Size = new System.Drawing.Size(74, 23);
			this.lblX.TabIndex = 12;
			this.lblX.Text = "X";
			this.lblX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = (System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream"));
			this.imageList1.TransparentColor = System.Drawing.Color.White;
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.SystemColors.ControlDark;
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label2.Dock = System.Windows.Forms.DockStyle.Top;
			this.label2.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(200, 20);
			this.label2.TabIndex = 13;
			this.label2.Text = "Data binding";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblY
			// 
			this.lblY.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblY.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblY.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblY.ImageList = this.imageList1;
			this.lblY.Location = new System.Drawing.Point(0, 43);
			this.lblY.Name = "lblY";
			this.lblY.Size = new System.Drawing.Size(74, 23);
			this.lblY.TabIndex = 15;
			this.lblY.Text = "Y";
			this.lblY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblY1
			// 
			this.lblY1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblY1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblY1.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblY1.ImageList = this.imageList1;
			this.lblY1.Location = new System.Drawing.Point(0, 65);
			this.lblY1.Name = "lblY1";
			this.lblY1.Size = new System.Drawing.Size(74, 23);
			this.lblY1.TabIndex = 17;
			this.lblY1.Text = "Y1";
			this.lblY1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblY2
			// 
			this.lblY2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblY2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblY2.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblY2.ImageList = this.imageList1;
			this.lblY2.Location = new System.Drawing.Point(0, 87);
			this.lblY2.Name = "lblY2";
			this.lblY2.Size = new System.Drawing.Size(74, 23);
			this.lblY2.TabIndex = 19;
			this.lblY2.Text = "Y2";
			this.lblY2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblY3
			// 
			this.lblY3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblY3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblY3.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblY3.ImageList = this.imageList1;
			this.lblY3.Location = new System.Drawing.Point(0, 109);
			this.lblY3.Name = "lblY3";
			this.lblY3.Size = new System.Drawing.Size(74, 23);
			this.lblY3.TabIndex = 21;
			this.lblY3.Text = "Y3";
			this.lblY3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnX
			// 
			this.btnX.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.btnX.Location = new System.Drawing.Point(74, 21);
			this.btnX.Name = "btnX";
			this.btnX.Size = new System.Drawing.Size(126, 23);
			this.btnX.TabIndex = 22;
			this.btnX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnX.Value = null;
			this.btnX.Click += new System.EventHandler(this.fieldButton_Click);
			// 
			// btnY
			// 
			this.btnY.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.btnY.Location = new System.Drawing.Point(74, 43);
			this.btnY.Name = "btnY";
			this.btnY.Size = new System.Drawing.Size(126, 23);
			this.btnY.TabIndex = 23;
			this.btnY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnY.Value = null;
			this.btnY.Click += new System.EventHandler(this.fieldButton_Click);
			// 
			// btnY1
			// 
			this.btnY1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.btnY1.Location = new System.Drawing.Point(74, 65);
			this.btnY1.Name = "btnY1";
			this.btnY1.Size = new System.Drawing.Size(126, 23);
			this.btnY1.TabIndex = 24;
			this.btnY1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnY1.Value = null;
			this.btnY1.Click += new System.EventHandler(this.fieldButton_Click);
			// 
			// btnY2
			// 
			this.btnY2.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.btnY2.Location = new System.Drawing.Point(74, 87);
			this.btnY2.Name = "btnY2";
			this.btnY2.Size = new System.Drawing.Size(126, 23);
			this.btnY2.TabIndex = 25;
			this.btnY2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnY2.Value = null;
			this.btnY2.Click += new System.EventHandler(this.fieldButton_Click);
			// 
			// btnY3
			// 
			this.btnY3.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.btnY3.Location = new System.Drawing.Point(74, 109);
			this.btnY3.Name = "btnY3";
			this.btnY3.Size = new System.Drawing.Size(126, 23);
			this.btnY3.TabIndex = 26;
			this.btnY3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnY3.Value = null;
			this.btnY3.Click += new System.EventHandler(this.fieldButton_Click);
			// 
			// BindingEditor
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnY3,
																		  this.btnY2,
																		  this.btnY1,
																		  this.btnY,
																		  this.btnX,
																		  this.lblY3,
																		  this.lblY2,
																		  this.lblY1,
																		  this.lblY,
																		  this.label2,
																		  this.lblX});
			this.Name = "BindingEditor";
			this.Size = new System.Drawing.Size(200, 128);
			this.ResumeLayout(false);

		}
		#endregion

		private void fieldButton_Click(object sender, EventArgs e)
		{
			if (chartSeries != null)
			{
				ChartDataArray cda = null;
				FieldButton b = sender as FieldButton;
				// Maps the clicked button to its data array by reference; any other sender leaves
				// cda null and nothing is written.
				if (sender == this.btnX) cda = chartSeries.X;
				else if (sender == this.btnY) cda = chartSeries.Y;
				else if (sender == this.btnY1) cda = chartSeries.Y1;
				else if (sender == this.btnY2) cda = chartSeries.Y2;
				else if (sender == this.btnY3) cda = chartSeries.Y3;
				if (cda != null && b != null)
				{
					// Choosing the placeholder clears the binding instead of binding to a field
					// with the placeholder's name.
					if (b.BoundField != _noData) cda.DataField = b.BoundField;
					else cda.DataField = string.Empty;
					if (!suppressNotify)
					{
						cda.BindingListChanged(this, null);
						OnDataBindingChanged();						
					}
				}
				// Icons are refreshed even when notifications are suppressed.
				UpdateButtonImages();
			}
		}

		private void OnDataBindingChanged()
		{
			if (this.BindingChanged != null)
			{
				BindingChanged(this, System.EventArgs.Empty);
			}
		}

		private void UpdateButtonImages()
		{
			for (int i = 0; i < labels.Length; i++)
			{
				// Image 0 from imageList1 marks a bound row; -1 shows no image.
				if (buttons[i].BoundField != _noData)
					labels[i].ImageIndex = 0;
				else
					labels[i].ImageIndex = -1;
			}
		}
	}
}
