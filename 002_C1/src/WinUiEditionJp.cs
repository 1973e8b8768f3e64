/*
 * JP WinUI edition sharing product code "WU"; it has no access modifier, so it is internal by
 * default.
 */
using System;

class WinUiEditionJp:EditionBase
{
	public override Guid ProductId => new Guid("7f8926f2-7304-4284-8fe2-b0c0874bdd6b");
	public override string ProductName => "VelteNor WinUI Edition JP";
	public override string ProductCode => "WU";
}
