/*
 * Lookup value whose table is found by reflection over an entity type T: TRedirect names a
 * property of T, and that property's ForeignAttribute or ForeignLookupAttribute decides which
 * lookup table is used. The first read of Values builds one shared EntityHostedLookup for the
 * closed type pair, switches its DBSet to cached values, and subscribes the reading instance to
 * its Refreshed event. Later instances reuse that lookup and each subscribes once on its first
 * read.
 */
using System;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public sealed class EntityHostedLookupValue<T, TRedirect> : BaseLookupValue<EntityHostedLookupValue<T, TRedirect>>, IEquatable<EntityHostedLookupValue<T, TRedirect>>
        where TRedirect : EntityHostedLookupValue<T, TRedirect>.IPropertyNameRedirect, new()
    {
        public interface IPropertyNameRedirect
        {
            String PropertyName { get; }
        }

        /// <summary>
        /// Static in a generic class, so there is one per T and TRedirect pair, shared by all
        /// values of that pair.
        /// </summary>
        public static EntityHostedLookup<T, TRedirect> _Values;

        /// <summary>
        /// Per-instance flag so that each value adds its OnRefreshed handler only once.
        /// </summary>
        private Boolean _ListeningToRefreshed;
        public EntityHostedLookupValue(Int32 id, String description, String abbreviation) : base(new DBSet<EntityHostedLookupValue<T, TRedirect>>(SharedDAL.OM.ConnectionProvider, SharedDAL.OM.ConnectionProvider.LanguageService))
        {
            this.ID = id;
            Description = description;
            Abbreviation = abbreviation;
        }

        public EntityHostedLookupValue()
        { }

        public override IEnhancedLookup<EnhancedLookupValue> Values
        {
            get
            {
                if (_Values == null)
                {
                    TableAttribute table = typeof(T).GetTypeInfo().GetCustomAttribute<TableAttribute>();
                    TRedirect redirect = Activator.CreateInstance<TRedirect>();
                    // T must declare the property TRedirect names and give it one of the two
                    // attributes; a missing property, or one with neither attribute, leaves pi or
                    // lookupAtt null and the next access throws.
                    PropertyInfo pi = typeof(T).GetRuntimeProperty(redirect.PropertyName);
                    ForeignLookupAttribute lookupAtt = pi.GetCustomAttribute<ForeignLookupAttribute>();
                    ForeignAttribute foreignAtt = pi.GetCustomAttribute<ForeignAttribute>();
                    TableAttribute lookupTable = null;
                    if (foreignAtt == null)
                    {
                        // PursueProperty reads a TableAttribute from the property of a fresh T
                        // named by BriefLookupName. Otherwise the name is the entity table name
                        // plus BriefLookupName, so Sign and Type give SignType, in the same
                        // schema.
                        if (lookupAtt.PursueProperty)
                        {
                            Object instance = Activator.CreateInstance(typeof(T));
                            lookupTable = (TableAttribute)typeof(T).GetRuntimeProperty(lookupAtt.BriefLookupName).GetValue(instance);
                        }
                        else lookupTable = new TableAttribute(table.Name + lookupAtt.BriefLookupName, table.Schema) { IsDataCollectEditable = table.IsDataCollectEditable };
                    }
                    else lookupTable = foreignAtt.GetCustomForeignTable(typeof(T), pi);

                    _Values = new EntityHostedLookup<T, TRedirect>(lookupTable);
                    // Only the instance that builds the lookup takes its DBSet here; other values
                    // get it when the lookup's in-use, update or create calls assign it.
                    DBSet = _Values.DBSet;
                    _Values.DBSet.UseCachedValues = true;
                    _Values.Refreshed += OnRefreshed;
                    _ListeningToRefreshed = true;
                }
                else if (!this._ListeningToRefreshed)
                {
                    _Values.Refreshed += OnRefreshed;
                    _ListeningToRefreshed = true;
                }
                return _Values;
            }
        }

        private void OnRefreshed(Object sender, EventArgs e)
        {
            this.OnRefreshed();
        }

        /// <summary>
        /// Rehides the base DBSet with an internal setter so the lookup classes in this assembly
        /// can repoint a value.
        /// </summary>
        internal new IDBSet DBSet
        {
            get { return base.DBSet; }
            set { base.DBSet = value; }
        }
        public static EntityHostedLookupValue<T, TRedirect> Undefined { get { return UndefinedInternal; } }

        public Boolean LookupValueInUse()
        {
            // Same -1 rule as the lookup's own in-use check.
            if (this.ID == -1)
                return false;
            return base.IsInUse();
        }

        #region Equality Members

        public Boolean Equals(EntityHostedLookupValue<T, TRedirect> other)
        { return base.Equals(other); }
        public override Boolean Equals(Object obj)
        {
            if (ReferenceEquals(obj, null))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            return obj is EntityHostedLookupValue<T, TRedirect> && Equals((EntityHostedLookupValue<T, TRedirect>)obj);
        }
        public override Int32 GetHashCode()
        { return base.GetHashCode() * 397; }
        public static Boolean operator ==(EntityHostedLookupValue<T, TRedirect> left, EntityHostedLookupValue<T, TRedirect> right)
        { return Object.Equals(left, right); }
        public static Boolean operator !=(EntityHostedLookupValue<T, TRedirect> left, EntityHostedLookupValue<T, TRedirect> right)
        { return !Object.Equals(left, right); }

        #endregion
    }
}
