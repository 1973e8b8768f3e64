/*
 * Holds two conditions that both use this pair as their context, and joins them with AND (the
 * default) or OR, both when testing an item and when building filter text. If the first condition
 * has no operator, the second alone decides; if only the second lacks one, the first alone
 * decides. Clone gives the copy its own conditions bound to the copy, and ClearFilter resets both
 * and restores AND.
 */
using System;
using System.Collections.Generic;
using C1.Win.GaldaTia;

namespace C1.Win.GaldaTia
{
	/// <summary>
	/// It implements the IFilterContext interface: provides the condition holders for Condition Filters.
	/// </summary>
	class ConditionPair : IFilterContext
	{
		private Condition h1;
		private Condition h2;
		/// <summary>
		/// True means AND, false means OR; ClearFilter sets it back to true.
		/// </summary>
		private bool hAnyFlag = true;

		// ctor
		public ConditionPair()
		{
			this.h1 = new Condition(this);
			this.h2 = new Condition(this);
		}


		// properties
		public Condition First
		{
			get { return this.h1; }
		}

		public Condition Second
		{
			get { return this.h2; }
		}

		public bool UseAnd
		{
			get { return this.hAnyFlag; }
			set { this.hAnyFlag = value; }
		}

		// methods

		public ConditionPair Clone()
		{
			// The copy gets its own Condition objects, copied from the original and referring to
			// the copy.
			ConditionPair clone = (ConditionPair)this.MemberwiseClone();
			// MemberwiseClone alone would leave the clone sharing the original's conditions, which
			// still point at the original context, so editing the clone would change the original.
			clone.h1 = new Condition(clone, this.h1);
			clone.h2 = new Condition(clone, this.h2);
			return clone;
		}

		public bool IsActive
		{
			get { return this.First.IsActive || this.Second.IsActive; }
		}

		public void ClearFilter()
		{
			h1.Clear();
			h2.Clear();
			this.hAnyFlag = true;
		}

		public bool MatchesItem(object value)
		{
			if (h1.Operator != ConditionOperator.None)
			{
				if (h2.Operator != ConditionOperator.None)
				{
					bool condition1 = h1.Apply(value);
					bool condition2 = h2.Apply(value);

					// AND flag
					if (hAnyFlag)
					{
						return condition1 && condition2;
					}
					else
					{
						return condition1 || condition2;
					}
				}
				else
				{
					return h1.Apply(value);
				}
			}
			else
			{
				return h2.Apply(value);
			}
		}

		public IFilterEditor GetFilterItem()
		{
			return new ConditionFilterEditor();
		}

		public void SetFilterItems(List<object> l)
		{
		}

		public bool CanEdit
		{
			// When this pair is a column's default filter, AppendColumnFilter runs
			// ProcessColumnFilter only if the column's filter text is non-empty.
			get { return false; }
		}

		public bool IsVisible
		{
			// AppendColumnFilter adds FormatFilterText output only when this is true, so a pair
			// with no active condition adds nothing.
			get { return this.IsActive; }
		}

		public string FormatFilterText(string fieldName, Type type, string format)
		{
			if (h1.Operator != ConditionOperator.None)
			{
				if (h2.Operator != ConditionOperator.None)
				{
					string condition1 = h1.BuildExpression(fieldName, type, format);
					string condition2 = h2.BuildExpression(fieldName, type, format);

					// AND flag
					string op = hAnyFlag ? " AND " : " OR ";

					// Example: conditions A and B with UseAnd true give "( A AND B)".
					return "( " + condition1 + op + condition2 + ")";
				}
				else
				{
					return h1.BuildExpression(fieldName, type, format);
				}
			}
			else
			{
				return h2.BuildExpression(fieldName, type, format);
			}
		}
	}
}
