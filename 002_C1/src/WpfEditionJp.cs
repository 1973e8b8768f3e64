/*
 * JP WPF edition, with its own GUID and display name and the same product code "S6" as the WPF
 * edition.
 */
using System;

internal class WpfEditionJp:EditionBase
{
	public override Guid ProductId => new Guid("4327EAF8-AA02-40A6-B9F6-3D007C039055");
	public override string ProductName => "VelteNor WPF Edition JP";
	public override string ProductCode => "S6";
}
