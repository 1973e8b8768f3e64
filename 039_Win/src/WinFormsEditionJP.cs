/*
 * JP variant of the WinForms descriptor, with its own id and name and the same edition code "S8".
 */
using System;

internal class WinFormsEditionJP : EditionBase
{
    public override Guid ProductId => new Guid("1E2DD705-CD7C-42CE-8098-C4717DF794B1");
    public override String ProductName => "VelteNor WinForms Edition JP";

    public override string EditionCode => ("S8");
}
