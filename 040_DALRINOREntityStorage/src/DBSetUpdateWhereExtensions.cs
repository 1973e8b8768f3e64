/*
 * Declares a static class in the storage namespace that has no members.
 */
namespace DALRINOR.Entity.Storage
{
	using DALRINOR.Common.DB.PCL;
	using System.Data.Common;
	using System.Linq.Expressions;

	public static class DBSetUpdateWhereExtensions
	{
	}
}
