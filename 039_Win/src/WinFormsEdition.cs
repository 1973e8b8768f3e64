/*
 * Edition descriptor with a fixed product id, a display name and edition code "S8".
 */
using System;

internal class WinFormsEdition : EditionBase
{
    public override Guid ProductId => new Guid("da3d5d14-691f-4908-aa3c-fd3239734232");
    public override String ProductName => "VelteNor WinForms Edition";

    public override string EditionCode => ("S8");
}
