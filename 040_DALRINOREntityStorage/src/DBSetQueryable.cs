namespace DALRINOR.Entity.Storage
{
	/// <summary>
	/// Class DBSetQueryable.
	/// </summary>
	public abstract class DBSetQueryable
	{
	}
}
