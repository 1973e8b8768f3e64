using System.ComponentModel;

namespace C1.Win.C1Chart3D
{
	/// <exclude />
	/// <summary>
	///signals events. Used as a base class for classes providing the same functionality.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class Notifier : INotifyChanges
	{
		/// <summary>
		/// Points to an instance of a class implementing INotifyChanges interface
		/// </summary>
		protected internal INotifyChanges m_owner;
		
		/// <summary>
		/// Default constructor
		/// </summary>
		internal Notifier()
		{
		}

		/// <summary>
		/// Sets the owner through the virtual SetOwner, so a derived override runs before the
		/// derived constructor body.
		/// </summary>
		internal Notifier(INotifyChanges owner) 
		{
			SetOwner(owner);
		}

		/// <summary>
		/// Sets the owner of the current instance
		/// </summary>
		/// <param name="owner"></param>
		protected internal virtual void SetOwner(INotifyChanges owner)
		{
			m_owner = owner;
		}

		#region INotifyChanges Members

		/// <summary>
		/// Notifies owner of event changes
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void NotifyChanges()
		{
			// With no owner, changes are dropped silently.
			if (m_owner != null)
				m_owner.NotifyChanges();
		}

		#endregion
	}
}
