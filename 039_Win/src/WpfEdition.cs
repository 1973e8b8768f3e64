/*
 * Edition descriptor with a fixed product id, a display name and edition code "S6".
 */
using System;

internal class WpfEdition : EditionBase
{
    public override Guid ProductId => new Guid("c02c28b7-1c24-4109-8eb3-f99c3905f3f1");
    public override String ProductName => "VelteNor WPF Edition";

    public override string EditionCode => ("S6");
}
