using System;
using System.Linq;
using DRAROVEL_Object = LorlaRel.RTL.DRAROVEL_Object;

namespace LorlaRel.RENNORIX
{
	using System;
	using Internal;
	

	/// <summary>
	///   Helper object for field value formulas.
	/// </summary>
	public class DRAROVEL_FieldFormula : DRAROVEL_Object
	{
		/// <summary>
		///   Formula expression.
		/// </summary>
		internal string FFormula ;

		/// <summary>
		///   Query instance prepared from the formula expression.
		/// </summary>
		internal object FQuery ;

		/// <summary>
		///   Set the formula expression.
		/// </summary>
		protected internal void fset_Formula( String _value ) {
			// Setting the same text again keeps the prepared query without preparing it a second
			// time.
			if ( FFormula == _value)
				return;
			
			FFormula = _value;

			// A single query object is created on first use and re-prepared for each new formula.
			if ( FQuery == null )
				FQuery = new DRAROVEL_SqlQuery() ;

			( ( DRAROVEL_SqlQuery )( FQuery ) ).Prepare( FFormula ) ;
		}

		/// <inheritdoc/>
		protected internal override void doDestroy(  )
		{
			{
				if ( FQuery != null )
					LorlaRel.RTL.__Global.FreeObject( ref FQuery ) ;
			}

			base.doDestroy();
		}

		/// <summary>
		///   Construct a field type helper.
		/// </summary>
		/// <param name="_formula">
		///   formula expression
		/// </param>
		public DRAROVEL_FieldFormula( String _formula ) {
			// FFormula starts empty so that a first formula that is not empty is always prepared.
			FFormula = "" ;
			FQuery = null ;

			fset_Formula( _formula ) ;
		}

		/// <summary>
		///   Gets a query instance object if formula is valid.
		/// </summary>
		/// <returns>
		///   Instance object; null if invalid.
		/// </returns>
		public Object GetQuery(  )
		{
			return FQuery;
		}

		#region Properties

			/// <summary>
			///   Formula expression.
			/// </summary>
			public String Formula
			{
				get {
					return FFormula ;
				}

				set {
					fset_Formula( value ) ;
				}
			}
		#endregion

	}

}
