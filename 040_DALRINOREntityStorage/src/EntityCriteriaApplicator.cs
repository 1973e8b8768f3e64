/*
 * Filters entities in memory against the items of a criteria builder. It raises CriteriaChanged
 * whenever a new builder is applied. The filter is lazy, so it uses the builder and SearchString
 * that are current when the result is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALRINOR.Common.Extensions.PCL;

namespace DALRINOR.Entity.Storage
{
   public class EntityCriteriaApplicator<TProperty> : IEntityCriteriaApplicator<TProperty>
   {
      private EntityCriteriaBuilder<TProperty> _Builder;

      public string SearchString { get; set; }

      public void ApplyCriteria(EntityCriteriaBuilder<TProperty> builder)
      {
         _Builder = builder;
         OnCriteriaChanged();
      }

      /// <summary>
      /// Casting means a builder that is not an EntityCriteriaBuilder throws InvalidCastException.
      /// </summary>
      void IEntityCriteriaApplicator<TProperty>.ApplyCriteria(IEntityCriteriaBuilder<TProperty> builder)
      {
         ApplyCriteria((EntityCriteriaBuilder<TProperty>)builder);
      }

      public IEnumerable<T> FilterItems<T>(IEnumerable<T> entities)
      {
         return entities.Where(ent =>
         {
            var shouldDisplay = false;
            // A non-empty search string passes if any search-field item's string value contains
            // it, ignoring case. Search items are checked even when they are not enabled. An empty
            // search lets every entity pass this step.
            if (!SearchString.IsNullOrEmpty())
            {
               if (_Builder?.CriteriaItems != null)
                  foreach (var item in _Builder.CriteriaItems.Where(cbi =>
                     cbi.DisplayType == EntityCriteriaDisplayType.SearchField))
                  {
                     var value = (string) item.PropertyDefinition.GetValue(ent);
                     if (value != null && value.ToLower().Contains(SearchString.ToLower())) shouldDisplay = true;
                  }
            }
            else
               shouldDisplay = true;

            var returnValue = true;
            if (_Builder?.CriteriaItems != null)
            {
               // Every enabled non-search item must also pass; if any fails, the entity is
               // excluded.
               var relatedItems = _Builder.CriteriaItems.Where(cbi =>
                  cbi.IsEnabled && cbi.DisplayType != EntityCriteriaDisplayType.SearchField);
               foreach (var item in relatedItems)
                  switch (item.DisplayType)
                  {
                     case EntityCriteriaDisplayType.Range:
                        var maxValue = (IComparable) item.MaxValue;
                        var minValue = (IComparable) item.MinValue;
                        var currentValue = (IComparable) item.PropertyDefinition.GetValue(ent);
                        // Range bounds are inclusive, and a null value always fails. The value is
                        // converted to the minimum's type before comparing. For example, with min
                        // 10 and max 20, the value 20 passes and 21 fails.
                        if (currentValue == null)
                        {
                           returnValue = false;
                           break;
                        }
                        if (currentValue.GetType() != minValue.GetType())
                           currentValue = (IComparable) Convert.ChangeType(currentValue, minValue.GetType());
                        var maxComVal = currentValue.CompareTo(maxValue);
                        var minComVal = currentValue.CompareTo(minValue);

                        if (maxComVal > 0 || minComVal < 0) returnValue = false;

                        break;
                     // Value items need an exact Equals match with the item's value.
                     case EntityCriteriaDisplayType.Value:
                        var currentComboValue = item.PropertyDefinition.GetValue(ent);
                        var itemValue = item.Value;
                        if (!Equals(currentComboValue, itemValue)) returnValue = false;

                        break;
                     default:
                        throw new ArgumentOutOfRangeException();
                  }
            }

            returnValue &= shouldDisplay;
            return returnValue;
         });
      }

      protected virtual void OnCriteriaChanged()
      {
         CriteriaChanged?.Invoke(this, EventArgs.Empty);
      }

      public event EventHandler CriteriaChanged;
   }
}
