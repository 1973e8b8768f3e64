using System;
using System.Collections.Generic;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// <para>
	///  Class to handle 'property' style queries
	/// </para>
	/// <para>
	/// More information at <see cref="http://docs.mapbox.com/mapbox-gl-js/style-spec"/>.
	/// </para>
	/// </summary>
	public class DRAROVEL_MVTQuery : DRAROVEL_Object
	{
		/// <summary>
		/// Field name.
		/// </summary>
	    public String Field;

		/// <summary>
		/// Options.
		/// </summary>
	    public LorlaRel.RTL.TDictionary<String, Object> Cases;

		/// <summary>
		/// Destroy object.
		/// </summary>
		protected internal override void doDestroy(
		)
		{
            // Cases is freed through a local so the field receives the reference FreeObject leaves
            // behind.
            Object tmp = this.Cases ;
            LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
            this.Cases = (LorlaRel.RTL.TDictionary<String, Object>)( tmp ) ;
			base.doDestroy();
		}

		/// <summary>
		///   Constructor for query object.
		/// </summary>
		/// <param name="_field">
		///   field name to evaluate; if empty that it will always match
		/// </param>
		public DRAROVEL_MVTQuery(
		    String _field
			) 
		{
            // An empty dictionary is created so Add can be called at once without a null check.
            unchecked {
			this.Field = _field;
			this.Cases = new LorlaRel.RTL.TDictionary<String, Object> () ;
            }
		 }

		/// <summary>
		///   Constructor for query object with dictionary..
		/// </summary>
		/// <param name="_field">
		///   field name to evaluate; if empty that it will always match
		/// </param>
		/// <param name="_collection">
		///   IDictionary class
		/// </param>
		public DRAROVEL_MVTQuery(
		    String _field,
		    System.Collections.Generic.IDictionary<String, Object> _collection
			) 
		{
            unchecked {
			this.Field = _field;
			// The query gets its own dictionary built from the collection, so entries added later
			// to either side do not appear in the other.
			this.Cases = new LorlaRel.RTL.TDictionary<String, Object> ( _collection ) ;
            }
		 }

		/// <summary>
		///   Add new value to the list.
		/// </summary>
		/// <param name="_key">
		///   key for a pair
		/// </param>
		/// <param name="_val">
		///   value for a pair
		/// </param>
		public void Add (
		      String _key,
		      Object _val
		  ) 
		{
            unchecked {
			// A duplicate key replaces the earlier value rather than failing, so the last Add for
			// a key wins.
			this.Cases.AddOrSetValue( _key,_val);
            }
		}

		/// <summary>
		///  Creates an instance of the object of the same value as this instance. 
		/// </summary>
		/// <returns>
		///  Copy of the object.
		/// </returns>
		public DRAROVEL_MVTQuery CreateCopy(
				)
		{
                DRAROVEL_MVTQuery retObject;
                // The copy has a separate Cases dictionary, but the value objects inside are
                // shared with this query, so freeing them from one side affects the other.
                retObject = new DRAROVEL_MVTQuery( this.Field, this.Cases);
				return retObject;
		}

	}
}
