/*
 * JP variant of the Studio Enterprise descriptor, with its own id and the same edition codes
 * "SE,SU".
 */
using System;

internal class StudioEnterpriseEditionJP : EditionBase
{
    public override Guid ProductId => new Guid("154B86E3-6B5B-4B2E-ACDC-91D24D249879");
    public override String ProductName => "VelteNor Studio Enterprise JP";

    public override string EditionCode => ("SE,SU");
}
