namespace DALRINOR.Entity.Storage
{
	using DALRINOR.Common.DB.PCL;
	using System;
	using System.Linq.Expressions;

	/// <summary>
	/// Class QueryBuilder.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <seealso cref="DALRINOR.Common.DB.PCL.QueryBuilder" />
	internal class QueryBuilder<T> : QueryBuilder
	{
		/// <summary>
		/// Gets the selector.
		/// </summary>
		/// <value>The selector.</value>
		public Expression<Func<T, bool>> Selector
		{
			get;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="QueryBuilder{T}"/> class.
		/// </summary>
		/// <param name="selector">The selector.</param>
		public QueryBuilder(Expression<Func<T, bool>> selector = null)
		{
			// The predicate is kept as an expression tree, not compiled, so it can be examined
			// when the query is built.
			Selector = selector;
		}
	}
}
