/*
 * Describes the WinForms edition with a fixed product GUID, display name and product code "S8".
 */
using System;


internal class WinFormsEdition: EditionBase
{
	public override Guid ProductId => new Guid("da3d5d14-691f-4908-aa3c-fd3239734232");
	public override string ProductName => "VelteNor WinForms Edition";
	public override string ProductCode => "S8";
}
