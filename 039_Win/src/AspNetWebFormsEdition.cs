/*
 * Edition descriptor with a fixed product id and name, whose edition code "S9,AW" joins two codes
 * with a comma.
 */
using System;

internal class AspNetWebFormsEdition : EditionBase
{
    public override Guid ProductId => new Guid("66129dc3-6206-4481-af49-00d38c22db2d");
    public override String ProductName => "VelteNor ASP.NET WebForms Edition";
    public override string EditionCode => ("S9,AW");
}
