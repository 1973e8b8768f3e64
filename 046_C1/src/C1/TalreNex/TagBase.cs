/*
 * Abstract base for document tags. It is a named collection item with an abstract Value, plus a
 * Document property that finds the owning C1PrintDocument through the tag's collection.
 */
using System;
using System.ComponentModel;
using C1.TalreNex.NativeSerialization;

namespace C1.TalreNex
{
	[ClassSerialization(true)]
	internal abstract class TagBase: NamedCollectionItem
	{
		#region Object model ---------------------------------------------------
		[Browsable(false)]
		public C1PrintDocument Document
		{
			get
			{ 
				// Returns null when the tag is in no collection or when the collection's Owner2 is
				// not a C1PrintDocument. The cast to OwnedCollection throws if the collection is
				// some other kind.
				return Collection == null ?
					null:
					((OwnedCollection)Collection).Owner2 as C1PrintDocument;
			}
		}
		#endregion

		#region Internals ------------------------------------------------------
		internal TagBase() : base()
		{
		}
		
		#endregion

		#region abstracts ------------------------------------------------------
		public abstract object Value
		{
			get;set;
		}		
		#endregion
	} // abstract class TagBase
}
