/*
 * Defines the abstract base for an object that describes one foreign relationship of an entity and
 * hands the real work to a relationship strategy. GetResolver builds resolvers from a
 * ForeignAttribute and a property, picks a strategy from CustomEntityRelationshipType.Strategies
 * and always produces a RelationshipResolverAll. The strategy-dependent members RelData and
 * ForeignInitializer are filled lazily by EnsureInitialized, so callers run it before reading
 * them. GetForeignType works out the entity type that a relationship property points to. The
 * extension class derives display abbreviations and finds lookup child resolvers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.Extensions.PCL;

namespace DALRINOR.Entity.Storage
{
   /// <summary>
   /// The abstract join-building and loading members are implemented by subclasses, while the data
   /// about the relationship lives in InputData.
   /// </summary>
   [DebuggerDisplay("Entity={InputData.HostInitializer.TableKey}, Foreign={ForeignInitializer.TableKey}")]
   public abstract class RelationshipResolver : IRelationshipResolver, IRelationshipCrudOps
   {
      #region Data
      #region Backing Fields
      private ISQLLanguageService _LanguageService;
      /// <summary>
      /// Guards EnsureInitialized, so the strategy's Initialize runs once per resolver.
      /// </summary>
      private bool _IsInitialized;
      /// <summary>
      /// Only the constructor that takes a CustomEntityRelationship assigns this field; otherwise
      /// it stays null.
      /// </summary>
      private readonly CustomEntityRelationship _CustomRelationship;
      #endregion //Backing Fields
      #endregion //Fields

      #region Abstract Members
      public abstract string BuildInnerJoin(string foreignAlias = "", string hostAlias = "", bool inverted = false, bool skipHostToJoinTable = false);

      public abstract string BuildJoin(JoinType joinType = JoinType.InnerJoin, string foreignAlias = "", string hostAlias = "", bool inverted = false, bool skipHostToJoinTable = false);

      public abstract string BuildLeftOuterJoin(string foreignAlias = "", string hostAlias = "", bool inverted = false, bool skipHostToJoinTable = false);

      public abstract bool DoesHostHaveRelationshipToForeignValue(IDBConnectionProvider connectionProvider, IEntityModel foreignEntity);

      /// <summary>
      /// Returns the loaded foreign objects grouped in lists under int keys. The recursion shield
      /// lets the strategy skip resolvers already followed in this load.
      /// </summary>
      public abstract Dictionary<int, List<object>> InstanceForeignRelationships(IStorageContext dbContext,
                                                                                 bool populateAdditionalCollections,
                                                                                 IRelationshipRecursionShield recursionShield,
                                                                                 DbTransaction transaction, int id);

      /// <summary>
      /// Forces every subclass to supply its own display text.
      /// </summary>
      public abstract override string ToString();

      [Obsolete]
      public abstract Dictionary<int, List<object>> InstanceForeignRelationships(IStorageContext dbContext,
                                                                                 bool populateAdditionalCollections,
                                                                                 DbTransaction transaction,
                                                                                 int id);
      #endregion //Abstract Members

      #region Properties
      /// <summary>
      /// Stays null until EnsureInitialized has run, because only Initialize assigns it.
      /// </summary>
      public RelationshipTypeData RelData { get; protected set; }
      public TableAttribute CustomTableAttribute { get; set; }

      /// <summary>
      /// Each of these obsolete members simply forwards to the matching InputData value.
      /// </summary>
      [Obsolete]
      protected CustomEntityRelationshipType RelationshipType { get { return InputData.RelationshipType; } }

      [Obsolete]
      public bool IsCustomRelationship { get { return InputData.IsCustomRelationship; } }

      [Obsolete]
      public bool ShowCollectionForm { get { return InputData.ShowCollectionForm; } }

      [Obsolete]
      public Type ForeignRelationshipPropertyType { get { return InputData.ForeignRelationshipPropertyType; } }

      [Obsolete]
      public string PropertyDisplayName { get { return InputData.PropertyDisplayName; } }

      [Obsolete]
      public bool IsCollection { get { return InputData.IsCollection; } }

      [Obsolete]
      public IEntityDBInitializer HostInitializer { get { return InputData.HostInitializer; } }

      /// <summary>
      /// Copied from RelData during Initialize, so it is also null before EnsureInitialized.
      /// </summary>
      public IEntityDBInitializer ForeignInitializer { get; protected set; }

      /// <summary>
      /// A mapped CLR property takes precedence. Custom entity instances without such a property
      /// answer through ICustomEntityInstance. Any other host throws NotImplementedException.
      /// </summary>
      public object GetRelationshipValue(IEntityModel host)
      {
         if (PropertyOnHost != null)
         {
            return PropertyOnHost.GetValue(host);
         }
         if (host is ICustomEntityInstance)
         {
            var customEntityInstance = (ICustomEntityInstance)host;
            return customEntityInstance.GetRelationshipValue(this);
         }
         throw new NotImplementedException();
      }

      /// <summary>
      /// Uses the same precedence as GetRelationshipValue: a reflected property first, then
      /// ICustomEntityInstance, otherwise NotImplementedException.
      /// </summary>
      public void SetRelationshipValue(IEntityModel host, object rel)
      {
         if (PropertyOnHost != null)
         {
            PropertyOnHost.SetValue(host, rel);
            return;
         }
         if (host is ICustomEntityInstance)
         {
            var customEntityInstance = (ICustomEntityInstance)host;
            customEntityInstance.SetRelationshipValue(this, rel);
            return;
         }
         throw new NotImplementedException();
      }

      public T GetCustomAttribute<T>() where T : Attribute
      {
         return InputData.GetCustomAttribute<T>();
      }

      public Attribute GetCustomAttribute(Type attributeType)
      {
         return InputData.GetCustomAttribute(attributeType);
      }

      protected PropertyInfo PropertyOnHost { get { return InputData.PropertyOnHost; } }
      #endregion //Properties

      #region Construction
      /// <summary>
      /// Registers a resolver type under an identifier in a static table shared by the whole
      /// process. Registering the same identifier again with the same type does nothing. A
      /// different type for an existing identifier throws.
      /// </summary>
      public static void AddResolver(string resolverIdentifier, Type type)
      {
         Type found;
         if (!_UserResolvers.TryGetValue(resolverIdentifier, out found))
         {
            _UserResolvers.Add(resolverIdentifier, type);
         }
         else
         {
            if (type != found)
            {
               throw new Exception("A RelationshipResolver with that identifier key and a different type has already been added.");
            }
         }
      }

      [Obsolete]
      public ForeignAttribute ForeignAttribute { get { return InputData.ForeignAttribute; } }

      private static readonly Dictionary<string, Type> _UserResolvers = new Dictionary<string, Type>();
      #endregion //Construction

      #region Private Methods
      /// <summary>
      /// Call this before using RelData or ForeignInitializer.
      /// </summary>
      public void EnsureInitialized()
      {
         if (!_IsInitialized)
         {
            Initialize();
            _IsInitialized = true;
         }
      }

      private void Initialize()
      {
         // The chosen strategy turns the host initializer, the foreign property type, the
         // attributes and the relationship name into the relationship data.
         RelData = InputData.RelationshipType.Strategy.Initialize(
            InputData.HostInitializer,
            InputData.ForeignRelationshipPropertyType,
            InputData.ForeignAttribute,
            InputData.CustomTableAttribute,
            InputData.RelationshipName);

         ForeignInitializer = RelData.ForeignInitializer;
      }

      /// <summary>
      /// Both this method and AppendForeignEntityInsertElements pass this resolver to the strategy,
      /// so the work depends on the strategy chosen in GetResolver.
      /// </summary>
      public void AssignDataFromDataSet(IEntityModel hostEntity, DataRow hostEntityDataRow,
                                        DataSet dataSet, IEnumerable<object> foreignObjects)
      {
         InputData.RelationshipType.Strategy
            .AssignDataFromDataSet(this, hostEntity, hostEntityDataRow, dataSet, foreignObjects);
      }

      /// <summary>
      /// The ref arguments carry the insert column list, the value list and the parameter counter,
      /// which the strategy extends in place.
      /// </summary>
      public void AppendForeignEntityInsertElements(IDatabaseEntity model, ref string insertColNames, ref string insertColValues,
                                                    List<object> tempParms, List<string> addedCols, ref int paramCount)
      {
         InputData.RelationshipType.Strategy.AppendForeignInsertQueryElementsToHostInsert(this, model, ref insertColNames,
                                                                                          ref insertColValues,
                                                                                          tempParms, addedCols, ref paramCount);
      }
      #endregion // Private Methods

      #region "Pseudo Constructors" - I really hate that overloaded constructors make the Intellisense/API confusing, so I'm using factory methods
      public RelationshipInputData InputData { get; protected set; }
      IRelationshipInputData IRelationshipResolver.InputData { get { return InputData; } }

      /// <summary>
      /// The base constructor does not set InputData; derived classes assign it after construction.
      /// </summary>
      protected internal RelationshipResolver(ISQLLanguageService languageService)
      {
         _LanguageService = languageService;
      }

      protected RelationshipResolver(ISQLLanguageService languageService, CustomEntityRelationship customRelationship)
      {
         _LanguageService = languageService;
         _CustomRelationship = customRelationship;
      }


      /// <summary>
      /// Both branches build the same kind of RelationshipInputData and a RelationshipResolverAll;
      /// they differ only in how the strategy is found. The method checks foreignAttribute and
      /// entityInitializer but not property.
      /// </summary>
      public static RelationshipResolver GetResolver(ForeignAttribute foreignAttribute,
                                                     PropertyInfo property,
                                                     EntityDBInitializer entityInitializer,
                                                     ISQLLanguageService languageService,
                                                     TableAttribute foreignTable = null)
      {
         if (foreignAttribute == null)
            throw new NullReferenceException("foreignAttribute must not be null.");
         if (entityInitializer == null)
            throw new NullReferenceException("entityInitializer must not be null.");

         RelationshipResolver resolver;

         // A default relationship maps its enum value to one fixed strategy identifier. First
         // throws InvalidOperationException if that strategy is not registered in Strategies.
         if (foreignAttribute.IsDefaultRelationship)
         {
            CustomEntityRelationshipType theRelationshipStrategy;
            switch (foreignAttribute.Relationship)
            {
               case ForeignAttribute.Relationships.OneToOne:
                  theRelationshipStrategy = CustomEntityRelationshipType.Strategies.First(kvp => kvp.Key.Guid == "0B2D4AC0-A80A-4F9D-A73F-384EF983C20E").Key;
                  break;
               case ForeignAttribute.Relationships.ZeroToOne:
                  theRelationshipStrategy = CustomEntityRelationshipType.Strategies.First(kvp => kvp.Key.Guid == "3FE39F68-295D-42A1-BF08-8FE7CE371705").Key;
                  break;
               case ForeignAttribute.Relationships.OneToMany:
                  theRelationshipStrategy = CustomEntityRelationshipType.Strategies.First(kvp => kvp.Key.Guid == "BB772DAE-5B88-448C-A87E-1DD78133585B").Key;
                  break;
               case ForeignAttribute.Relationships.ManyToOne:
                  theRelationshipStrategy = CustomEntityRelationshipType.Strategies.First(kvp => kvp.Key.Guid == "3EE4C5BA-D44F-475A-AE7C-581A5B71D29C").Key;
                  break;
               case ForeignAttribute.Relationships.ManyToMany:
                  theRelationshipStrategy = CustomEntityRelationshipType.Strategies.First(kvp => kvp.Key.Guid == "7C6DE3D7-267D-46AC-9A69-B996BFCE70B7").Key;
                  break;
               default:
                  // An enum value outside the five handled relationships is rejected here.
                  throw new ArgumentOutOfRangeException();
            }

            RelationshipInputData customRelData = new RelationshipInputData(entityInitializer, property, foreignAttribute, theRelationshipStrategy, foreignTable);
            resolver = new RelationshipResolverAll(customRelData, languageService);
         }
         else
         {
            // A non-default relationship looks up its strategy by the attribute's
            // RelationshipIdentifier. FirstOrDefault yields a default pair whose Key is null when
            // nothing matches, which is handled below.
            CustomEntityRelationshipType theRelationshipStrategy = CustomEntityRelationshipType.Strategies.FirstOrDefault(kvp => kvp.Key.Guid == foreignAttribute.RelationshipIdentifier).Key;

            if (theRelationshipStrategy != null)
            {
               RelationshipInputData customRelData = new RelationshipInputData(entityInitializer, property, foreignAttribute, theRelationshipStrategy, foreignTable);
               resolver = new RelationshipResolverAll(customRelData, languageService);
            }
            else
            {
               // An unknown identifier ends here rather than producing a resolver without a
               // strategy.
               throw new NotImplementedException();
            }


         }

         return resolver;
      }





      /// <summary>
      /// For a collection property this returns the element type, for example List&lt;Order&gt;
      /// gives Order. For a non-collection property it returns the declared type, or, when a host
      /// type is given, the runtime type of the value a new host instance holds.
      /// </summary>
      public static Type GetForeignType(Type hostInitializerType, PropertyInfo property)
      {
         Type foreignType;
         Type genericInterface = property.PropertyType;
         var propInfo = genericInterface.GetTypeInfo();

         // Only generic property types are tested for ICollection<>. A non-generic class deriving
         // from a generic list takes the non-collection path below.
         if (propInfo.IsGenericType)
         {
            var implementedInterfaces = propInfo.ImplementedInterfaces.Concat(new[] { genericInterface });

            // The property type is added to its own interface list, so a property declared
            // directly as ICollection<T> also matches.
            if (implementedInterfaces.Any(ii => ii.GetTypeInfo().IsGenericType && typeof(ICollection<>) == ii.GetTypeInfo().GetGenericTypeDefinition()))
            {
               TypeInfo genericTypeToGetForeignResolverFrom = propInfo;
               while (!genericTypeToGetForeignResolverFrom.IsGenericType)
               {
                  if (genericTypeToGetForeignResolverFrom.BaseType == null)
                  {
                     genericTypeToGetForeignResolverFrom = null;
                     break;
                  }
                  genericTypeToGetForeignResolverFrom = genericTypeToGetForeignResolverFrom.BaseType.GetTypeInfo();
               }

               // propInfo is already generic in this branch, so its first type argument is
               // returned.
               if (genericTypeToGetForeignResolverFrom != null)
                  return genericTypeToGetForeignResolverFrom.GenericTypeArguments[0];
               else
                  return property.PropertyType;
            }
         }

         foreignType = property.PropertyType;

         // A fresh host instance is created to see what the property actually holds. The host type
         // needs a parameterless constructor and must implement IEntityModel; failures in that
         // step happen before the try and are not wrapped.
         if (hostInitializerType != null) //then this may very well be an interface and not the actual type. need to get the value so we can get the right type
         {
            Type valueType;
            IEntityModel instance = (IEntityModel)Activator.CreateInstance(hostInitializerType);
            try
            {
               var value = property.GetValue(instance);

               // When the value is null the declared type is used, but only if it can be
               // instantiated; an interface or abstract declared type cannot serve as the foreign
               // type and throws.
               if (value != null)
                  valueType = value.GetType();
               else
                  if (property.PropertyType.IsInterface || property.PropertyType.IsAbstract)
                     throw new Exception("A ForeignAttribute must be applied to a property whose type is instanceable(not an interface or abstract) or the value must be set to an instance of the property.");
                  else
                     valueType = property.PropertyType;
            }
            catch (Exception ex)
            {
               // Every failure while reading the property, including the interface or abstract
               // case above, is rethrown with the property name and host type, with the original
               // exception kept as the inner exception.
               string msg = string.Format("Failed to get property {0} on type {1}", property.Name, hostInitializerType);
               throw new Exception(msg, ex);
            }

            // The throwaway host instance is disposed if it supports IDisposable.
            var disposable = instance as IDisposable;
            if (disposable != null)
               disposable.Dispose();

            foreignType = valueType;
         }
         return foreignType;
      }
      #endregion //Pseudo Constructors
   }

   public static class RelationshipResolverExtensions
   {
      /// <summary>
      /// An AbbreviationAttribute wins. Otherwise, names longer than four characters are cut to
      /// three characters plus a dot, for example "Customer" gives "Cus.", while "Name" (four
      /// characters) is returned unchanged.
      /// </summary>
      public static string Abbreviation(this IRelationshipResolver resolver)
      {
         var abbrevAttr = resolver.GetCustomAttribute<AbbreviationAttribute>();
         if (abbrevAttr != null)
         {
            return abbrevAttr.Abbreviation;
         }
         if (resolver.InputData.PropertyDisplayName.Length > 4)
         {
            return resolver.InputData.PropertyDisplayName.Substring(0, 3) + ".";
         }
         return resolver.InputData.PropertyDisplayName;
      }

      /// <summary>
      /// Collects the sibling resolvers on the same host that carry a LookupPropertyAttribute and a
      /// ParentAttribute naming this relationship. They are ordered by the ParentAttribute Index.
      /// The out list is always non-null, and the result is true only when it has entries.
      /// </summary>
      public static bool HasUnitProperties(this IRelationshipResolver resolver, out List<IRelationshipResolver> lookupProperties)
      {
         lookupProperties = new List<IRelationshipResolver>();
         Dictionary<ParentAttribute, IRelationshipResolver> lookupValues = new Dictionary<ParentAttribute, IRelationshipResolver>();
         foreach (var manualRelationshipResolver in resolver.InputData.HostInitializer.RelationshipResolvers)
         {
            LookupPropertyAttribute attr;
            if (manualRelationshipResolver.IsLookupValueProperty(out attr))
            {
               ParentAttribute parentAttributeForResolver = manualRelationshipResolver.GetCustomAttribute<ParentAttribute>();
               if (parentAttributeForResolver != null && parentAttributeForResolver.Parent == resolver.InputData.RelationshipName)
               {
                  // The dictionary key is the attribute itself. Attribute equality compares field
                  // values, so a second resolver with an equal ParentAttribute is only traced, and
                  // the first one is kept.
                  if (!lookupValues.ContainsKey(parentAttributeForResolver))
                  {
                     lookupValues.Add(parentAttributeForResolver, manualRelationshipResolver);
                  }
                  else
                  {
                     System.Diagnostics.Trace.WriteLine("Found second parent attribute ");
                  }
               }
            }
         }
         lookupProperties.AddRange(lookupValues.OrderBy(kvp => kvp.Key.Index).Select(kv => kv.Value));
         return lookupProperties.Any();
      }

      /// <summary>
      /// The out value is null whenever the method returns false.
      /// </summary>
      public static bool IsLookupValueProperty(this IRelationshipResolver propInfo, out LookupPropertyAttribute attribute)
      {
         attribute = propInfo.GetCustomAttribute<LookupPropertyAttribute>();

         return attribute != null;
      }
   }
}
