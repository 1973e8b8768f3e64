/*
 * An abstract storage context that builds its DBSets by reflection and answers lookups and
 * table-existence checks for them. Each constructor records the instance in a static list. It then
 * fills every settable property whose type derives from DBSetInternal<>. On the first lookup,
 * InitializeSetDictionary reads those property values into two maps. It then follows each set's
 * DecodedTypes to create internal sets for further tables. The existence checks send the language
 * service's TableExists SQL through DALUtils.Inline.GetScalar and treat a result of 1 as present.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Entity.Storage
{
	public abstract class DBContext : DALBase, IStorageContext, IDisposable
	{
		/// <summary>
		/// Holds every constructed context, shared by all derived types; an instance leaves the
		/// list only through Dispose.
		/// </summary>
		private static readonly List<DBContext> _InstantiatedDBContexts = new List<DBContext>();

		public static IReadOnlyList<DBContext> InstantiatedDBContexts => _InstantiatedDBContexts;

		private readonly ISQLLanguageService _LanguageService;
		/// <summary>
		/// Keyed by entity type and filled only from declared properties; both maps stay null until
		/// InitializeSetDictionary runs.
		/// </summary>
		private Dictionary<Type, IDBSetInternal> _DBSets;
		/// <summary>
		/// Keyed by entity type, then by table. It holds the declared sets, the sets created from
		/// decoded types and custom sets, so one type can map to several tables.
		/// </summary>
		private Dictionary<Type, Dictionary<TableAttribute, IDBSetInternal>> _DBSetss;
		/// <summary>
		/// Kept outside both maps; GetDBSetInternal(Type, init) falls back to this list, and the
		/// DBSets property appends it.
		/// </summary>
		private List<IDBSet> _DynamicDBSets = new List<IDBSet>();

		public virtual void Seed()
		{
		}

		[System.Obsolete( "Use LanguageService implementation" )]
		protected DBContext( IDBConnectionProvider connectionProvider ) : base( connectionProvider )
		{
			_InstantiatedDBContexts.Add( this );
			// The cast throws InvalidCastException if the provider's LanguageService is not an
			// ISQLLanguageService. It must run before InitializeDBSetProperties, which passes
			// _LanguageService to every set it creates.
			_LanguageService = ( ISQLLanguageService ) connectionProvider.LanguageService;
			InitializeDBSetProperties();
		}

		protected DBContext( IDBConnectionProvider connectionProvider, ISQLLanguageService languageService ) : base( connectionProvider )
		{
			_LanguageService = languageService;
			_InstantiatedDBContexts.Add( this );
			InitializeDBSetProperties();
		}

		public bool AnyDatabaseObjectsExist()
		{
            if( _DBSets == null ) InitializeSetDictionary();

			bool lucky = true;
			foreach( var dbSet in _DBSets.Values )
			{
				string sql = _LanguageService.TableExists( dbSet.EntityInitializer.Table );

				// The scalar is turned into text and parsed as an integer, so a non-numeric result
				// throws FormatException instead of counting as absent.
				lucky = int.Parse( DALUtils.Inline.GetScalar( ConnectionProvider, sql ).ToString() ) == 1;
				if( lucky )
				{
					break;
				}
			}
					
			return lucky;
		}
		
		/// <summary>
		/// Needs no maps, so it works for any set, including dynamic ones.
		/// </summary>
		public bool DatabaseObjectExist( IDBSet dbset )
		{
			string sql = _LanguageService.TableExists( dbset.EntityInitializer.Table );

			return int.Parse( DALUtils.Inline.GetScalar( ConnectionProvider, sql ).ToString() ) == 1;
		}
		/// <summary>
		/// Stops at the first missing table; with no declared sets the loop never runs and the
		/// result is true.
		/// </summary>
		public bool AllDatabaseObjectsExist()
		{
			if( _DBSets == null ) InitializeSetDictionary();

			bool lucky = true;
			foreach( var dbSet in _DBSets.Values )
			{
				string sql = _LanguageService.TableExists( dbSet.EntityInitializer.Table );

				lucky = int.Parse( DALUtils.Inline.GetScalar( ConnectionProvider, sql ).ToString() ) == 1;
				if( !lucky )
				{
					break;
				}
			}
					
			return lucky;
		}

		[System.Obsolete( "Use AllDatabaseObjectsExist or AnyDatabaseObjectsExist" )]
		public bool Exists()
		{
            if( _DBSets == null ) InitializeSetDictionary();


            bool lucky = true;
			foreach( var dbSet in _DBSets.Values )
			{
				string sql = _LanguageService.TableExists( dbSet.EntityInitializer.Table );

				lucky = int.Parse( DALUtils.Inline.GetScalar( ConnectionProvider, sql ).ToString() ) == 1;
				if( !lucky )
				{
					break;
				}
			}
					
			return lucky;
		}

		[System.Obsolete( "DBSets are coded by type and table, not just type, so this should be gotten rid of as much as possible." )]
		public IDBSet GetDBSet( Type t )
		{
			return GetDBSetInternal( t );
		}

		public IDBSet GetDBSet( IEntityDBInitializer init )
		{
			return GetDBSetInternal( init.Type, init );
		}

		/// <summary>
		/// Builds a new list on each read: all sets in the type-and-table map, then the dynamic
		/// sets.
		/// </summary>
		public IEnumerable<IDBSet> DBSets {
			get {
				if( _DBSetss == null ) InitializeSetDictionary();

				List<IDBSet> dbsets = new List<IDBSet>();
				foreach( var entry in _DBSetss.Values )
				{
					dbsets.AddRange( entry.Values );
				}

				dbsets.AddRange( _DynamicDBSets );

				return dbsets;
			}
		}

		/// <summary>
		/// Searches only sets from declared properties and returns null for any other type.
		/// </summary>
		[System.Obsolete( "DBSets are coded by type and table, not just type, so this should be gotten rid of as much as possible." )]
		private IDBSetInternal GetDBSetInternal( Type t )
		{
			if( _DBSets == null ) InitializeSetDictionary();

			IDBSetInternal dbSet = null;
			_DBSets.TryGetValue( t, out dbSet );

			return dbSet;
		}

		/// <summary>
		/// Builds the dictionaries first if no lookup has initialized them yet.
		/// </summary>
		public void AddCustomDBSet<T>( DBSet<T> dbSet ) where T : IDatabaseEntity, new()
		{
			if( _DBSetss == null ) InitializeSetDictionary();
			Dictionary<TableAttribute, IDBSetInternal> dict;
			if( !_DBSetss.TryGetValue( typeof( T ), out dict ) )
			{
				dict = new Dictionary<TableAttribute, IDBSetInternal>();
				_DBSetss.Add( typeof( T ), dict );
			}

			// The first set registered for a table wins and a later one is silently ignored.
			// Because the maps are built first, declared and decoded sets take precedence over
			// custom ones.
			if( !dict.ContainsKey( dbSet.EntityInitializer.Table ) )
			{
				dict.Add( dbSet.EntityInitializer.Table, dbSet );
			}
		}

		/// <summary>
		/// The dynamic list is searched only when the type has no entry at all. If the type is
		/// known but the table is not, the result is null.
		/// </summary>
		public IDBSetInternal GetDBSetInternal( Type t, IEntityDBInitializer init )
		{
			if( _DBSets == null ) InitializeSetDictionary();

			IDBSetInternal dbSet = null;
			if( _DBSetss.TryGetValue( t, out var dict ) )
			{
				dict.TryGetValue( init.Table, out dbSet );
			}
			else
			{
				dbSet = ( IDBSetInternal ) _DynamicDBSets.FirstOrDefault( db => db.EntityInitializer.Type == t );
			}

			return dbSet;
		}
		
		/// <summary>
		/// Phase one reads each DBSet property. A null property value fails at EntityInitializer,
		/// and two properties for one entity type make Add throw. Both errors are rethrown with the
		/// property and context named. Phase two hands each factory in DecodedTypes to
		/// AddInitializer.
		/// </summary>
		private void InitializeSetDictionary()
		{
			_DBSets = new Dictionary<Type, IDBSetInternal>();
			_DBSetss = new Dictionary<Type, Dictionary<TableAttribute, IDBSetInternal>>();
			foreach( var property in GetType().GetRuntimeProperties() )
			{
				Type genType, domainClass;
				if( IsDBSetType( property, out genType, out domainClass ) )
				{
					try
					{
						var dbset = ( IDBSetInternal ) property.GetValue( this );
						_DBSets.Add( domainClass, dbset );
						_DBSetss.Add( domainClass, new Dictionary<TableAttribute, IDBSetInternal> {{ dbset.EntityInitializer.Table, dbset }} );
					}
					catch( Exception ex )
					{
						string msg = "Attempt to add DBSet " + property.PropertyType.FullName + " to DBContext " +
									GetType().FullName + " dictionary failed for type " +
									property.PropertyType.GenericTypeArguments[ 0 ].FullName;
						throw new Exception( msg, ex );
					}
				}
			}

			foreach( var dbset in _DBSets.Values )
			{
				foreach( var dtyped in dbset.EntityInitializer.DecodedTypes )
				{
					var se = dtyped();
					AddInitializer( se );
				}
			}
		}

		/// <summary>
		/// Recurses only when a new table was registered, which ends cycles. If A decodes B and B
		/// decodes A, A is already mapped from phase one, so the nested call for A adds nothing and
		/// returns.
		/// </summary>
		private void AddInitializer( IEntityDBInitializer init )
		{
			bool nw = false;
			if( !_DBSetss.TryGetValue( init.Type, out var dict ) )
			{
				dict = new Dictionary<TableAttribute, IDBSetInternal>();
				_DBSetss.Add( init.Type, dict );
				nw = true;
			}

			if( !dict.TryGetValue( init.Table, out var dbSet1 ) )
			{
				dbSet1 = EntityDBInitializer.CreateInternalDBSet( ConnectionProvider, _LanguageService, init );
				dbSet1.DBContext = this;
				dict.Add( init.Table, dbSet1 );
                nw = true;
			}

			if( nw )
			{
				foreach( var dtyped in init.DecodedTypes )
				{
					var se = dtyped();
					AddInitializer( se );
				}
			}
		}

		/// <summary>
		/// Runs inside the base constructor, before a derived constructor body, which may overwrite
		/// these properties. The property's own type is instantiated, so it needs a constructor
		/// taking (IDBConnectionProvider, ISQLLanguageService), or Activator throws.
		/// </summary>
		private void InitializeDBSetProperties()
		{
			foreach (var property in GetType().GetRuntimeProperties())
			{
				Type genType, domainClass;
				if (IsDBSetType(property, out genType, out domainClass) && property.SetMethod != null)
				{
					var dbset = (IDBSet)Activator.CreateInstance(genType, ConnectionProvider, _LanguageService);
					property.SetValue(this, dbset);
					dbset.DBContext = this;
				}
			}
		}

		/// <summary>
		/// Walks up BaseType until it reaches DBSetInternal&lt;&gt;. For a property of type
		/// DBSetSettings, the first step is non-generic and the next is
		/// DBSetInternal&lt;DBSetSetting&gt;, so it returns true with DBSetSettings and
		/// DBSetSetting. Interface-typed properties have no BaseType and return false.
		/// </summary>
		public bool IsDBSetType(PropertyInfo pi, out Type genericType, out Type genericTypeArgument)
		{
			Type baseType = null;
			bool isDBSetGenericType = false;
			genericTypeArgument = null;

			Type propType = pi.PropertyType;
			Type propTypeInfo = propType;

			genericType = null;
			bool hasGeneric = false;
			for (; propTypeInfo != null; propTypeInfo = propTypeInfo.BaseType)
			{
				if (propTypeInfo.IsGenericType == true)
				{
					baseType = propTypeInfo.GetGenericTypeDefinition();
					isDBSetGenericType = baseType == typeof( DBSetInternal<> );
					genericType = propType;
					hasGeneric = isDBSetGenericType;
					if (genericTypeArgument == null && propTypeInfo.IsGenericType)
					{
						genericTypeArgument = propTypeInfo.GenericTypeArguments[0];
					}
				}
				else
				{
					hasGeneric = false;
					genericType = null;
				}

				if ( isDBSetGenericType || propTypeInfo.BaseType == null)
				{
					break;
				}
			}

			return hasGeneric;
		}

		public IDBSet GetDBSet( TableAttribute init )
		{
			if( _DBSets == null ) InitializeSetDictionary();

			IDBSetInternal dbSet = null;
			foreach( var dict in _DBSetss.Values )
			{
				// Compares Schema and Name values rather than attribute instances. It returns the
				// first match across all types; dynamic sets are not searched.
				dbSet = dict.FirstOrDefault( ta => ta.Key.Schema == init.Schema && ta.Key.Name == init.Name ).Value;
				if( dbSet != null )
				{
					break;
				}
			}

			return dbSet;
		}

		public void AddDynamicDBSet(IDBSet workOrderItemDBSet)
		{
			_DynamicDBSets.Add( workOrderItemDBSet );
		}

		/// <summary>
		/// Only removes the context from the static list.
		/// </summary>
		public void Dispose()
		{
			_InstantiatedDBContexts.Remove( this );
		}
	}
}
