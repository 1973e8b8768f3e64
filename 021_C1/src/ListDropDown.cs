/*
 * Combo-box-like editor that keeps its choices in a ListBox on a separate captionless top-level
 * Form. OnClick shows that form below the control and pumps messages until the form hides. It
 * hides on deactivation, on a mouse-up inside the list, or on Escape. The list's selection is then
 * copied into SelectedValue, the committed value that subclasses paint from.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using C1.Win.C1Chart.Designer;

internal class ListDropDown : EditorBase
{
	protected ListBox ItemList;
	protected Form DropDown;
	/// <summary>
	/// The committed value. ItemList.SelectedItem can differ from it while the list is open, and
	/// Escape rolls the list back to it.
	/// </summary>
	protected object SelectedValue;

	public ListDropDown()
	{
		this.ItemList = new ListBox();
		ItemList.Font = Font;
		ItemList.BorderStyle = BorderStyle.None;
		ItemList.IntegralHeight = false;
		ItemList.Dock = DockStyle.Fill;
		ItemList.MouseUp += new MouseEventHandler(this.OnItemListMouseUp);

		DropDown = new Form();
		DropDown.FormBorderStyle = FormBorderStyle.FixedDialog;
		DropDown.StartPosition = FormStartPosition.Manual;
		DropDown.Font = Font;
		DropDown.Controls.Add(ItemList);
		DropDown.Deactivate += new EventHandler(this.OnDropDownDeactivate);
		DropDown.KeyDown += new KeyEventHandler(this.OnDropDownKeyDown);
		DropDown.KeyPreview = true;
		DropDown.Name = "";
		DropDown.ControlBox = false;
		DropDown.ShowInTaskbar = false;
		
		ItemList.BackColor = DropDown.BackColor;
	}

	public IEnumerable ItemSource
	{
		set
		{
			ItemList.Items.Clear();
			foreach (Object item in value)
			{
				ItemList.Items.Add(item);
			}
		}
	}
	
	public Object Value
	{
		get
		{
			return SelectedValue;
		}
		set
		{
			// Sets both the list selection and the committed value, then repaints.
			ItemList.SelectedItem = value;
			SelectedValue = value;
			Invalidate();
		}
	}

	public ListBox.ObjectCollection ItemCollection
	{
		get
		{
			return ItemList.Items;
		}
	}
	
	protected override void OnClick(EventArgs e)
	{
		dropDownOpen = true;
		ChartWizard2Form wizard = FindForm() as ChartWizard2Form;
		if (wizard != null)
		{
			// This flag is set only while the drop-down is open and cleared afterwards;
			// dropDownOpen brackets the whole call in the same way.
			wizard.SuppressActivation = true;
		}
		ShowDropDown(this);
		if (wizard != null)
		{
			wizard.SuppressActivation = false;
		}
		if (ItemList.SelectedItem != null)
		{
			this.SelectedValue = ItemList.SelectedItem;
		}
		this.Invalidate();
		base.OnClick(e);
		dropDownOpen = false;
	}

	private DialogResult ShowDropDown(Control owner)
	{
		DropDown.Location = PointToScreen(new Point(0, Height));
		// Allows one row of slack beyond the item count, capped at 400 pixels: 10 items of 13
		// pixels give 143.
		int height = ItemList.ItemHeight * (ItemList.Items.Count + 1);
		if (height > 400)
		{
			height = 400;
		}
		DropDown.SuspendLayout();
		DropDown.MaximumSize = new Size(Width, height);
		// Equal minimum and maximum sizes hold the drop-down at exactly the control's width and
		// this height.
		DropDown.MinimumSize = new Size(Width, height);
		DropDown.Size = new Size(Width, height);
		DropDown.ResumeLayout();
		if (owner != null)
		{
			ChartMath.PositionFormBelowControl(owner, DropDown);
		}
		DropDown.Show();
		DropDown.Width = Width;
		// Blocks the caller while still processing messages, so OnClick resumes only after one of
		// the hide handlers has run.
		while (DropDown.Visible)
		{
			Application.DoEvents();
		}
		if (owner != null)
		{
			owner.Focus();
		}
		return DropDown.DialogResult;
	}

	private void OnDropDownKeyDown(Object sender, KeyEventArgs e)
	{
		if (e.KeyCode == Keys.Escape)
		{
			// Restores the committed value before hiding, so OnClick copies it back unchanged and
			// Escape works as a cancel.
			ItemList.SelectedItem = SelectedValue;
			DropDown.Hide();
		}
	}

	private void OnDropDownDeactivate(Object sender, EventArgs e)
	{
		DropDown.Hide();
	}

	private void OnItemListMouseUp(Object sender, MouseEventArgs e)
	{
		// Only a release inside the list closes it, so dragging out and letting go keeps the
		// drop-down open.
		if (((Control)sender).ClientRectangle.Contains(new Point(e.X, e.Y)))
		{
			DropDown.Hide();
		}
	}
}
