using System.Collections.Generic;
using System.Linq;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared
{
    /// <summary>
    /// The layer lists and layer names that the map layers read; each is taken afresh from
    /// RoadsoftLayerType.Modules, so a refreshed lookup is seen.
    /// </summary>
    public static partial class SharedUtils
    {
        /// <summary>
        /// The layers whose enum member is marked as a basemap layer.
        /// </summary>
        public static List<RoadsoftLayerType> BasemapLayers
        {
            get { return RoadsoftLayerType.Modules.Where(layer => layer.BasemapLayer).ToList(); }
        }

        /// <summary>
        /// The layers whose Jurisdiction column is set.
        /// </summary>
        public static List<RoadsoftLayerType> JurisdictionalLayers
        {
            get { return RoadsoftLayerType.Modules.Where(layer => layer.Jurisdictional).ToList(); }
        }

        /// <summary>
        /// What each layer can import; the indexer throws for a layer type that is not in Modules.
        /// </summary>
        public static Dictionary<RoadsoftLayerType, Importable> ImportableLayersLookup
        {
            get { return RoadsoftLayerType.Modules.ToDictionary(layer => layer, layer => layer.Importable); }
        }

        public static bool LayerHasConditionalVisibility(RoadsoftLayerType layer)
        {
            return layer.ConditionalVisibility;
        }

        /// <summary>
        /// The name of the layer's shape table: the ShapeTable column, or, where the row has none
        /// (the built-in fallback rows), the name on the layer's enum member.
        /// </summary>
        public static string GetTatukLayerNameForLayer(this RoadsoftLayerType layer)
        {
            if (!string.IsNullOrEmpty(layer.TatukLayerName))
                return layer.TatukLayerName;
            var attrib = ((RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum)layer.ID)
                .GetEnumAttribute<TatukLayerNameAttribute, RoadsoftLayerTypeLookup.RoadsoftLayerTypeEnum>();
            return attrib == null ? null : attrib.LayerName;
        }

        /// <summary>
        /// Splits the sidewalk segment of a framework segment at the mile point in the database, as the
        /// framework editor splits the sidewalks that span its split: the sidewalk is cut to end at the
        /// mile point and dbo.Sidewalk_CopySidewalk copies it from there to its old end, both lengths
        /// in feet. The new sidewalk segment's ID, or 0 when nothing was split (no such sidewalk on the
        /// framework segment).
        /// </summary>
        public static int SplitSideWalkSegment(DALRINOR.Common.DB.PCL.IDBConnectionProvider connection, int segmentID, double bmp, double emp, double splitMP, int fwSegID)
        {
            decimal mp = (decimal)splitMP;
            using (var conn = connection.CreateConnection())
            {
                conn.Open();
                using (var transaction = conn.BeginTransaction())
                {
                    try
                    {
                        int updated = DALRINOR.Common.DB.PCL.DALUtils.Inline.ExecuteNonQuery(transaction,
                            "UPDATE dbo.Sidewalk SET EMP=@MP, Length=@NewLength WHERE ID=@ID AND FWSegID=@FWSegID",
                            "@ID", segmentID, "@FWSegID", fwSegID, "@MP", mp,
                            "@NewLength", Length.SharedUtilsPCL.Convert.Miles.ToFeet(mp - (decimal)bmp));
                        if (updated == 0)
                        {
                            transaction.Rollback();
                            return 0;
                        }

                        object newID = DALRINOR.Common.DB.PCL.DALUtils.Procs.GetScalar(transaction, "dbo.Sidewalk_CopySidewalk",
                            "@ID", segmentID, "@NewBMP", mp, "@NewEMP", (decimal)emp,
                            "@NewLength", Length.SharedUtilsPCL.Convert.Miles.ToFeet((decimal)emp - mp));
                        transaction.Commit();
                        return newID == null || newID == System.DBNull.Value ? 0 : System.Convert.ToInt32(newID);
                    }
                    catch (System.Exception ex)
                    {
                        transaction.Rollback();
                        throw new RSSharedException("Exception thrown trying to Split a Sidewalk Segment", ex);
                    }
                }
            }
        }
    }
}
