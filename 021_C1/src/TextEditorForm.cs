/*
 * Borderless pop-up with a docked multi-line text box for editing text; EditorText and EditorFont
 * pass straight through to that text box. The form closes on Enter without Ctrl when
 * CloseOnDeactivate allows it. It also closes on any mouse press outside its bounds, which it
 * receives because it captures the mouse on load.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


/// <summary>
/// Pop-up form for editing multi-line text.
/// </summary>
internal class TextEditorForm : PopupDialogForm
{
	private System.Windows.Forms.TextBox textBox1;
	private System.ComponentModel.Container components;

	#region Properties
	public Font EditorFont
	{
		get
		{ 
			return textBox1.Font;
		}
		set
		{
			textBox1.Font = value;
		}
	}

	public string EditorText
	{
		get
		{
			return textBox1.Text;
		}
		set
		{
			textBox1.Text = value;
		}
	}
	#endregion

	#region Methods
	public TextEditorForm() : base(null)
	{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing && components != null )
			components.Dispose();

		base.Dispose( disposing );
	}

	/// <summary>
	/// This hides the base ShowModal so that callers get the form's DialogResult after it closes.
	/// </summary>
	public new System.Windows.Forms.DialogResult ShowModal()
	{
		base.ShowModal();

		return DialogResult;
	}

	protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
	{
		// Ctrl+Enter falls through to the base handler instead of closing the form.
		if ((e.KeyCode == System.Windows.Forms.Keys.Return) && ((e.Modifiers & System.Windows.Forms.Keys.Control) <= 0) && this.CloseOnDeactivate)
		{
			Close();
			return;
		}

		base.OnKeyDown(e);
	}

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		// Capturing the mouse routes presses made outside the form to OnMouseDown.
		Capture = true;
	}

	protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
	{
		// The Location and Size of this top-level form are screen coordinates, matching
		// Control.MousePosition.
		Rectangle rect = new Rectangle(this.Location, this.Size);

		if (!rect.Contains(Control.MousePosition))
			Close();

		base.OnMouseDown(e);
	}
	#endregion

	#region Component Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.textBox1 = new System.Windows.Forms.TextBox();
		this.SuspendLayout();
		// 
		// textBox1
		// 
		this.textBox1.AcceptsReturn = true;
		this.textBox1.AcceptsTab = true;
		this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.textBox1.Multiline = true;
		this.textBox1.Name = "textBox1";
		this.textBox1.Size = new System.Drawing.Size(136, 144);
		this.textBox1.TabIndex = 0;
		this.textBox1.Text = "textBox1";
		this.textBox1.WordWrap = false;
		// 
		// TextForm
		// 
		this.ControlBox = false;
		this.Controls.Add(this.textBox1);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		this.MaximizeBox = false;
		this.Name = "TextForm";
		this.ShowInTaskbar = false;
		this.ShowIcon = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
		this.ResumeLayout(false);

	}
	#endregion
}
