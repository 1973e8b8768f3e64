	namespace DALRINOR.Entity.Storage
{
	using DALRINOR.Common.DB.PCL;
	using System;

	/// <summary>
	/// Class DBSetQueryableCount.
	/// </summary>
	/// <typeparam name="TM">The type of the m.</typeparam>
	/// <seealso cref="DBSetQueryable" />
	public class DBSetQueryableCount<TM> : DBSetQueryable where TM : IEntityModel, new()
		{
		/// <summary>
		/// The query builder
		/// </summary>
		private readonly QueryBuilder _QueryBuilder;

		/// <summary>
		/// The func
		/// </summary>
		private Func<QueryBuilder, int> _Func;

		/// <summary>
		/// Gets the database set.
		/// </summary>
		/// <value>The database set.</value>
		public DBSetInternal<TM> DBSet
		{
			get;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DBSetQueryableCount{TM}"/> class.
		/// </summary>
		/// <param name="func">The function.</param>
		/// <param name="queryBuilder">The query builder.</param>
		/// <param name="dbSet">The database set.</param>
		public DBSetQueryableCount(Func<QueryBuilder, int> func, QueryBuilder queryBuilder, DBSetInternal<TM> dbSet)
		{
			// The query does not run here; the builder and delegate are only stored until the
			// count is requested.
			DBSet = dbSet;
			_Func = func;
			_QueryBuilder = queryBuilder;

		}

		/// <summary>
		/// Performs an implicit conversion from <see cref="DBSetQueryableCount{TM}"/> to <see cref="int"/>.
		/// </summary>
		/// <param name="queryable">The queryable.</param>
		/// <returns>The result of the conversion.</returns>
		public static implicit operator int(DBSetQueryableCount<TM> queryable)
		{
			// Each conversion to int runs the count query again, so the same instance can give a
			// different count after the data changes.
			return queryable.ExecuteCount();
		}

		/// <summary>
		/// Executes the count.
		/// </summary>
		/// <returns>The count.</returns>
		private int ExecuteCount()
		{
			return _Func.Invoke(_QueryBuilder);
		}
	}
}
