namespace C1.Win.BeldaTor.Export.Ssrs
{
	public enum CsvExporterEncoding
	{
		UTF8,
		UTF7,
		ASCII,
		Unicode
	}

	/// <summary>
	/// Specifies if and when to adjust column widths to overall table width
	/// </summary>
	public enum WordTableAutoFitMode
	{
		/// <summary>
		/// Do never automatically adjust column widths to overall table width
		/// </summary>
		False,
		/// <summary>
		/// Always automatically adjust column widths to overall table width
		/// </summary>
		True,
		/// <summary>
		/// Never adjust column widths to overall table width
		/// </summary>
		Never,
		/// <summary>
		/// MS Word decides when to adjust
		/// </summary>
		Default
	}
}
