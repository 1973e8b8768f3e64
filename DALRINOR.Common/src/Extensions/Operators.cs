namespace DALRINOR.Common.Extensions.PCL
{
	/// <summary>
	/// Comparison between two operands of a filter.
	/// </summary>
	public enum ComparisonOperator
	{
		EQUAL_TO,
		NOT_EQUAL_TO,
		GREATER_THAN,
		GREATER_OR_EQUAL,
		LESS_THAN,
		LESS_OR_EQUAL
	}

	/// <summary>
	/// Joins two operands of a filter: AND, OR, membership in a list (IN) or a substring match
	/// (CONTAINS).
	/// </summary>
	public enum LogicalOperator
	{
		AND,
		OR,
		IN,
		CONTAINS
	}
}

namespace DALRINOR.Common.Extensions.PCL
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Filters entities by the criteria a user entered.
	/// </summary>
	public interface IEntityCriteriaApplicator<TProperty>
	{
		string SearchString { get; set; }
		IEnumerable<T> FilterItems<T>(IEnumerable<T> entities);
		event EventHandler CriteriaChanged;
		/// <summary>Filters from now on by the builder's criteria and raises CriteriaChanged.</summary>
		void ApplyCriteria(IEntityCriteriaBuilder<TProperty> builder);
	}

	/// <summary>
	/// The criteria a user can enter for an entity type, as an applicator filters by them (the builder
	/// itself, EntityCriteriaBuilder, lives in DALRINOR.Entity.Storage).
	/// </summary>
	public interface IEntityCriteriaBuilder<TProperty>
	{
	}
}
