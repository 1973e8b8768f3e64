using System.Drawing;
using C1.Win.BrataRel;

/// <summary>
/// Design-time help for <see cref="InputGridPanel"/>: a component dropped on the grid takes the cell
/// under the drop point.
/// </summary>
internal static class InputGridPanelDesignHelper
{
	internal static void SnapComponent(InputGridPanel grid, InputPanelDesignContext designer, Point point, InputComponent component)
	{
		grid.SetGridLocation(designer, point, component);
	}
}
