/*
 * A DBSet for LookupValue entities. When a Lookup is attached, single-row reads by id come from it
 * rather than the database.
 */
using System.Data.Common;
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Entity.Storage
{
	public class LookupDBSet<TEntity> : DBSet<TEntity>, ILookupDBSet where TEntity : LookupValue, IDatabaseEntity, new()
	{
		[System.Obsolete( "" )]
		public LookupDBSet( IDBConnectionProvider connectionProvider ) : base( connectionProvider )
		{
		}

		[System.Obsolete( "" )]
		public LookupDBSet( IDBConnectionProvider connectionProvider, EntityDBInitializer entityInitializer ) : base( connectionProvider, entityInitializer )
		{
		}

		public LookupDBSet( IDBConnectionProvider connectionProvider, ISQLLanguageService languageService ) : base( connectionProvider, languageService )
		{
		}

		public LookupDBSet( IDBConnectionProvider connectionProvider, ISQLLanguageService languageService, EntityDBInitializer entityInitializer ) : base( connectionProvider, languageService, entityInitializer )
		{
		}

		public virtual Lookup<TEntity> Lookup { get; set; }
		/// <summary>
		/// The setter casts, so assigning any IEnhancedLookup that is not a Lookup&lt;TEntity&gt;
		/// throws InvalidCastException.
		/// </summary>
		IEnhancedLookup ILookupDBSet.Lookup { get => Lookup; set => Lookup = ( Lookup<TEntity> ) value; }

		public override TEntity Retrieve( int id, bool populateCollections = true, DbTransaction transaction = null, IRelationshipRecursionShield recursionShield = null )
		{
			if ( Lookup != null )
			{
				// On this path, transaction and recursionShield are not used.
				return Lookup.GetByID( id );
			}

			return base.Retrieve( id, transaction: transaction, recursionShield: recursionShield );
		}
	}
}
