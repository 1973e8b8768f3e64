using System.ComponentModel;

namespace C1.Win.C1Chart3D
{
	/// <summary>
	/// Defines a method used to notify an object about changes.
	/// </summary>
	[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
	public interface INotifyChanges
	{
		/// <summary>
		/// Notifies the object that changes were made.
		/// </summary>
		void NotifyChanges();
	}
}
