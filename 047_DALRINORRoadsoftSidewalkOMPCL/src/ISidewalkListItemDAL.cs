/*
 * Data access for SidewalkListItem records: retrieval by PR value, by one or many UIDs, or by id.
 * It also returns SurroundingSidewalkLengths for a sidewalk, either from the item alone or from
 * explicit prno, id, bmp, emp and side values.
 */
using System.Collections.Generic;
using System.Collections;
using System.Data.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;
using DALRINOR.Roadsoft.Shared.PCL;


namespace DALRINOR.Roadsoft.Sidewalk.OM.PCL
{
    public interface ISidewalkListItemDAL : IDAL
    {
        IEnumerable<SidewalkListItem> RetrieveByPR(PR pr);

        SidewalkListItem RetrieveByUID(int uid);

        IEnumerable<SidewalkListItem> RetrieveByUIDs(IEnumerable<int> uids);

        SidewalkListItem Retrieve(int id);

        SurroundingSidewalkLengths GetSurroundingSidewalks(SidewalkListItem sidewalk);

        SurroundingSidewalkLengths GetSurroundingSidewalks(SidewalkListItem sidewalk, int prno, int id, decimal bmp, decimal emp, int side);
    }
}
