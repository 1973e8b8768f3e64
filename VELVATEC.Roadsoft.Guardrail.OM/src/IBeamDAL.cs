using DALRINOR.Entity.Core;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// Data access of a guardrail's beams.
    /// </summary>
    public interface IBeamDAL : IAssetActivityDAL<Beam>
    {
        void Delete(Beam beam);

        void Save(Material material, int type);
    }
}
