namespace DALRINOR.Entity.Storage
{
	using DALRINOR.Common.DB.PCL;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;
	using DALRINOR.Common.Extensions.PCL;

	/// <summary>
	/// Class DBSetQueryableEntities.
	/// </summary>
	/// <typeparam name="TM">The type of the m.</typeparam>
	/// <seealso cref="DBSetQueryable" />
	/// <seealso cref="IEnumerable{TM}" />
	public class DBSetQueryableEntities<TM> : DBSetQueryable, IEnumerable<TM> where TM : IEntityModel, new()
		{
		/// <summary>
		/// The query builder
		/// </summary>
		private readonly QueryBuilder _QueryBuilder;

		/// <summary>
		/// Gets the query builder, whose condition a count of a subset joins with its own.
		/// </summary>
		internal QueryBuilder QueryBuilder => _QueryBuilder;

		/// <summary>
		/// The func
		/// </summary>
		private Func<QueryBuilder, IEnumerable<TM>> _Func;

		/// <summary>
		/// Gets the database set.
		/// </summary>
		/// <value>The database set.</value>
		public DBSetInternal<TM> DBSet
		{
			get;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DBSetQueryableEntities{TM}"/> class.
		/// </summary>
		/// <param name="func">The function.</param>
		/// <param name="queryBuilder">The query builder.</param>
		/// <param name="dbSet">The database set.</param>
		public DBSetQueryableEntities(Func<QueryBuilder, IEnumerable<TM>> func, QueryBuilder queryBuilder, DBSetInternal<TM> dbSet)
		{
			// Construction runs nothing; the delegate runs each time the instance is enumerated or
			// converted.
			DBSet = dbSet;
			_Func = func;
			_QueryBuilder = queryBuilder;
		}

		/// <summary>
		/// Performs an implicit conversion from <see cref="DBSetQueryableEntities{TM}"/> to <see cref="ObservableCollection{TM}"/>.
		/// </summary>
		/// <param name="queryable">The queryable.</param>
		/// <returns>The result of the conversion.</returns>
		/// <summary>
		/// Adds another builder's condition (joined with AND) and its joins to this queryable, so
		/// chained Where calls narrow the same query.
		/// </summary>
		public void AddQuery(QueryBuilder queryBuilder)
		{
			if (ReferenceEquals(queryBuilder, _QueryBuilder))
			{
				return;
			}

			_QueryBuilder.Where = _QueryBuilder.Where == null
				? queryBuilder.Where
				: new WhereExpression(_QueryBuilder.Where, queryBuilder.Where, LogicalOperator.AND);
			foreach (IRelationshipResolver join in queryBuilder.Joins.Where(j => !_QueryBuilder.Joins.Contains(j)))
			{
				_QueryBuilder.Joins.Add(join);
			}
		}

		public static implicit operator ObservableCollection<TM>(DBSetQueryableEntities<TM> queryable)
		{
			return queryable.Execute();
		}

		/// <summary>
		/// Performs an implicit conversion from <see cref="DBSetQueryableEntities{TM}"/> to <see cref="List{TM}"/>.
		/// </summary>
		/// <param name="queryable">The queryable.</param>
		/// <returns>The result of the conversion.</returns>
		public static implicit operator List<TM>(DBSetQueryableEntities<TM> queryable)
		{
			// Every conversion invokes the delegate anew, so converting to List and then to
			// ObservableCollection queries twice.
			return queryable.ExecuteAsList();
		}


		/// <summary>
		/// Executes as list.
		/// </summary>
		/// <returns>The list of entities.</returns>
		private List<TM> ExecuteAsList()
		{
			// The result is copied into a new list, so later changes to the list do not reach the
			// query source.
			return new List<TM>(_Func.Invoke(_QueryBuilder));
		}

		/// <summary>
		/// Executes the query.
		/// </summary>
		/// <returns>The observable collection of entities.</returns>
		private ObservableCollection<TM> Execute()
		{
			return new ObservableCollection<TM>(_Func.Invoke(_QueryBuilder));
		}

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>An enumerator that can be used to iterate through the collection.</returns>
		public IEnumerator<TM> GetEnumerator()
		{
			// A new query runs for each enumeration; iterating twice queries twice and can yield
			// different rows.
			return _Func.Invoke(_QueryBuilder).GetEnumerator();
		}

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>An enumerator that can be used to iterate through the collection.</returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
