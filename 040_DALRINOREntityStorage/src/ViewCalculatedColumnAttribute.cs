/*
 * A property attribute that describes a view column computed by a named static method.
 * GetColumnCalculation finds that method on the entity type or one of its base types, calls it
 * once and caches the returned artifact of SQL pieces. AsColumnAttribute turns the column settings
 * into a plain ColumnAttribute. Equality compares those settings with a ColumnAttribute, and for
 * two instances of this attribute it also compares the method names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Entity.Storage
{
	[DebuggerDisplay("Column={Name} Type={Type}")]
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public sealed class ViewCalculatedColumnAttribute : Attribute, IEquatable<ColumnAttribute>
	{
		/// <summary>
		/// The name of the method GetColumnCalculation invokes; it stays null when the second
		/// constructor is used.
		/// </summary>
		private readonly string _Action;
		/// <summary>
		/// Gets the CalculationArtifacts of the column by calling the Action that is defined in the ViewCalculatedColumnAttribute
		/// </summary>
		/// <param name="args"></param>
		/// <returns></returns>
		public ViewCalculatedColumnArtifact GetColumnCalculation(EntityDBInitializer entityDBInitializer, Dictionary<string, object> args)
		{
			// The first artifact is cached on this instance, so later calls return it whatever
			// initializer or args they pass.
			if (CalculationArtifacts == null)
			{
				MethodInfo action = null;
				var type = entityDBInitializer.Type;
				// Walks up the base types until a method with that name is found, taking the first
				// match by name only. If no type has one, or _Action is null, the walk goes past
				// object and throws.
				while (action == null)
				{
					var methods = type.GetTypeInfo().GetRuntimeMethods();
					action = methods.FirstOrDefault(me => me.Name == _Action);
					if (action == null)
					{
						type = type.BaseType;
					}
				}
				// A null target means the method must be static and take the initializer, this
				// attribute and args, returning the artifact; otherwise Invoke throws.
				CalculationArtifacts = (ViewCalculatedColumnArtifact)action.Invoke(null, new object[] { entityDBInitializer, this, args });
			}
			return CalculationArtifacts;
		}
		private ViewCalculatedColumnArtifact CalculationArtifacts { get; set; }

		public class ViewCalculatedColumnArtifact
		{
			public ViewCalculatedColumnArtifact(string query, string innerJoin, string selectColumn, ColumnAttribute columnAttribute, TableAttribute tableAccess, string checkExists, string leftOuterJoin)
			{
				CreateSQL = query;
				InnerJoinSQL = innerJoin;
				SelectColumnSQL = selectColumn;
				ColumnAttribute = columnAttribute;
				TableAccess = tableAccess;
				CheckExists = checkExists;
				LeftOuterJoinSQL = leftOuterJoin;
			}

			public string CreateSQL { get; }
			public string InnerJoinSQL { get; }
			public string SelectColumnSQL { get; }

			public ColumnAttribute ColumnAttribute { get; }
			public TableAttribute TableAccess { get; }
			public string CheckExists { get; }

			public string LeftOuterJoinSQL { get; }
		}

		/// <summary>
		/// Gets the column name
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// Gets the column type
		/// </summary>
		public SqlDbType Type { get; private set; }

		/// <summary>
		/// Holds the source argument; the invoked method is named by _Action instead.
		/// </summary>
		public string ActionName { get; }

		public int VarcharCount { get; }

		public int Scale { get; set; }
		public bool Update { get; set; } = true;
		public int Precision { get; set; } = 18;

		public ViewCalculatedColumnAttribute(string name, SqlDbType type, string source, string action)
		{
			_Action = action;
			Name = name;
			Type = type;
			ActionName = source;
		}

		/// <summary>
		/// Leaves _Action null, so GetColumnCalculation cannot find a method for attributes built
		/// this way.
		/// </summary>
		public ViewCalculatedColumnAttribute(string name, SqlDbType type, string source, int varcharCount = -1)
		{
			Name = name;
			Type = type;
			ActionName = source;
			VarcharCount = varcharCount;
		}

		/// <summary>
		/// Copies only the column settings; _Action and ActionName are dropped.
		/// </summary>
		public ColumnAttribute AsColumnAttribute()
		{
			return new ColumnAttribute(Name, Type, VarcharCount)
			{
				Scale = Scale,
				Precision = Precision,
				Update = Update
			};
		}

		public bool Equals(ColumnAttribute other)
		{
			if (other == null)
				return false;
			if (ReferenceEquals(this, other))
				return true;
			// The fields are compared one by one, since a ColumnAttribute instance is a different
			// type from this attribute.
			return string.Equals(Name, other.Name)
				   && Type == other.Type
				   && VarcharCount == other.VarcharCount
				   && Update == other.Update
				   && Precision == other.Precision
				   && Scale == other.Scale;
		}

		/// <summary>
		/// Another attribute of this type must match both names and then the column settings
		/// through its converted copy; a ColumnAttribute is compared on settings alone.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			var calculated = obj as ViewCalculatedColumnAttribute;
			if (!ReferenceEquals(null, calculated))
				return string.Equals(_Action, calculated._Action)
					   && string.Equals(ActionName, calculated.ActionName)
					   && Equals(calculated.AsColumnAttribute());
			return obj is ColumnAttribute && Equals((ColumnAttribute)obj);
		}

		/// <summary>
		/// Starts from the base Attribute hash and mixes in each column setting with the multiplier
		/// 397; unchecked lets the products wrap around instead of throwing.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked
			{
				var hashCode = base.GetHashCode();
				hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (int)Type;
				hashCode = (hashCode * 397) ^ VarcharCount;
				hashCode = (hashCode * 397) ^ Update.GetHashCode();
				hashCode = (hashCode * 397) ^ Precision;
				hashCode = (hashCode * 397) ^ Scale;
				return hashCode;
			}
		}

		/// <summary>
		/// The static object.Equals handles nulls first, so two nulls compare equal, and then it
		/// calls the overridden Equals.
		/// </summary>
		public static bool operator ==(ViewCalculatedColumnAttribute left, ViewCalculatedColumnAttribute right)
		{
			return Equals(left, right);
		}

		public static bool operator !=(ViewCalculatedColumnAttribute left, ViewCalculatedColumnAttribute right)
		{
			return !Equals(left, right);
		}
	}
}
