using System.Collections.Generic;
using DRAROVEL_Object = LorlaRel.RTL.DRAROVEL_Object;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Class representing list of zones
	/// </summary>
	public abstract class DRAROVEL_PixelZoneListAbstract : DRAROVEL_Object
	{

		#region Protected members


		/// <inheritdoc/>
		protected internal LorlaRel.RTL.TNotifyEvent FOnChange = null;


		#endregion Protected members

		#region Constructors

		/// <summary>
		/// Create an instance.
		/// </summary>
		protected internal DRAROVEL_PixelZoneListAbstract()
		{
		}

		#endregion Constructors

		#region Protected functions


		/// <inheritdoc/>
		protected internal abstract int fget_Count();
		/// <inheritdoc/>
		protected internal abstract string fget_Strings(int _idx);


		#endregion Protected functions

		#region Public functions


		/// <summary>
		/// Clear all content.
		/// </summary>
		public abstract void Clear();

		/// <summary>
		/// Add string to the list and return its index.
		/// </summary>
		/// <param name="_text">
		/// text to be added
		/// </param>
		/// <returns>
		/// index of added item
		/// </returns>
		public abstract int Add(
			 string _text
		);

		/// <summary>
		/// Assign a string list.
		/// </summary>
		/// <param name="_list">
		/// stringlist to be added
		/// </param>
		public virtual void AddRange(
			 LorlaRel.RTL.TStringList _list
		)
		{
			// Each entry goes through the abstract Add, so a derived class's own handling of an
			// added string applies to every entry. An empty list adds nothing, and a null _list
			// throws on Count.
			for ( int i = 0; i < _list.Count; i++ )
				Add( _list[i] ) ;
		}


		/// <summary>
		/// Assign a TStrings comaptible list.
		/// </summary>
		/// <param name="_list">
		/// TStrings list to be added
		/// </param>
		public virtual void AddRange(
			 LorlaRel.RTL.TStrings _list
		)
		{
			// Count is read again on every pass, so the loop follows the list's current size.
			for ( int i = 0; i < _list.Count; i++ )
				Add( _list[i] ) ;
		}


		/// <summary>
		/// Assign a DRAROVEL_PixelZoneListAbstract comaptible list.
		/// </summary>
		/// <param name="_list">
		/// PixelZoneList list to be added
		/// </param>
		public virtual void AddRange(
			 DRAROVEL_PixelZoneListAbstract _list
		)
		{
			// Entries are read through the indexer, which calls fget_Strings of the source list.
			for ( int i = 0; i < _list.Count; i++ )
				Add( _list[i] ) ;
		}

		/// <summary>
		/// Assign a string list.
		/// </summary>
		/// <param name="_list">
		/// stringlist to be added
		/// </param>
		public virtual void Assign(
			 LorlaRel.RTL.TStringList _list
		)
		{
			// Clear runs before AddRange so the list ends up holding only the entries of _list, in
			// their source order.
			Clear() ;
			AddRange( _list ) ;
		}

		/// <summary>
		/// Assign a TStrings comaptible list.
		/// </summary>
		/// <param name="_list">
		/// TStrings list to be added
		/// </param>
		public virtual void Assign(
			 LorlaRel.RTL.TStrings _list
		)
		{
			// As in the other Assign overloads, clearing first means entries added earlier do not
			// survive the assignment.
			Clear() ;
			AddRange( _list ) ;
		}

		///<summary>
		///  Assign a DRAROVEL_PixelZoneListAbstract comaptible list.
		/// </summary>
		/// <param name="_list">
		/// PixelZoneList list to be added
		/// </param>
		public virtual void Assign(
			 DRAROVEL_PixelZoneListAbstract _list
		)
		{
			// Same clear-then-add order as the other overloads; the result depends on the content
			// _list reports once this list is empty.
			Clear() ;
			AddRange( _list ) ;
		}
		#endregion Public functions

		#region Public properties

		/// <summary>
		/// Number of strings.
		/// </summary>
		public int Count
		{
			// The count comes from the derived class through fget_Count.
			get { return fget_Count() ; }
		}


             /// <summary>
             /// List assignment event.
             /// </summary>
 		public LorlaRel.RTL.TNotifyEvent OnChange
		{
			// This class only stores the handler and does not raise it.
			get { return FOnChange; }
				set { FOnChange = value; }
		}

		/// <summary>
		/// Value with a specified index.
		/// </summary>
		/// <param name="_idx">
		/// string index
		/// </param>
		/// <returns>
		/// value
		/// </returns>
		[System.Runtime.CompilerServices.IndexerName("Strings")]
		public string this[int _idx]
		{
			// The valid index range depends on the derived class's fget_Strings.
			get { return fget_Strings(_idx) ; }
		}
		#endregion Public properties
	}
}
