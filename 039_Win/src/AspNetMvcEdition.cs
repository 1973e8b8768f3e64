/*
 * Edition descriptor with a fixed product id, a display name and the edition code "AH".
 */
using System;

internal class AspNetMvcEdition : EditionBase
{
    public override Guid ProductId => new Guid("839e1737-f256-46ea-b391-50da451c13a4");
    public override String ProductName => "VelteNor ASP.NET MVC Edition";

    public override string EditionCode => ("AH");
}
