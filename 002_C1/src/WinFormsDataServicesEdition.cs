/*
 * Describes the WinForms Data Services edition, with a fixed GUID, display name and single product
 * code "WD".
 */
using System;

internal class WinFormsDataServicesEdition:EditionBase
{
	public override Guid ProductId => new Guid("44f06ce6-f604-4c52-9e69-a00cf1af27fb");
	public override string ProductName => "VelteNor WinForms Data Services Edition";
	public override string ProductCode => "WD";
}
