/*
 * Enterprise edition whose product code holds two comma-separated codes; the product check passes
 * when this assembly's attributes carry either one.
 */
using System;

class StudioEnterpriseEdition : DefaultEdition
{
    public override Guid EditionGuid
    {
        get { return new Guid("331cf6cd-b73c-429f-ba79-fa2f85eebd68"); }
    }

    public override string EditionName
    {
        get { return "VelteNor Studio Enterprise"; }
    }

    public override string ProductCode
    {
        get 
        {
            return "SE,SU";
        }
    }

}
