/*
 * Captioned pop-up tied to an owner control, whose text becomes its title. It closes on Escape or
 * when it loses activation, as long as CloseOnDeactivate is true. Its ShowModal shows it
 * non-modally, can pump messages until the form hides, and then gives focus back to the owner.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Chart;

internal class PopupDialogForm : CaptionedForm
{
	private Control ownerControl;
	private bool blocksUntilClosed = true;

	public bool BlocksUntilClosed
	{
		get
		{
			return blocksUntilClosed;
		}
		set
		{
			blocksUntilClosed = value;
		}
	}

	internal PopupDialogForm(Control control)
	{
		this.ownerControl = control;
		KeyPreview = true;
		ControlBox = false;
		FormBorderStyle = FormBorderStyle.FixedDialog;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.Manual;
		if (control != null)
		{
			SetTitle(control.Text);
		}
	}

	protected override void OnKeyDown(KeyEventArgs e)
	{
		base.OnKeyDown(e);
		if (e.KeyCode == Keys.Escape && CloseOnDeactivate)
		{
			Close();
		}
	}

	protected override void OnDeactivate(EventArgs e)
	{
		base.OnDeactivate(e);
		if (CloseOnDeactivate)
		{
			Close();
		}
	}

	protected DialogResult ShowModal()
	{
		Show();
		if (BlocksUntilClosed)
		{
			// When BlocksUntilClosed is false, focus returns to the owner at once, and the result
			// is whatever DialogResult holds at that moment.
			while (Visible)
			{
				Application.DoEvents();
			}
		}
		if (ownerControl != null)
		{
			ownerControl.Focus();
		}
		return DialogResult;
	}

	protected virtual bool CloseOnDeactivate
	{
		get
		{
			return true;
		}
	}

	protected bool IsMouseOver
	{
		get
		{
			// Location and Size are in screen coordinates for a top-level form, the same space as
			// Control.MousePosition.
			Rectangle rect = new Rectangle(Location, Size);
			return rect.Contains(Control.MousePosition);
		}
	}
}
