/*
 * Builds and caches the database metadata for a model class, reading its table, column, foreign
 * and lookup attributes to derive column maps, the primary key, relationship resolvers, foreign
 * keys and create/drop scripts through an ISQLLanguageService. Instances come from GetOrCreate or
 * CreateCustom, which look them up in a static cache keyed by language service, then model type,
 * then table name and schema. Most public getters call EnsureInitialized, which runs Initialize
 * once under one static lock shared by all instances. Initialize may in turn initialize base-type,
 * settings, custom-field and foreign initializers, and it records delegates to them in
 * DecodedTypes. Static helpers wrap an initializer in a DBSet used for queries and for seeding
 * lookup rows.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;

namespace DALRINOR.Entity.Storage {
    /// <summary>
    /// This class takes a type and initializes attributes about the type according to other custom atributes. The generated data is used by databases to correctly store models.
    /// </summary>
    [DebuggerDisplay("Entity={Table.Schema}.{Table.Name}")]
    public class EntityDBInitializer :

        IEntityDBInitializer,

        IEquatable<EntityDBInitializer> {
        /// <summary>
        /// Set only when an ancestor class carries its own TableAttribute and this table's
        /// inheritance rule is FlatForAll; otherwise it stays null and the inheritance walk ends at
        /// the first such ancestor.
        /// </summary>
        private EntityDBInitializer _BaseType;

        /// <summary>
        /// Maps a column name to its property; filled by Initialize, or directly by CreateCustom
        /// from the caller's map.
        /// </summary>
        private Dictionary<string, PropertyInfo> _ColNamePropInfo;

        private Dictionary<PropertyInfo, ColumnAttribute> _ColumnAttributes;
        private Dictionary<PropertyInfo, ViewCalculatedColumnAttribute> _ViewCalculatedColumnAttributes;

        /// <summary>
        /// Holds delegates rather than initializers, so a related initializer is read when the
        /// delegate is invoked, not when it is added.
        /// </summary>
        private List<Func<IEntityDBInitializer>> _DecodedTypes;
        private string _DropSqlScript;

        private List<PropertyInfo> _ForeignObjects;

        /// <summary>
        /// Keyed by constraint name and replaced with a new dictionary on every Initialize run; the
        /// first initializer stored under a name is kept.
        /// </summary>
        private ConcurrentDictionary<string, ForeignKeyInitializer> _FoundForeignKeys;
        /// <summary>
        /// Keyed by relationship name; the first resolver registered under a name wins, and later
        /// ones with the same name are dropped. This dictionary is not cleared between Initialize
        /// runs.
        /// </summary>
        private readonly Dictionary<string, IRelationshipResolver> _RelationshipResolvers = new Dictionary<string, IRelationshipResolver>();
        private readonly Dictionary<string, ForeignKeyAttribute> _ForeignKeys = new Dictionary<string, ForeignKeyAttribute>();

        private string _TableScript;

        public bool KeyIsIdentity { get; private set; }

        public List<IEntityDBInitializer> ManyToManyPropertyInitializers { get; } = new List<IEntityDBInitializer>();

        public List<JunctionTableDefinition> DefinedJunctionTables { get; } = new List<JunctionTableDefinition>();

        /// <summary>
        /// Records which other initializers host a foreign-key column pointing at this entity, with
        /// that column.
        /// </summary>
        private readonly Dictionary<IEntityDBInitializer, ColumnAttribute> _HostedOnEntities = new Dictionary<IEntityDBInitializer, ColumnAttribute>();

        private readonly Dictionary<CustomEntityRelationship, IRelationshipResolver> _CustomRelationships = new Dictionary<CustomEntityRelationship, IRelationshipResolver>();

        /// <summary>
        /// Throws for interfaces and for types with no TableAttribute when none is passed in. When
        /// the table asks for a settings or custom-fields table, a sibling initializer is created
        /// in the same schema with a suffixed name, e.g. table Order gives OrderSettings and
        /// OrderCustomFields.
        /// </summary>
        private EntityDBInitializer(Type modelType, TableInitializationAttribute initAttr, ISQLLanguageService languageService, TableAttribute tableAttr = null) {
            LanguageService = languageService;
            Type = modelType;
            if (Type.IsInterface) {
                throw new EntityConfigurationException("Cannot create entity db initializer for an interface: " + Type.FullName + ".");
            }

            // An explicit tableAttr wins over the class attribute, which lets one model type back
            // several tables, as DBSetSetting does for every settings table.
            Table = tableAttr ?? modelType.GetTypeInfo().GetCustomAttribute<TableAttribute>();
            if (Table == null) {
                string msg = "Missing: TableAttribute not found on " + modelType.FullName + ". Please specify the table to be used for the type.";
                throw new Exception(msg);
            }

            if (Table.IncludeSettingsTable) {
                // Both Include flags are forced to false so the settings initializer does not
                // create settings or custom-fields tables of its own; nesting stops after one
                // level.
                TableAttribute settingsTableAttribute = new TableAttribute(Table.Name + "Settings", Table.Schema) { IsDataCollectEditable = Table.IsDataCollectEditable, IncludeCustomFieldsTable = false, IncludeSettingsTable = false };
                SettingsInitializer = GetOrCreate(typeof(DBSetSetting), languageService, null, settingsTableAttribute);
            }

            if (Table.IncludeCustomFieldsTable) {
                TableAttribute cfTableAttribute = new TableAttribute(Table.Name + "CustomFields", Table.Schema) { IsDataCollectEditable = Table.IsDataCollectEditable, IncludeCustomFieldsTable = false, IncludeSettingsTable = false }; 
                CustomFieldsInitializer = GetOrCreate(typeof(CustomFieldTableInstance), languageService, null, cfTableAttribute);
            }

            if (Table == null) {
                throw new ArgumentException("TableAttribute not found: " + Type.FullName);
            }

            // Resolution order: the argument, then the attribute on the class, then a
            // default-constructed attribute, so TableInitAttribute is never null.
            if (initAttr == null) {
                initAttr = modelType.GetTypeInfo().GetCustomAttribute<TableInitializationAttribute>();
            }

            TableInitAttribute = initAttr ?? new TableInitializationAttribute();
        }

        public IEntityDBInitializer BaseInitializer {
            get {
                EnsureInitialized();
                return _BaseType;
            }
        }

        public Dictionary<string, PropertyInfo> ColNamePropInfo {
            get {
                EnsureInitialized();
                return _ColNamePropInfo;
            }
            private set => _ColNamePropInfo = value;
        }

        /// <summary>
        /// Unlike the other getters, initialization runs only when the map is null or empty, so a
        /// map supplied by CreateCustom is returned as is.
        /// </summary>
        public Dictionary<PropertyInfo, ColumnAttribute> ColumnAttributes {
            get {
                if (_ColumnAttributes == null || _ColumnAttributes.IsEmpty()) {
                    EnsureInitialized();
                }

                return _ColumnAttributes;
            }
            private set => _ColumnAttributes = value;
        }

        public Dictionary<PropertyInfo, ViewCalculatedColumnAttribute> ViewCalculatedColumnAttributes {
            get {
                EnsureInitialized();
                return _ViewCalculatedColumnAttributes;
            }
            private set => _ViewCalculatedColumnAttributes = value;
        }

        public string CreateEntityScript { get; private set; }

        public string CreateSqlScript {
            get {
                EnsureInitialized();
                return _TableScript;
            }
        }
        
        public IEntityDBInitializer CustomFieldsInitializer { get;} 

        public IEnumerable<Func<IEntityDBInitializer>> DecodedTypes {
            get {
                EnsureInitialized();
                return _DecodedTypes;
            }
        }

        public string DropSqlScript {
            get {
                EnsureInitialized();
                return _DropSqlScript;
            }
        }

        public IEnumerable<ForeignKeyAttribute> ForeignKeys {
            get {
                EnsureInitialized();
                return _ForeignKeys.Values;
            }
        }

        public ConcurrentDictionary<string, ForeignKeyInitializer> FoundForeignKeys {
            get {
                EnsureInitialized();
                return _FoundForeignKeys;
            }
        }

        /// <summary>
        /// Reading BaseInitializer triggers initialization, so this property does too.
        /// </summary>
        public bool HasBaseTypeTables => BaseInitializer != null;

        public bool IsInitialized { get; private set; }

        public bool IsInitializing { get; private set; }

        public bool InitializationFailed { get; private set; }

        public KeyAttribute Key { get; }

        public KeyValuePair<PropertyInfo, ColumnAttribute> KeyPair { get; private set; }

        /// <summary>
        /// Hack for sidewalk module hybrid, do not use.
        /// </summary>
        [Obsolete("Hack for sidewalk module hybrid, do not use.")]
        public List<IRelationshipResolver> RemoveJunctionTableForeignRelationships() {
            // ToList takes a snapshot first, because removing entries while enumerating the
            // dictionary's values would throw. The removed resolvers are returned to the caller.
            var ret = RelationshipResolvers.Where(kvp => kvp.RelData.HasJunctionTable).ToList();

            foreach (var removal in ret) {
                _RelationshipResolvers.Remove(removal.InputData.RelationshipName);
            }
            return ret;
        }

        public IReadOnlyDictionary<PropertyInfo, ColumnAttribute> PrimaryKey { get; private set; }

        /// <summary>
        /// PrimaryKey is assigned only in Initialize, from the single parsed key pair.
        /// </summary>
        public bool IsCompositeKey => PrimaryKey.Count > 1;

        public IEnumerable<IRelationshipResolver> RelationshipResolvers {
            get {
                EnsureInitialized();
                return _RelationshipResolvers.Values;
            }
        }

        public IEntityDBInitializer SettingsInitializer { get; private set; }
        public TableAttribute Table { get; }

        public TableInitializationAttribute TableInitAttribute { get; private set; }

        public string TableKey {
            get {
                EnsureInitialized();
                return LanguageService.TableKey(Table);
            }
        }

        public Type Type { get; private set; }

        /// <summary>
        /// Models implementing IDatabaseEntity get a DBSet&lt;T&gt;, all others a
        /// DBContextSet&lt;T&gt;; the closed generic type is created by reflection and must have a
        /// constructor taking the connection provider, language service and initializer, or
        /// Activator throws.
        /// </summary>
        public static IDBSetInternal CreateInternalDBSet(IDBConnectionProvider connectionProvider, ISQLLanguageService languageProvider, IEntityDBInitializer initializer) {
            Type dbSetType;
            if (initializer.Type.GetTypeInfo().ImplementedInterfaces.Any(iFace => iFace == typeof(IDatabaseEntity))) {
                dbSetType = typeof(DBSet<>).GetTypeInfo().MakeGenericType(initializer.Type);
            } else {
                dbSetType = typeof(DBContextSet<>).GetTypeInfo().MakeGenericType(initializer.Type);
            }

            IDBSetInternal dbSetInstance = (IDBSetInternal)Activator.CreateInstance(dbSetType, connectionProvider, languageProvider, initializer);
            return dbSetInstance;
        }

        [Obsolete("Use LanguageService implementation")]
        public static IDBSet CreateDBSet(IDBConnectionProvider connectionProvider, EntityDBInitializer initializer) {
            // The cast throws InvalidCastException when the provider's language service does not
            // implement ISQLLanguageService.
            ISQLLanguageService languageService = (ISQLLanguageService)connectionProvider.LanguageService;
            return CreateInternalDBSet(connectionProvider, languageService, initializer);
        }

        public static IDBSet CreateDBSet(IDBConnectionProvider connectionProvider, ISQLLanguageService languageService, IEntityDBInitializer initializer) {
            return CreateInternalDBSet(connectionProvider, languageService, initializer);
        }

        /// <summary>
        /// Creates empty buckets on first access, so the caller always gets a list; that list is
        /// the cached one, and callers add new initializers to it directly.
        /// </summary>
        private static List<EntityDBInitializer> GetInitializerList(ISQLLanguageService languageService, Type modelType) {
            List<EntityDBInitializer> matchingInitializers;
            Dictionary<Type, List<EntityDBInitializer>> languageInitializers;
            if (!_DBInitializers.TryGetValue(languageService, out languageInitializers)) {
                languageInitializers = new Dictionary<Type, List<EntityDBInitializer>>();
                _DBInitializers.Add(languageService, languageInitializers);
            }

            if (!languageInitializers.TryGetValue(modelType, out matchingInitializers)) {
                matchingInitializers = new List<EntityDBInitializer>();
                languageInitializers.Add(modelType, matchingInitializers);
            }

            return matchingInitializers;
        }

        /// <summary>
        /// With a custom table attribute, the cached initializer must match table name and schema;
        /// without one, the first cached initializer for the type is returned, whatever its table.
        /// A non-null initAttr replaces the attribute even on an initializer that was already
        /// cached.
        /// </summary>
        public static EntityDBInitializer GetOrCreate(Type modelType, ISQLLanguageService languageService, TableInitializationAttribute initAttr = null, TableAttribute customtableAttribute = null) {
            List<EntityDBInitializer> matchingInitializers = GetInitializerList(languageService, modelType);

            EntityDBInitializer ret;
            if (customtableAttribute != null) {
                ret = matchingInitializers.FirstOrDefault(edbi => edbi.Table.Name == customtableAttribute.Name && edbi.Table.Schema == customtableAttribute.Schema);
            } else {
                ret = matchingInitializers.FirstOrDefault();
            }

            if (ret == null) {
                ret = new EntityDBInitializer(modelType, initAttr, languageService, customtableAttribute);
                matchingInitializers.Add(ret);
            }

            if (initAttr != null) {
                ret.TableInitAttribute = initAttr;
            }

            return ret;
        }

        /// <summary>
        /// Builds an initializer from a caller-supplied property-to-column map instead of parsing
        /// the type. Marking it initialized stops EnsureInitialized from ever running Initialize
        /// for it, so scripts, key and relationships stay unset; a cached match keeps its existing
        /// map and ignores propCols.
        /// </summary>
        internal static EntityDBInitializer CreateCustom(Type modelType, ISQLLanguageService languageService, TableAttribute tableAttribute, Dictionary<PropertyInfo, ColumnAttribute> propCols) {
            List<EntityDBInitializer> matchingInitializers = GetInitializerList(languageService, modelType);

            EntityDBInitializer ret;
            if (tableAttribute != null) {
                ret = matchingInitializers.FirstOrDefault(edbi => edbi.Table.Name == tableAttribute.Name && edbi.Table.Schema == tableAttribute.Schema);
            } else {
                ret = matchingInitializers.FirstOrDefault();
            }

            if (ret == null) {
                ret = new EntityDBInitializer(modelType, null, languageService, tableAttribute);
                matchingInitializers.Add(ret);
                ret._ColumnAttributes = new Dictionary<PropertyInfo, ColumnAttribute>();
                ret._ColNamePropInfo = new Dictionary<string, PropertyInfo>();
            
                foreach (var kvp in propCols) {
                    ret._ColumnAttributes.Add(kvp.Key, kvp.Value);
                    // Dictionary.Add throws ArgumentException if two entries share a column name
                    // or a property.
                    ret._ColNamePropInfo.Add(kvp.Value.Name, kvp.Key);
                }
            }

            ret.IsInitialized = true;
            return ret;
        }

        /// <summary>
        /// Builds one resolver per foreign property. A TableSource other than Default asks the
        /// attribute for a custom foreign table; otherwise the resolver chooses the foreign table
        /// itself.
        /// </summary>
        private void BuildForeignTypeDBRelationship(PropertyInfo foreignPi) {
            ForeignAttribute fKeyAttribute = foreignPi.GetCustomAttribute<ForeignAttribute>();

            TableAttribute customTableAttribute = null;

            if (fKeyAttribute.TableSource != ForeignAttribute.TableAttributeSource.Default) {
                customTableAttribute = fKeyAttribute.GetCustomForeignTable(Type, foreignPi);
            }

            IRelationshipResolver relRes = RelationshipResolver.GetResolver(fKeyAttribute, foreignPi, this, LanguageService, customTableAttribute);
            relRes.EnsureInitialized();
            
            if (!_RelationshipResolvers.ContainsKey(relRes.InputData.RelationshipName)) {
                _RelationshipResolvers.Add(relRes.InputData.RelationshipName, relRes);
            }
            
            // The IsInitializing check keeps this from re-entering an initializer that is still
            // running further up the same call chain; the lock is reentrant, so that would
            // recurse. Reading DecodedTypes initializes the foreign initializer before its list is
            // copied.
            if (!relRes.ForeignInitializer.IsInitializing && !relRes.ForeignInitializer.IsInitialized && relRes.ForeignInitializer.DecodedTypes.Any()) {
                _DecodedTypes.AddRange(relRes.ForeignInitializer.DecodedTypes);
            }
            
            // The lambda captures relRes, so ForeignInitializer is read each time the delegate
            // runs.
            _DecodedTypes.Add(() => relRes.ForeignInitializer);
        }

        public void EnsureForeignKeyExists(ForeignKeyAttribute fKey) {
        }

        public ISQLLanguageService LanguageService { get; }

        /// <summary>
        /// Returns at once after an earlier failure, leaving the fields unset. The check is
        /// repeated inside the lock so that concurrent callers initialize only once. Because the
        /// static lock is a Monitor, the same thread can re-enter it when Initialize initializes
        /// related entities.
        /// </summary>
        public void EnsureInitialized() {
            if (InitializationFailed) return;

            lock (_InitializeLock) {
                if (IsInitialized || InitializationFailed) {
                    return;
                }

                IsInitializing = true;
                try {
                    Initialize(Type);
                } catch (Exception ex) {
                    InitializationFailed = true;
                    // Any failure while parsing, building relationships or checking the default
                    // instance is wrapped here, and InitializationFailed stops later attempts.
                    throw new EntityConfigurationException("Entity Initializer Failed To Be Created.", ex);
                }
                IsInitialized = true;
                IsInitializing = false;
            }
        }


        /// <summary>Indicates whether the current object is equal to another object of the same type.</summary>
        /// <returns>true if the current object is equal to the <paramref name="other" /> parameter; otherwise, false.</returns>
        /// <param name="other">An object to compare with this object.</param>
        public bool Equals(EntityDBInitializer other) {
            // The cast to object avoids the overloaded == operator, which calls Equals and would
            // recurse.
            if ((object)other == null) return false;
            if (ReferenceEquals(this, other)) return true;

            // Two initializers are equal when they share the same Table and model Type, matching
            // the cache key of table plus type.
            return Table == other.Table && Type == other.Type;
        }

        /// <summary>Determines whether the specified object is equal to the current object.</summary>
        /// <returns>true if the specified object  is equal to the current object; otherwise, false.</returns>
        /// <param name="obj">The object to compare with the current object. </param>
        public override bool Equals(object obj) {
            if (obj == null) {
                return false;
            }

            if (ReferenceEquals(this, obj)) {
                return true;
            }

            // Requires the exact same runtime type, so an instance of a derived class never equals
            // one of this class.
            if (obj.GetType() != GetType()) {
                return false;
            }

            return Equals((EntityDBInitializer)obj);
        }

        public void ForInheritanceChain(Action<IEntityDBInitializer> action) {
            // Walks from this initializer up through each BaseInitializer until null; each step
            // triggers initialization of that level.
            for (IEntityDBInitializer cur = this; cur != null; cur = cur.BaseInitializer) {
                action.Invoke(cur);
            }
        }

        /// <summary>
        /// Folds over the chain: def is passed to each level in turn, e.g. a counter that adds 1
        /// per level returns 2 for an entity with one tabled base.
        /// </summary>
        public T ForInheritanceChain<T>(Func<IEntityDBInitializer, T, T> action, T def) {
            for (IEntityDBInitializer cur = this; cur != null; cur = cur.BaseInitializer) {
                def = action.Invoke(cur, def);
            }

            return def;
        }

        public void ForInheritanceChainAndForeignRelationships<T>(Func<IEntityDBInitializer, IRelationshipResolver, T, T> action, T def, IRelationshipResolver relationship = null) {
            // The public entry starts with an empty visit history.
            ForInheritanceChainAndForeignRelationships(action, def, relationship, new List<IEntityDBInitializer>());
        }

        /// <summary>
        /// Depth-first walk of the base chain and, at each level, every foreign initializer reached
        /// through a relationship. The history list stops cycles; each branch gets its own copy, so
        /// an entity reachable by two separate paths is visited once per path. Branches start again
        /// from def, and their results are not merged into ret.
        /// </summary>
        private void ForInheritanceChainAndForeignRelationships<T>(Func<IEntityDBInitializer, IRelationshipResolver, T, T> action, T def, IRelationshipResolver relationship, List<IEntityDBInitializer> history) {
            IEntityDBInitializer cur = this;
            var ret = def;
            while (cur != null) {
                if (history.Contains(cur)) break;

                history.Add(cur);
                ret = action.Invoke(cur, relationship, ret);
                foreach (var rr in cur.RelationshipResolvers) {
                    if (!history.Contains(rr.ForeignInitializer)) {
                        var foreignEntity = rr.ForeignInitializer as EntityDBInitializer;
                        if (foreignEntity != null) {
                            foreignEntity.ForInheritanceChainAndForeignRelationships(action, def, rr, new List<IEntityDBInitializer>(history));
                        } else {
                            // A foreign initializer of another class is walked through its public
                            // overload, which starts a fresh history.
                            rr.ForeignInitializer.ForInheritanceChainAndForeignRelationships(action, def, rr);
                        }
                    }
                }
                cur = cur.BaseInitializer;
            }
        }

        /// <summary>
        /// Hashes only the Table, which equal instances share, so it stays consistent with Equals.
        /// </summary>
        public override int GetHashCode() {
            return Table != null ? Table.GetHashCode() : 0;
        }

        /// <summary>
        /// Resets the per-run collections, links a tabled base class, parses the type's columns,
        /// builds table and drop scripts, builds foreign and lookup relationships, checks that a
        /// fresh instance has non-null columns and collections, wires the custom-fields table, and
        /// finally builds the entity script.
        /// </summary>
        private void Initialize(Type type) {
            KeyValuePair<PropertyInfo, ColumnAttribute> primaryKey = new KeyValuePair<PropertyInfo, ColumnAttribute>(null, null);

            Dictionary<PropertyInfo, ColumnAttribute> colAttrPropDict = new Dictionary<PropertyInfo, ColumnAttribute>();
            Dictionary<string, PropertyInfo> colNamePropDict = new Dictionary<string, PropertyInfo>();
            Dictionary<string, ColumnAttribute> consName_ColAttrDict = new Dictionary<string, ColumnAttribute>();
            Dictionary<PropertyInfo, ViewCalculatedColumnAttribute> viewCalculatedAttributes = new Dictionary<PropertyInfo, ViewCalculatedColumnAttribute>();

            List<PropertyInfo> foreignObjs = new List<PropertyInfo>();
            List<PropertyInfo> lookupObjs = new List<PropertyInfo>();
            bool dumpTable = true;

            bool keyIsIdentity;

            _FoundForeignKeys = new ConcurrentDictionary<string, ForeignKeyInitializer>();
            _DecodedTypes = new List<Func<IEntityDBInitializer>>();

            // The settings and custom-fields initializers are listed first in DecodedTypes. The
            // custom-fields delegate sits inside the settings check, so it is added only when a
            // settings initializer exists.
            if (SettingsInitializer != null) {
                _DecodedTypes.Add(() => SettingsInitializer);
                if (CustomFieldsInitializer != null) {
                    _DecodedTypes.Add(() => CustomFieldsInitializer);
                }
            }

            // Example: for Car : Vehicle : object with a TableAttribute on Vehicle and FlatForAll
            // on Car's table, Vehicle gets its own initializer, becomes _BaseType, and a key from
            // Car's table to Vehicle's key is recorded. If Vehicle had no table, currentType moves
            // to Vehicle, whose base is object, and the loop ends.
            bool moreTypes = type.GetTypeInfo().BaseType != typeof(object);
            Type currentType = type;
            while (moreTypes) {
                // Passing false reads only the attribute declared on that base class, not one
                // inherited from further up.
                TableAttribute baseTable = currentType.GetTypeInfo().BaseType.GetTypeInfo().GetCustomAttribute<TableAttribute>(false);
                if (currentType.GetTypeInfo().BaseType != typeof(object) && Table.Inheritance == TableAttribute.InheritanceRule.FlatForAll && baseTable != null) {
                    Trace.WriteLine(currentType.FullName + " will get a table created for it's base " + type.GetTypeInfo().BaseType);
                    var childTable = GetOrCreate(currentType.GetTypeInfo().BaseType, LanguageService);
                    // The base table is initialized first, because its key pair is needed for the
                    // foreign key below.
                    childTable.EnsureInitialized();
                    _DecodedTypes.Add(() => childTable);
                    _BaseType = childTable;

                    dumpTable = false;

                    // The source ties this table, by the base key property's name, to the base
                    // table's key column.
                    ForeignKeySource dtForeignKeySource = new ForeignKeySource(Table, childTable.KeyPair.Key.Name, childTable.Table, childTable.KeyPair.Value);
                    ForeignKeyInitializer fkInitializer = new ForeignKeyInitializer(dtForeignKeySource, LanguageService);

                    // The existing-value factory keeps the first initializer if the name is
                    // already present.
                    if (!_FoundForeignKeys.ContainsKey(fkInitializer.ConstraintName)) {
                        _FoundForeignKeys.AddOrUpdate(fkInitializer.ConstraintName, fkInitializer, (key, existValue) => existValue);
                    }

                    // Only the nearest tabled ancestor is linked; its own Initialize links any
                    // further ancestors.
                    moreTypes = false;
                    break;
                } else {
                    currentType = currentType.GetTypeInfo().BaseType;
                    moreTypes = currentType.GetTypeInfo().BaseType != typeof(object);
                }
            }

            // The parser fills the dictionaries and lists passed in and returns the key and
            // identity flag; dumpTable is false when a base table was linked.
            EntityMirrorParser.ParseEntityDefinition(
                type,
                out primaryKey,
                colAttrPropDict, colNamePropDict, consName_ColAttrDict,
                out keyIsIdentity, foreignObjs, dumpTable, lookupObjs, viewCalculatedAttributes);

            KeyPair = primaryKey;
            PrimaryKey = new Dictionary<PropertyInfo, ColumnAttribute>() {
                { primaryKey.Key, primaryKey.Value },
            };
            
            _ColumnAttributes = colAttrPropDict;
            _ViewCalculatedColumnAttributes = viewCalculatedAttributes;
            _ColNamePropInfo = colNamePropDict;
            KeyIsIdentity = keyIsIdentity;
            _ForeignObjects = foreignObjs;
            // The base initializer and dumpTable go to the language service so a derived table's
            // script can depend on its base table.
            _TableScript = LanguageService.CreateTable(Table, colAttrPropDict, primaryKey, _BaseType, dumpTable);
            _DropSqlScript = LanguageService.DropTable(Table);

            // Needs a public parameterless constructor; Activator's exception is wrapped by
            // EnsureInitialized. The instance is used only for the default-value checks below.
            object tempInstance = Activator.CreateInstance(type);

            foreach (var foreignPi in foreignObjs)
            {
                BuildForeignTypeDBRelationship(foreignPi);
            }


            foreach (var foreignPi in lookupObjs)
            {
                ForeignLookupAttribute foreignLookupAttr;
                TableAttribute tAttr;
                string correctLookupSchema;
                ForeignAttribute foreignAttr;

                // Every lookup property must already hold a value on a newly constructed model.
                if (foreignPi.GetValue(tempInstance) == null)
                {
                    string msg = foreignPi.Name + " on " + type.FullName + " must be set to a value.";
                    throw new EntityConfigurationException(msg);
                }

                foreignLookupAttr = foreignPi.GetCustomAttribute<ForeignLookupAttribute>();
                // With PursueProperty, the lookup table's TableAttribute is read from the instance
                // property named by BriefLookupName. Otherwise the name is TableName, or this
                // table's name plus BriefLookupName (Order plus Status gives OrderStatus), in this
                // table's schema.
                if (foreignLookupAttr.PursueProperty)
                {
                    var pi = type.GetRuntimeProperty(foreignLookupAttr.BriefLookupName);
                    var tableAttrAsObject = pi.GetValue(tempInstance);
                    tAttr = (TableAttribute)tableAttrAsObject;
                }
                else
                {
                    string correctLookupName = foreignLookupAttr.TableName ?? Table.Name + foreignLookupAttr.BriefLookupName;
                    tAttr = new TableAttribute(correctLookupName, Table.Schema) { IncludeSettingsTable = false, IncludeCustomFieldsTable = false };

                }
                correctLookupSchema = "E1A09AE8-FE26-44FE-A0C4-1B6F322A9051";
                // The same fixed first argument is used for every lookup; the foreign column name
                // comes from the lookup attribute.
                foreignAttr = new ForeignAttribute(correctLookupSchema, foreignPi.Name) { OneToOneForeignColumnName = foreignLookupAttr.ForeignColumnName };

                IRelationshipResolver relRes = RelationshipResolver.GetResolver(foreignAttr, foreignPi, this, LanguageService, tAttr);
                relRes.EnsureInitialized();
                if (!_RelationshipResolvers.ContainsKey(relRes.InputData.RelationshipName))
                {
                    _RelationshipResolvers.Add(relRes.InputData.RelationshipName, relRes);
                }

                _DecodedTypes.Add(() => relRes.ForeignInitializer);
            }

            // Covers every registered resolver, including ones from custom relationships or
            // earlier runs. Non-custom collection relationships must be non-null on a fresh
            // instance, so model constructors have to create their collections.
            foreach (var rr in _RelationshipResolvers.Values) {
                rr.EnsureInitialized();
                if (rr.IsCollection && !rr.InputData.IsCustomRelationship && rr.GetRelationshipValue((IEntityModel)tempInstance) == null) {
                    string msg = rr.InputData.RelationshipName + " on " + type.FullName + " must be set to a value.";
                    throw new EntityConfigurationException(msg);
                }
            }

            // Every mapped column property must be non-null on a fresh instance; for reference
            // types such as strings, the constructor must supply a default.
            foreach (var key in colAttrPropDict.Keys) {
                if (key.GetValue(tempInstance) == null) {
                    string msg = key.Name + " on " + type.FullName + " must be set to a value.";
                    throw new EntityConfigurationException(msg);
                }
            }

            if (tempInstance is IDisposable) {
                ((IDisposable)tempInstance).Dispose();
            }

            // The custom-fields table gets a foreign key from its own key column to this table's
            // key column.
            if (CustomFieldsInitializer != null) {
                CustomFieldsInitializer.EnsureInitialized();
                string foreignKeyName = CustomFieldsInitializer.KeyPair.Value.Name;
                
                ForeignKeySource fKeySource = new ForeignKeySource(CustomFieldsInitializer.Table, foreignKeyName, Table, KeyPair.Value);
                ForeignKeyInitializer fkInit = new ForeignKeyInitializer(fKeySource, LanguageService);
                // A constraint name already present keeps its first initializer.
                CustomFieldsInitializer.FoundForeignKeys.AddOrUpdate(fkInit.ConstraintName, fkInit, (key, existingValue) => existingValue);
                
                ((EntityDBInitializer)CustomFieldsInitializer)._TableScript += Environment.NewLine;
                
                // Skipped when the language service's class is named SQLiteLanguageService,
                // because the appended block is T-SQL using sys.objects. It adds a unique
                // constraint on that key column, so each host row has at most one custom-fields
                // row; e.g. schema dbo, table OrderCustomFields, key ID gives
                // U_dbo_OrderCustomFields_ID.
                if (((object)LanguageService).GetType().Name != "SQLiteLanguageService") {
                    ((EntityDBInitializer)CustomFieldsInitializer)._TableScript += 
                        "IF NOT EXISTS (SELECT * FROM sys.objects \r\n                  WHERE object_id = OBJECT_ID(N'[" + CustomFieldsInitializer.Table.Schema +
                        "].[U_" + CustomFieldsInitializer.Table.Schema + "_" + CustomFieldsInitializer.Table.Name + "_" + foreignKeyName + "]'))\r\n                  BEGIN\r\n                     ALTER TABLE " + CustomFieldsInitializer.TableKey + " ADD CONSTRAINT [U_" + CustomFieldsInitializer.Table.Schema + "_" + CustomFieldsInitializer.Table.Name + "_" + foreignKeyName + "] UNIQUE(" + foreignKeyName + ");" +
                        "\r\n                  END";
                }

            }

            // Set before CreateEntity so that getters it calls on this instance return immediately
            // instead of re-entering Initialize.
            IsInitialized = true;
            CreateEntityScript = LanguageService.CreateEntity(this);
            // Only the scripts are blanked; the column, key and relationship metadata stay
            // available.
            if (TableInitAttribute.SkipSchemaChanges || !Table.InitializeDBContext) {
                //unset scripts from initializer
                _TableScript = "";
                _DropSqlScript = "";
                CreateEntityScript = "";
            }
        }

        /// <summary>
        /// Only for LookupValue subtypes: all rows are read once, and each seed value whose ID is
        /// not among them is created. Any error is rethrown with the model type's name.
        /// </summary>
        internal void SeedData(IDBConnectionProvider connectionProvider, DBContext dbContext) {
            ISQLLanguageService sqlLanguageService = (ISQLLanguageService)connectionProvider.LanguageService;
            //seed the database
            if (typeof(LookupValue).GetTypeInfo().IsAssignableFrom(Type.GetTypeInfo())) {
                try {
                    LookupValue tempVal = (LookupValue)Activator.CreateInstance(Type);
                    IDBSetInternal lookupDBContextSet = CreateInternalDBSet(connectionProvider, sqlLanguageService, this);
                    lookupDBContextSet.DBContext = dbContext;

                    var lookupEntries = lookupDBContextSet.Retrieve();

                    foreach (LookupValue seedValue in tempVal.SeedValues()) {
                        bool exists = lookupEntries.Any(ob => ((IEntityModel)ob).ID == seedValue.ID);
                        if (exists) continue;

                        lookupDBContextSet.Create(seedValue, true);
                    }
                } catch (Exception ex) {
                    throw new Exception("Error trying to seed lookup: " + Type.FullName, ex);
                }
            }
        }

        /// <summary>
        /// The static object.Equals handles nulls and identical references before calling the
        /// overridden Equals.
        /// </summary>
        public static bool operator ==(EntityDBInitializer left, EntityDBInitializer right) {
            return Equals(left, right);
        }

        public static bool operator !=(EntityDBInitializer left, EntityDBInitializer right) {
            return !Equals(left, right);
        }

        /// <summary>
        /// Returns false when the property is not declared on Type or one of its ancestors.
        /// Matching is by property name, not PropertyInfo identity. Without a direct column or a
        /// matching host-side relationship, NotImplementedException is thrown instead of returning
        /// false.
        /// </summary>
        public bool TryGetColumn(PropertyInfo propInfo, out ColumnAttribute col) {
            col = null;

            if (InfoIsOnType(propInfo)) {

                var direct = ColumnAttributes.Where(kvp => kvp.Key.Name == propInfo.Name);
                if (direct.Any()) {
                    col = direct.First().Value;
                    return true;
                }

                // Without a direct column, the first column of the property's relationship is
                // returned when its foreign columns sit in the host table.
                foreach (var rr in RelationshipResolvers.Where(rr => rr.RelData.HasForeignColumnsInHostTable && (rr.InputData.RelationshipName == propInfo.Name || rr.InputData.RelationshipName == propInfo.GetCustomAttribute<ForeignAttribute>()?.RelationshipName))) {
                    // Only single-column foreign keys are supported; a composite foreign key
                    // throws.
                    if (rr.ForeignInitializer.IsCompositeKey) {
                        throw new NotImplementedException("Composite keys are not operational yet.");
                    }

                    col = rr.RelData.RelationshipColumns.First();
                    return true;
                }

                if (col == null) {
                    throw new NotImplementedException(); 
                }
            }

            col = null;
            return false;
        }

        /// <summary>
        /// Needs a ForeignAttribute on the property. The attribute's relationship name is tried
        /// first, then the property name, which matches resolvers registered under the property
        /// name.
        /// </summary>
        public bool TryGetRelationship(PropertyInfo propertyInfo, out IRelationshipResolver resolver) {
            ForeignAttribute fa = propertyInfo.GetCustomAttribute<ForeignAttribute>();
            if (fa == null) {
                resolver = null;
                return false;
            }
            resolver = RelationshipResolvers.FirstOrDefault(kvp => kvp.InputData.RelationshipName == fa.RelationshipName);
            if (resolver == null)
            {
                resolver = RelationshipResolvers.FirstOrDefault(kvp => kvp.InputData.RelationshipName == propertyInfo.Name);
            }
            return resolver != null;
        }

        public IReadOnlyDictionary<IEntityDBInitializer, ColumnAttribute> ForeignColumns => _HostedOnEntities;

        public void AddHostRelationshipMembership(string relationshipName, ColumnAttribute foreignKeyCa, IEntityDBInitializer entityInitializer) {
            // Dictionary.Add throws if the same entity initializer is registered twice.
            _HostedOnEntities.Add(entityInitializer, foreignKeyCa);
        }

        public bool HasHostRelationshipMembership(IEntityDBInitializer entityMetaData) {
            return _HostedOnEntities.ContainsKey(entityMetaData);
        }



        /// <summary>
        /// True when the property is declared on Type or any of its base classes, walking up to
        /// object.
        /// </summary>
        private bool InfoIsOnType(PropertyInfo propInfo) {
            Type declaringType = propInfo.DeclaringType;

            for (Type current = Type; current != null; current = current.GetTypeInfo().BaseType) {
                if (current == declaringType) return true;
            }

            return false;
        }

        public bool HasForeignRelationshipWith(EntityDBInitializer dbSetEntityInitializer, out IRelationshipResolver foreign) {
            // Compares each resolver's foreign initializer with the given one using ==, so the
            // first resolver pointing at it wins.
            foreign = RelationshipResolvers.FirstOrDefault(fr => fr.RelData.ForeignInitializer == dbSetEntityInitializer);
            return foreign != null;
        }

        public string CreateAlterTableToAddColumnSQL(PropertyInfo propInfo) {
            ColumnAttribute ca;

            string ret = "";
            // First throws if no custom type matches the property's type; the match supplies the
            // default value for the new column.
            var customType = CustomType.TypeValues.First(ct => propInfo.PropertyType.IsImplementationOf(ct.ImitationType) || propInfo.PropertyType == ct.ImitationType);
            if (InfoIsOnType(propInfo)) {
                var direct = ColumnAttributes.Where(kvp => kvp.Key.Name == propInfo.Name);
                if (direct.Any()) {
                    ca = direct.First().Value;

                    // A direct column becomes an ALTER TABLE ADD COLUMN script with the custom
                    // type's default value.
                    ret = LanguageService.CreateAlterTableAddColumn(Table, ca, customType.DefaultValue);
                } else {

                    // Without a direct column, ret is replaced on each matching resolver, so the
                    // result is the CreateRelationship query of the last match, and a
                    // host-in-foreign match from the second loop takes precedence.
                    foreach (var rr in RelationshipResolvers.Where(rr => rr.RelData.HasForeignColumnsInHostTable)) {
                        if (rr.RelData.ForeignInitializer.IsCompositeKey) {
                            throw new NotImplementedException();
                        }

                        ca = rr.RelData.RelationshipColumns.First();

                        ret = Environment.NewLine + rr.RelData.Queries.CreateRelationship;
                    }

                    foreach (var rr in RelationshipResolvers.Where(rr => rr.RelData.HasHostColumnsInForeignTable)) {
                        if (rr.RelData.ForeignInitializer.IsCompositeKey) {
                            throw new NotImplementedException();
                        }

                        ca = rr.RelData.RelationshipColumns.First();
                        ret = Environment.NewLine + rr.RelData.Queries.CreateRelationship;

                    }
                }
            } else {
                // Properties not declared on Type or its ancestors are refused outright.
                throw new NotImplementedException("Cannot create script if property info is not on type.");
            }

            return ret;
        }

        public IReadOnlyDictionary<CustomEntityRelationship, IRelationshipResolver> CustomRelationships => _CustomRelationships;

        /// <summary>
        /// Registers the resolver once per relationship name. Clearing IsInitialized makes the next
        /// getter run Initialize again, rebuilding scripts and keys while keeping the registered
        /// resolvers.
        /// </summary>
        internal void LoadCustomRelationship(CustomEntityRelationship rel, RelationshipResolverAll relResolver) {
            if (!_RelationshipResolvers.ContainsKey(rel.RelationshipName)) {
                _RelationshipResolvers.Add(rel.RelationshipName, relResolver);
                _CustomRelationships.Add(rel, relResolver);
            }
            IsInitialized = false;
            IsInitializing = false;
        }

        /// <summary>
        /// Existing initializers keep working, but later GetOrCreate calls build new ones.
        /// </summary>
        public static void ClearCache() {
            _DBInitializers.Clear();
        }

        /// <summary>
        /// Cache nesting: language service, then model type, then a list told apart by table name
        /// and schema.
        /// </summary>
        private static readonly Dictionary<ISQLLanguageService, Dictionary<Type, List<EntityDBInitializer>>> _DBInitializers
            = new Dictionary<ISQLLanguageService, Dictionary<Type, List<EntityDBInitializer>>>();

        /// <summary>
        /// A single lock for all instances, so only one initialization runs at a time across the
        /// whole cache.
        /// </summary>
        private static readonly object _InitializeLock = new object();

        /// <summary>
        /// Unlike TableKey, this formats schema and name itself and does not trigger
        /// initialization.
        /// </summary>
        public string DataSetTableName => Table.Schema + "." + Table.Name;
    }
}
