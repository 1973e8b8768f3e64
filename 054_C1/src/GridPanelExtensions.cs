/*
 * Places a component in the grid cell under a point: GetLocation turns the point into a column (X)
 * and a row (Y). Each index is set only when the design context allows that property to change,
 * and the change is then reported.
 */
using System.ComponentModel;
using C1.Win.BrataRel;

internal static class GridPanelExtensions
{
	public static void SetGridLocation(this InputGridPanel panel, InputPanelDesignContext designer, System.Drawing.Point location, InputComponent component)
	{
		System.Drawing.Point p = panel.GetLocation(location);

		PropertyDescriptor pd = TypeDescriptor.GetProperties(component).Find("ColumnIndex", false);
		if (designer.TryComponentChanging(component, pd))
		{
			component.ColumnIndex = p.X;
			designer.NotifyComponentChanged(component, pd);
		}

		pd = TypeDescriptor.GetProperties(component).Find("RowIndex", false);
		if (designer.TryComponentChanging(component, pd))
		{
			component.RowIndex = p.Y;
			designer.NotifyComponentChanged(component, pd);
		}
	}
}
