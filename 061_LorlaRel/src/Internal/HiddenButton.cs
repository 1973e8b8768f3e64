namespace Internal
{
	/// <summary>
	/// A button hidden from the toolbox.
	/// </summary>
	[System.ComponentModel.ToolboxItem( false )]
	internal class HiddenButton : System.Windows.Controls.Button
	{
		/// <summary>
		/// Standard constructor.
		/// </summary>
		public HiddenButton()
		{
		}
	}
}
