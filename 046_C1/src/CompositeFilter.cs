/*
 * Combines a value-list filter with a condition pair so one column filter can use both: an item
 * passes only if both parts match, the whole is active if either part is, and clearing resets
 * both. Item lists and text formatting are each delegated to one part.
 */
using System;
using System.Collections.Generic;
using C1.Win.GaldaTia;

internal class CompositeFilter : IFilterContext
{
   public ValueFilter ListPart
   {
   get
   {
   return this.valueFilter;
   }
   internal set
   {
   this.valueFilter = value;
   }
   }


   public ConditionPair TextPart
   {
   get
   {
   return this.conditionPair;
   }
   internal set
   {
   this.conditionPair = value;
   }
   }

   public bool IsActive => this.valueFilter.IsActive || this.conditionPair.IsActive;

   public void ClearFilter()
   {
   this.valueFilter.ClearFilter();
   this.conditionPair.ClearFilter();
   }

   public bool MatchesItem(object item)
   {
   return this.valueFilter.MatchesItem(item) && this.conditionPair.MatchesItem(item);
   }

   public IFilterEditor GetFilterItem()
   {
   return new ColumnFilterEditor();
   }

   public void SetFilterItems(List<object> items)
   {
   this.valueFilter.SetFilterItems(items);
   }

   /// <summary>
   /// CanEdit follows the list part's activity, and IsVisible follows the condition part's.
   /// </summary>
   public bool CanEdit => this.valueFilter.IsActive;

   public bool IsVisible => this.conditionPair.IsActive;

   public string FormatFilterText(string a, Type b, string c)
   {
   return this.conditionPair.FormatFilterText(a, b, c);
   }

   public CompositeFilter()
   {
   }

   private ValueFilter valueFilter = new ValueFilter();

   private ConditionPair conditionPair = new ConditionPair();
}
