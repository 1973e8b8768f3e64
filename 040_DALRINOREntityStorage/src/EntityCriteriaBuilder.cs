/*
 * Builds the criteria for one entity object. Initialize creates one criteria item for each
 * qualifying property of the object's runtime type and keeps the object with them. Because the
 * constructor is private, Initialize is the only way to get an instance.
 */
using System.Collections.Generic;

namespace DALRINOR.Entity.Storage
{
   public class EntityCriteriaBuilder<TProperty> : DALRINOR.Common.Extensions.PCL.IEntityCriteriaBuilder<TProperty>
   {
      private EntityCriteriaBuilder(IEnumerable<EntityCriteriaBuilderItem<TProperty>> items, object boundEntity)
      {
         CriteriaItems = items;
         BoundEntity = boundEntity;
      }

      public object BoundEntity { get; }

      public IEnumerable<EntityCriteriaBuilderItem<TProperty>> CriteriaItems { get; }

      public static EntityCriteriaBuilder<TProperty> Initialize(object boundEntity)
      {
         var items = EntityCriteriaBuilderItemExtensions.BuildEntityCriteriaModel<TProperty>(boundEntity.GetType(),
            boundEntity);
         return new EntityCriteriaBuilder<TProperty>(items, boundEntity);
      }
   }
}
