/*
 * Describes the ASP.NET WebForms edition, whose product code holds two codes joined by a comma.
 */
using System;

internal class AspNetWebFormsEdition:EditionBase
{
	public override Guid ProductId => new Guid("66129dc3-6206-4481-af49-00d38c22db2d");
	public override string ProductName => "VelteNor ASP.NET WebForms Edition";
	public override string ProductCode => "S9,AW";
}
