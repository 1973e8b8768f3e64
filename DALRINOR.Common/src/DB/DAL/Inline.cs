using Utils = DALRINOR.Common.DB.PCL.DALUtils.Inline;

namespace DALRINOR.Common.DB.PCL.DAL
{
	/// <summary>
	/// The same SQL helpers as DALUtils.Inline, under the name the DAL callers use.
	/// </summary>
	public abstract class Inline : Utils
	{
	}
}

namespace DALRINOR.Common.DB.PCL
{
	/// <summary>
	/// Something that works through a connection provider.
	/// </summary>
	public interface IDAL
	{
		IDBConnectionProvider ConnectionProvider { get; }
	}

	/// <summary>
	/// Base of the data-access classes: holds the connection provider they work through.
	/// </summary>
	public abstract class DALBase : IDAL
	{
		protected DALBase(IDBConnectionProvider connectionProvider)
		{
			ConnectionProvider = connectionProvider;
		}

		public IDBConnectionProvider ConnectionProvider { get; }
	}
}
