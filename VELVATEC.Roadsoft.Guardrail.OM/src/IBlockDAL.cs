using DALRINOR.Entity.Core;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// Data access of a guardrail's blocks.
    /// </summary>
    public interface IBlockDAL : IAssetActivityDAL<Block>
    {
        void Delete(Block block);

        void Save(Material material, int type);
    }
}
