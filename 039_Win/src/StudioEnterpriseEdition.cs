/*
 * Edition descriptor with a fixed product id and name and the comma-joined edition codes "SE,SU".
 */
using System;

internal class StudioEnterpriseEdition : EditionBase
{
    public override Guid ProductId => new Guid("331cf6cd-b73c-429f-ba79-fa2f85eebd68");
    public override String ProductName => "VelteNor Studio Enterprise";

    public override string EditionCode => ("SE,SU");
}
