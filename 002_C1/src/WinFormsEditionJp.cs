/*
 * JP WinForms edition, with its own GUID and name, sharing product code "S8" with the WinForms
 * edition.
 */
using System;

internal class WinFormsEditionJp:EditionBase
{
	public override Guid ProductId => new Guid("1E2DD705-CD7C-42CE-8098-C4717DF794B1");
	public override string ProductName => "VelteNor WinForms Edition JP";
	public override string ProductCode => "S8";
}
