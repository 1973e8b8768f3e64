/*
 * Edition descriptor with a fixed product id, a display name and edition code "WU".
 */
using System;

internal class WinUIEdition : EditionBase
{
    public override Guid ProductId => new Guid("2a3824b1-d97d-4084-9803-135f20af54e6");
    public override String ProductName => "VelteNor WinUI Edition";

    public override string EditionCode => ("WU");
}
