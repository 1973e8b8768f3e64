namespace DALRINOR.Common.DB.PCL
{
	/// <summary>
	/// The data access of a model kept in a table of its own.
	/// </summary>
	public interface ITableDAL<T>
	{
	}

	/// <summary>
	/// The data access of a model kept as an entity of another model.
	/// </summary>
	public interface IEntityDAL<T>
	{
	}
}
