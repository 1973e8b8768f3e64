/*
 * Keeps a process-wide registry of entity-mirror module providers and drives the creation and
 * version upgrade of their database objects. Registration sorts each provider, keyed by its
 * runtime type, into one of two sets: those whose first map shape table already exists in the
 * database, and those still to be created. Initialize creates and seeds the databases of the new
 * set only once per process and hands their module managers to the plugin loader. It then either
 * stamps the stored EMVersion with the release version or, when some providers were already
 * present, upgrades their schemas and their filter, legend and label fields inside one
 * transaction. The instance members only forward to static ones, so every instance shares one
 * state, and providers have to be registered before the first Initialize for their databases to be
 * created.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    /// <summary>
    /// The explicit interface members below forward to the static methods, so callers holding the
    /// interface and callers using the class directly read and change the same static dictionaries
    /// and flag.
    /// </summary>
    public class EntityMirrorModuleProviderManager : IEntityMirroModuleProviderManager
    {
        /// <summary>
        /// Every registered provider, keyed by its runtime type, whether or not its database
        /// objects existed at registration.
        /// </summary>
        private static readonly Dictionary<Type, EntityMirrorModuleProvider>
            _DBContextModuleManagers = new Dictionary<Type, EntityMirrorModuleProvider>();

        /// <summary>
        /// Providers whose probe table was absent when they were registered;
        /// InitializeAllNewModuleDatabases creates their databases. They are not moved to the
        /// initialized set afterwards.
        /// </summary>
        private static readonly Dictionary<Type, EntityMirrorModuleProvider>
            _NewDBContextModuleManagers = new Dictionary<Type, EntityMirrorModuleProvider>();

        /// <summary>
        /// Providers whose probe table already existed at registration; only these are visited by
        /// the version upgrade, and whether this set is empty decides how Initialize records the
        /// version.
        /// </summary>
        private static readonly Dictionary<Type, EntityMirrorModuleProvider>
            _InitializedDBContextModuleManagers = new Dictionary<Type, EntityMirrorModuleProvider>();

        public static ReadOnlyDictionary<Type, EntityMirrorModuleProvider> DBContextModuleManagers
        {
            get
            {
                // A new read-only wrapper is built on each get, so callers see later registrations
                // and removals but cannot change the set themselves.
                return new ReadOnlyDictionary<Type, EntityMirrorModuleProvider>(
                    _DBContextModuleManagers
                );
            }
        }

        /// <summary>
        /// Process-wide guard that makes the database creation for new providers run at most once;
        /// it is set before that work starts.
        /// </summary>
        private static bool
            EntityMirrorArchitectureInitialized { get; set; } = false;

        #region IEntityMirroRoadsoftModuleManagersManager

        void IEntityMirroModuleProviderManager.RegisterModuleProvider(
            EntityMirrorModuleProvider entityMirrorModuleProvider,
            DBContext dbContext
        )
        {
            RegisterModuleProvider(entityMirrorModuleProvider, dbContext);
        }

        void IEntityMirroModuleProviderManager.Initialize(
            IEntityMirrorPluginLoader viewManager,
            IDBConnectionProvider connectionInfo,
            Version releaseVersion
        )
        {
            Initialize(viewManager, connectionInfo, releaseVersion);
        }

        #endregion

        /// <summary>
        /// The InitializeAllNewModuleDatabases call has to come first, so the NetworkApp contexts
        /// and the new providers' tables exist before any version stamp or upgrade touches the
        /// database.
        /// </summary>
        public static void Initialize(
            IEntityMirrorPluginLoader viewManager,
            IDBConnectionProvider connectionInfo,
            Version releaseVersion
        )
        {
            //Implemented for when multiple project can have their own seperate ModuleProviders
            InitializeAllNewModuleDatabases(viewManager, connectionInfo);
            // When no provider already had tables, there is nothing older to upgrade, so the
            // stored EMVersion is simply overwritten with the release version, for example
            // "2.4.0".
            if (!_InitializedDBContextModuleManagers.Any())
            {
                DALRINOR.Common.DB.PCL.DAL.Inline
                    .ExecuteNonQuery(connectionInfo,
                        "UPDATE [dbo].[DBVersion] SET EMVersion=@EMVersion",
                        "@EMVersion", releaseVersion.ToString());
            }

            // This is the complement of the check above: with at least one existing provider
            // database, the stored version is compared and upgraded instead of being overwritten.
            if (_InitializedDBContextModuleManagers.Any())
            {
                UpdateExistingModuleDatabases(releaseVersion, connectionInfo);

                //MiscApp also exists in the NetworkApp.
                //These two plugins might have been removed but database remains unchanged, and needs to be created.
                if (!NetworkApp.NetworkDBContext.DatabaseObjectExist(
                        NetworkApp.NetworkDBContext.NetworkSettings
                    ))
                {
                    // Ensures the network context exists even when no upgrade ran, that is, when
                    // the stored version was not older than the release version. The
                    // NetworkSettings table serves as the probe for the whole context.
                    new DBContextManager(
                        NetworkApp.NetworkDBContext,
                        TsqlLanguageService.Current
                    ).EnsureDBContextExists();
                }

                if (!NetworkApp.TypeMappingDBContext.DatabaseObjectExist(
                        NetworkApp.TypeMappingDBContext.TypeMappings
                    ))
                {
                    // Same check for the type-mapping context, probed through its TypeMappings
                    // table.
                    new DBContextManager(
                        NetworkApp.TypeMappingDBContext,
                        TsqlLanguageService.Current
                    ).EnsureDBContextExists();
                }
            }
        }

        /// <summary>
        /// Removal is by runtime type, so any instance of the same provider class removes the
        /// entry. A type that was never registered leaves all three sets unchanged, and a null
        /// provider fails at GetType.
        /// </summary>
        public static void UnregisterModuleProvider(EntityMirrorModuleProvider provider)
        {
            // Dictionary.Remove on a missing key just returns false, so this line needs no guard.
            _DBContextModuleManagers.Remove(provider.GetType());
            if (_InitializedDBContextModuleManagers.ContainsKey(provider.GetType()))
            {
                _InitializedDBContextModuleManagers.Remove(provider.GetType());
            }

            if (_NewDBContextModuleManagers.ContainsKey(provider.GetType()))
            {
                _NewDBContextModuleManagers.Remove(provider.GetType());
            }
        }

        /// <summary>
        /// Unregister a module with Plugin manager
        /// </summary>
        void IEntityMirroModuleProviderManager.
            UnregisterModuleProvider(
                EntityMirrorModuleProvider entityMirrorModuleProvider
            )
        {
            // Forwards to the static method, so the shared registry is changed.
            UnregisterModuleProvider(entityMirrorModuleProvider);
        }

        /// Sidewalk is implemented as a EntityMirrorPlugin. Remove temporarly when concurrency issues are figured out.
        public static void RegisterModuleProvider(
            EntityMirrorModuleProvider provider,
            DBContext dbContext
        )
        {
            // The match ignores case because the name is lowered first: a type named
            // "X.SidewalkProvider" becomes "x.sidewalkprovider", contains "sidewalk", and returns
            // without entering any set.
            if (provider.GetType().FullName != null
                && provider.GetType().FullName.ToLower().Contains("sidewalk"))
            {
                return;
            }

            // The check goes through the read-only view of the same dictionary. A second
            // registration of a type is ignored here, but it still reaches one of the Add calls
            // below, which throw ArgumentException if that type is already in the chosen set.
            if (!DBContextModuleManagers.ContainsKey(provider.GetType()))
            {
                _DBContextModuleManagers.Add(provider.GetType(), provider);
            }

            // The shape sets of the passed context decide which set the provider goes into, while
            // the module managers below are built from provider.DBContext.
            List<IRoadsoftShapeDBSet> shapeDBSets =
                MapLayerManager.GetMapShapeDBSets(dbContext);

            //Initialize Database if any databases are absent
            if (dbContext.DatabaseObjectExist(shapeDBSets.First()))
            {
                // The existence of the first shape set's table is taken as proof that the module's
                // database is present. First throws if the context has no shape sets at all.
                _InitializedDBContextModuleManagers.Add(provider.GetType(), provider);

                //Initialize the ModuleManager. Get the modules types
                Dictionary<RoadsoftModuleType, EntityMirrorRoadsoftModuleManager>
                    moduleManagers =
                        GenericRoadsoftModuleUtils.InstanceModuleManagersAndMapLayers(
                            provider.DBContext,
                            provider.ResourceManager,
                            provider.MenuItems
                        );

                //add the module manager's module types to the plugin entry
                provider.SetModules(moduleManagers.Keys);
            }
            else //save the plugin, to later be created in the db when initialized
            {
                // Nothing is created here. The database for this provider is built only by
                // InitializeAllNewModuleDatabases, and only if that has not already run in this
                // process.
                _NewDBContextModuleManagers.Add(provider.GetType(), provider);
            }
        }

        //Implement for when Databases are already in use and a change has been applied to a class attribute.
        private static void UpdateExistingModuleDatabases(
            Version currRSVersion,
            IDBConnectionProvider connectionInfo
        )
        {
            // The stored value must be a string that Version can parse, such as "1.2.0"; anything
            // else makes the constructor throw before any transaction is opened.
            Version emVersion = new Version((string)DALRINOR.Common.DB.PCL.DAL.Inline.GetScalar(
                connectionInfo,
                "SELECT EMVersion FROM [dbo].[DBVersion]"
            ));
            // Version compares component by component, so a stored "1.9.0" against a release
            // "1.10.0" counts as older and the upgrade runs, whereas a plain string comparison
            // would say the opposite.
            if (emVersion < currRSVersion)
            {
                using (DbConnection connection = connectionInfo.CreateConnection())
                {
                    // The connection is opened before BeginTransaction, because a transaction can
                    // only be started on an open connection.
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        try
                        {
                            // The network context is ensured before the module contexts are
                            // updated. This call is not given the transaction, so it is not undone
                            // by the rollback below.
                            new DBContextManager(
                                    NetworkApp.NetworkDBContext,
                                    TsqlLanguageService.Current)
                                .EnsureDBContextExists();
                            // Only providers whose tables existed at registration are walked; the
                            // modules of each come from the SetModules call made when they were
                            // registered.
                            foreach (var emDbContext
                                     in _InitializedDBContextModuleManagers)
                            {
                                foreach (RoadsoftModuleType moduleType
                                         in emDbContext.Value.Modules)
                                {
                                    // The module's LayerID resolves its layer type, and the plugin
                                    // manager maps that layer to the shape set whose DBContext is
                                    // updated next.
                                    RoadsoftLayerType layerType =
                                        RoadsoftLayerType.Modules.GetByID(
                                            moduleType.LayerID
                                        );
                                    IRoadsoftShapeDBSet shapeDB =
                                        GenericModuleUtilities.PluginManager
                                            .GetShapeDBSet(layerType);

                                    // This call sits inside the per-module loop, so a provider
                                    // with three modules receives the same old and new versions
                                    // three times.
                                    emDbContext.Value.MarkAsUpdated(
                                        emVersion,
                                        currRSVersion
                                    );

                                    List<DBContextUpdate> updates;
                                    // Schema changes between the two versions run on the shared
                                    // transaction, and each change that needs follow-up work is
                                    // returned in updates with its initializer, its property (or
                                    // null) and its update attribute.
                                    new DBContextManager(
                                        (DBContext)shapeDB.DBContext,
                                        TsqlLanguageService.Current
                                    ).EnsureDBContextUpdated(
                                        emVersion,
                                        currRSVersion,
                                        transaction,
                                        out updates
                                    );
                                    if (updates.Any())
                                    {
                                        foreach (var update in updates)
                                        {
                                            IRelationshipResolver initializerResolver =
                                                null;
                                            // A change on the shape set's own entity needs no
                                            // resolver. A change on another entity needs the
                                            // resolver of the search list that hosts that entity.
                                            if (update.Initer != shapeDB
                                                    .EntityInitializer)
                                            {
                                                // Search lists without an entry whose HostInitializer
                                                // matches contribute nothing; the null check below
                                                // never fires, because SelectMany does not return null.
                                                var relResolvers =
                                                    shapeDB.SearchLists.SelectMany(
                                                            sl => sl.Where(fr =>
                                                                fr.InputData
                                                                  .HostInitializer
                                                                == update
                                                                   .Initer));
                                                // First throws InvalidOperationException if no
                                                // search list entry has this initializer as host.
                                                // The catch below then rolls back every change made
                                                // so far in this upgrade.
                                                initializerResolver = relResolvers
                                                    ?.First(fri =>
                                                        fri.InputData
                                                           .HostInitializer
                                                        == update.Initer);
                                            }

                                            List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField>
                                                filterfields =
                                                    new
                                                        List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField>();
                                            List<RSLegendFieldFlatModel>
                                                legendFields =
                                                    new List<RSLegendFieldFlatModel>();
                                            List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorLabelField>
                                                labelFields =
                                                    new List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorLabelField
                                                    >();
                                            // The display name of the changed entity type is
                                            // passed to TryParseFilterLegendLabel as the name for
                                            // the field it builds.
                                            string strName =
                                                update.Initer.Type.DisplayName();
                                            //Updated Entity
                                            if (update.PropInfo == null)
                                            {
                                                // With no property given, the whole entity was added
                                                // or changed, so all its filter fields are parsed,
                                                // and the legend and label lists are filled through
                                                // the arguments.
                                                filterfields = shapeDB
                                                    .ParseFilterFields(
                                                        (EntityDBInitializer)update
                                                            .Initer,
                                                        initializerResolver,
                                                        "",
                                                        legendFields,
                                                        labelFields
                                                    );
                                            }
                                            else //Updated property
                                            {
                                                FilterFieldAttribute
                                                    filterFieldsAtt = update
                                                        .PropInfo
                                                        .GetCustomAttribute<
                                                            FilterFieldAttribute>();
                                                // && binds tighter than ||, so this reads:
                                                // browsable, or carrying a FilterField attribute
                                                // marked filterable. A browsable property with no
                                                // attribute therefore still qualifies.
                                                if (update.PropInfo.IsBrowsable()
                                                    || filterFieldsAtt != null
                                                    && filterFieldsAtt
                                                        .IsFilterable)
                                                {
                                                    //Create labels
                                                    shapeDB
                                                        .TryParseFilterLegendLabel(
                                                            (EntityDBInitializer)update.Initer,
                                                            update.PropInfo,
                                                            update.PropInfo
                                                                .GetCustomAttribute<
                                                                    ColumnAttribute>(),
                                                            strName,
                                                            out var
                                                                tmpLegend,
                                                            out var
                                                                tmpFilter,
                                                            out var
                                                                tmpLabel
                                                        );
                                                    // tmpFilter, like the legend and label below, is
                                                    // null-checked first.
                                                    if (tmpFilter != null)
                                                    {
                                                        filterfields.Add(
                                                            tmpFilter
                                                        );
                                                    }
                                                    if (tmpLegend != null)
                                                    {
                                                        legendFields.Add(
                                                            tmpLegend
                                                        );
                                                    }

                                                    if (tmpLabel != null)
                                                    {
                                                        labelFields.Add(
                                                            tmpLabel
                                                        );
                                                    }
                                                }
                                            }

                                            // Only Create updates are applied. Each filter field
                                            // is stamped with the shape set's layer type as an int
                                            // before the three kinds of fields are written.
                                            if (update.UpdateAttribute.Type
                                                == DBContextUpdateAttribute
                                                    .UpdateType.Create)
                                            {
                                                foreach (var filterField in
                                                         filterfields)
                                                {
                                                    filterField.RoadsoftLayerType =
                                                        (int)shapeDB
                                                            .RoadsoftLayerType;
                                                }

                                                shapeDB
                                                    .CreateFilterFields(
                                                        filterfields,
                                                        null
                                                    );
                                                shapeDB
                                                    .CreateLegendFields(
                                                        legendFields,
                                                        shapeDB
                                                            .RoadsoftLayerType,
                                                        null
                                                    );
                                                shapeDB
                                                    .CreateLabelFields(
                                                        labelFields,
                                                        shapeDB
                                                            .RoadsoftLayerType,
                                                        null
                                                    );
                                            }
                                            else
                                            {
                                                // Any update type other than Create throws
                                                // NotSupportedException inside the try block, so the
                                                // whole upgrade is rolled back and the stored
                                                // version is left as it was.
                                                switch (update.UpdateAttribute
                                                           .Type)
                                                {
                                                    case DBContextUpdateAttribute
                                                        .UpdateType.Remove:
                                                        throw new
                                                            NotSupportedException();
                                                    default:
                                                        throw new
                                                            NotSupportedException();
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // The version stamp is written last and on the same transaction, so it
                            // is committed only together with all schema and field changes. After
                            // a failure the stored version stays older, and a later Initialize
                            // will attempt the upgrade again.
                            DALRINOR.Common.DB.PCL.DAL.Inline
                                .ExecuteNonQuery(transaction,
                                    "UPDATE [dbo].[DBVersion] SET EMVersion=@EMVersion",
                                    "@EMVersion", currRSVersion.ToString());
                        }
                        catch (Exception ex)
                        {
                            // Any failure in the loop rolls back every change made on the shared
                            // transaction before the exception is passed on to the caller of
                            // Initialize.
                            transaction.Rollback();
                            throw ex;
                        }

                        // Commit is reached only when the try block finished without an exception,
                        // because the catch always rethrows.
                        transaction.Commit();
                    }
                }
            }
        }

        private static void InitializeAllNewModuleDatabases(
            IEntityMirrorPluginLoader viewManager,
            IDBConnectionProvider connectionInfo
        )
        {
            // Once the flag is set, later calls return immediately, so providers added to the new
            // set after the first run are not created by this method.
            if (EntityMirrorArchitectureInitialized)
            {
                return;
            }

            //Ensure Database Exists
            EntityMirrorArchitectureInitialized = true;
            //Need to Make CustomFieldDBContext aware of NetworkApp Types
            using (CustomFieldDBContext customField =
                   new CustomFieldDBContext(connectionInfo,
                       TsqlLanguageService.Current))
            {
                //MiscApp is in NetworkApp is in MiscApp is in Network App
                //Just going to put the NetworkApp initializer every time you load a new entity mirror
                if (!NetworkApp.NetworkDBContext.DatabaseObjectExist(
                        NetworkApp.NetworkDBContext.NetworkSettings
                    ))
                {
                    // NetworkSettings serves as the probe; if it is missing, the whole network
                    // context is created before any module database, since the modules may depend
                    // on its types.
                    new DBContextManager(
                        NetworkApp.NetworkDBContext,
                        TsqlLanguageService.Current
                    ).EnsureDBContextExists();
                }

                // Same probe for the type-mapping context, through its TypeMappings table.
                if (!NetworkApp.TypeMappingDBContext.DatabaseObjectExist(
                        NetworkApp.TypeMappingDBContext.TypeMappings
                    ))
                {
                    new DBContextManager(
                        NetworkApp.TypeMappingDBContext,
                        TsqlLanguageService.Current
                    ).EnsureDBContextExists();
                }

                foreach (EntityMirrorModuleProvider provider in _NewDBContextModuleManagers.Values)
                {
                    // Each new provider's database is created and then seeded, and this order
                    // matters: seeding needs the tables to exist.
                    GenericRoadsoftModuleUtils.InitializeModuleDatabase(
                        provider.DBContext
                    );
                    // Seeding happens before the module managers are built below.
                    provider.DBContext.Seed();

                    //Initialize, and send the ModuleManagers to DALRINOR.Roadsoft framework
                    Dictionary<RoadsoftModuleType, EntityMirrorRoadsoftModuleManager>
                        moduleManagers =
                            GenericRoadsoftModuleUtils.InstanceModuleManagersAndMapLayers(
                                provider.DBContext,
                                provider.ResourceManager,
                                provider.MenuItems
                            );

                    //add the module manager's module types to the plugin entry
                    provider.SetModules(moduleManagers.Keys);
                    // Each module manager is announced to the loader as a LoadedPluginInfo for its
                    // module type with the flag true, along with the connection, so the loader can
                    // include it as an entity-mirror plugin.
                    foreach (EntityMirrorRoadsoftModuleManager moduleManager in
                             moduleManagers.Values)
                    {
                        LoadedPluginInfo info =
                            new LoadedPluginInfo(moduleManager.ModuleType, true);
                        viewManager.IncludeEntityMirrorPlugin(info, moduleManager,
                            connectionInfo);
                    }
                }

                // The custom-field database is initialized after all new providers, inside the
                // using block, so the context is disposed only after this call.
                GenericRoadsoftModuleUtils.InitializeModuleDatabase(customField);
            }
        }

        /// <summary>
        /// Conditional("DEBUG") makes the compiler drop every call to this method from builds
        /// without the DEBUG symbol.
        /// </summary>
        [Conditional("DEBUG")]
        private static void RemoveAllDBContextReferences(
            Dictionary<Type, EntityMirrorModuleProvider> dbContextModuleManagers,
            CustomFieldDBContext customField
        )
        {
            // The order of the passes matters: foreign relationships and foreign keys go first, so
            // that no table is still referenced when tables are deleted, and tables go before
            // schemas, since SQL Server cannot drop a schema that still holds objects.
            List<DBContextManager> dbContextManagers = new List<DBContextManager>();
            foreach (EntityMirrorModuleProvider moduleManager in
                     dbContextModuleManagers.Values)
            {
                DBContextManager manager = new DBContextManager(
                    moduleManager.DBContext,
                    TsqlLanguageService.Current
                );
                manager.DeleteForeignRelationships();
                dbContextManagers.Add(manager);
            }

            // The custom-field context gets no foreign-relationship pass, but it joins the key,
            // table and schema passes that follow.
            dbContextManagers.Add(new DBContextManager(
                    customField,
                    TsqlLanguageService.Current
                )
            );
            foreach (DBContextManager manager in dbContextManagers)
            {
                manager.DeleteForeignKeys();
            }

            foreach (DBContextManager manager in dbContextManagers)
            {
                manager.DeleteTables();
            }

            foreach (DBContextManager manager in dbContextManagers)
            {
                manager.DeleteSchemas();
            }

            // Map layer data is removed per provider only after all of its database objects have
            // been deleted.
            foreach (EntityMirrorModuleProvider provider in dbContextModuleManagers
                         .Values)
            {
                GenericRoadsoftModuleUtils.RemoveMapLayerDBData(provider.DBContext);
            }
        }
    }
}
