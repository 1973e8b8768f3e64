using System.Collections.Generic;
using DRAROVEL_Object = LorlaRel.RTL.DRAROVEL_Object;
using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Part of class T_AddressAnalysis.
	/// </summary>
	public class T_AddrFormat : DRAROVEL_ObjectDisposable
	{
		/// <summary>
		/// Format name.
		/// </summary>
		public string name ;

		/// <summary>
		/// Format expression.
		/// </summary>
		public string expression ;

		/// <summary>
		/// Format values.
		/// </summary>
		public LorlaRel.RTL.TStringList values ;

		/// <summary>
		/// Format synonyms.
		/// </summary>
		public LorlaRel.RTL.TStringList synonyms ;

		/// <summary>
		/// Synonym lists are released here because the format owns them; fields that point to this
		/// format do not free it.
		/// </summary>
		protected internal override void doDestroy()
		{
			FreeSynonyms();
			base.doDestroy();
		}
		
		public T_AddrFormat()
		{
		}

		/// <summary>
		/// Initializes the synonyms.
		/// </summary>
		public void InitSynonyms()
		{

			// Both lists are sorted and ignore duplicates, so adding a value or synonym that is
			// already there leaves the list unchanged.
			values = new LorlaRel.RTL.TStringList();
			values.Sorted = true;
			values.Duplicates = LorlaRel.RTL.TDuplicates.dupIgnore;
			synonyms = new LorlaRel.RTL.TStringList();
			synonyms.Sorted = true;
			synonyms.Duplicates = LorlaRel.RTL.TDuplicates.dupIgnore;
		}

		/// <summary>
		/// Frees the synonyms
		/// </summary>
		public void FreeSynonyms()
		{
			int i ;
			object tmp0;

			// Values is freed before synonyms, and each list is freed only if it exists, so this
			// can run twice or before InitSynonyms without failing.
			if ( values!=null ) {
				tmp0 = values;
				LorlaRel.RTL.__Global.FreeObject(ref tmp0);
				values = (LorlaRel.RTL.TStringList)tmp0;
			}
			if ( synonyms!=null ) {
				// Each synonym entry may own a nested string list in its object slot; those are
				// freed first, because freeing the outer list alone would leave them allocated.
				for( i = 0; i <= synonyms.Count-1; i++ ) {
					 LorlaRel.RTL.__Global.FreeObjectNotNil( synonyms.get_Objects( i ) as LorlaRel.RTL.TStringList ) ;
				}
				tmp0 = synonyms;
				LorlaRel.RTL.__Global.FreeObject(ref tmp0);
				synonyms = (LorlaRel.RTL.TStringList)tmp0;
			}
		}
	}

	/// <summary>
	/// Part of class T_AddressAnalysis.
	/// </summary>
	public class T_AddrField : DRAROVEL_Object
	{
		/// <summary>
		/// Pointer to a corresponding format.
		/// </summary>
		public T_AddrFormat format ;

		/// <summary>
		/// Field value.
		/// </summary>
		public string value ;

		protected internal override void doDestroy()
		{
			base.doDestroy();
		}
		
		public T_AddrField()
		{

		}
	}

	/// <summary>
	/// Part of class T_AddressAnalysis.
	/// </summary>
	internal class T_AddrFormula : DRAROVEL_ObjectDisposable
	{
		public string formula ;
		
		/// <summary>
		/// List of fields.
		/// </summary>
		public LorlaRel.RTL.TList<T_AddrField> fields ;
		
		/// <summary>
		/// Final pattern.
		/// </summary>
		public string finalPattern ;				
		
		protected internal override void doDestroy()

		{
			int i ;
			object tmp1;

			// The formula owns its fields, so each field is freed before the list itself; the
			// formats those fields point to are not freed here.
			if (fields!=null) {
				for( i = 0; i <= fields.Count-1; i++ ) {
					 LorlaRel.RTL.__Global.FreeObjectNotNil((T_AddrField) fields [ i ] ) ;
				}
				tmp1 = fields;
				LorlaRel.RTL.__Global.FreeObject(ref tmp1);
				fields = (LorlaRel.RTL.TList<T_AddrField>)tmp1;
			}
			base.doDestroy();
		}
		
		public T_AddrFormula()
		{
			fields = new LorlaRel.RTL.TList<T_AddrField>();
		}
	}
}
