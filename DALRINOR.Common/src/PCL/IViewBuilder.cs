namespace DALRINOR.Common.PCL
{
	/// <summary>
	/// Builds the view of one property in a grid of the given kind: appends its row under the parent row and
	/// hands that row back.
	/// </summary>
	public interface IViewBuilder<TGrid, TProperty>
	{
		void CreateView(PropertyMetaData pmd, TGrid grid, TProperty parentProperty, string nestedProperty, object bindingContext,
		                out TProperty createdProperty);
	}
}
