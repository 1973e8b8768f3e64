namespace DALRINOR.UpdatePackage
{
	/// <summary>
	/// One step of a database update: the SQL it runs and where that SQL is kept.
	/// </summary>
	public class DBUpdate
	{
		/// <summary>Where the update's SQL is kept.</summary>
		public enum TextLocation
		{
			/// <summary>The text given is the SQL itself.</summary>
			InlineText
		}

		public DBUpdate(TextLocation location, string text)
		{
			Location = location;
			Text = text;
		}

		public TextLocation Location { get; }
		public string Text { get; }
	}
}
