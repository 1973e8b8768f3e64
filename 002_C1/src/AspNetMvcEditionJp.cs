/*
 * JP counterpart of the ASP.NET MVC edition, with its own GUID and name and the same product code
 * "AH".
 */
using System;

internal class AspNetMvcEditionJp:EditionBase
{
	public override Guid ProductId => new Guid("B78FAC6C-CC85-4A78-A08F-FF3556EDFA97");
	public override string ProductName => "VelteNor ASP.NET MVC Edition JP";
	public override string ProductCode => "AH";
}
