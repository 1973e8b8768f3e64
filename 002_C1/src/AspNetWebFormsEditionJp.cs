/*
 * JP ASP.NET Web Forms edition, with its own GUID and name and the same two comma-joined product
 * codes.
 */
using System;

internal class AspNetWebFormsEditionJp:EditionBase
{
	public override Guid ProductId => new Guid("b874b8f2-1dae-4095-9c10-a4494c370216");
	public override string ProductName => "VelteNor ASP.NET Web Forms Edition JP";
	public override string ProductCode => "S9,AW";
}
