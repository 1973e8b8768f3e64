namespace C1.Win.FlexViewer
{
	using System;

	/// <summary>
	/// Contains information about a context menu popup event.
	/// </summary>
	public class ContextMenuPopupEventArgs : EventArgs
	{
		private int x;
		private int y;
		private bool fromKeyboard;
		/// <summary>
		/// Indicates the context menu is activated from keyboard.
		/// </summary>
		public ContextMenuPopupEventArgs()
		{
			// Coordinates stay at 0 when the menu comes from the keyboard.
			this.fromKeyboard = true;
		}
		/// <summary>
		/// Indicates the context menu is activated from mouse at specific screen coordinates.
		/// </summary>
		public ContextMenuPopupEventArgs(int x, int y)
		{
			this.x = x;
			this.y = y;
		}
		/// <summary>
		/// Gets a value indicating whether the context menu is to be brought up as result of the user
		/// using keyboard.
		/// </summary>
		public bool FromKeyboard
		{
			get
			{
				return this.fromKeyboard;
			}
		}
		/// <summary>
		/// Gets the X-coordinate of the context menu.
		/// </summary>
		public int X
		{
			get
			{
				return this.x;
			}
		}
		/// <summary>
		/// Gets the Y-coordinate of the context menu.
		/// </summary>
		public int Y
		{
			get
			{
				return this.y;
			}
		}
	}
}
