using System.Data;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// Data access of a guardrail's materials.
    /// </summary>
    public interface IMaterialDAL
    {
        void Delete(Material material);

        DataTable GetMaterials(int grailID, MaterialType materialType);

        DataTable GetMaterial(int grailID, int materialID);

        /// <summary>
        /// Save and Create take the material type as a plain int, while GetMaterials takes a
        /// MaterialType.
        /// </summary>
        void Save(Material material, int type);

        void Create(Material material, int type);
    }
}
