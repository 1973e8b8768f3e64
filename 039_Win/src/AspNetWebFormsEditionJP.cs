/*
 * JP variant of the WebForms descriptor, with its own id and name and the same codes "S9,AW".
 */
using System;

internal class AspNetWebFormsEditionJP : EditionBase
{
    public override Guid ProductId => new Guid("b874b8f2-1dae-4095-9c10-a4494c370216");
    public override String ProductName => "VelteNor ASP.NET Web Forms Edition JP";
    public override string EditionCode => ("S9,AW");
}
