using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The ribbon designer's in-place text editor: a borderless box over an item's caption, label or text.
/// Enter (or leaving the box) stores the text in the item's property as one undoable change; Escape
/// drops it.
/// </summary>
internal class InplaceEditorForm : Form
{
	private readonly RibbonDesignHelper _helper;
	private readonly TextBox _edit;
	private Component _component;
	private PropertyDescriptor _property;
	private bool _closing;

	internal InplaceEditorForm(RibbonDesignHelper helper)
	{
		_helper = helper;
		FormBorderStyle = FormBorderStyle.None;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.Manual;
		KeyPreview = true;
		_edit = new TextBox();
		_edit.BorderStyle = BorderStyle.FixedSingle;
		_edit.Dock = DockStyle.Fill;
		Controls.Add(_edit);
	}

	/// <summary>
	/// Opens the editor over the given screen bounds on the named string property of the component.
	/// </summary>
	internal void ShowEditor(Component component, string propertyName, Rectangle bounds, Font font)
	{
		_property = component != null ? TypeDescriptor.GetProperties(component)[propertyName] : null;
		if (_property == null)
			return;
		_component = component;
		_edit.Font = font;
		_edit.Text = (string)_property.GetValue(component);
		Bounds = new Rectangle(bounds.Left, bounds.Top, Math.Max(bounds.Width, 40), Math.Max(bounds.Height, _edit.PreferredHeight));
		_closing = false;
		_helper.RibbonHost.InplaceFormVisible = true;
		Show(_helper.DesignView.FindForm());
		_edit.SelectAll();
		_edit.Focus();
	}

	protected override void OnKeyDown(KeyEventArgs e)
	{
		if (e.KeyCode == Keys.Enter)
		{
			e.Handled = true;
			EndEdit(true);
		}
		else if (e.KeyCode == Keys.Escape)
		{
			e.Handled = true;
			EndEdit(false);
		}
		base.OnKeyDown(e);
	}

	protected override void OnDeactivate(EventArgs e)
	{
		EndEdit(true);
		base.OnDeactivate(e);
	}

	private void EndEdit(bool commit)
	{
		if (_closing)
			return;
		_closing = true;
		Hide();
		_helper.RibbonHost.InplaceFormVisible = false;
		string text = _edit.Text;
		if (commit && _component != null && text != (string)_property.GetValue(_component))
		{
			DesignerTransaction trans = _helper.DesignerHost.CreateTransaction("Edit " + _property.Name);
			try
			{
				// The property descriptor raises the change events, so the change can be undone.
				_property.SetValue(_component, text);
				trans.Commit();
			}
			catch (Exception ex)
			{
				trans.Cancel();
				_helper.RibbonHost.ShowError(ex);
			}
		}
		_component = null;
	}
}
