/*
 * A user control for mapping data field names onto the X, Y, Y1, Y2 and Y3 arrays of each chart
 * series. A tree shows chart groups, their series and each series' arrays, and each node's Tag
 * holds the matching object. A list box holds the field names given to SetDataMembers. A field is
 * bound by writing its name into the array's DataField, either with the Bind button or by dragging
 * it from the list onto an array node; unbinding sets DataField back to an empty string. Two link
 * labels switch whether the Y1–Y3 nodes are shown and whether fields already in use are hidden
 * from the list; the series link's own text serves as that mode's state.
 */
using System;
using System.Data;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters;

using C1.Win.C1Chart.Designer;


namespace C1.Win.C1Chart.DataBinding
{
	/// <summary>
	/// Data binding editor control.
	/// </summary>
	internal class DataBindingEditor : UserControl
	{
		// Internals
		private bool showUnboundFields = true;
		/// <summary>
		/// The setter acts only on a real change. It makes the link text name the other mode ("Show
		/// All" while bound fields are hidden, "Show Unbound" while every field is listed), then
		/// rebuilds the list so bound fields are dropped or put back.
		/// </summary>
		private bool ShowUnboundFields
		{
			get
			{
				return showUnboundFields;
			}
			set
			{
				if (showUnboundFields != value) 
				{
					showUnboundFields = value;

					if (!showUnboundFields)
					{
						llDataMembersFilter.Text = Localizer.GetString("Show All");
					}
					else
					{
						llDataMembersFilter.Text = Localizer.GetString("Show Unbound");
					}

					DataMembersBeginUpdate();
				}
			}
		}

		// Fields
		private System.Windows.Forms.TreeView tvSeries;
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ListBox lbDataMembers;
		private System.Windows.Forms.Button btnBind;
		private System.Windows.Forms.Button btnUnbind;
		private System.Windows.Forms.LinkLabel llDataMembersFilter;
		private System.Windows.Forms.LinkLabel llDataSeriesFilter;
		private C1Chart chart;
		/// <summary>
		/// The full field list last passed to SetDataMembers; DataMembersBeginUpdate refills the
		/// list box from it after filtering has removed items.
		/// </summary>
		private string[] availableFields;
		private System.Windows.Forms.Button btnAddSeries;
		private System.Windows.Forms.Button btnRemoveSeries;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ImageList imageList1;

		/// <summary>
		/// The tree is rebuilt only when a different chart reference is assigned; assigning null
		/// leaves the tree empty.
		/// </summary>
		public C1Chart Chart
		{
			get
			{
				return chart;
			}
			set
			{
				if (this.chart != value)
				{
					this.chart = value;
					
					FillDataSeries();
				}
			}
		}

		/// <summary>
		/// A null or empty array leaves the list empty. With a chart attached, the chart's
		/// ClearDataFields is called and the tree rebuilt, so choosing a new field set also resets
		/// the bindings shown.
		/// </summary>
		public void SetDataMembers(string[] availableFields)
		{
			this.availableFields = availableFields;

			lbDataMembers.Items.Clear();

			if (availableFields != null && availableFields.Length > 0)
			{
				for (int i = 0; i < availableFields.Length; i++)
				{
					lbDataMembers.Items.Add(availableFields[i]);
				}
			}

			if (this.chart != null)
			{
				this.chart.ClearDataFields();
				FillDataSeries();
			}
		}

		/// <summary>Updates the data series node to reflect read binding. </summary>
		private void UpdateDataSeriesNode(TreeNode seriesNode)
		{
			if (seriesNode.Tag is ChartDataArray)
			{
				ChartDataArray dataArray = seriesNode.Tag as ChartDataArray;

				string arrayName = "";

				// The array name is read back from the node's current text, which may already be a
				// bound label such as "Y1: Price". Y1, Y2 and Y3 are tested before plain "Y";
				// otherwise "Y1: Price" would match "Y" and be relabelled as Y.
				if (seriesNode.Text.StartsWith("X"))
				{
					arrayName = "X";
				}
				else if (seriesNode.Text.StartsWith("Y1"))
				{
					arrayName = "Y1";
				}
				else if (seriesNode.Text.StartsWith("Y2"))
				{
					arrayName = "Y2";
				}
				else if (seriesNode.Text.StartsWith("Y3"))
				{
					arrayName  = "Y3";
				}
				else if (seriesNode.Text.StartsWith("Y"))
				{
					arrayName  = "Y";
				}
				
				// A bound array is shown as "name: field" with the image pair 7/6. An unbound one
				// shows just its name with the pair 5/4.
				if (dataArray.DataField.Length > 0)
				{
					seriesNode.Text = string.Format("{0}: {1}", arrayName, dataArray.DataField);
					seriesNode.ImageIndex = 7;
					seriesNode.SelectedImageIndex = 6;
				}
				else
				{
					seriesNode.Text = arrayName;
					seriesNode.ImageIndex = 5;
					seriesNode.SelectedImageIndex = 4;
				}
			}

		}

		/// <summary>
		/// Rebuilds the whole tree from the chart, which discards the current selection and every
		/// earlier node reference. Under each series the array nodes are always added in the order
		/// X, Y, then optionally Y1, Y2, Y3; UpdateDataSeriesMode relies on that order.
		/// </summary>
		private void FillDataSeries()
		{
			this.tvSeries.Nodes.Clear();
			if(this.chart == null) return;

			this.tvSeries.BeginUpdate();

			ChartGroups cgs = this.chart.ChartGroups;

			foreach (ChartGroup cg in cgs.ChartGroupsCollection)
			{
				TreeNode groupNode = this.tvSeries.Nodes.Add(cg.Name);

				groupNode.Tag = cg;
				groupNode.ImageIndex = 1;
				groupNode.SelectedImageIndex = 0;

				// True when the link no longer reads "Show Extended Data", meaning the user has
				// switched to the extended view; only then are the Y1–Y3 nodes added.
				bool basicMode = Localizer.GetString("Show Extended Data") != llDataSeriesFilter.Text;

				foreach (ChartDataSeries cds in cg.ChartData.SeriesList)
				{
					TreeNode serNode = groupNode.Nodes.Add(cds.Label);
					
					serNode.Tag = cds;
					serNode.ImageIndex = 3;
					serNode.SelectedImageIndex = 2;

					TreeNode childNode = serNode.Nodes.Add("X");
					childNode.Tag = cds.X;
					UpdateDataSeriesNode(childNode);				

					childNode = serNode.Nodes.Add("Y");
					childNode.Tag = cds.Y;
					UpdateDataSeriesNode(childNode);					

					if(basicMode)
					{
						childNode = serNode.Nodes.Add("Y1");
						childNode.Tag = cds.Y1;
						UpdateDataSeriesNode(childNode);					

						childNode = serNode.Nodes.Add("Y2");
						childNode.Tag = cds.Y2;
						UpdateDataSeriesNode(childNode);					
				
						childNode = serNode.Nodes.Add("Y3");
						childNode.Tag = cds.Y3;
						UpdateDataSeriesNode(childNode);					
					}
				}
			}

			this.tvSeries.ExpandAll();
			this.tvSeries.EndUpdate();
		}

		/// <summary>Updates the UI depending on current series selection. </summary>
		private void UpdateUI()
		{
			TreeNode node = this.tvSeries.SelectedNode;

			if (node != null)
			{
				if (node.Tag is ChartDataArray)
				{
					ChartDataArray dataArray = (ChartDataArray)node.Tag;

					this.btnBind.Enabled = dataArray.DataField.Length == 0 && this.lbDataMembers.SelectedIndex >= 0;
					this.btnUnbind.Enabled = dataArray.DataField.Length > 0;

					this.btnAddSeries.Enabled = false;
					this.btnRemoveSeries.Enabled = false;
				}
				else 
				{
					this.btnAddSeries.Enabled = node.Tag is ChartGroup || node.Tag is ChartDataSeries;
					this.btnRemoveSeries.Enabled = node.Tag is ChartDataSeries;
				}
			}
		}

	#region Constructor

		/// <summary>
		/// Constructs an instance of the data binding editor.
		/// </summary>
		public DataBindingEditor()
		{
			// The controls must exist before the image list is attached and localization is
			// applied.
			InitializeComponent();

			tvSeries.ImageList = this.imageList1;

			Localizer.ApplyFormLocalization(this, components);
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DataBindingEditor));
			this.tvSeries = new System.Windows.Forms.TreeView();
			this.label1 = new System.Windows.Forms.Label();
			this.lbDataMembers = new System.Windows.Forms.ListBox();
			this.label2 = new System.Windows.Forms.Label();
			this.btnBind = new System.Windows.Forms.Button();
			this.btnUnbind = new System.Windows.Forms.Button();
			this.llDataMembersFilter = new System.Windows.Forms.LinkLabel();
			this.llDataSeriesFilter = new System.Windows.Forms.LinkLabel();
			this.btnAddSeries = new System.Windows.Forms.Button();
			this.btnRemoveSeries = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// tvSeries
			// 
			this.tvSeries.AllowDrop = true;
			this.tvSeries.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.tvSeries.HideSelection = false;
			this.tvSeries.ImageIndex = -1;
			this.tvSeries.Location = new System.Drawing.Point(8, 28);
			this.tvSeries.Name = "tvSeries";
			this.tvSeries.SelectedImageIndex = -1;
			this.tvSeries.Size = new System.Drawing.Size(248, 224);
			this.tvSeries.TabIndex = 0;
			this.tvSeries.DragOver += new System.Windows.Forms.DragEventHandler(this.tvSeries_DragOver);
			this.tvSeries.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvSeries_AfterSelect);
			this.tvSeries.DragEnter += new System.Windows.Forms.DragEventHandler(this.tvSeries_DragEnter);
			this.tvSeries.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvSeries_DragDrop);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = "Data Series:";
			// 
			// lbDataMembers
			// 
			this.lbDataMembers.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lbDataMembers.HorizontalScrollbar = true;
			this.lbDataMembers.IntegralHeight = false;
			this.lbDataMembers.Location = new System.Drawing.Point(328, 28);
			this.lbDataMembers.Name = "lbDataMembers";
			this.lbDataMembers.Size = new System.Drawing.Size(144, 224);
			this.lbDataMembers.TabIndex = 2;
			this.lbDataMembers.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbDataMembers_MouseDown);
			this.lbDataMembers.SelectedIndexChanged += new System.EventHandler(this.lbDataMembers_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(328, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(160, 20);
			this.label2.TabIndex = 3;
			this.label2.Text = "Available Data Members:";
			// 
			// btnBind
			// 
			this.btnBind.Enabled = false;
			this.btnBind.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnBind.Location = new System.Drawing.Point(264, 48);
			this.btnBind.Name = "btnBind";
			this.btnBind.Size = new System.Drawing.Size(56, 23);
			this.btnBind.TabIndex = 4;
			this.btnBind.Text = "Bind";
			this.btnBind.Click += new System.EventHandler(this.btnBind_Click);
			// 
			// btnUnbind
			// 
			this.btnUnbind.Enabled = false;
			this.btnUnbind.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnUnbind.Location = new System.Drawing.Point(264, 80);
			this.btnUnbind.Name = "btnUnbind";
			this.btnUnbind.Size = new System.Drawing.Size(56, 23);
			this.btnUnbind.TabIndex = 5;
			this.btnUnbind.Text = "Unbind";
			this.btnUnbind.Click += new System.EventHandler(this.btnUnbind_Click);
			// 
			// llDataMembersFilter
			// 
			this.llDataMembersFilter.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.llDataMembersFilter.Location = new System.Drawing.Point(328, 256);
			this.llDataMembersFilter.Name = "llDataMembersFilter";
			this.llDataMembersFilter.Size = new System.Drawing.Size(150, 20);
			this.llDataMembersFilter.TabIndex = 7;
			this.llDataMembersFilter.TabStop = true;
			this.llDataMembersFilter.Text = "Show Unbound";
			this.llDataMembersFilter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.llDataMembersFilter.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llDataMembersFilter_LinkClicked);
			// 
			// llDataSeriesFilter
			// 
			this.llDataSeriesFilter.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.llDataSeriesFilter.Location = new System.Drawing.Point(8, 256);
			this.llDataSeriesFilter.Name = "llDataSeriesFilter";
			this.llDataSeriesFilter.Size = new System.Drawing.Size(150, 20);
			this.llDataSeriesFilter.TabIndex = 8;
			this.llDataSeriesFilter.TabStop = true;
			this.llDataSeriesFilter.Text = "Show Extended Data";
			this.llDataSeriesFilter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.llDataSeriesFilter.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llDataSeriesFilter_LinkClicked);
			// 
			// btnAddSeries
			// 
			this.btnAddSeries.Location = new System.Drawing.Point(264, 144);
			this.btnAddSeries.Name = "btnAddSeries";
			this.btnAddSeries.Size = new System.Drawing.Size(56, 23);
			this.btnAddSeries.TabIndex = 9;
			this.btnAddSeries.Text = "Add";
			this.btnAddSeries.Click += new System.EventHandler(this.btnAddSeries_Click);
			// 
			// btnRemoveSeries
			// 
			this.btnRemoveSeries.Location = new System.Drawing.Point(264, 176);
			this.btnRemoveSeries.Name = "btnRemoveSeries";
			this.btnRemoveSeries.Size = new System.Drawing.Size(56, 23);
			this.btnRemoveSeries.TabIndex = 10;
			this.btnRemoveSeries.Text = "Remove";
			this.btnRemoveSeries.Click += new System.EventHandler(this.btnRemoveSeries_Click);
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.label3.Location = new System.Drawing.Point(262, 32);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(60, 16);
			this.label3.TabIndex = 11;
			this.label3.Text = "Fields";
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.label4.Location = new System.Drawing.Point(262, 128);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(60, 16);
			this.label4.TabIndex = 12;
			this.label4.Text = "Series";
			this.label4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.White;
			// 
			// DataBindingEditor
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.label4,
																		  this.label3,
																		  this.btnRemoveSeries,
																		  this.btnAddSeries,
																		  this.llDataSeriesFilter,
																		  this.llDataMembersFilter,
																		  this.btnUnbind,
																		  this.btnBind,
																		  this.label2,
																		  this.lbDataMembers,
																		  this.label1,
																		  this.tvSeries});
			this.Name = "DataBindingEditor";
			this.Size = new System.Drawing.Size(480, 288);
			this.ResumeLayout(false);

		}
		#endregion

	#endregion Constructor

	#region Event handling

		#region Button event handling methods

		/// <summary>
		/// Binds the selected field to the selected array and relabels only that node. When bound
		/// fields are hidden, the list is rebuilt so the field just used drops out.
		/// </summary>
		private void btnBind_Click(object sender, System.EventArgs e)
		{
			TreeNode selectedNode = this.tvSeries.SelectedNode;
			if(selectedNode == null) return;

			if (selectedNode.Tag is ChartDataArray)
			{
				ChartDataArray dataArray = (ChartDataArray)selectedNode.Tag;
				int availIndex = lbDataMembers.SelectedIndex;

				if (availIndex >= 0)
				{
					dataArray.DataField = (string)lbDataMembers.Items[availIndex];
				
					UpdateDataSeriesNode(selectedNode);

					UpdateUI();

					if (!showUnboundFields)
					{
						DataMembersBeginUpdate();
					}
				}
			}
		}

		private void tvSeries_AfterSelect(object sender, TreeViewEventArgs e)
		{
			UpdateUI();
		}

		private void lbDataMembers_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateUI();
		}

		/// <summary>
		/// Collects, in depth-first order, every node in the tree whose Tag's runtime type is
		/// exactly ATag; subclasses do not match.
		/// </summary>
		private TreeNode[] GetNodesByTag(Type ATag)
		{
			ArrayList list = new ArrayList();

			GetNodesByTag(ATag, list, this.tvSeries.Nodes);

			return (TreeNode[])list.ToArray(typeof(TreeNode));
		}
		
		#endregion

		#region Drag and Drop handling
		
		private void tvSeries_DragDrop(object sender, DragEventArgs e)
		{
			// Drag coordinates arrive in screen space and must be converted to tree client space
			// before GetNodeAt can find the node under the cursor.
			Point pt = new Point(e.X,e.Y);
			pt = tvSeries.PointToClient(pt);
			TreeNode node = tvSeries.GetNodeAt(pt.X, pt.Y);

			// Dropping onto an array node overwrites any field it was already bound to; dropping
			// on any other node is ignored.
			if (node != null && node.Tag is ChartDataArray)
			{
				((ChartDataArray)node.Tag).DataField = e.Data.GetData(DataFormats.Text).ToString();

				UpdateDataSeriesNode(node);
				UpdateUI();
			}
		}

		/// <summary>
		/// DragEnter always offers Move, and this handler then narrows it by position: Move over an
		/// array node when text is being dragged, None everywhere else.
		/// </summary>
		private void tvSeries_DragOver(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.Text))
			{
				Point pt = new Point(e.X,e.Y);
				pt = tvSeries.PointToClient(pt);

				TreeNode node = tvSeries.GetNodeAt(pt.X, pt.Y);

				if (node != null && node.Tag is ChartDataArray)
				{
					e.Effect = DragDropEffects.Move;
					return;
				}
			}

			e.Effect = DragDropEffects.None;
		}

		private void tvSeries_DragEnter(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.Move;
		}

		/// <summary>
		/// Buttons are refreshed first, then a drag starts with the selected item's text;
		/// DoDragDrop does not return until the drag ends.
		/// </summary>
		private void lbDataMembers_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			UpdateUI();

			if (lbDataMembers.SelectedIndex >= 0)
			{
				string sText = lbDataMembers.Items[lbDataMembers.SelectedIndex].ToString();
				
				lbDataMembers.DoDragDrop(sText, DragDropEffects.Move);
			}
		}

		#endregion
		
		/// <summary>
		/// Clicking "Show Extended Data" changes the link to "Show Basic Data" and adds the Y1–Y3
		/// nodes; the next click reverses this. The list filter is reapplied afterwards because the
		/// set of array nodes it checks has changed.
		/// </summary>
		private void llDataSeriesFilter_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			string extendedLLText = Localizer.GetString("Show Extended Data");

			if (llDataSeriesFilter.Text == extendedLLText)
			{
				llDataSeriesFilter.Text = Localizer.GetString("Show Basic Data");

				UpdateDataSeriesMode(true);
			}
			else
			{
				llDataSeriesFilter.Text = extendedLLText;
				
				UpdateDataSeriesMode(false);
			}

			DataMembersBeginUpdate();
		}

		private void llDataMembersFilter_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			ShowUnboundFields = !ShowUnboundFields;
		}


		#region Data series node handling methods

		/// <summary>
		/// An empty DataField is what every other check treats as unbound, so clearing it undoes
		/// the binding.
		/// </summary>
		private void btnUnbind_Click(object sender, System.EventArgs e)
		{
			TreeNode selectedNode = this.tvSeries.SelectedNode;
			if(selectedNode == null) return;

			if (selectedNode.Tag is ChartDataArray)
			{
				ChartDataArray dataArray = (ChartDataArray)selectedNode.Tag;

				if (dataArray.DataField.Length > 0)
				{
					dataArray.DataField = "";
					
					UpdateDataSeriesNode(selectedNode);

					UpdateUI();

					if (!showUnboundFields)
					{
						DataMembersBeginUpdate();
					}
				}
			}
		}

		/// <summary>
		/// Edits the existing series nodes instead of rebuilding, so the selection and expansion
		/// are kept. Nodes are added only when a series has exactly its two X and Y children, so
		/// repeated calls never add duplicates. Removal goes from index 4 down to 2 so that earlier
		/// removals don't shift later ones; for example [X, Y, Y1, Y2, Y3] loses Y3, then Y2, then
		/// Y1.
		/// </summary>
		private void UpdateDataSeriesMode(bool basicData)
		{
			TreeNode[] nodes = GetNodesByTag(typeof(ChartDataSeries));

			this.tvSeries.BeginUpdate();

			foreach (TreeNode groupNode in nodes)
			{
				ChartDataSeries cds = (ChartDataSeries)groupNode.Tag;

				if(basicData)
				{
					if (groupNode.Nodes.Count == 2)
					{
						TreeNode childNode = groupNode.Nodes.Add("Y1");

						childNode.Tag = cds.Y1;
						UpdateDataSeriesNode(childNode);					

						childNode = groupNode.Nodes.Add("Y2");
						childNode.Tag = cds.Y2;
						UpdateDataSeriesNode(childNode);					
				
						childNode = groupNode.Nodes.Add("Y3");
						childNode.Tag = cds.Y3;
						UpdateDataSeriesNode(childNode);					
					}
				}
				else
				{
					if (groupNode.Nodes.Count >= 5)
					{
						groupNode.Nodes.RemoveAt(4);
					}

					if (groupNode.Nodes.Count >= 4)
					{
						groupNode.Nodes.RemoveAt(3);
					}

					if (groupNode.Nodes.Count >= 3)
					{
						groupNode.Nodes.RemoveAt(2);
					}
				}

			}

			this.tvSeries.EndUpdate();
		}
		#endregion

		#region Data Member filtering and other helper methods

		/// <summary>
		/// When the list count differs from availableFields, meaning items were filtered out, the
		/// full list is restored first. Then, if bound fields are hidden, the first matching item
		/// is removed for each array node in the tree. Only arrays that currently appear in the
		/// tree count, so Y1–Y3 bindings are ignored while those nodes are hidden. Example: fields
		/// [A, B, C] with X bound to B leave [A, C].
		/// </summary>
		private void DataMembersBeginUpdate()
		{
			lbDataMembers.BeginUpdate();
		
			// have the available fields been set?
			if (availableFields != null && availableFields.Length != lbDataMembers.Items.Count)
			{
				lbDataMembers.Items.Clear();
				lbDataMembers.Items.AddRange(availableFields);
			}

			// should the bound fields be filtered out?
			if (!showUnboundFields) 
			{
				TreeNode[] nodes = GetNodesByTag(typeof(ChartDataArray));
				
				foreach (TreeNode groupNode in nodes)
				{
					ChartDataArray dataArray = (ChartDataArray)groupNode.Tag;

					for (int i = 0; i < lbDataMembers.Items.Count; i++)
					{
						if ((string)lbDataMembers.Items[i] == dataArray.DataField)
						{
							lbDataMembers.Items.RemoveAt(i);
							break;
						}
					}
				}
			}

			lbDataMembers.EndUpdate();
		}


		/// <summary>
		/// Recursive pre-order walk that appends matches to AList.
		/// </summary>
		private void GetNodesByTag(Type ATag, ArrayList AList, TreeNodeCollection Nodes)
		{
			foreach (TreeNode tn in Nodes) 
			{
				if (tn.Tag != null && tn.Tag.GetType() == ATag)
				{
					AList.Add(tn);
				}

				if (tn.Nodes.Count > 0) 
				{
					GetNodesByTag(ATag, AList, tn.Nodes);
				}
			}
		}


		/// <summary>
		/// Returns the first group node whose text equals the name, so of two groups with the same
		/// name only the first is found; a null or empty name returns null.
		/// </summary>
		private TreeNode GetNodeByTextTopLevel(string ASeriesName)
		{
			TreeNode result = null;

			if (ASeriesName != null && ASeriesName.Length > 0)
			{
				foreach (TreeNode node in tvSeries.Nodes)
				{
					if (node.Text == ASeriesName)
					{
						result = node;
						break;
					}
				}
			}

			return result;
		}

		private TreeNode GetNodeByTextChild(string AGroupName, string AChildName)
		{
			TreeNode result = null;
			TreeNode tnGroup = GetNodeByTextTopLevel(AGroupName);

			if (tnGroup != null && tnGroup.Nodes != null) 
			{
				foreach (TreeNode node in tnGroup.Nodes) 
				{
					if (node.Text == AChildName)
					{
						result = node;
						break;
					}
				}
			}

			return result;

		}

		/// <summary>
		/// Walks up from the selected node to its enclosing group, then adds a new series to that
		/// group. Rebuilding the tree makes the old node references stale, so the new node is found
		/// again by group name and series label and then selected.
		/// </summary>
		private void btnAddSeries_Click(object sender, System.EventArgs e)
		{
			TreeNode selectedNode = tvSeries.SelectedNode;

			while (selectedNode != null && selectedNode.Tag as ChartGroup == null)
			{
				selectedNode = selectedNode.Parent;
			}

			if (selectedNode != null && selectedNode.Tag as ChartGroup != null)
			{
				string groupName = selectedNode.Text;

				ChartDataSeries newSeries = ((ChartGroup)selectedNode.Tag).ChartData.SeriesList.AddNewSeries();

				FillDataSeries();

				selectedNode = GetNodeByTextChild(groupName, newSeries.Label);

				if (selectedNode != null)
				{
					tvSeries.Select();
					tvSeries.SelectedNode = selectedNode;
				}

			}
		}

		/// <summary>
		/// The group name and the previous sibling's text are captured before removal, because
		/// FillDataSeries discards every node. After the rebuild, the series that came before the
		/// removed one is selected again if it can be found.
		/// </summary>
		private void btnRemoveSeries_Click(object sender, System.EventArgs e)
		{
			TreeNode selectedNode = tvSeries.SelectedNode;

			if (selectedNode != null && selectedNode.Tag as ChartDataSeries != null)
			{
				string groupName = null;

				if (selectedNode.Parent != null && selectedNode.Parent.Tag as ChartGroup != null)
				{
					groupName = selectedNode.Parent.Text;
				}

				string previousNodeName = null;

				if (selectedNode.PrevNode != null && selectedNode.PrevNode.Text != null)
				{
					previousNodeName = selectedNode.PrevNode.Text;
				}

				ChartDataSeries series = (ChartDataSeries)selectedNode.Tag;
				// The series is removed through its own data source's series list, and the tree is
				// rebuilt from the chart afterwards.
				series.DataSource.SeriesList.Remove(series);

				FillDataSeries();

				if (groupName != null && groupName.Length > 0)
				{
					selectedNode = null;

					foreach (TreeNode node in tvSeries.Nodes)
					{
						if (node.Text == groupName)
						{
							selectedNode = node;
							break;
						}
					}

					if (selectedNode != null)
					{
						foreach (TreeNode node in selectedNode.Nodes)
						{
							if (node.Text == previousNodeName)
							{
								tvSeries.Select();
								tvSeries.SelectedNode = node;
								return;
							}
						}
					}
				}

			}
		}

		#endregion

	#endregion Event handling
	}
}
