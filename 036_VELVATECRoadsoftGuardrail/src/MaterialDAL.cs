/*
 * Reads a guardrail's materials, either by type or by material ID, updates one material, and
 * deletes one by its ID together with its guardrail ID. Each method is one stored procedure call
 * on the constructor's connection provider, and Create throws NotSupportedException.
 */
using System;
using System.Data;
using DALRINOR.Common.DB;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Guardrail
{
    using VELVATEC.Roadsoft.Guardrail.OM;

    public class MaterialDAL : DALBase, IMaterialDAL
    {
        public MaterialDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider) { }

        #region Methods

        public void Delete(Material material)
        {
            // execute our sproc
            Common.DB.DALUtils.Procs.ExecuteNonQuery(ConnectionProvider, false, "GRAIL_Material_Delete",
                "@ID", material.ID, "@GrailID", material.GuardrailID);
        }

        /// <summary>
        /// Gets material data by grail ID
        /// </summary>
        /// <param name="grailID"></param>
        /// <returns></returns>
        public DataTable GetMaterials(int grailID, MaterialType materialType)
        {
            // materialType is sent as the text from its ToString(), not as a number. If
            // MaterialType is an enum, that text is the member name, so renaming a member changes
            // what is sent.
            return Common.DB.DALUtils.Procs.GetDataTable(ConnectionProvider, true, "GRAIL_GetMaterial_byType",
                "@GrailID", grailID, "@MaterialType", materialType.ToString());
        }

        public DataTable GetMaterial(int grailID, int materialID)
        {
            return Common.DB.DALUtils.Procs.GetDataTable(ConnectionProvider, true, "GRAIL_GetMaterial_byID",
                "@GrailID", grailID, "@MaterialID", materialID);
        }

        /// <summary>
        /// The type code comes from the separate type argument, not from the Material object, so
        /// the caller chooses which type the row is saved under.
        /// </summary>
        public void Save(Material material, int type)
        {
            // execute our sproc
            Common.DB.DALUtils.Procs.ExecuteNonQuery(ConnectionProvider, false, "GRAIL_Material_Update",
                "@ID", material.ID,
                "@GrailID", material.GuardrailID,
                "@Type", type,
                "@Size", material.Size,
                "@Quantity", material.Quantity,
                "@Desc", material.Description);
        }

        #endregion

        #region IMaterialDAL Members


        public void Create(Material material, int type)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
