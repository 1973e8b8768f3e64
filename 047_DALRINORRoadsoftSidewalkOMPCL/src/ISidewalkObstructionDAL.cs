/*
 * Entity data access for SidewalkObstruction, with two Retrieve overloads returning the
 * obstructions for a SidewalkModel or for an ObstructionLookupValue.
 */
namespace DALRINOR.Roadsoft.Sidewalk.OM.PCL
{
    using DALRINOR.Common.DB.PCL;
    using DALRINOR.Common.DB.PCL.DAL;

    public interface ISidewalkObstructionDAL : IEntityDAL<SidewalkObstruction>, IDAL
    {
        System.Collections.Generic.IEnumerable<SidewalkObstruction> Retrieve(SidewalkModel sidewalk);

        System.Collections.Generic.IEnumerable<SidewalkObstruction> Retrieve(ObstructionLookupValue sidewalk);
    }
}
