/*
 * Retrieves PRs for a set of ids, and loads names into given PRs.
 */
using System.Collections.Generic;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public interface IPRDAL : IDAL
    {
        IEnumerable<PR> RetrivePRs(IEnumerable<int> ids);


        void LoadPRNames(IEnumerable<PR> prs);


    }
}
