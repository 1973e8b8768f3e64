/*
 * Two lookups, one over EntityKeyedLookupValue rows and one over EntityKeyedCodeLookupValue rows,
 * each stored in the table a TableAttribute names through a DBSet from the shared connection
 * provider. Both follow one pattern: before an in-use check, update or create, they set the
 * value's DBSet to their own, so the database work targets this lookup's table. Equality defers to
 * the base after null and reference checks.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using System;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public class EntityKeyedLookup : EntityMirrorLookup<EntityKeyedLookupValue>, IEquatable<EntityKeyedLookup>
    {
        public override Boolean LookupValueInUse(EnhancedLookupValue eLookupValue)
        {
            // ID -1 counts as not in use without a query; any other value must be an
            // EntityKeyedLookupValue, or the cast throws.
            if (eLookupValue.ID == -1)
                return false;
            EntityKeyedLookupValue val = (EntityKeyedLookupValue)eLookupValue;
            val.DBSet = this.DBSet;
            return val.IsInUse();
        }

        /// <summary>
        /// The initializer receives the value type and the table attribute, binding the new set to
        /// that table.
        /// </summary>
        public EntityKeyedLookup(TableAttribute ta) :
            base(new DBSet<EntityKeyedLookupValue>(SharedDAL.OM.ConnectionProvider, EntityDBInitializer.GetOrCreate(typeof(EntityKeyedLookupValue), SharedDAL.OM.ConnectionProvider.LanguageService, null, ta)))
        { }

        public override void Update(EntityKeyedLookupValue val)
        {
            val.DBSet = this.DBSet;
            base.Update(val);
        }

        /// <summary>
        /// The value is repointed before base.Create, which takes it by ref, so the returned value
        /// is whatever instance base.Create left in val.
        /// </summary>
        public override EntityKeyedLookupValue Create(ref EntityKeyedLookupValue val)
        {
            val.DBSet = this.DBSet;
            base.Create(ref val);
            return val;
        }

        #region Equality members
        public Boolean Equals(EntityKeyedLookup other)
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
            // The class is not sealed, so this exact type test keeps a subclass instance from ever
            // equaling an EntityKeyedLookup.
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((EntityKeyedLookup)obj);
        }

        public override Int32 GetHashCode()
        {
            // Scaling the base hash keeps equal lookups hashing alike, since equality also comes
            // from the base.
            return base.GetHashCode() * 397;
        }

        public static Boolean operator ==(EntityKeyedLookup left, EntityKeyedLookup right)
        {
            return Object.Equals(left, right);
        }

        public static Boolean operator !=(EntityKeyedLookup left, EntityKeyedLookup right)
        {
            return !Object.Equals(left, right);
        }
        #endregion
    }

    /// <summary>
    /// Same pattern as EntityKeyedLookup, applied to code-keyed values.
    /// </summary>
    public class EntityKeyedCodeLookup : EntityMirrorLookup<EntityKeyedCodeLookupValue>, IEquatable<EntityKeyedCodeLookup>
    {
        public override Boolean LookupValueInUse(EnhancedLookupValue eLookupValue)
        {
            // ID -1 is not in use; any other value must be an EntityKeyedCodeLookupValue, or the
            // cast throws.
            if (eLookupValue.ID == -1)
                return false;
            EntityKeyedCodeLookupValue val = (EntityKeyedCodeLookupValue)eLookupValue;
            val.DBSet = this.DBSet;
            return val.IsInUse();
        }

        public EntityKeyedCodeLookup(TableAttribute ta) :
            base(new DBSet<EntityKeyedCodeLookupValue>(SharedDAL.OM.ConnectionProvider, EntityDBInitializer.GetOrCreate(typeof(EntityKeyedCodeLookupValue), SharedDAL.OM.ConnectionProvider.LanguageService, null, ta)))
        { }

        public override void Update(EntityKeyedCodeLookupValue val)
        {
            val.DBSet = this.DBSet;
            base.Update(val);
        }

        public override EntityKeyedCodeLookupValue Create(ref EntityKeyedCodeLookupValue val)
        {
            val.DBSet = this.DBSet;
            base.Create(ref val);
            return val;
        }

        #region Equality members
        public Boolean Equals(EntityKeyedCodeLookup other)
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
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((EntityKeyedCodeLookup)obj);
        }

        public override Int32 GetHashCode()
        {
            return base.GetHashCode() * 397;
        }

        /// <summary>
        /// Object.Equals covers null on either side before calling the Equals override.
        /// </summary>
        public static Boolean operator ==(EntityKeyedCodeLookup left, EntityKeyedCodeLookup right)
        {
            return Object.Equals(left, right);
        }

        public static Boolean operator !=(EntityKeyedCodeLookup left, EntityKeyedCodeLookup right)
        {
            return !Object.Equals(left, right);
        }
        #endregion
    }
}
