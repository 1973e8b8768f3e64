/*
 * Static slot for the ISharedDAL that every lookup reads; it stays null until assigned.
 */
namespace DALRINOR.Roadsoft.Shared.PCL
{
	public class SharedDAL
	{
		public SharedDAL()
		{ }

		static ISharedDAL _OM;
		public static ISharedDAL OM
		{
			get { return _OM; }
			set { _OM = value; }
		}


	}
}
