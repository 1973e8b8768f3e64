/*
 * Event data that carries the populated property grid, set once in the constructor and read-only
 * afterwards.
 */
namespace VELVATEC.Roadsoft.Shared.Forms
{
	public class PropertyGridPopulatedEventArgs :
		System.EventArgs
	{
		public VisualHint.SmartPropertyGrid.PropertyGrid SmartPropertyGrid { get; }

		public PropertyGridPopulatedEventArgs(VisualHint.SmartPropertyGrid.PropertyGrid grid) => SmartPropertyGrid = grid;
	}
}
