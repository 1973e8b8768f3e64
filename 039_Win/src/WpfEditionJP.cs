/*
 * JP variant of the WPF descriptor, with its own id and name and the same code "S6".
 */
using System;

internal class WpfEditionJP : EditionBase
{
    public override Guid ProductId => new Guid("4327EAF8-AA02-40A6-B9F6-3D007C039055");
    public override String ProductName => "VelteNor WPF Edition JP";

    public override string EditionCode => ("S6");
}
