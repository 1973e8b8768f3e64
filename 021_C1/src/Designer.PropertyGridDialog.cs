/*
 * A topmost popup dialog filled by a PropertyGrid without a toolbar, used to edit whatever
 * InspectedObject is set to.
 */
using System.Windows.Forms;

internal class PropertyGridForm : PopupDialogForm
{
	private PropertyGrid propGrid = null;
	public object InspectedObject
	{
		get { return this.propGrid.SelectedObject; }
		set { this.propGrid.SelectedObject = value; }
	}
	public PropertyGridForm()
		: base(null)
	{
		this.propGrid = new PropertyGrid();
		this.propGrid.Dock = System.Windows.Forms.DockStyle.Fill;
		this.propGrid.ToolbarVisible = false;
		this.Controls.Add(this.propGrid);
		this.TopMost = true;
	}

	protected override void Dispose(bool disposing)
	{
		base.Dispose(disposing);
	}

	/// <summary>
	/// Runs the base modal display and then returns the form's DialogResult.
	/// </summary>
	public new DialogResult ShowModal()
	{
		base.ShowModal();
		return this.DialogResult;
	}

	protected override bool CloseOnDeactivate
	{
		// Deactivation closes the dialog only while the mouse is outside it.
		get { return false == this.IsMouseOver; }
	}
}
