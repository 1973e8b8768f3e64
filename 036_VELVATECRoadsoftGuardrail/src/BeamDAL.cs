/*
 * Gives beams a data-access layer whose delete and save calls hand the work to the Material object
 * itself, while activity loading forwards to the overload keyed by asset ID alone.
 */
using System.Collections.ObjectModel;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Core;
using VELVATEC.Roadsoft.Guardrail.OM;

namespace VELVATEC.Roadsoft.Guardrail
{
    public partial class BeamDAL : DALBase, IBeamDAL
    {
        /// <summary>
        /// The connection provider goes straight to DALBase; this class keeps no state of its own.
        /// </summary>
        public BeamDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider)
        {
        }

        public void Delete(Beam beam)
        {
            (beam as Material).Delete();
        }

        public void Save(Material material, int type)
        {
            material.Save(type);
        }

        public ObservableCollection<Beam> LoadActivities(int assetID, int subAssetID)
        {
            return LoadActivities(assetID);
        }
    }
}
