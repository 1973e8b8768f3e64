namespace DALRINOR.Entity.Views
{
	/// <summary>
	/// The namespace of the entity views that the document list form imports; none of its members is called yet.
	/// </summary>
	public static class EntityViews
	{
	}
}
