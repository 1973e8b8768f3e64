/*
 * A DBSet that allows only reads. Its create, update and delete conductors throw
 * NotImplementedException as soon as they are accessed, so any write that goes through them fails.
 */
using System;
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Entity.Storage
{
	public class ReadonlyDBSet<T> : DBSetInternal<T> where T : IEntityModel, new()
	{
		/// <summary>
		/// typeof(ReadonlyDBSet&lt;&gt;).Name gives the generic name with its arity suffix,
		/// ReadonlyDBSet`1, in the message.
		/// </summary>
		protected override DBSetDelete<T> DeleteConductor => throw new NotImplementedException( "Cannot make changes to data models on a " + typeof( ReadonlyDBSet<> ).Name );
		protected override DBSetUpdate<T> UpdateConductor => throw new NotImplementedException( "Cannot make changes to data models on a " + typeof( ReadonlyDBSet<> ).Name );
		protected override DBSetCreate<T> CreateConductor => throw new NotImplementedException( "Cannot make changes to data models on a " + typeof( ReadonlyDBSet<> ).Name );

		public ReadonlyDBSet( IDBConnectionProvider connectionProvider, ISQLLanguageService languageService ) : base( connectionProvider, languageService )
		{
		}

		[System.Obsolete( "" )]
		public ReadonlyDBSet( IDBConnectionProvider connectionProvider ) : base( connectionProvider )
		{
		}
	}
}
