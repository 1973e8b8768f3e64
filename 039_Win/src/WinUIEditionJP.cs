/*
 * JP variant of the WinUI descriptor, with its own id and name and the same code "WU".
 */
using System;

internal class WinUIEditionJP : EditionBase
{
    public override Guid ProductId => new Guid("7f8926f2-7304-4284-8fe2-b0c0874bdd6b");
    public override String ProductName => "VelteNor WinUI Edition JP";

    public override string EditionCode => ("WU");
}
