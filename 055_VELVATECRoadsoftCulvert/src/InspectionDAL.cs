/*
 * Reads and writes culvert inspection records, and looks up a culvert's material type. Queries
 * return raw DataTables from dbo.CULV_Inspection, and LoadActivities turns each row from
 * GetInspections into an Inspection through DataRowToInspection, which reads every rating column
 * as a byte and casts it to InspectionRating. Saving calls the dbo.CulvertInspection_Upsert stored
 * procedure with one parameter per rating. The column names read on load, the order of the
 * Inspection constructor's parameters and the procedure's parameter names must therefore stay in
 * step. Every method gets its connection from the provider passed to the constructor, and the
 * class keeps no other state of its own.
 */
using System;
using System.Data;
using System.Collections.ObjectModel;

using VELVATEC.Common.DB.DALUtils;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;

using VELVATEC.Roadsoft.Culvert.OM.PCL;

namespace VELVATEC.Roadsoft.Culvert
{
    /// <summary>
    /// Inspection data access layer
    /// </summary>
    public class InspectionDAL : DALBase, IInspectionDAL
    {
        #region Constructor        
        /// <summary>
        /// The provider is handed to DALBase, which exposes it as ConnectionProvider for every
        /// query and procedure call below.
        /// </summary>
        public InspectionDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }
        #endregion Constructor      

        #region IInspectionDAL Members      
        public bool CheckDuplicateInspectionDate(Inspection inspection)
        {
            // The IF EXISTS form always yields exactly one scalar, 1 or 0, so the result does not
            // depend on how many matching rows exist.
            string sql = @"IF EXISTS (SELECT 1 from dbo.CULV_Inspection WHERE CulvertID=@CulvertID AND ID!=@ID AND InspectionDate=@InspDate)
	SELECT 1
ELSE
	SELECT 0";
            // The date is sent with its time part removed through .Date, so the query compares
            // InspectionDate against midnight of that day. The scalar is converted to int, and
            // only the value 1 counts as a duplicate.
            return DAL.Inline.GetScalar(this.ConnectionProvider, sql, "@CulvertID", inspection.CulvertID, "@ID", inspection.ID, "@InspDate", inspection.InspectionDate.Date).ToValueOrDefault<int>() == 1;
        }
        /// <summary>
        /// A row is deleted only when both ID and CulvertID match, so an inspection cannot be
        /// removed through another culvert's ID. The number of affected rows is not checked here,
        /// so a mismatched pair simply deletes nothing.
        /// </summary>
        public void Delete(Inspection inspection)
        {
            string sql = @"DELETE FROM dbo.CULV_Inspection WHERE ID=@ID AND CulvertID=@CulvertID";
            DAL.Inline.ExecuteNonQuery(this.ConnectionProvider, sql, "@ID", inspection.ID, "@CulvertID", inspection.CulvertID);
        }
        /// <summary>
        /// Returns every column of the row matching both IDs. An empty table means no inspection
        /// with that ID belongs to that culvert.
        /// </summary>
        public DataTable GetInspection(int culvertID, int inspectionID)
        {
            string sql = @"SELECT * FROM dbo.CULV_Inspection WHERE CulvertID=@CulvertID AND ID=@InspectionID";
            return DAL.Inline.GetDataTable(this.ConnectionProvider, sql, "@CulvertID", culvertID, "@InspectionID", inspectionID);
        }
        /// <summary>
        /// Rows come back with the newest inspection date first, and LoadActivities keeps that
        /// order when it builds its collection.
        /// </summary>
        public DataTable GetInspections(int culvertID)
        {
            string sql = @"SELECT * FROM dbo.CULV_Inspection WHERE CulvertID=@CulvertID ORDER BY InspectionDate Desc";
            return DAL.Inline.GetDataTable(this.ConnectionProvider, sql, "@CulvertID", culvertID);
        }
        /// <summary>
        /// Reads the culvert's MaterialType with a plain ADO.NET command instead of the DAL.Inline
        /// helpers used elsewhere. The reader is loaded into a DataTable whose MaterialType column
        /// is declared as Byte beforehand. When no culvert has the given ID, the table stays empty
        /// and the method returns default(MaterialType), the enum's zero value.
        /// </summary>
        public MaterialType GetCulvertMaterialType(int culvertID)
        {
            DataTable dt = new DataTable();
            MaterialType matType = default(MaterialType);

            dt.Columns.Add("MaterialType", typeof(Byte));
            using (var conn = this.ConnectionProvider.CreateConnection())
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = "SELECT MaterialType FROM Culvert c WHERE c.ID=@CulvertID ";
                    cmd.AddParameterWithValue("@CulvertID", culvertID);

                    using (var reader = cmd.ExecuteReader())
                    {
                        dt.Load(reader);
                    }                    
                }
                conn.Close();

                if (dt.Rows.Count > 0)
                {
                    // Only the first row is read. The byte is cast directly to MaterialType, so a
                    // stored number that has no matching enum member still comes back as that
                    // numeric value.
                    matType = ((MaterialType)dt.Rows[0]["MaterialType"].ToValueOrDefault<Byte>());
                }
            }

            return matType;
        }
        #endregion IInspectionDAL Members

        #region IAssetActivityDAL Members
        /// <summary>
        /// Builds the Inspection list for one culvert, passing assetID to GetInspections as the
        /// culvert ID. Rows are converted in the query's newest-first order. A culvert without
        /// inspections yields an empty collection, not null.
        /// </summary>
        public ObservableCollection<Inspection> LoadActivities(int assetID)
        {
            DataTable dt = this.GetInspections(assetID);
            ObservableCollection<Inspection> hazList = new ObservableCollection<Inspection>();
            foreach (DataRow row in dt.Rows)
            {
                hazList.Add(DataRowToInspection(row));
            }

            return hazList;
        }

        /// <summary>
        /// Maps one dbo.CULV_Inspection row to an Inspection. Each rating column is read as a byte
        /// and cast to InspectionRating, so any stored number becomes a rating value even when the
        /// enum has no member for it. The DataRow indexer throws when a named column is absent, so
        /// every column read here must exist in the row's table. IsNew is the only column treated
        /// as optional.
        /// </summary>
        private static Inspection DataRowToInspection(DataRow row)
        {
            int id = row["ID"].ToValueOrDefault<Int32>();
            int culvertID = row["CulvertID"].ToValueOrDefault<Int32>();
            DateTime insDate = row["InspectionDate"].ToValueOrDefault<DateTime>();
            InspectionRating vas = (InspectionRating)row["VicinityAndAppurtenantStructures"].ToValueOrDefault<Byte>();
            InspectionRating vasRoadway = (InspectionRating)row["vasRoadway"].ToValueOrDefault<Byte>();
            InspectionRating vasRoadwayPavement = (InspectionRating)row["vasRoadwayPavement"].ToValueOrDefault<Byte>();
            InspectionRating vasRoadwayShoulders = (InspectionRating)row["vasRoadwayShoulders"].ToValueOrDefault<Byte>();
            InspectionRating vasRoadwayGuardrail = (InspectionRating)row["vasRoadwayGuardrail"].ToValueOrDefault<Byte>();
            InspectionRating vasRoadwaySlopeStability = (InspectionRating)row["vasRoadwaySlopeStability"].ToValueOrDefault<Byte>();
            InspectionRating vasRoadwayEmbankmentErosion = (InspectionRating)row["vasRoadwayEmbankmentErosion"].ToValueOrDefault<Byte>();
            InspectionRating vasChannelScour = (InspectionRating)row["vasChannelScour"].ToValueOrDefault<Byte>();
            InspectionRating vasChannelScourChannelAlignment = (InspectionRating)row["vasChannelScourChannelAlignment"].ToValueOrDefault<Byte>();
            InspectionRating vasChannelScourBankErosion = (InspectionRating)row["vasChannelScourBankErosion"].ToValueOrDefault<Byte>();
            InspectionRating vasChannelScourExistingProtection = (InspectionRating)row["vasChannelScourExistingProtection"].ToValueOrDefault<Byte>();
            InspectionRating vasChannelScourBlockage = (InspectionRating)row["vasChannelScourBlockage"].ToValueOrDefault<Byte>();
            InspectionRating vasEndTreatments = (InspectionRating)row["vasEndTreatments"].ToValueOrDefault<Byte>();
            InspectionRating vasEndTreatmentsConcreteDamage = (InspectionRating)row["vasEndTreatmentsConcreteDamage"].ToValueOrDefault<Byte>();
            InspectionRating vasEndTreatmentsConcreteCracking = (InspectionRating)row["vasEndTreatmentsConcreteCracking"].ToValueOrDefault<Byte>();
            InspectionRating vasEndTreatmentsMetalCorrosion = (InspectionRating)row["vasEndTreatmentsMetalCorrosion"].ToValueOrDefault<Byte>();
            InspectionRating vasEndTreatmentsMetalDeformation = (InspectionRating)row["vasEndTreatmentsMetalDeformation"].ToValueOrDefault<Byte>();
            InspectionRating vasEndTreatmentsScour = (InspectionRating)row["vasEndTreatmentsScour"].ToValueOrDefault<Byte>();
            InspectionRating vasEndTreatmentsSettlement = (InspectionRating)row["vasEndTreatmentsSettlement"].ToValueOrDefault<Byte>();
            InspectionRating culvertBarrel = (InspectionRating)row["CulvertBarrel"].ToValueOrDefault<Byte>();
            InspectionRating cbConcreteSlabbing = (InspectionRating)row["cbConcreteSlabbing"].ToValueOrDefault<Byte>();
            InspectionRating cbConcreteCracking = (InspectionRating)row["cbConcreteCracking"].ToValueOrDefault<Byte>();
            InspectionRating cbConcreteDeterioration = (InspectionRating)row["cbConcreteDeterioration"].ToValueOrDefault<Byte>();
            InspectionRating cbConcreteJointSeparation = (InspectionRating)row["cbConcreteJointSeparation"].ToValueOrDefault<Byte>();
            InspectionRating cbConcreteJointCracking = (InspectionRating)row["cbConcreteJointCracking"].ToValueOrDefault<Byte>();
            InspectionRating cbConcreteBarrelAlignment = (InspectionRating)row["cbConcreteBarrelAlignment"].ToValueOrDefault<Byte>();
            InspectionRating cbConcreteInfiltrationExfiltration = (InspectionRating)row["cbConcreteInfiltrationExfiltration"].ToValueOrDefault<Byte>();
            InspectionRating cbMetalShape = (InspectionRating)row["cbMetalShape"].ToValueOrDefault<Byte>();
            InspectionRating cbMetalSurfaceDamage = (InspectionRating)row["cbMetalSurfaceDamage"].ToValueOrDefault<Byte>();
            InspectionRating cbMetalAbrasion = (InspectionRating)row["cbMetalAbrasion"].ToValueOrDefault<Byte>();
            InspectionRating cbMetalCorrosion = (InspectionRating)row["cbMetalCorrosion"].ToValueOrDefault<Byte>();
            InspectionRating cbMetalJointSeparation = (InspectionRating)row["cbMetalJointSeparation"].ToValueOrDefault<Byte>();
            InspectionRating cbMetalSeamAlignment = (InspectionRating)row["cbMetalSeamAlignment"].ToValueOrDefault<Byte>();
            InspectionRating cbMetalSeamBoltsFasteners = (InspectionRating)row["cbMetalSeamBoltsFasteners"].ToValueOrDefault<Byte>();
            InspectionRating cbMetalSeamBoltHoles = (InspectionRating)row["cbMetalSeamBoltHoles"].ToValueOrDefault<Byte>();
            InspectionRating cbMetalBarrelAlignment = (InspectionRating)row["cbMetalBarrelAlignment"].ToValueOrDefault<Byte>();
            InspectionRating cbMetalInfiltrationExfiltration = (InspectionRating)row["cbMetalInfiltrationExfiltration"].ToValueOrDefault<Byte>();
            InspectionRating cbPlasticShape = (InspectionRating)row["cbPlasticShape"].ToValueOrDefault<Byte>();
            InspectionRating cbPlasticSurfaceDamage = (InspectionRating)row["cbPlasticSurfaceDamage"].ToValueOrDefault<Byte>();
            InspectionRating cbPlasticBucklingSplitsCracking = (InspectionRating)row["cbPlasticBucklingSplitsCracking"].ToValueOrDefault<Byte>();
            InspectionRating cbPlasticJointSeparation = (InspectionRating)row["cbPlasticJointSeparation"].ToValueOrDefault<Byte>();
            InspectionRating cbPlasticBarrelAlignment = (InspectionRating)row["cbPlasticBarrelAlignment"].ToValueOrDefault<Byte>();
            InspectionRating cbPlasticInfiltrationExfiltration = (InspectionRating)row["cbPlasticInfiltrationExfiltration"].ToValueOrDefault<Byte>();
            InspectionRating cbMasonryUnitsMovement = (InspectionRating)row["cbMasonryUnitsMovement"].ToValueOrDefault<Byte>();
            InspectionRating cbMasonryMortar = (InspectionRating)row["cbMasonryMortar"].ToValueOrDefault<Byte>();
            InspectionRating cbMasonryEfflorescence = (InspectionRating)row["cbMasonryEfflorescence"].ToValueOrDefault<Byte>();
            InspectionRating cbTimberDistortion = (InspectionRating)row["cbTimberDistortion"].ToValueOrDefault<Byte>();
            InspectionRating cbTimberAbrasionImpactDamage = (InspectionRating)row["cbTimberAbrasionImpactDamage"].ToValueOrDefault<Byte>();
            InspectionRating cbTimberStructuralCracks = (InspectionRating)row["cbTimberStructuralCracks"].ToValueOrDefault<Byte>();
            InspectionRating cbTimberChecksShakes = (InspectionRating)row["cbTimberChecksShakes"].ToValueOrDefault<Byte>();
            InspectionRating cbTimberDelamination = (InspectionRating)row["cbTimberDelamination"].ToValueOrDefault<Byte>();
            InspectionRating cbTimberDecay = (InspectionRating)row["cbTimberDecay"].ToValueOrDefault<Byte>();
            InspectionRating cbTimberConnectionsMissingMembers = (InspectionRating)row["cbTimberConnectionsMissingMembers"].ToValueOrDefault<Byte>();
            string inspector = row["Inspector"].ToSafeString();
            string memo = row["Memo"].ToSafeString();
            bool isNew = false;

            // IsNew is read only when the source table has that column. Tables without it still
            // convert, and the flag then stays false.
            if (row.Table.Columns.Contains("IsNew"))
            {
                isNew = row["IsNew"].ToValueOrDefault<Boolean>();
            }

            // The constructor takes its arguments by position, and most of them share the
            // InspectionRating type. Two swapped arguments would still compile, so the order here
            // must match the constructor's parameter order exactly.
            Inspection insp = new Inspection(id, culvertID, insDate, inspector, memo, vas, vasRoadway, vasRoadwayPavement, vasRoadwayShoulders, vasRoadwayGuardrail, vasRoadwaySlopeStability,
            vasRoadwayEmbankmentErosion, vasChannelScour, vasChannelScourChannelAlignment, vasChannelScourBankErosion, vasChannelScourExistingProtection, vasChannelScourBlockage, vasEndTreatments,
            vasEndTreatmentsConcreteDamage, vasEndTreatmentsConcreteCracking, vasEndTreatmentsMetalCorrosion, vasEndTreatmentsMetalDeformation, vasEndTreatmentsScour, vasEndTreatmentsSettlement,
            culvertBarrel, cbConcreteSlabbing, cbConcreteCracking, cbConcreteDeterioration, cbConcreteJointSeparation, cbConcreteJointCracking, cbConcreteBarrelAlignment,
            cbConcreteInfiltrationExfiltration, cbMetalShape, cbMetalSurfaceDamage, cbMetalAbrasion, cbMetalCorrosion, cbMetalJointSeparation, cbMetalSeamAlignment, cbMetalSeamBoltsFasteners,
            cbMetalSeamBoltHoles, cbMetalBarrelAlignment, cbMetalInfiltrationExfiltration, cbPlasticShape, cbPlasticSurfaceDamage, cbPlasticBucklingSplitsCracking, cbPlasticJointSeparation,
            cbPlasticBarrelAlignment, cbPlasticInfiltrationExfiltration, cbMasonryUnitsMovement, cbMasonryMortar, cbMasonryEfflorescence, cbTimberDistortion, cbTimberAbrasionImpactDamage,
            cbTimberStructuralCracks, cbTimberChecksShakes, cbTimberDelamination, cbTimberDecay, cbTimberConnectionsMissingMembers, isNew);

            return insp;
        }

        /// <summary>
        /// subAssetID is not used; this overload returns the same list as LoadActivities(assetID).
        /// </summary>
        public ObservableCollection<Inspection> LoadActivities(int assetID, int subAssetID)
        {
            return LoadActivities(assetID);
        }

        /// <summary>
        /// Inserts or updates the record through dbo.CulvertInspection_Upsert, keyed by CulvertID
        /// and InspectionID. Each parameter name must match one in the procedure's parameter list.
        /// Inspector is trimmed with Trim() directly, so it must not be null when Save is called.
        /// Memo is passed through ToSafeString instead.
        /// </summary>
        public void Save(Inspection inspection) 
        {
            DAL.Procs.ExecuteNonQuery(this.ConnectionProvider, "dbo.CulvertInspection_Upsert",
                            "@CulvertID", inspection.CulvertID,
                            "@InspectionID", inspection.ID,
                            "@InspectionDate", inspection.InspectionDate, 
                            "@VicinityAndAppurtenantStructures", inspection.VicinityAndAppurtenantStructures, 
                            "@vasRoadway", inspection.vasRoadway, 
                            "@vasRoadwayPavement", inspection.vasRoadwayPavement, 
                            "@vasRoadwayShoulders", inspection.vasRoadwayShoulders, 
                            "@vasRoadwayGuardrail", inspection.vasRoadwayGuardrail, 
                            "@vasRoadwaySlopeStability", inspection.vasRoadwaySlopeStability, 
                            "@vasRoadwayEmbankmentErosion", inspection.vasRoadwayEmbankmentErosion, 
                            "@vasChannelScour", inspection.vasChannelScour, 
                            "@vasChannelScourChannelAlignment", inspection.vasChannelScourChannelAlignment, 
                            "@vasChannelScourBankErosion", inspection.vasChannelScourBankErosion, 
                            "@vasChannelScourExistingProtection", inspection.vasChannelScourExistingProtection, 
                            "@vasChannelScourBlockage", inspection.vasChannelScourBlockage, 
                            "@vasEndTreatments", inspection.vasEndTreatments, 
                            "@vasEndTreatmentsConcreteDamage", inspection.vasEndTreatmentsConcreteDamage, 
                            "@vasEndTreatmentsConcreteCracking", inspection.vasEndTreatmentsConcreteCracking, 
                            "@vasEndTreatmentsMetalCorrosion", inspection.vasEndTreatmentsMetalCorrosion, 
                            "@vasEndTreatmentsMetalDeformation", inspection.vasEndTreatmentsMetalDeformation, 
                            "@vasEndTreatmentsScour", inspection.vasEndTreatmentsScour, 
                            "@vasEndTreatmentsSettlement", inspection.vasEndTreatmentsSettlement, 
                            "@CulvertBarrel", inspection.CulvertBarrel, 
                            "@cbConcreteSlabbing", inspection.cbConcreteSlabbing, 
                            "@cbConcreteCracking", inspection.cbConcreteCracking, 
                            "@cbConcreteDeterioration", inspection.cbConcreteDeterioration, 
                            "@cbConcreteJointSeparation", inspection.cbConcreteJointSeparation, 
                            "@cbConcreteJointCracking", inspection.cbConcreteJointCracking, 
                            "@cbConcreteBarrelAlignment", inspection.cbConcreteBarrelAlignment, 
                            "@cbConcreteInfiltrationExfiltration", inspection.cbConcreteInfiltrationExfiltration, 
                            "@cbMetalShape", inspection.cbMetalShape, 
                            "@cbMetalSurfaceDamage", inspection.cbMetalSurfaceDamage, 
                            "@cbMetalAbrasion", inspection.cbMetalAbrasion, 
                            "@cbMetalCorrosion", inspection.cbMetalCorrosion, 
                            "@cbMetalJointSeparation", inspection.cbMetalJointSeparation, 
                            "@cbMetalSeamAlignment", inspection.cbMetalSeamAlignment, 
                            "@cbMetalSeamBoltsFasteners", inspection.cbMetalSeamBoltsFasteners, 
                            "@cbMetalSeamBoltHoles", inspection.cbMetalSeamBoltHoles, 
                            "@cbMetalBarrelAlignment", inspection.cbMetalBarrelAlignment, 
                            "@cbMetalInfiltrationExfiltration", inspection.cbMetalInfiltrationExfiltration, 
                            "@cbPlasticShape", inspection.cbPlasticShape, 
                            "@cbPlasticSurfaceDamage", inspection.cbPlasticSurfaceDamage, 
                            "@cbPlasticBucklingSplitsCracking", inspection.cbPlasticBucklingSplitsCracking, 
                            "@cbPlasticJointSeparation", inspection.cbPlasticJointSeparation, 
                            "@cbPlasticBarrelAlignment", inspection.cbPlasticBarrelAlignment, 
                            "@cbPlasticInfiltrationExfiltration", inspection.cbPlasticInfiltrationExfiltration, 
                            "@cbMasonryUnitsMovement", inspection.cbMasonryUnitsMovement, 
                            "@cbMasonryMortar", inspection.cbMasonryMortar, 
                            "@cbMasonryEfflorescence", inspection.cbMasonryEfflorescence, 
                            "@cbTimberDistortion", inspection.cbTimberDistortion, 
                            "@cbTimberAbrasionImpactDamage", inspection.cbTimberAbrasionImpactDamage, 
                            "@cbTimberStructuralCracks", inspection.cbTimberStructuralCracks, 
                            "@cbTimberChecksShakes", inspection.cbTimberChecksShakes, 
                            "@cbTimberDelamination", inspection.cbTimberDelamination, 
                            "@cbTimberDecay", inspection.cbTimberDecay, 
                            "@cbTimberConnectionsMissingMembers", inspection.cbTimberConnectionsMissingMembers, 
                            "@Inspector", inspection.Inspector.Trim(), 
                            "@Memo", inspection.Memo.ToSafeString()
                            );
        }
        #endregion IAssetActivityDAL Members
    }
}
