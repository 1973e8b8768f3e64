/*
 * Dropdown button that shows its list's current text and exposes it as the bound field.
 */
using System.Windows.Forms;

internal class FieldButton : ListDropDown
{
    protected override void OnPaint(PaintEventArgs e)
    {
		this.Text = ItemList.Text;
        base.OnPaint(e);
    }

    public string BoundField
    {
        get { return ItemList.Text; }
    }
}
