/*
 * Describes the Studio Enterprise edition, whose product code joins two codes, "SE" and "SU".
 */
using System;

internal class StudioEnterpriseEdition:EditionBase
{
	public override Guid ProductId => new Guid("331cf6cd-b73c-429f-ba79-fa2f85eebd68");
	public override string ProductName => "VelteNor Studio Enterprise";
	public override string ProductCode => "SE,SU";
	
}
