using System.ComponentModel;
using System.Collections;

namespace C1.Win.C1Chart3D
{
	/// <exclude />
	/// <summary>
	/// This class allowa clients to collect notifiable objects.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class NotifiersCollection : CollectionBase, INotifyChanges
	{
		/// <summary>
		/// "Pointer" to the parent object
		/// </summary>
		internal INotifyChanges owner;
		
		internal NotifiersCollection(INotifyChanges owner) 
		{
			this.owner = owner;
		}

		/// <summary>
		/// Sets or returns the owner of the collection
		/// </summary>
		internal INotifyChanges Owner
		{
			get
			{
				return owner;
			}
			set
			{
				owner = value;
			}
		}

		#region INotifyChanges Members
		/// <summary>
		/// Notifies owner of event changes
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual  void NotifyChanges()
		{
			if (owner != null)
			{
				owner.NotifyChanges();
			}
		}
		#endregion

		#region Collection overrides
		/// <summary>
		/// Assigns owner to insert object when item was attempted to be inserted
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		protected override void OnInsert(int index, object value) 
		{
			// Items must derive from Notifier or the cast throws; the item gets this collection's
			// owner, not the collection itself.
			if (value != null) 
			{
				((Notifier)value).SetOwner(owner);
			}
			base.OnInsert (index, value);
		}
		/// <summary>
		/// Notifies owner that item was inserted. Raises <see cref="NotifyChanges"/> event of the collection
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		protected override void OnInsertComplete (int index, object value )
		{
			base.OnInsertComplete (index, value);
			NotifyChanges();
		}
		/// <summary>
		/// Assigns owner to item being set to the currnet collection
		/// </summary>
		/// <param name="index"></param>
		/// <param name="oldValue"></param>
		/// <param name="newValue"></param>
		protected override void OnSet (int index, object oldValue, object newValue) 
		{
			if (newValue != null) 
			{
				((Notifier)newValue).SetOwner(owner);
			}
			// Detaches the replaced item so it no longer forwards changes.
			if (oldValue != null) 
			{
				((Notifier)oldValue).SetOwner(null);
			}
			base.OnSet (index, oldValue, newValue);
			NotifyChanges();
		}
		#endregion
	}
}
