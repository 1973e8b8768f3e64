/*
 * Describes the WinUI edition with a fixed product GUID, display name and product code "WU".
 */
using System;

internal class WinUiEdition:EditionBase
{
	public override Guid ProductId => new Guid("2a3824b1-d97d-4084-9803-135f20af54e6");
	public override string ProductName => "VelteNor WinUI Edition";
	public override string ProductCode => "WU";
}
