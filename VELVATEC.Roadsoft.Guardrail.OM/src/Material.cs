using System.Collections.Generic;
using System.Data;
using DALRINOR.Common.Extensions.PCL;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// A material row of a guardrail (beam, post or block); saved and deleted through the module's
    /// material DAL. The columns are the ones GRAIL_Material_Update saves (ID, GrailID, Type, Size,
    /// Quantity, Desc); Type holds the code of the material's lookup entry.
    /// </summary>
    public class Material
    {
        public int ID { get; set; }
        public int GuardrailID { get; set; }
        public int Type { get; set; }
        public int Quantity { get; set; }
        public string Size { get; set; } = "";
        public string Description { get; set; } = "";

        /// <summary>
        /// Writes this row as a material of the given type code.
        /// </summary>
        public void Save(int type)
        {
            DAL.OMDAL.Material.Save(this, type);
        }

        public void Delete()
        {
            DAL.OMDAL.Material.Delete(this);
        }

        /// <summary>Fills the row's values from a GRAIL_GetMaterial row.</summary>
        protected T Read<T>(DataRow row) where T : Material
        {
            ID = row["ID"].ToValueOrDefault<int>();
            GuardrailID = row["GrailID"].ToValueOrDefault<int>();
            Type = row["Type"].ToValueOrDefault<int>();
            Quantity = row["Quantity"].ToValueOrDefault<int>();
            Size = row["Size"].ToValueOrDefault<string>() ?? "";
            Description = row["Desc"].ToValueOrDefault<string>() ?? "";
            return (T)this;
        }

        /// <summary>The materials of one kind of a guardrail (GRAIL_GetMaterial_byType).</summary>
        protected static List<T> GetMaterials<T>(int grailID, MaterialType materialType) where T : Material, new()
        {
            var list = new List<T>();
            using (DataTable dt = DAL.OMDAL.Material.GetMaterials(grailID, materialType))
            {
                foreach (DataRow row in dt.Rows)
                {
                    list.Add(new T().Read<T>(row));
                }
            }
            return list;
        }

        /// <summary>One material of a guardrail (GRAIL_GetMaterial_byID), or null.</summary>
        public static T GetMaterial<T>(int grailID, int materialID) where T : Material, new()
        {
            using (DataTable dt = DAL.OMDAL.Material.GetMaterial(grailID, materialID))
            {
                return dt.Rows.Count > 0 ? new T().Read<T>(dt.Rows[0]) : null;
            }
        }
    }

    public class Beam : Material
    {
        public static List<Beam> GetBeams(int grailID) { return GetMaterials<Beam>(grailID, MaterialType.Beam); }

        public BeamLookupValue BeamType { get { return Lookups.BeamLookup.GetByID(Type); } set { Type = value == null ? 0 : value.ID; } }
    }

    public class Block : Material
    {
        public static List<Block> GetBlocks(int grailID) { return GetMaterials<Block>(grailID, MaterialType.Block); }

        public BlockLookupValue BlockType { get { return Lookups.BlockLookup.GetByID(Type); } set { Type = value == null ? 0 : value.ID; } }
    }

    public class Post : Material
    {
        public static List<Post> GetPosts(int grailID) { return GetMaterials<Post>(grailID, MaterialType.Post); }

        public PostLookupValue PostType { get { return Lookups.PostLookup.GetByID(Type); } set { Type = value == null ? 0 : value.ID; } }
    }
}
