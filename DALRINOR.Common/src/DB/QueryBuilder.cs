using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DALRINOR.Common.Extensions.PCL;

namespace DALRINOR.Common.DB.PCL
{
	/// <summary>
	/// How a related table is joined.
	/// </summary>
	public enum JoinType
	{
		InnerJoin,
		LeftOuterJoin,
		INNER = InnerJoin,
		INNER_JOIN = InnerJoin,
		LEFT_OUTER_JOIN = LeftOuterJoin,
		Inner = InnerJoin,
		LEFT = LeftOuterJoin,
		LEFT_OUTER = LeftOuterJoin,
		LeftOuter = LeftOuterJoin,
		Left = LeftOuterJoin
	}

	/// <summary>
	/// A relationship between a host and a foreign entity, as a query sees it.
	/// </summary>
	public interface IRelationshipResolver
	{
		IRelationshipInputData InputData { get; }
		/// <summary>The name the relationship's property is shown under.</summary>
		string PropertyDisplayName { get; }
		RelationshipTypeData RelData { get; }
		IEntityDBInitializer HostInitializer { get; }
		IEntityDBInitializer ForeignInitializer { get; }
		ForeignAttribute ForeignAttribute { get; }
		bool IsCollection { get; }
		/// <summary>Whether the related records are edited in a collection form.</summary>
		bool ShowCollectionForm { get; }
		/// <summary>The type of the host's property that holds the related record or records.</summary>
		Type ForeignRelationshipPropertyType { get; }
		/// <summary>The join from the host table to the foreign table.</summary>
		string BuildJoin(JoinType joinType = JoinType.InnerJoin, string foreignAlias = "", string hostAlias = "", bool inverted = false, bool skipHostToJoinTable = false);
		void EnsureInitialized();
		object GetRelationshipValue(IEntityModel host);
		void SetRelationshipValue(IEntityModel host, object rel);
		bool DoesHostHaveRelationshipToForeignValue(IDBConnectionProvider connectionProvider, IEntityModel foreignEntity);
		Dictionary<int, List<object>> InstanceForeignRelationships(IStorageContext dbContext, bool populateAdditionalCollections,
			IRelationshipRecursionShield recursionShield, System.Data.Common.DbTransaction transaction, int id);

		T GetCustomAttribute<T>() where T : Attribute;
		Attribute GetCustomAttribute(Type attributeType);

		string BuildInnerJoin(string foreignAlias = "", string hostAlias = "", bool inverted = false, bool skipHostToJoinTable = false);
	}

	/// <summary>
	/// The parts of a filtered query: the WHERE condition and the relationships it has to join.
	/// </summary>
	public class QueryBuilder
	{
		public WhereExpression Where { get; set; }

		public List<IRelationshipResolver> Joins { get; } = new List<IRelationshipResolver>();
	}

	/// <summary>
	/// One node of a WHERE condition: a column, a value, or two nodes joined by an operator.
	/// Values never go into the text: each becomes a parameter (@w0, @w1, ...) whose name and
	/// value are listed, in pairs, in Arguments.
	/// </summary>
	public class WhereExpression
	{
		private readonly IEntityDBInitializer _Initializer;
		private readonly ColumnAttribute _Column;
		private readonly object _Value;
		private readonly bool _IsValue;
		private readonly WhereExpression _Left;
		private readonly WhereExpression _Right;
		private readonly ComparisonOperator? _Comparison;
		private readonly LogicalOperator? _Logical;
		private string _WhereString;
		private List<object> _Arguments;

		/// <summary>A value, sent as a parameter.</summary>
		public WhereExpression(object value)
		{
			_Value = value;
			_IsValue = true;
		}

		/// <summary>A column of the entity's table.</summary>
		public WhereExpression(IEntityDBInitializer initializer, ColumnAttribute column)
		{
			_Initializer = initializer;
			_Column = column ?? throw new ArgumentNullException(nameof(column));
		}

		public WhereExpression(WhereExpression left, WhereExpression right, ComparisonOperator comparison)
		{
			_Left = left;
			_Right = right;
			_Comparison = comparison;
		}

		public WhereExpression(WhereExpression left, WhereExpression right, LogicalOperator logical)
		{
			_Left = left;
			_Right = right;
			_Logical = logical;
		}

		/// <summary>The condition's text, with parameter names in place of the values.</summary>
		public string WhereString
		{
			get
			{
				Build();
				return _WhereString;
			}
		}

		/// <summary>Parameter name and value pairs: name, value, name, value, ...</summary>
		public List<object> Arguments
		{
			get
			{
				Build();
				return _Arguments;
			}
		}

		private void Build()
		{
			if (_WhereString != null)
			{
				return;
			}

			_Arguments = new List<object>();
			_WhereString = Write(_Arguments);
		}

		private bool IsNullValue => _IsValue && (_Value == null || _Value is DBNull);

		private string Write(List<object> args)
		{
			if (_IsValue)
			{
				return AddParameter(args, _Value);
			}

			if (_Column != null)
			{
				return (_Initializer == null ? "" : _Initializer.TableKey + ".") + "[" + _Column.ColumnName + "]";
			}

			if (_Comparison.HasValue)
			{
				// SQL compares with NULL through IS (NOT) NULL only.
				if (_Right != null && _Right.IsNullValue && (_Comparison == ComparisonOperator.EQUAL_TO || _Comparison == ComparisonOperator.NOT_EQUAL_TO))
				{
					return "(" + _Left.Write(args) + (_Comparison == ComparisonOperator.EQUAL_TO ? " IS NULL)" : " IS NOT NULL)");
				}

				return "(" + _Left.Write(args) + " " + ToSql(_Comparison.Value) + " " + _Right.Write(args) + ")";
			}

			switch (_Logical)
			{
				case LogicalOperator.AND:
					return "(" + _Left.Write(args) + " AND " + _Right.Write(args) + ")";
				case LogicalOperator.OR:
					return "(" + _Left.Write(args) + " OR " + _Right.Write(args) + ")";
				case LogicalOperator.IN:
					{
						var names = new List<string>();
						if (_Right._Value is IEnumerable values && !(_Right._Value is string))
						{
							foreach (object value in values)
							{
								names.Add(AddParameter(args, value));
							}
						}
						else
						{
							names.Add(AddParameter(args, _Right._Value));
						}

						// An empty list matches nothing.
						return names.Count == 0 ? "(1=0)" : "(" + _Left.Write(args) + " IN (" + string.Join(", ", names) + "))";
					}
				case LogicalOperator.CONTAINS:
					return "(" + _Left.Write(args) + " LIKE '%' + " + _Right.Write(args) + " + '%')";
				default:
					throw new NotSupportedException("Unsupported where expression.");
			}
		}

		private static string AddParameter(List<object> args, object value)
		{
			string name = "@w" + (args.Count / 2);
			args.Add(name);
			args.Add(value ?? DBNull.Value);
			return name;
		}

		private static string ToSql(ComparisonOperator comparison)
		{
			switch (comparison)
			{
				case ComparisonOperator.EQUAL_TO: return "=";
				case ComparisonOperator.NOT_EQUAL_TO: return "<>";
				case ComparisonOperator.GREATER_THAN: return ">";
				case ComparisonOperator.GREATER_OR_EQUAL: return ">=";
				case ComparisonOperator.LESS_THAN: return "<";
				case ComparisonOperator.LESS_OR_EQUAL: return "<=";
				default: throw new ArgumentOutOfRangeException(nameof(comparison));
			}
		}
	}
}
