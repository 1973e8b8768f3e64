/*
 * Base borderless form for floating property editors owned by a ribbon design helper. Subclasses
 * override PopulateProperties, IsResetAvailable and ResetProperties, and read and write the target
 * component through the property-descriptor helpers. RefreshState runs the first two under a
 * suspend counter, so control events raised while filling the UI don't write back through
 * SetPropertyValue. The caption supports dragging the form by hand, and a custom-painted close
 * button replaces the system one. The form hides when it loses focus unless it is closing or a
 * combo box dropdown is open; AttachOwner must be called first, since errors and deactivation are
 * reported through the owner.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using C1.Util.Design.Floaties;

internal class FloatieForm : Form
{
	#region fields
	/// <summary>
	/// Opacity level of the floatie form while it's being moved.
	/// </summary>
	const double cOpacityOnMove = 0.7;

	/// <summary>
	/// Style bits added in CreateParams: a one-pixel border always, and the popup style only when
	/// an owner is attached.
	/// </summary>
	private const int WS_BORDER = 0x00800000;
	private const int WS_POPUP = unchecked((int)0x80000000);

	/// <summary>
	/// Reference to the design helper that owns the floatie.
	/// </summary>
	protected RibbonDesignHelper floatieOwner;

	/// <summary>
	/// Reference to the component edited by the floatie form.
	/// </summary>
	protected IComponent targetComponent;

	/// <summary>
	/// True while a combo box dropdown in the form is open; OnDeactivate then leaves the form
	/// visible.
	/// </summary>
	protected bool dropDownOpen;
	/// <summary>
	/// Set in OnClosing, so deactivation, Escape and the close button don't start a second close.
	/// </summary>
	protected bool isClosing;

	/// <summary>
	/// Nesting count for BeginSuspend/EndSuspend; while it is above zero, SetPropertyValue and
	/// reset clicks are ignored.
	/// </summary>
	int _suppressChangeEvents;
	/// <summary>
	/// Caption drag state: Idle until a left press, Pending until the first move, Dragging
	/// afterwards. _mousePosOnTitleBar holds the last screen cursor position, used to compute each
	/// move delta.
	/// </summary>
	DragState _mouseState = DragState.Idle;
	Point _mousePosOnTitleBar = Point.Empty;
	bool _mouseDownOnClose;
	bool _mouseInClose;
	#endregion

	#region ctors
	public FloatieForm()
	{
		// Double buffering with all painting in WM_PAINT keeps the custom-drawn close button from
		// flickering on repaint.
		this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
		this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
		InitializeComponent();
		resetLink.Text = C1.Win.Ribbon.Localization.DesignStrings.MiscStrings.ResetProperties;
	}
	#endregion

	#region public
	/// <summary>
	/// Initializes floatie form contents.
	/// </summary>
	/// <param name="designer">Reference to the design helper that owns the floatie.</param>
	internal virtual void AttachOwner(RibbonDesignHelper designer)
	{
		this.floatieOwner = designer;
		// Pins the reset link 21 pixels above the content panel's bottom edge; with the designed
		// panel height of 239, it lands at y 218.
		resetLink.Location = new Point(5, contentPanel.Height - 21);
		this.RefreshState();
		this.UpdateCaption();
	}

	internal virtual void UpdateCaption()
	{
		// Prefixes the site name to the current caption, so a caption "Font" on a component sited
		// as "button1" reads "button1 - Font".
		if (targetComponent != null && targetComponent.Site != null)
			captionLabel.Text = string.Format("{0} - {1}", targetComponent.Site.Name, captionLabel.Text);
	}

	/// <summary>
	/// Updates state of various UI elements based on the state of component it edits.
	/// </summary>
	internal virtual void RefreshState()
	{
		// The suspend bracket turns SetPropertyValue into a no-op for change handlers fired by
		// PopulateProperties, so filling the UI doesn't write values back.
		BeginSuspend();
		PopulateProperties();
		resetLink.Enabled = IsResetAvailable();
		EndSuspend();
	}

	/// <summary>
	/// Called from <see cref="RefreshState"/> under <see cref="BeginSuspend"/>...<see cref="EndSuspend"/>.
	/// </summary>
	protected virtual void PopulateProperties()
	{
	}

	/// <summary>
	/// Called from <see cref="RefreshState"/> under <see cref="BeginSuspend"/>...<see cref="EndSuspend"/>.
	/// </summary>
	protected virtual bool IsResetAvailable()
	{
		return false;
	}

	/// <summary>
	/// Called when "reset to defaults" link is clicked.
	/// </summary>
	protected virtual void ResetProperties()
	{
	}
	#endregion

	#region protected
	/// <summary>
	/// Each of these four helpers looks up the property by name through TypeDescriptor on every
	/// call; an unknown name or no target yields false, no action or null.
	/// </summary>
	protected bool CanResetProperty(string propName)
	{
		if (targetComponent != null)
		{
			PropertyDescriptor pd = TypeDescriptor.GetProperties(targetComponent)[propName];
			if (pd != null)
				return pd.CanResetValue(targetComponent);
		}
		return false;
	}

	protected void ResetProperty(string propName)
	{
		if (targetComponent != null)
		{
			PropertyDescriptor pd = TypeDescriptor.GetProperties(targetComponent)[propName];
			if (pd != null)
				pd.ResetValue(targetComponent);
		}
	}

	protected object GetPropertyValue(string propName)
	{
		if (targetComponent != null)
		{
			PropertyDescriptor pd = TypeDescriptor.GetProperties(targetComponent)[propName];
			if (pd != null)
				return pd.GetValue(targetComponent);
		}
		return null;
	}

	protected void SetPropertyValue(string propName, object val)
	{
		// Writes only when not suspended and the value actually differs, which avoids redundant
		// sets and refresh loops. A successful set refreshes the whole UI; an
		// InvalidOperationException is shown through the owner and the UI is not refreshed.
		if (targetComponent != null && !IsSuspended)
		{
			PropertyDescriptor pd = TypeDescriptor.GetProperties(targetComponent)[propName];
			if (pd != null)
			{
				object cur = pd.GetValue(targetComponent);
				if (!object.Equals(cur, val))
				{
					try
					{
						pd.SetValue(targetComponent, val);
					}
					catch (InvalidOperationException e)
					{
						floatieOwner.RibbonHost.ShowError(e);
						return;
					}
					RefreshState();
				}
			}
		}
	}

	/// <summary>
	/// Unlike SetPropertyValue, this ignores the suspend state, doesn't compare with the current
	/// value and doesn't refresh; the result reports whether the set succeeded.
	/// </summary>
	protected bool TrySetValue(Component component, PropertyDescriptor prop, object val)
	{
		bool res = false;
		try
		{
			prop.SetValue(component, val);
			res = true;
		}
		catch (InvalidOperationException e)
		{
			floatieOwner.RibbonHost.ShowError(e);
		}
		return res;
	}

	/// <summary>
	/// A counter rather than a flag allows nested suspends; each BeginSuspend must be paired with
	/// an EndSuspend, or writes stay blocked.
	/// </summary>
	protected virtual void BeginSuspend()
	{
		_suppressChangeEvents++;
	}

	protected virtual void EndSuspend()
	{
		_suppressChangeEvents--;
	}

	protected bool IsSuspended
	{
		get { return _suppressChangeEvents > 0; }
	}
	#endregion

	#region private

	#region floatie window dragging and ui elements
	/// <summary>
	/// Returns false when the user cancels or when the file can't be decoded; in the second case an
	/// error box is shown first.
	/// </summary>
	internal bool TryLoadImage(out Image image)
	{
		image = null;
		bool res = false;

		OpenFileDialog openFileDialog = new OpenFileDialog();
		openFileDialog.RestoreDirectory = false;
		openFileDialog.Filter = C1.Win.Ribbon.Localization.DesignStrings.MiscStrings.ImageFileMask;
		if (openFileDialog.ShowDialog() == DialogResult.OK)
		{
			Stream stream;
			if ((stream = openFileDialog.OpenFile()) != null)
			{
				try
				{
					// The standard Image.FromFile() keeps the file locked,
					// which means we can't save the image into the same location.
					// So we using this method, which doesn't keep the file locked.
					// Unfortunately, there is no way to associate collected image
					// with file name, so we won't know name of the file on the Save
					// method call.
					image = Image.FromStream(stream);
					res = true;
				}
				catch
				{
					MessageBox.Show(C1.Win.Ribbon.Localization.DesignStrings.MiscStrings.InvalidImageFile, "", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
			}
		}
		return res;
	}

	/// <summary>
	/// Draws a 7-row X from 2x1 rectangles: row offs fills columns x+offs and x+6-offs, so row 0
	/// marks x and x+6 and row 3 marks x+3 twice. The shape is 8 pixels wide because each rectangle
	/// is 2 wide.
	/// </summary>
	public static void DrawDotPattern(Graphics g, Brush brush, int x, int y)
	{
		Rectangle rc = new Rectangle(0, 0, 2, 1);
		for (int offs = 0; offs < 7; offs++)
		{
			rc.X = x + offs;
			rc.Y = y + offs;
			g.FillRectangle(brush, rc);
			rc.X = x + 6 - offs;
			g.FillRectangle(brush, rc);
		}
	}

	// Draws the close button: background, X-shaped dot pattern and optional border.
	private void DrawClosedButton(Graphics dc, Rectangle r, Brush background, Brush dot, Pen border)
	{
		dc.FillRectangle(background, r);
		// Centers the 8x7 pattern; for the 14x15 close button it starts 3 pixels right and 4
		// pixels down from the corner.
		DrawDotPattern(dc, dot, r.Left + (r.Width - 8) / 2, r.Top + (r.Height - 7) / 2);
		if (border != null)
			dc.DrawRectangle(border, r.Left, r.Top, r.Width - 1, r.Height - 1);
	}

	private void btnClose_Paint(object sender, PaintEventArgs e)
	{
		Pen border = null;
		Brush background = SystemBrushes.ActiveCaption;
		// Hovering adds a border, and pressing while hovering also switches to the inactive
		// caption brush.
		if (_mouseInClose)
		{
			border = SystemPens.ActiveCaptionText;
			if (_mouseDownOnClose)
				background = SystemBrushes.InactiveCaption;
		}
		DrawClosedButton(e.Graphics, btnClose.ClientRectangle, background, SystemBrushes.ActiveCaptionText, border);
	}

	private void btnClose_MouseEnter(object sender, EventArgs e)
	{
		_mouseInClose = true;
		btnClose.Invalidate();
	}

	private void btnClose_MouseLeave(object sender, EventArgs e)
	{
		_mouseInClose = false;
		btnClose.Invalidate();
	}

	private void btnClose_MouseDown(object sender, MouseEventArgs e)
	{
		_mouseDownOnClose = true;
		btnClose.Invalidate();
	}

	private void btnClose_MouseUp(object sender, MouseEventArgs e)
	{
		_mouseDownOnClose = false;
		btnClose.Invalidate();
	}

	//
	// Clicking on the close button will close the form.
	//
	private void btnClose_Click(object sender, EventArgs e)
	{
		if (!isClosing)
			this.Close();
	}

	/// <summary>
	/// Only records the press and cursor position; the form starts moving on the first mouse move.
	/// </summary>
	private void EnterMoveState()
	{
		if (_mouseState == DragState.Idle)
		{
			_mouseState = DragState.Pending;
			_mousePosOnTitleBar    = Cursor.Position;
		}
	}

	/// <summary>
	/// Runs on every mouse move. If the left button is no longer down, the drag stops. The first
	/// move turns Pending into Dragging with reduced opacity and mouse capture. Each move then
	/// shifts the form by the cursor delta since the last move, so a cursor move from (100,50) to
	/// (104,48) moves the form by (4,-2).
	/// </summary>
	private void ExitMoveState()
	{
		if (_mouseState != DragState.Idle)
		{
			if (MouseButtons != MouseButtons.Left)
			{
				StopMove();
				return;
			}
			else if (_mouseState == DragState.Pending)
			{
				// From click/move to move
				_mouseState = DragState.Dragging;
				this.Opacity = cOpacityOnMove;
				// Capture keeps mouse moves coming to the form when the cursor leaves the caption,
				// which is why the form's own mouse overrides also feed the drag.
				this.Capture = true;
			}
			// During move
			//
			Point pt = Cursor.Position;
			int deltaX = pt.X - _mousePosOnTitleBar.X;
			int deltaY = pt.Y - _mousePosOnTitleBar.Y;
			_mousePosOnTitleBar = pt;
			pt = this.Location;
			pt.Offset(deltaX, deltaY);
			this.Location = pt;
		}
	}

	private void StopMove()
	{
		if (_mouseState != DragState.Idle)
		{
			this.Capture = false;
			if (this.Opacity != 1.0)
				this.Opacity = 1.0;
			_mousePosOnTitleBar = Point.Empty;
			_mouseState = DragState.Idle;
		}
	}
	
	private void labFormCaption_MouseDown(object sender, MouseEventArgs e)
	{
		if (e.Button == MouseButtons.Left)
			EnterMoveState();
	}

	private void labFormCaption_MouseMove(object sender, MouseEventArgs e)
	{
		ExitMoveState();
	}

	private void labFormCaption_MouseUp(object sender, MouseEventArgs e)
	{
		StopMove();
	}
	
	// Stop move while the mouse is down.
	protected override void OnMouseDown(MouseEventArgs e)
	{
		StopMove();
		base.OnMouseDown(e);
	}

	// Move the form while the mouse is down.
	protected override void OnMouseMove(MouseEventArgs e)
	{
		base.OnMouseMove(e);
		ExitMoveState();
	}

	// Don't let the form move any more.
	protected override void OnMouseUp(MouseEventArgs e)
	{
		base.OnMouseUp(e);
		StopMove();
	}

	#endregion
	#endregion

	#region event processing
	protected override void Dispose( bool disposing )
	{
		if( disposing && components != null )
		{
			components.Dispose();
		}
		base.Dispose( disposing );
	}
	#endregion

	private enum DragState
	{
		Idle,		// No track.
		Pending,	// Wait a short time to see whether user will
					// release the left mouse button after a short
					// time to proceed with the click.
		Dragging,	// Continues move operation.
	}

	#region Windows Form Designer generated code
	private System.ComponentModel.IContainer components;
	protected System.Windows.Forms.Panel captionPanel;
	protected System.Windows.Forms.Panel contentPanel;
	protected System.Windows.Forms.LinkLabel resetLink;
	protected System.Windows.Forms.Label captionLabel;
	private System.Windows.Forms.Button btnClose;

	private void InitializeComponent()
	{
		this.captionPanel = new System.Windows.Forms.Panel();
		this.captionLabel = new System.Windows.Forms.Label();
		this.btnClose = new System.Windows.Forms.Button();
		this.contentPanel = new System.Windows.Forms.Panel();
		this.resetLink = new System.Windows.Forms.LinkLabel();
		this.captionPanel.SuspendLayout();
		this.contentPanel.SuspendLayout();
		this.SuspendLayout();
		// 
		// panelCaption
		// 
		this.captionPanel.BackColor = System.Drawing.SystemColors.ActiveCaption;
		this.captionPanel.Controls.Add(this.captionLabel);
		this.captionPanel.Controls.Add(this.btnClose);
		this.captionPanel.Dock = System.Windows.Forms.DockStyle.Top;
		this.captionPanel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
		this.captionPanel.Location = new System.Drawing.Point(0, 0);
		this.captionPanel.Name = "panelCaption";
		this.captionPanel.Padding = new System.Windows.Forms.Padding(2);
		this.captionPanel.Size = new System.Drawing.Size(279, 19);
		this.captionPanel.TabIndex = 0;
		this.captionPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labFormCaption_MouseDown);
		this.captionPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.labFormCaption_MouseMove);
		this.captionPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labFormCaption_MouseUp);
		// 
		// labFormCaption
		// 
		this.captionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.captionLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.captionLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
		this.captionLabel.Location = new System.Drawing.Point(2, 2);
		this.captionLabel.Name = "labFormCaption";
		this.captionLabel.Size = new System.Drawing.Size(261, 15);
		this.captionLabel.TabIndex = 2;
		this.captionLabel.Text = "FormCaption";
		this.captionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.captionLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labFormCaption_MouseDown);
		this.captionLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.labFormCaption_MouseMove);
		this.captionLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labFormCaption_MouseUp);
		// 
		// btnClose
		// 
		this.btnClose.Dock = System.Windows.Forms.DockStyle.Right;
		this.btnClose.FlatAppearance.BorderSize = 0;
		this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.btnClose.Location = new System.Drawing.Point(263, 2);
		this.btnClose.Name = "btnClose";
		this.btnClose.Size = new System.Drawing.Size(14, 15);
		this.btnClose.TabIndex = 0;
		this.btnClose.TabStop = false;
		this.btnClose.UseVisualStyleBackColor = false;
		this.btnClose.MouseLeave += new System.EventHandler(this.btnClose_MouseLeave);
		this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
		this.btnClose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnClose_MouseDown);
		this.btnClose.MouseEnter += new System.EventHandler(this.btnClose_MouseEnter);
		this.btnClose.Paint += new System.Windows.Forms.PaintEventHandler(this.btnClose_Paint);
		this.btnClose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnClose_MouseUp);
		// 
		// panelContent
		// 
		this.contentPanel.Controls.Add(this.resetLink);
		this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.contentPanel.Location = new System.Drawing.Point(0, 19);
		this.contentPanel.Name = "panelContent";
		this.contentPanel.Size = new System.Drawing.Size(279, 239);
		this.contentPanel.TabIndex = 1;
		// 
		// linkResetToDefault
		// 
		this.resetLink.AutoSize = true;
		this.resetLink.Location = new System.Drawing.Point(3, 222);
		this.resetLink.Name = "linkResetToDefault";
		this.resetLink.Size = new System.Drawing.Size(137, 13);
		this.resetLink.TabIndex = 2;
		this.resetLink.TabStop = true;
		this.resetLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnResetLinkClicked);
		// 
		// BaseFloatieForm
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(279, 258);
		this.Controls.Add(this.contentPanel);
		this.Controls.Add(this.captionPanel);
		this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		this.KeyPreview = true;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "BaseFloatieForm";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
		this.Text = "BaseFloatieForm";
		this.captionPanel.ResumeLayout(false);
		this.contentPanel.ResumeLayout(false);
		this.contentPanel.PerformLayout();
		this.ResumeLayout(false);

	}

	protected override CreateParams CreateParams
	{
		get
		{
			CreateParams cp = base.CreateParams;
			// Thin border around the borderless form.
			cp.Style |= WS_BORDER;
			// CreateParams is read when the window handle is created, so the popup style applies
			// only if AttachOwner ran before that.
			if (floatieOwner != null)
			{
				cp.Style |= WS_POPUP;
			}
			return cp;
		}
	}

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		// Hooks combo boxes at any nesting depth once the control tree exists; OnClosed removes
		// the same handlers.
		SubscribeToComboEvents(this.Controls);
	}

	protected override void OnClosing(CancelEventArgs e)
	{
		isClosing = true;
		base.OnClosing(e);
	}

	protected override void OnClosed(EventArgs e)
	{
		base.OnClosed(e);
		UnsubscribeFromComboEvents(this.Controls);
	}

	// Hides the floatie when it loses focus, as long as a closing
	// operation or an open combo box dropdown is not the cause of the focus loss.
	protected override void OnDeactivate(EventArgs e)
	{
		if (!isClosing && !dropDownOpen)
		{
			// Hide the form.
			Hide();
			// Notify the owner floatie, if any.
			//
			FloatieBase floatie = this.Owner as FloatieBase;
			if (floatie != null)
				floatie.InOwnerDropDown = false;

			// Reported after hiding; relies on AttachOwner having set floatieOwner.
			floatieOwner.RibbonHost.AfterHideFloatieForm();
			floatieOwner.RibbonHost.UpdateFloatieDeactivated();
		}
		base.OnDeactivate (e);
	}

	protected override void OnKeyDown(KeyEventArgs e)
	{
		// Only a bare Escape closes the form; with Alt, Ctrl or Shift held, the key passes through
		// unhandled.
		if (e.KeyCode == Keys.Escape && !e.Alt && !e.Control && !e.Shift)
		{
			e.Handled = true;
			if (!isClosing)
				this.Close();
		}
		base.OnKeyDown(e);
	}

	// Tracks combo box dropdowns so that the Deactivate handling is suppressed while they are open.
	private void SubscribeToComboEvents(IEnumerable controls)
	{
		foreach (Control c in controls)
		{
			ComboBox cb = c as ComboBox;
			if (cb != null)
			{
				cb.DropDown += new EventHandler(OnComboBoxDropDown);
				cb.DropDownClosed += new EventHandler(OnComboBoxDropDownClosed);
			}
			SubscribeToComboEvents(c.Controls);
		}
	}

	private void UnsubscribeFromComboEvents(IEnumerable controls)
	{
		foreach (Control c in controls)
		{
			ComboBox cb = c as ComboBox;
			if (cb != null)
			{
				cb.DropDown -= new EventHandler(OnComboBoxDropDown);
				cb.DropDownClosed -= new EventHandler(OnComboBoxDropDownClosed);
			}
			UnsubscribeFromComboEvents(c.Controls);
		}
	}

	private void OnComboBoxDropDown(object sender, EventArgs e)
	{
		dropDownOpen = true;
	}

	private void OnComboBoxDropDownClosed(object sender, EventArgs e)
	{
		dropDownOpen = false;
		// Deactivation that happened while the dropdown was open was ignored, so if another
		// process is now in the foreground, the form closes here instead of staying open.
		if (!ForegroundProcessChecker.IsForegroundProcess)
			Close();
	}

	protected void OnResetLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		// Ignored during a refresh; after a reset, the UI is repopulated from the component's new
		// values.
		if (!IsSuspended)
		{
			ResetProperties();
			RefreshState();
		}
	}
	#endregion
}
