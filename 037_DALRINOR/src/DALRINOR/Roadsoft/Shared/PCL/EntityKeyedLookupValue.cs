/*
 * A lookup value tied to an entity DBSet, whose Equals, hash and operators all defer to the base
 * class's equality, plus an in-use check that skips the ID -1 case.
 */
using System;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    [System.Diagnostics.DebuggerDisplay("Description={Description}, Abbreviation={Abbreviation}, ID={ID}")]
    public sealed class EntityKeyedLookupValue : BaseLookupValue<EntityKeyedLookupValue>, IEquatable<EntityKeyedLookupValue>
    {
        /// <summary>
        /// Widens the base DBSet accessor to internal so code in this assembly can read or replace
        /// it.
        /// </summary>
        internal IDBSet DBSet
        {
            get => base.DBSet;
            set => base.DBSet = value;
        }

        #region Structors

        /// <summary>
        /// Each instance built this way gets its own DBSet over the shared connection provider and
        /// its language service.
        /// </summary>
        public EntityKeyedLookupValue(int id, string description, string abbreviation)
            : base(new DBSet<EntityKeyedLookupValue>(SharedDAL.OM.ConnectionProvider, SharedDAL.OM.ConnectionProvider.LanguageService))
        {
            ID = id;
            this.Description = description;
            this.Abbreviation = abbreviation;
        }
        public static EntityKeyedLookupValue Undefined => UndefinedInternal;

        /// <summary>
        /// Default constructor to <see cref="EntityKeyedLookupValue"/>.
        /// </summary>
        public EntityKeyedLookupValue()
        {
        }

        /// <summary>
        /// ID -1 answers false without calling IsInUse; any other ID, including 0, goes to IsInUse.
        /// </summary>
        public bool LookupValueInUse()
        {
            // checks if its undefined
            if (ID == -1)
                return false;

            return IsInUse();
        }
        #endregion

        #region Equals
        public bool Equals(EntityKeyedLookupValue other)
        {
            return base.Equals((EntityKeyedLookupValue)other);
        }

        /// <summary>
        /// Null gives false and the same reference gives true before the type test; any object that
        /// is not an EntityKeyedLookupValue gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj is EntityKeyedLookupValue && Equals((EntityKeyedLookupValue)obj);
        }

        public override int GetHashCode()
        {
            // Values the base considers equal share a base hash, so they still hash alike after
            // the multiply.
            return base.GetHashCode() * 397;
        }

        /// <summary>
        /// object.Equals makes both operators null-safe: two nulls are equal, one null is not, and
        /// otherwise left.Equals(right) decides.
        /// </summary>
        public static bool operator ==(EntityKeyedLookupValue left, EntityKeyedLookupValue right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(EntityKeyedLookupValue left, EntityKeyedLookupValue right)
        {
            return !Equals(left, right);
        }
        #endregion
    }
}
