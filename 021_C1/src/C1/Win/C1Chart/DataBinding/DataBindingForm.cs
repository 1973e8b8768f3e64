/*
 * A modal dialog around the binding editor. The user picks a data source from a combo box, its
 * field names are fed to the editor, and OK assigns that source to the chart. Binding edits in the
 * editor change the chart as they happen, so the constructor saves the chart as a string along
 * with its DataSource, and Cancel restores both.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using C1.Win.C1Chart.Designer;


namespace C1.Win.C1Chart.DataBinding
{
	/// <summary>
	/// Data binding form.
	/// </summary>
	public class DataBindingForm : Form
	{
		private System.Windows.Forms.ComboBox cbDataSource;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components;

		private C1Chart chart;
		private string savedChart;
		private object savedDataSource;
		/// <summary>
		/// Matches the combo items by index; SelectedDataSource looks up the chosen source here.
		/// </summary>
		private object[] dataSources;
		private DataBindingEditor dataBindingEditor1;
		private System.Windows.Forms.Panel panel1;

		/// <summary>
		/// Returns the selected data source.
		/// </summary>
		private object SelectedDataSource
		{
			get
			{
				int index = cbDataSource.SelectedIndex;
				if(index >= 0) return dataSources[index];
				return null;
			}
		}


		/// <summary>
		/// Gets or sets the collection of possible data sources.
		/// </summary>
		private object[] DataSources
		{
			get
			{
				return dataSources;
			}
			set
			{
				// Null entries are listed as "(null)". The entry matching chart.DataSource is
				// preselected, and if several match, the last one wins. Setting SelectedIndex
				// raises the selection event, which loads the editor's field list.
				if (dataSources != value)
				{
					dataSources = value;
					cbDataSource.Items.Clear();
				
					if (dataSources != null) 
					{
						int nCount = dataSources.Length;
					
						int selectIndex = -1;

						for (int i = 0 ; i < nCount ; i++)
						{
							if (dataSources[i] == null)
							{
								cbDataSource.Items.Add("(null)");
							}
							else
							{
								cbDataSource.Items.Add(dataSources[i]);
							}

							if (chart != null && chart.DataSource == dataSources[i]) 
							{
								selectIndex = i;
							}
						}

						cbDataSource.SelectedIndex = selectIndex;
					}
				}
			}
		}

		

	#region Constructor

		/// <summary>
		/// Constructs an instance of the C1Chart data binding form.
		/// </summary>
		/// <param name="chart">Chart for which the editor window is opened.</param>
		public DataBindingForm(C1Chart chart, object[] dataSources)
		{
			InitializeComponent();

			//
			// Argument sanity checks...
			//
			if(chart == null) 
			{
				throw new ArgumentNullException();
			}

			//
			// Set related properties...
			//
			this.chart  = chart;

			// With no sources supplied, the list becomes [null, current source] when the chart has
			// one, which preselects index 1, or just [null] otherwise.
			if (dataSources == null || dataSources.Length == 0)
			{
				if (this.chart.DataSource != null)
				{
					dataSources = new object[2] { null, this.chart.DataSource };
				}
				else
				{
					dataSources = new object[1];
				}
			}

			DataSources = dataSources;

			// DataSources is assigned before the editor has a chart, so the SetDataMembers call
			// raised by the combo only fills the list and leaves the chart's existing bindings in
			// place; the tree is then built from those bindings here.
			dataBindingEditor1.Chart = this.chart;
				
			Localizer.ApplyFormLocalization(this, components);

			// The snapshot is taken before the user can edit anything.
			savedChart = this.chart.SaveChartToString();
			savedDataSource = this.chart.DataSource;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Designer Generated

		/// <summary>
		/// Initializes the component and its subcontrols.
		/// </summary>
		private void InitializeComponent()
		{
			this.cbDataSource = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.dataBindingEditor1 = new DataBindingEditor();
			this.panel1 = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// cbDataSource
			// 
			this.cbDataSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDataSource.Location = new System.Drawing.Point(120, 8);
			this.cbDataSource.Name = "cbDataSource";
			this.cbDataSource.Size = new System.Drawing.Size(184, 21);
			this.cbDataSource.TabIndex = 0;
			this.cbDataSource.SelectedIndexChanged += new System.EventHandler(this.Form_SelectedDataSourceChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(104, 21);
			this.label1.TabIndex = 2;
			this.label1.Text = "Select data source:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnOK
			// 
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(328, 344);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 5;
			this.btnOK.Text = "Ok";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(432, 344);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// dataBindingEditor1
			// 
			this.dataBindingEditor1.Chart = null;
			this.dataBindingEditor1.Location = new System.Drawing.Point(0, 32);
			this.dataBindingEditor1.Name = "dataBindingEditor1";
			this.dataBindingEditor1.Size = new System.Drawing.Size(512, 296);
			this.dataBindingEditor1.TabIndex = 9;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.ControlDark;
			this.panel1.Location = new System.Drawing.Point(8, 328);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(496, 4);
			this.panel1.TabIndex = 10;
			// 
			// DataBindingForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(514, 376);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.panel1,
																		  this.dataBindingEditor1,
																		  this.btnCancel,
																		  this.btnOK,
																		  this.label1,
																		  this.cbDataSource});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "DataBindingForm";
			this.ShowInTaskbar = false;
			this.ShowIcon = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "C1Chart Data Binding";
			this.Load += new System.EventHandler(this.DataBindingWindow_Load);
			this.ResumeLayout(false);
		}
		#endregion

	#endregion Constructor

		/// <summary>
		/// When the control implements IDataFieldProvider, its field names are used and
		/// DataSourceHelper is skipped.
		/// </summary>
		private bool HasAvailableFields(Control control, ref string[] fieldNames)
		{
			IDataFieldProvider provider = control as IDataFieldProvider;
			
			if (provider != null)
			{
				fieldNames = provider.GetFieldNames(null);
				return true;
			}

			return false;
		}
	#region Event handling

		private void Form_SelectedDataSourceChanged(object sender, System.EventArgs e)
		{
			object newDataSource = SelectedDataSource;

			string[] availableFields = null;

			// A null source leaves availableFields null, which empties the list. Picking another
			// source after the dialog opens resets the chart's bindings through SetDataMembers.
			if (newDataSource != null && !HasAvailableFields((C1Chart)chart, ref availableFields))
			{
				availableFields = DataSourceHelper.GetDataFields((C1Chart)chart, newDataSource);
			}

			dataBindingEditor1.SetDataMembers(availableFields);
		}

		private void DataBindingWindow_Load(object sender, System.EventArgs e)
		{

		}

		#region Button event handling methods

		/// <summary>
		/// Only the data source is assigned here; the field bindings were already written during
		/// editing.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			chart.IsLoading = true;
			chart.DataSource = SelectedDataSource;
			chart.IsLoading = false;

			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Cancel closes the form through the button's DialogResult. The background image and
		/// custom images are read before the chart is reloaded from the snapshot, then set again
		/// afterwards.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// restore the original state of the chart...
			Image backgroundImage = chart.BackgroundImage;
			Image[] customImages = ChartHelpers.GetChartImages(chart);

			chart.DataSource = savedDataSource;
			chart.LoadChartFromString(savedChart);

			if (backgroundImage != null)
			{
				chart.BackgroundImage = backgroundImage;
			}

			ChartHelpers.SetChartImages(chart, customImages);
		}

		#endregion

	#endregion Event handling
	}
}
