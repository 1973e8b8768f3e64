using System.ComponentModel;
namespace C1.Win.FlexViewer
{
	using System.ComponentModel;

	/// <summary>
	/// Provides information about a viewer action performed by a user.
	/// </summary>
	public class UserFlexViewerActionEventArgs : CancelEventArgs
	{
		/// <summary>
		/// Cancelling suppresses the action.
		/// </summary>
		private FlexViewerAction action;
		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="UserFlexViewerActionEventArgs"/> class.
		/// </summary>
		/// <param name="action">
		/// A Flexviewer action to be performed by a user.
		/// </param>
		public UserFlexViewerActionEventArgs(FlexViewerAction action)
		{
			this.action = action;
		}
		/// <summary>
		/// A Flexviewer action to be performed by a user.
		/// </summary>
		public FlexViewerAction Action
		{
			get
			{
				return this.action;
			}
		}
	}
}
