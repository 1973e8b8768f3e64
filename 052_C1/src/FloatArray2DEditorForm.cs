/*
 * Dialog that edits a double[,] through an Array2DEditor. The constructor sets the editor's hole
 * value and transposes the input into _arr. OnLoad hands _arr to the editor. Reading Values
 * transposes the editor's data back into doubles. The two radio buttons switch the editor between
 * generic headers and the supplied row and column labels.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Globalization;

internal class FloatArray2DEditorForm : System.Windows.Forms.Form
{
	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.GroupBox groupBox1;
	private System.Windows.Forms.Button buttonCancel;
	private System.Windows.Forms.Button buttonOk;
	private Array2DEditor array2DEditor1;
	private System.ComponentModel.Container components;
	private System.Windows.Forms.Label Info;
	private System.Windows.Forms.GroupBox groupBox2;
	private System.Windows.Forms.RadioButton rbCol;
	private System.Windows.Forms.RadioButton rbValues;
	/// <summary>
	/// Transposed copy of the input; it stays null when no array was given, and Values then returns
	/// null.
	/// </summary>
	object[,] _arr = null;

	public double[] ColumnLabels
	{
		set
		{
			if (value != null)
			{
				// The doubles are boxed into an object array because the editor takes object
				// headers.
				object[] x = (object[])Array.CreateInstance(typeof(object), value.Length);
				for (int i = 0; i < value.Length; i++)
					x[i] = (double)value[i];
				array2DEditor1.ColumnHeaders = x;
			}
			else
				array2DEditor1.ColumnHeaders = null;
		}
	}

	public double[] RowLabels
	{
		set
		{
			if (value != null)
			{
				object[] y = (object[])Array.CreateInstance(typeof(object), value.Length);
				for (int i = 0; i < value.Length; i++)
					y[i] = (double)value[i];
				array2DEditor1.RowHeaders = y;
			}
			else
				array2DEditor1.RowHeaders = null;
		}
	}

	public double[,] Values
	{
		get
		{
			if (_arr == null)
				return null;
			// Holes come back as the editor's HoleValue, so the double cast yields missingAsValue
			// for them.
			_arr = array2DEditor1.Data;
			int cols = _arr.GetLength(1);
			int rows = _arr.GetLength(0);
			// Taking dimensions from _arr in reverse undoes the transpose, so a 3×2 _arr yields a
			// 2×3 result.
			double[,] a = (double[,])System.Array.CreateInstance(typeof(double), cols, rows);
			for (int i = 0; i < cols; i++)
			{
				for (int j = 0; j < rows; j++)
				{
					a[i,j] = (double)_arr[j,i];
				}
			}
			return a;
		}
		set
		{
			if (value == null)
				return;
			int cols = value.GetLength(1);
			int rows = value.GetLength(0);
			// A 2×3 input becomes a 3×2 grid, so input column c is shown as grid row c.
			_arr = (object[,])System.Array.CreateInstance(typeof(object), cols, rows);
			// transpose:
			for (int i = 0; i < cols; i++)
			{
				for (int j = 0; j < rows; j++)
				{
					_arr[i,j] = value[j,i];
				}
			}
		}
	}

	public FloatArray2DEditorForm(double[,] arr, double missingAsValue)
	{
		InitializeComponent();
		Localizer.ApplyFormLocalization(this, components);
		array2DEditor1.HoleValue = missingAsValue;
		Values = arr;
		if (_arr != null)
		{
			string text = Localizer.GetString("Columns: {1}  Rows: {0}");
			// _arr.GetLength(0) fills {0} and is shown as Rows; for a 3×2 _arr this reads
			// "Columns: 2  Rows: 3".
			Info.Text = String.Format(CultureInfo.CurrentCulture, text, _arr.GetLength(0), _arr.GetLength(1));
		}
		// This raises CheckedChanged and turns custom headers off before any data is loaded, so
		// OnLoad builds columns with generic names.
		rbCol.Checked = true;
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

	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.panel1 = new System.Windows.Forms.Panel();
		this.buttonCancel = new System.Windows.Forms.Button();
		this.buttonOk = new System.Windows.Forms.Button();
		this.groupBox1 = new System.Windows.Forms.GroupBox();
		this.array2DEditor1 = new Array2DEditor();
		this.Info = new System.Windows.Forms.Label();
		this.rbCol = new System.Windows.Forms.RadioButton();
		this.rbValues = new System.Windows.Forms.RadioButton();
		this.groupBox2 = new System.Windows.Forms.GroupBox();
		this.panel1.SuspendLayout();
		this.groupBox2.SuspendLayout();
		this.SuspendLayout();
		// 
		// panel1
		// 
		this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																			 this.buttonCancel,
																			 this.buttonOk});
		this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.panel1.Location = new System.Drawing.Point(0, 313);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(472, 40);
		this.panel1.TabIndex = 0;
		// 
		// buttonCancel
		// 
		this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.buttonCancel.Location = new System.Drawing.Point(384, 8);
		this.buttonCancel.Name = "buttonCancel";
		this.buttonCancel.Size = new System.Drawing.Size(75, 24);
		this.buttonCancel.TabIndex = 3;
		this.buttonCancel.Text = "Cancel";
		// 
		// buttonOk
		// 
		this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.buttonOk.Location = new System.Drawing.Point(296, 8);
		this.buttonOk.Name = "buttonOk";
		this.buttonOk.Size = new System.Drawing.Size(75, 24);
		this.buttonOk.TabIndex = 2;
		this.buttonOk.Text = "Ok";
		this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
		// 
		// groupBox1
		// 
		this.groupBox1.Location = new System.Drawing.Point(16, 304);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.Size = new System.Drawing.Size(440, 4);
		this.groupBox1.TabIndex = 1;
		this.groupBox1.TabStop = false;
		// 
		// array2DEditor1
		// 
		this.array2DEditor1.Location = new System.Drawing.Point(10, 40);
		this.array2DEditor1.Name = "array2DEditor1";
		this.array2DEditor1.Size = new System.Drawing.Size(452, 264);
		this.array2DEditor1.TabIndex = 2;
		// 
		// Info
		// 
		this.Info.Location = new System.Drawing.Point(8, 12);
		this.Info.Name = "Info";
		this.Info.Size = new System.Drawing.Size(152, 16);
		this.Info.TabIndex = 3;
		this.Info.Text = "label1";
		this.Info.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// rbCol
		// 
		this.rbCol.Location = new System.Drawing.Point(168, 12);
		this.rbCol.Name = "rbCol";
		this.rbCol.Size = new System.Drawing.Size(72, 16);
		this.rbCol.TabIndex = 4;
		this.rbCol.Text = "Col/Row";
		this.rbCol.CheckedChanged += new System.EventHandler(this.rbCol_CheckedChanged);
		// 
		// rbValues
		// 
		this.rbValues.Location = new System.Drawing.Point(256, 12);
		this.rbValues.Name = "rbValues";
		this.rbValues.Size = new System.Drawing.Size(64, 16);
		this.rbValues.TabIndex = 5;
		this.rbValues.Text = "Values";
		this.rbValues.CheckedChanged += new System.EventHandler(this.rbCol_CheckedChanged);
		// 
		// groupBox2
		// 
		this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right));
		this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
																				this.rbValues,
																				this.rbCol,
																				this.Info});
		this.groupBox2.Location = new System.Drawing.Point(8, 0);
		this.groupBox2.Name = "groupBox2";
		this.groupBox2.Size = new System.Drawing.Size(456, 34);
		this.groupBox2.TabIndex = 6;
		this.groupBox2.TabStop = false;
		// 
		// FloatArray2DEditorForm
		// 
		this.AcceptButton = this.buttonOk;
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.CancelButton = this.buttonCancel;
		this.ClientSize = new System.Drawing.Size(472, 353);
		this.ControlBox = false;
		this.Controls.AddRange(new System.Windows.Forms.Control[] {
																	  this.groupBox2,
																	  this.array2DEditor1,
																	  this.groupBox1,
																	  this.panel1});
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.MinimumSize = new System.Drawing.Size(400, 300);
		this.Name = "FloatArray2DEditorForm";
		this.ShowInTaskbar = false;
		this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Single [,] Array Editor";
		this.TopMost = true;
		this.panel1.ResumeLayout(false);
		this.groupBox2.ResumeLayout(false);
		this.ResumeLayout(false);

	}
	#endregion

	void SetAnchors()
	{
		buttonCancel.Anchor = buttonOk.Anchor = AnchorStyles.Top  | AnchorStyles.Right;
		groupBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		array2DEditor1.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;
	}

	protected override void OnLoad(EventArgs e)
	{
		SetAnchors();

		// The editor is filled only here, when the form loads.
		if ( _arr != null)
			array2DEditor1.Data = _arr;

		base.OnLoad (e);
	}

	private void buttonOk_Click(object sender, System.EventArgs e)
	{
		// Edits are committed before the dialog closes.
		array2DEditor1.CommitData();
		this.Close();
	}

	private void rbCol_CheckedChanged(object sender, EventArgs e)
	{
		// Both radio buttons share this handler; checking Values shows the supplied labels.
		array2DEditor1.UseCustomHeaders = rbValues.Checked;
	}
}
