/*
 * JP Studio Enterprise edition, with its own GUID and name and the same "SE,SU" product code.
 */
using System;

internal class StudioEnterpriseEditionJp:EditionBase
{
	public override Guid ProductId => new Guid("154B86E3-6B5B-4B2E-ACDC-91D24D249879");
	public override string ProductName => "VelteNor Studio Enterprise JP";
	public override string ProductCode => "SE,SU";
}
