/*
 * Japanese enterprise edition with the same two-code list as StudioEnterpriseEdition, but with its
 * own GUID and name.
 */
using System;

class StudioEnterpriseJpEdition : DefaultEdition
{
    public override Guid EditionGuid
    {
        get { return new Guid("154B86E3-6B5B-4B2E-ACDC-91D24D249879"); }
    }

    public override string EditionName
    {
        get { return "VelteNor Studio Enterprise JP"; }
    }

    public override string ProductCode
    {
        get { return "SE,SU"; }
    }

}
