/*
 * Lookup over EntityHostedLookupValue rows stored in the table that a TableAttribute names,
 * reached through a DBSet built from the shared connection provider. Before any in-use check,
 * update or create, it points the value at its own DBSet. That makes the database work run against
 * this lookup's table rather than whatever set the value was made with.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using System;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public sealed class EntityHostedLookup<T, TRedirect> : EntityMirrorLookup<EntityHostedLookupValue<T, TRedirect>>, IEquatable<EntityHostedLookup<T, TRedirect>>
        where TRedirect : EntityHostedLookupValue<T, TRedirect>.IPropertyNameRedirect, new()
    {
        public override Boolean LookupValueInUse(EnhancedLookupValue eLookupValue)
        {
            // ID -1 is answered as not in use without touching the database; any other value must
            // be an EntityHostedLookupValue of the same type arguments, or the cast throws.
            if (eLookupValue.ID == -1)
                return false;
            EntityHostedLookupValue<T, TRedirect> val = (EntityHostedLookupValue<T, TRedirect>)eLookupValue;
            val.DBSet = this.DBSet;
            return val.IsInUse();
        }

        /// <summary>
        /// EntityDBInitializer.GetOrCreate receives the value type and the table attribute, so the
        /// new set is bound to that table.
        /// </summary>
        public EntityHostedLookup(TableAttribute ta) :
            base(new DBSet<EntityHostedLookupValue<T, TRedirect>>(SharedDAL.OM.ConnectionProvider, EntityDBInitializer.GetOrCreate(typeof(EntityHostedLookupValue<T, TRedirect>), SharedDAL.OM.ConnectionProvider.LanguageService, null, ta)))
        { }

        public override void Update(EntityHostedLookupValue<T, TRedirect> val)
        {
            val.DBSet = this.DBSet;
            base.Update(val);
        }

        public override EntityHostedLookupValue<T, TRedirect> Create(ref EntityHostedLookupValue<T, TRedirect> val)
        {
            val.DBSet = this.DBSet;
            base.Create(ref val);
            return val;
        }

        #region Equality members

        public Boolean Equals(EntityHostedLookup<T, TRedirect> other)
        {
            if (ReferenceEquals(other, null))
                return false;
            if (ReferenceEquals(this, other))
                return true;
            return base.Equals(other);
        }

        public override Boolean Equals(Object obj)
        {
            if (ReferenceEquals(obj, null))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact runtime type match is required before the base comparison.
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((EntityHostedLookup<T, TRedirect>)obj);
        }

        public override Int32 GetHashCode()
        {
            // Scaling the base hash keeps equal lookups, which compare through the base, hashing
            // alike.
            return base.GetHashCode() * 397;
        }

        /// <summary>
        /// Object.Equals handles null on either side and then calls the Equals override.
        /// </summary>
        public static Boolean operator ==(EntityHostedLookup<T, TRedirect> left, EntityHostedLookup<T, TRedirect> right)
        {
            return Object.Equals(left, right);
        }

        public static Boolean operator !=(EntityHostedLookup<T, TRedirect> left, EntityHostedLookup<T, TRedirect> right)
        {
            return !Object.Equals(left, right);
        }

        #endregion
    }
}
