namespace C1.Win.FlexReport
{
	/// <summary>
	/// A field showing a text, placed in its section at a position and size in twips.
	/// </summary>
	public class TextField : Field
	{
		public TextField()
		{
		}

		public TextField(string name, string text, double left, double top, double width, double height)
		{
			Name = name;
			Text = text;
			Left = left;
			Top = top;
			Width = width;
			Height = height;
		}
	}

	/// <summary>
	/// A field holding a report: the subreport's rows are printed after the band that holds the
	/// field, only those that <see cref="SubreportFilter"/> keeps for the band's row.
	/// </summary>
	public class SubreportField : FieldBase
	{
		public C1FlexReport Subreport { get; set; }

		/// <summary>
		/// Gets or sets the row filter of the subreport's data, or as an expression the text that
		/// makes it from the master row (for example <c>"[ID] = '" &amp; [ParentID] &amp; "'"</c>);
		/// null or empty keeps all rows.
		/// </summary>
		public ScriptStringValue SubreportFilter { get; set; }

		/// <summary>
		/// Gets or sets whether the subreport's groups show in the document outline.
		/// </summary>
		public bool OutlinesVisible { get; set; }
	}

	/// <summary>
	/// A field showing a picture (an image; other values show nothing), scaled into the field's area.
	/// </summary>
	public class ImageField : FieldBase
	{
		public object Picture { get; set; }
	}
}
