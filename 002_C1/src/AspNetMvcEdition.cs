/*
 * Describes the ASP.NET MVC edition with a fixed product GUID, display name and product code "AH".
 */
using System;

internal class AspNetMvcEdition:EditionBase
{
	public override Guid ProductId => new Guid("839e1737-f256-46ea-b391-50da451c13a4");
	public override string ProductName => "VelteNor ASP.NET MVC Edition";
	public override string ProductCode =>"AH";
}
