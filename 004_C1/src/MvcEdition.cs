/*
 * MVC edition with its own GUID and name; its product code is shared with MvcJpEdition.
 */
using System;

class MvcEdition : DefaultEdition
{
    public override Guid EditionGuid
    {
        get { return new Guid("839e1737-f256-46ea-b391-50da451c13a4"); }
    }

    public override string EditionName
    {
        get { return "VelteNor ASP.NET MVC Edition"; }
    }

    public override string ProductCode
    {
        get { return "AH"; }
    }

}
