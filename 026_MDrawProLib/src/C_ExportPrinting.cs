namespace MDrawProLib
{
	// Special entries for ExportPicture PIC_WMF / PIC_EMF printing
	public enum C_ExportPrinting
	{
		/// <summary>
		/// Negative values select a printer instead of a file.
		/// </summary>
		EXPORT_CHOSENPRINTER =  -2,
		EXPORT_DEFAULTPRINTER = -1,
	}
}
