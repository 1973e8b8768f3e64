using System;
using System.Collections.ObjectModel;
using VELVATEC.Roadsoft.Guardrail.OM;

namespace VELVATEC.Roadsoft.Guardrail
{
    public partial class BlockDAL
    {
        /// <summary>
        /// Blocks are read with their guardrail and saved through Material, as posts are (PostDAL);
        /// they have no activity list of their own.
        /// </summary>
        public ObservableCollection<Block> LoadActivities(int assetID)
        {
            throw new NotSupportedException();
        }
    }
}
