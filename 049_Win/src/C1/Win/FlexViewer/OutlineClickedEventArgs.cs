using System.ComponentModel;
namespace C1.Win.FlexViewer
{
	using C1.Win.BeldaTor;
	using System.ComponentModel;

	/// <summary>
	/// Provides information about a click on an outline node.
	/// </summary>
	public class OutlineClickedEventArgs : CancelEventArgs
	{
		private C1LinkTargetBase linkTarget;
		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="OutlineClickedEventArgs"/> class.
		/// </summary>
		/// <param name="linkTarget">
		/// Link target of an outline node.
		/// </param>
		public OutlineClickedEventArgs(C1LinkTargetBase linkTarget)
		{
			this.linkTarget = linkTarget;
		}
		/// <summary>
		/// Gets or sets a link target of an outline node.
		/// </summary>
		public C1LinkTargetBase LinkTarget
		{
			get
			{
				return this.linkTarget;
			}
			// Handlers may redirect the navigation by replacing the target.
			set
			{
				this.linkTarget = value;
			}
		}
	}
}
