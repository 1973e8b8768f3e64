/*
 * Three WinForms dialogs used for chart editing. ListEditorForm edits any IList: a list box shows
 * one row per item, a property grid edits the selected item, and a panel shows a preview.
 * Subclasses fill in the virtual hooks for row text, item creation, preview drawing, accept and
 * cancel. ChartLabelsEditorForm applies this to a chart's LabelsCollection: it saves the whole
 * chart as a string when the collection is assigned and reloads that string on Cancel, because
 * edits act on the live labels. FillPickerForm is the popup that FillSwatch opens. It offers a
 * simple, gradient or pattern fill, lists a preview bitmap for each style, and closes as soon as a
 * style is picked.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using C1.Win.C1Chart;
using C1.Win.C1ChartBase;

#region ListEditorForm
class ListEditorForm : Form
{
	ListBox listBox1;
	PropertyGrid propertyGrid1;
	Button btnAdd;
	Button btnRemove;
	Button btnOK;
	Button btnCancel;
	protected Panel PreviewPanel;
	private System.ComponentModel.Container components = null;
	/// <summary>
	/// The live collection being edited; rows in listBox1 are kept in the same order, so a list
	/// index is also an Items index.
	/// </summary>
	protected IList Items;

	#region ** properties
	/// <summary>
	/// Gets or sets collection, being edited
	/// </summary>
	public virtual IList Source
	{
		get
		{	return Items;	}
		// Source must be given a non-null list, because Fill reads Items.Count directly.
		set
		{	Items = value; Fill();	}
	}
	
	/// <summary>
	/// Gets or sets object, currently being selected
	/// </summary>
	public object SelectedItem
	{
		get
		{
			if( listBox1.SelectedIndex >= 0 && Items != null )
				return Items[listBox1.SelectedIndex];
			else
				return null;
		}
		set
		{
			// A value not found in Items gives -1 and leaves the current selection unchanged.
			int index = Items.IndexOf( value );
			if( index >= 0 )
				listBox1.SelectedIndex = index;
		}
	}
	#endregion

	#region ** list operations
	/// <summary>
	/// Rebuilds every row from the collection. It must run after any change to Items so that row
	/// indexes still match item indexes. When the list is not empty, the first row is selected,
	/// which loads that item into the grid.
	/// </summary>
	void Fill()
	{
		listBox1.Items.Clear();

		for( int i=0; i < Items.Count; i++ )
			listBox1.Items.Add( GetItemText( i ) );

		if ( Items.Count > 0 )
			listBox1.SelectedIndex = 0;

	}

	/// <summary>
	/// Row text hook; the base uses ToString, and subclasses may read a more specific property.
	/// </summary>
	protected virtual string GetItemText( int index )
	{ return Items[index].ToString() ;
	}
	#endregion

	#region ** ctor
	public ListEditorForm() : base()
	{
		InitializeComponent();

		// show strings
		this.Text = Localizer.GetString("Edit labels");
		btnAdd.Text = Localizer.GetString("Add");
		btnRemove.Text = Localizer.GetString("Remove");
		btnOK.Text = Localizer.GetString("OK");
		btnCancel.Text = Localizer.GetString("Cancel");
	}

	protected override void Dispose(bool disposing)
	{
		if(disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	#endregion

	#region ** designer
	#region ** InitializeComponent
	private void InitializeComponent()
	{
		this.listBox1 = new System.Windows.Forms.ListBox();
		this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
		this.btnAdd = new System.Windows.Forms.Button();
		this.btnRemove = new System.Windows.Forms.Button();
		this.btnOK = new System.Windows.Forms.Button();
		this.btnCancel = new System.Windows.Forms.Button();
		this.PreviewPanel = new System.Windows.Forms.Panel();
		this.SuspendLayout();
		// 
		// listBox1
		// 
		this.listBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left)));
		this.listBox1.IntegralHeight = false;
		this.listBox1.Location = new System.Drawing.Point(8, 16);
		this.listBox1.Name = "listBox1";
		this.listBox1.Size = new System.Drawing.Size(160, 147);
		this.listBox1.TabIndex = 0;
		this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
		// 
		// propertyGrid1
		// 
		this.propertyGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
		this.propertyGrid1.CommandsVisibleIfAvailable = true;
		this.propertyGrid1.LargeButtons = false;
		this.propertyGrid1.LineColor = System.Drawing.SystemColors.ScrollBar;
		this.propertyGrid1.Location = new System.Drawing.Point(192, 16);
		this.propertyGrid1.Name = "propertyGrid1";
		this.propertyGrid1.Size = new System.Drawing.Size(200, 248);
		this.propertyGrid1.TabIndex = 1;
		this.propertyGrid1.Text = "propertyGrid1";
		this.propertyGrid1.ToolbarVisible = false;
		this.propertyGrid1.ViewBackColor = System.Drawing.SystemColors.Window;
		this.propertyGrid1.ViewForeColor = System.Drawing.SystemColors.WindowText;
		this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
		// 
		// btnAdd
		// 
		this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.btnAdd.Location = new System.Drawing.Point(8, 240);
		this.btnAdd.Name = "btnAdd";
		this.btnAdd.TabIndex = 2;
		this.btnAdd.Text = "Add";
		this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
		// 
		// btnRemove
		// 
		this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.btnRemove.Location = new System.Drawing.Point(96, 240);
		this.btnRemove.Name = "btnRemove";
		this.btnRemove.TabIndex = 3;
		this.btnRemove.Text = "Remove";
		this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
		// 
		// btnOK
		// 
		this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.btnOK.Location = new System.Drawing.Point(230, 272);
		this.btnOK.Name = "btnOK";
		this.btnOK.TabIndex = 5;
		this.btnOK.Text = "OK";
		this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
		// 
		// btnCancel
		// 
		this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.btnCancel.Location = new System.Drawing.Point(315, 272);
		this.btnCancel.Name = "btnCancel";
		this.btnCancel.TabIndex = 6;
		this.btnCancel.Text = "Cancel";
		this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
		this.PreviewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.PreviewPanel.BorderStyle = (System.Windows.Forms.BorderStyle.Fixed3D);
		this.PreviewPanel.Location = new System.Drawing.Point(8, 176);
		this.PreviewPanel.Name = "panel1";
		this.PreviewPanel.Size = new System.Drawing.Size(160, 56);
		this.PreviewPanel.TabIndex = 4;
		this.PreviewPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
		// 
		// EditLabelsForm
		// 
		this.AcceptButton = this.btnOK;
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.CancelButton = this.btnCancel;
		this.ClientSize = new System.Drawing.Size(400, 304);
		this.Controls.AddRange(new System.Windows.Forms.Control[] {
																	  this.PreviewPanel,
																	  this.btnCancel,
																	  this.btnOK,
																	  this.btnRemove,
																	  this.btnAdd,
																	  this.propertyGrid1,
																	  this.listBox1});
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "EditLabelsForm";
		this.ShowInTaskbar = false;
		this.ShowIcon = false;
		this.Text = "Edit labels";
		this.ResumeLayout(false);

	}
	#endregion
	#endregion

	#region ** event handlers
	void listBox1_SelectedIndexChanged(object sender, EventArgs e)
	{
		// The grid edits the collection's own object, so its changes act on the live item.
		if( listBox1.SelectedIndex >= 0 )
			propertyGrid1.SelectedObject = Items[ listBox1.SelectedIndex ];
		else
			propertyGrid1.SelectedObject = null;

		PreviewPanel.Invalidate();
	}

	void btnAdd_Click(object sender, EventArgs e)
	{
		// CreateItem is expected to add the new item to Items itself; Fill then shows it. If it
		// returns null or an item not in the list, IndexOf gives -1 and the selection is cleared.
		object added = CreateItem();
		Fill();
		listBox1.SelectedIndex = Items.IndexOf( added );
	}
	protected virtual object CreateItem()
	{ return null; }

	void btnRemove_Click(object sender, EventArgs e)
	{
		int index = listBox1.SelectedIndex;
		
		if ( index >= 0 ) 
		{
			Items.RemoveAt( index );
			Fill();
			// Selects the row above the removed one, so removing row 3 of 5 selects row 2.
			// Removing row 0 keeps the first-row selection that Fill made.
			if ( index > 0 )
				listBox1.SelectedIndex = index-1;
		}

		// Covers removing the last item: nothing is left to select, so the grid is emptied.
		if( listBox1.SelectedIndex < 0 )
			propertyGrid1.SelectedObject = null;
	
	}

	void btnOK_Click(object sender, EventArgs e)
	{
		AcceptChanges( sender );
		Close();
	}
	void btnCancel_Click(object sender, EventArgs e)
	{
		CancelChanges( sender );
		Close();
	}
	/// <summary>
	/// Both hooks run before Close; the base versions do nothing, so edits already made to the
	/// collection stay in place.
	/// </summary>
	protected virtual void AcceptChanges( object sender )
	{}
	protected virtual void CancelChanges( object sender )
	{}

	private void panel1_Paint(object sender, PaintEventArgs e)
	{
		DrawPreview( e );
	}
	/// <summary>
	/// Called on each repaint of the preview panel; selection changes and grid edits invalidate it.
	/// </summary>
	protected virtual void DrawPreview( PaintEventArgs e )
	{}

	private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
	{ PreviewPanel.Invalidate(); }
	#endregion
}
#endregion

#region ChartLabelsEditorForm
class ChartLabelsEditorForm : ListEditorForm
{
	/// <summary>
	/// Snapshot of the chart taken when Source is set, held so CancelChanges can restore it; all
	/// four fields are cleared after use.
	/// </summary>
	string m_save;
	Image[] m_images;
	string[] m_imagesName;
	Image m_boImage;

	protected override string GetItemText( int index )
	{
		// Source must be a LabelsCollection, because this cast and the others in this class depend
		// on it.
		return ((LabelsCollection)Items)[ index ].Name;
	}

	protected override void DrawPreview( PaintEventArgs e )
	{
		C1.Win.C1Chart.Label label = SelectedItem as C1.Win.C1Chart.Label;
		if( label != null )
		{
			
			double angle = label.RotationOverride!=0 ? label.RotationOverride : double.NaN;
			// The label draws itself through its State object into the whole preview panel area.
			label.State.Draw(e.Graphics, PreviewPanel.ClientRectangle);
		}
	}
	protected override object CreateItem()
	{
		LabelsCollection labels = (LabelsCollection) Items;
		((baseChart)labels.OwnerChart).IncrementUpdateDepth();
		C1.Win.C1Chart.Label label = labels.AddNewLabel();
		label.Text = label.Name;
		Rectangle rcChart = labels.OwnerChart.ChartAreaCore.Bounds;
		// Attaches the label at the middle of the chart area, using integer division: bounds (10,
		// 20, 200, 100) give X = 110, Y = 70.
		label.AttachMethodData.X = rcChart.X + rcChart.Width / 2;
		label.AttachMethodData.Y = rcChart.Y + rcChart.Height / 2;
		label.AttachMethodData.GroupIndex = 0;
		label.AttachMethodData.SeriesIndex = 0;
		label.AttachMethodData.PointIndex = 0;
		label.Offset = 15;
		label.Connected = true;
		label.Visible = true;

		((baseChart)labels.OwnerChart).DecrementUpdateAndInvalidate();

		return label;
	}

	public override IList Source
	{
		get
		{
			return base.Source;
		}
		set
		{
			// The base setter runs first so the rows are filled before the chart snapshot is
			// taken.
			base.Source = value;

			if( Items != null )
			{			
				C1Chart chart = ((LabelsCollection)Items).OwnerChart;
				// The full chart is saved as text; images, image names and the background image
				// are held apart as object references.
				m_save = chart.SaveChartToString();
				
				m_images = chart.Images;
				m_imagesName = chart.ImageNames;
				
				m_boImage = chart.BackgroundImage;
			}
		}
	}

	protected override void CancelChanges( object sender )
	{
		// Does nothing when no snapshot exists, so a second cancel has no effect.
		if( m_save != null && Items != null )
		{ 
			C1Chart chart = ((LabelsCollection)Items).OwnerChart;

			// set image names first so we won't read unnescessary images:
			chart.ImageNames = m_imagesName;
			chart.Images = m_images;
			m_imagesName = null;
			m_images = null;
			chart.LoadChartFromString( m_save );

			// Set after the load, so the saved background image is what remains whatever the
			// loaded string carries.
			chart.BackgroundImage = m_boImage;
			m_boImage = null;
			m_save = null;
		}
	}
}
#endregion

#region FillPickerForm
class FillPickerForm : PopupDialogForm
{
	private ColorButton btnColor1;
	private ColorButton btnColor2;
	private ImageListBox lbFills;
	internal RadioButton simpleRadio;
	internal RadioButton gradientRadio;
	internal RadioButton patternRadio;
	private ImageList imageList1;
	private IContainer components;
	private GradientStyleEnum _gradientStyle;
	private Button btnSwap;
	internal CheckBox opaqueCheck;
	/// <summary>
	/// True while FillListBox rebuilds the list, so lbFills_SelectedIndexChanged ignores the
	/// selection events it causes; without it the rebuild would set a style and close the form.
	/// </summary>
	private bool _loading;
	/// <summary>
	/// The control the picker was opened from; btnColor_Click copies the current values back into
	/// it when it is a FillSwatch.
	/// </summary>
	private Control _this;

	#region ** properties
	/// <summary>
	/// The two colors are stored only in the color buttons, not in fields of this form.
	/// </summary>
	public Color FillColor1
	{
		get
		{  return btnColor1.SelectedColor; }
		set
		{	btnColor1.SelectedColor = value; }
	}

	public Color FillColor2
	{
		get
		{	return btnColor2.SelectedColor; }
		set
		{   btnColor2.SelectedColor = value; }
	}

	public GradientStyleEnum GradientStyle
	{
		get { return _gradientStyle; }
		set { _gradientStyle = value; }
	}

	public HatchStyleEnum PatternStyle
	{
		get { return _hatchStyle; }
		set { _hatchStyle = value; }
	}
	public bool IsOpaque
	{
		get { return opaqueCheck.Checked; }
		set { opaqueCheck.Checked = value; }
	}
	#endregion

	#region ** fill helpers
	void FillListBox()
	{
		// With no radio checked, as happens for a texture fill, the list is left as it is.
		if (!simpleRadio.Checked && 
			!gradientRadio.Checked && 
			!patternRadio.Checked) return;

		_loading = true;
		
		// A simple fill needs only the first color, so the style list, the second color and the
		// swap button are hidden.
		if (simpleRadio.Checked)
		{
			lbFills.Visible = false;
			btnColor2.Visible = false;
			btnSwap.Visible = false;
			_loading = false;
			return;
		}

		lbFills.Visible = true;
		btnColor2.Visible = true;
		btnSwap.Visible = true;

		imageList1.Images.Clear();
		lbFills.BeginUpdate();
		lbFills.Items.Clear();
		if (gradientRadio.Checked)
		{
			// One 64x64 preview per enum value except None. Each bitmap and its list item are
			// added together, so the nth image and the nth item belong together.
			foreach (GradientStyleEnum gse in Enum.GetValues(typeof(GradientStyleEnum)))
			{
				if (gse != GradientStyleEnum.None)
				{
					Bitmap bmp = new Bitmap(imageList1.ImageSize.Width, imageList1.ImageSize.Height);
					Rectangle rc = new Rectangle(Point.Empty, bmp.Size);
					Brush gb = ChartMath.CreateGradientBrush(FillColor1, FillColor2, rc, (C1.Win.C1Themes.Shared.C1MapGradientStyle)gse);
					if (gb == null) gb = new SolidBrush(FillColor1);
					Graphics gx = Graphics.FromImage(bmp);
					gx.FillRectangle(gb, rc);
					gx.Dispose();
					if (gb != null) gb.Dispose();
					imageList1.Images.Add(bmp);
					lbFills.Items.Add(gse);
				}
			}
			// Reselects the current style so the user sees which one is active; _loading keeps
			// this from closing the form.
			if (GradientStyle != GradientStyleEnum.None)
				lbFills.SelectedItem = GradientStyle;
		}
		else if (patternRadio.Checked)
		{
			foreach (HatchStyleEnum hse in Enum.GetValues(typeof(HatchStyleEnum)))
			{
				if (hse != HatchStyleEnum.None)
				{
					Bitmap bmp = new Bitmap(imageList1.ImageSize.Width, imageList1.ImageSize.Height);
					Rectangle rc = new Rectangle(Point.Empty, bmp.Size);
					// The same hatch color order as FillSwatch.OnPaint: the second color for the
					// lines, Color1 for the background.
					Brush hb = new System.Drawing.Drawing2D.HatchBrush((System.Drawing.Drawing2D.HatchStyle)hse, FillColor2, FillColor1);
					if (hb == null) hb = new SolidBrush(FillColor1);
					Graphics gx = Graphics.FromImage(bmp);
					gx.FillRectangle(hb, rc);
					gx.Dispose();
					if (hb != null) hb.Dispose();
					imageList1.Images.Add(bmp);
					lbFills.Items.Add(hse);
				}
			}
			if (PatternStyle != HatchStyleEnum.None)
				lbFills.SelectedItem = PatternStyle;
		}
		lbFills.EndUpdate();
		_loading = false;
	}
	#endregion

	#region ** construction
	internal FillPickerForm(Control parentControl): base(parentControl)
	{
		_hatchStyle = HatchStyleEnum.None;
		InitializeComponent();

		// resize to hide [-|+] (gap between color buttons)
		Size = new Size(Size.Width, Size.Height - FontHeight);

		if (parentControl != null)
		{
			ChartMath.PositionFormBelowControl(parentControl, this);
			_this = parentControl;
		}
		((CaptionedForm)this).ShowModal();
		Localizer.ApplyFormLocalization(this, this.components);
		btnSwap.FlatStyle = FlatStyle.System;
	}

	HatchStyleEnum _hatchStyle;
	#region ** dispose
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
			components.Dispose();
		base.Dispose (disposing);
	}
	#endregion
	#region ** initialize
	private void InitializeComponent()
	{
		this.Font = new System.Drawing.Font("Tahoma", 8f);

		this.components = new System.ComponentModel.Container();

		this.simpleRadio = new System.Windows.Forms.RadioButton();
		this.gradientRadio = new System.Windows.Forms.RadioButton();
		this.patternRadio = new System.Windows.Forms.RadioButton();
		this.lbFills = new ImageListBox();
		this.imageList1 = new System.Windows.Forms.ImageList(this.components);
		this.btnColor1 = new ColorButton();
		this.btnColor2 = new ColorButton();
		this.btnSwap = new System.Windows.Forms.Button();
		this.opaqueCheck = new System.Windows.Forms.CheckBox();
		this.SuspendLayout();
		// 
		// rbSimple
		// 
		this.simpleRadio.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.simpleRadio.Location = new System.Drawing.Point(72, 4);
		this.simpleRadio.Name = "rbSimple";
		this.simpleRadio.Size = new System.Drawing.Size(64, 20);
		this.simpleRadio.TabIndex = 0;
		this.simpleRadio.Text = "Simple";
		this.simpleRadio.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
		// 
		// rbGradient
		// 
		this.gradientRadio.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.gradientRadio.Location = new System.Drawing.Point(136, 4);
		this.gradientRadio.Name = "rbGradient";
		this.gradientRadio.Size = new System.Drawing.Size(90, 20);
		this.gradientRadio.TabIndex = 1;
		this.gradientRadio.Text = "Gradient";
		this.gradientRadio.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
		// 
		// rbPattern
		// 
		this.patternRadio.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.patternRadio.Location = new System.Drawing.Point(226, 4);
		this.patternRadio.Name = "rbPattern";
		this.patternRadio.Size = new System.Drawing.Size(64, 20);
		this.patternRadio.TabIndex = 2;
		this.patternRadio.Text = "Pattern";
		this.patternRadio.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
		// 
		// lbFills
		// 
		this.lbFills.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.lbFills.ColumnWidth = 72;
		this.lbFills.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
		this.lbFills.ItemImages = this.imageList1;
		this.lbFills.IntegralHeight = false;
		this.lbFills.ItemHeight = 72;
		this.lbFills.Location = new System.Drawing.Point(8, 64);
		this.lbFills.MultiColumn = true;
		this.lbFills.Name = "lbFills";
		this.lbFills.Size = new System.Drawing.Size(272, 168);
		this.lbFills.TabIndex = 3;
		this.lbFills.SelectedIndexChanged += new System.EventHandler(this.lbFills_SelectedIndexChanged);
		// 
		// imageList1
		// 
		this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
		this.imageList1.ImageSize = new System.Drawing.Size(64, 64);
		this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
		// 
		// btnColor1
		// 
		this.btnColor1.SelectedColor = System.Drawing.Color.Red;
		this.btnColor1.Location = new System.Drawing.Point(8, 34);
		this.btnColor1.Name = "btnColor1";
		this.btnColor1.Size = new System.Drawing.Size(100, 22);
		this.btnColor1.TabIndex = 4;
		this.btnColor1.Text = "Color1";
		this.btnColor1.TextAlign = ContentAlignment.MiddleLeft;
		this.btnColor1.Click += new System.EventHandler(this.btnColor_Click);
		// 
		// btnColor2
		// 
		this.btnColor2.SelectedColor = System.Drawing.Color.Red;
		this.btnColor2.Location = new System.Drawing.Point(180, 34);
		this.btnColor2.Name = "btnColor2";
		this.btnColor2.Size = new System.Drawing.Size(100, 22);
		this.btnColor2.TabIndex = 5;
		this.btnColor2.Text = "Color2";
		this.btnColor2.TextAlign = ContentAlignment.MiddleLeft;
		this.btnColor2.Click += new System.EventHandler(this.btnColor_Click);
		// 
		// btnSwap
		// 
		this.btnSwap.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.btnSwap.Location = new System.Drawing.Point(115, 34);
		this.btnSwap.Name = "btnSwap";
		this.btnSwap.Size = new System.Drawing.Size(58, 22);
		this.btnSwap.TabIndex = 6;
		this.btnSwap.Text = "Swap";
		this.btnSwap.Click += new System.EventHandler(this.btnSwap_Click);
		// 
		// cbOpaque
		// 
		this.opaqueCheck.Location = new System.Drawing.Point(8, 4);
		this.opaqueCheck.Name = "cbOpaque";
		this.opaqueCheck.Size = new System.Drawing.Size(64, 20);
		this.opaqueCheck.TabIndex = 7;
		this.opaqueCheck.Text = "Opaque";
		this.opaqueCheck.CheckedChanged += new System.EventHandler(this.chOpaque_CheckedChanged);
		// 
		// FillPickerForm
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.ClientSize = new System.Drawing.Size(274, 242);
		this.ControlBox = false;
		this.Controls.AddRange(new System.Windows.Forms.Control[] {
																	  this.opaqueCheck,
																	  this.btnSwap,
																	  this.btnColor2,
																	  this.btnColor1,
																	  this.lbFills,
																	  this.patternRadio,
																	  this.gradientRadio,
																	  this.simpleRadio});
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MinimumSize = new System.Drawing.Size(300, 248);
		this.Name = "FillPickerForm";
		this.ShowInTaskbar = false;
		this.ShowIcon = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
		this.Load += new System.EventHandler(this.FillPickerForm_Load);
		this.ResumeLayout(false);

	}
	#endregion
	#endregion

	#region ** interface
	public DialogResult ShowFillPicker()
	{
		// After it returns, a simple fill forces both styles to None, so the caller never receives
		// a leftover gradient or hatch.
		base.ShowModal();
		if (simpleRadio.Checked)
		{
			_hatchStyle = HatchStyleEnum.None;
			_gradientStyle = GradientStyleEnum.None;
		}
			
		return this.DialogResult;
	}
	#endregion

	protected override bool CloseOnDeactivate
	{
		// Keeps the popup open while either color button has its dropdown open, so moving into
		// that dropdown does not close the picker.
		get { return !btnColor1.DropDownOpen && !btnColor2.DropDownOpen; }
	}

	private void btnColor_Click(object sender, EventArgs e)
	{
		// Rebuilds the previews with the new colors and copies every value into the owning
		// FillSwatch, so its preview updates while the picker stays open.
		FillListBox();
		FillSwatch thisPrev = _this as FillSwatch;
		if (thisPrev != null)
		{
			thisPrev.Color1 = FillColor1;
			thisPrev.Color2 = FillColor2;
			thisPrev.Opaque = IsOpaque;
			thisPrev.GradientStyle = GradientStyle;
			thisPrev.HatchStyle = PatternStyle;
			thisPrev.Invalidate();
		}
	}

	#region ** event handlers
	private void lbFills_SelectedIndexChanged(object sender, EventArgs e)
	{
		if (_loading) return;

		// Picking a style closes the picker at once. Only the style for the checked radio is kept
		// and the other is set to None, so at most one of them is non-None.
		if (lbFills.Items.Count > 0 && lbFills.SelectedIndex >= 0)
		{
			if (gradientRadio.Checked)
				GradientStyle = (GradientStyleEnum)lbFills.SelectedItem;
			else
				GradientStyle = GradientStyleEnum.None;
			
			if (patternRadio.Checked)
				PatternStyle = (HatchStyleEnum)lbFills.SelectedItem;
			else
				PatternStyle = HatchStyleEnum.None;
			
			Close();
		}
	}

	private void FillPickerForm_Load(object sender, EventArgs e)
	{
		// Brings enabled states into line with the opaque box, then picks the radio from the
		// incoming styles. A gradient is chosen over a pattern when both are set.
		chOpaque_CheckedChanged( this, new EventArgs() );
		if ( GradientStyle != GradientStyleEnum.None )
			gradientRadio.Checked = true;
		else if (PatternStyle != HatchStyleEnum.None)
			patternRadio.Checked = true;
		else
			simpleRadio.Checked = true;
		FillListBox();
	}

	private void rb_CheckedChanged(object sender, EventArgs e)
	{
		RadioButton rb = sender as RadioButton;
		// CheckedChanged also fires for the radio being unchecked; only the newly checked one
		// acts.
		if (rb != null && rb.Checked)
		{
			if (rb.Name == "rbSimple")
			{
				_gradientStyle = GradientStyleEnum.None;
				_hatchStyle = HatchStyleEnum.None;

			}
			FillListBox();
		}
	}

	private void btnSwap_Click(object sender, EventArgs e)
	{
		// Equal colors give nothing to swap; otherwise the previews are redrawn with the colors
		// exchanged.
		if (FillColor1 != FillColor2)
		{
			Color color = FillColor1;
			FillColor1 = FillColor2;
			FillColor2 = color;
			FillListBox();
		}
	}

	private void chOpaque_CheckedChanged(object s, EventArgs e)
	{
		// Checked turns every fill control back on and shows the style list again unless the fill
		// is simple; unchecked disables them all and hides the list.
		if( opaqueCheck.Checked )
		{
			simpleRadio.Enabled = true;
			gradientRadio.Enabled = true;
			patternRadio.Enabled = true; 
			btnColor1.Enabled = true; 
			btnColor2.Enabled = true;
			btnSwap.Enabled = true;
			
			if (!simpleRadio.Checked)
			{
				lbFills.Visible = true;
			}
		}
		else
		{
			simpleRadio.Enabled = false;
			gradientRadio.Enabled = false;
			patternRadio.Enabled = false; 
			btnColor1.Enabled = false; 
			lbFills.Visible = false;
			btnColor2.Enabled = false;
			btnSwap.Enabled = false;
		}
	}
	#endregion
}
#endregion
