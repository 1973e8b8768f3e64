/*
 * Reads road segments from stored procedures into Segment objects and writes edited parts of a
 * segment back through separate update procedures. Each Get method fetches a DataSet into the
 * shared _RawData field and names its tables by position with Set_RawData_TableNames. LoadSegment
 * then maps rows of the 'Segment' table column by column, resolving stored IDs through lookup
 * tables. _RawData and _FirstListItem are instance state that each load overwrites, so a Get
 * method must set them before LoadSegment runs. Saving is split by area: Save covers the core
 * attributes, and each Save* method sends one group of fields to its own procedure as name/value
 * argument pairs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// Every database call in this class passes this.ConnectionProvider, which comes from the base
    /// class through the constructor.
    /// </summary>
    public class SegmentDAL : DALBase, ISegmentDAL
    {
        /// <summary>
        /// Column definitions used only by ToSegmentFromSegmentInfo. There, only each column's name
        /// is read; the value type comes from the cast written at each argument. Every property
        /// access builds a new DataColumn, so no column instance is shared.
        /// </summary>
        private static class ROAD_Segment
        {
            public static DataColumn Column_ID
            {
                get { return new DataColumn("ID", typeof(int)); }
            }
            public static DataColumn Column_FWSegID
            {
                get { return new DataColumn("FWSegID", typeof(int)); }
            }
            public static DataColumn Column_PRNo
            {
                get { return new DataColumn("PRNo", typeof(DateTime)); }
            }
            public static DataColumn Column_Bmp
            {
                get { return new DataColumn("Bmp", typeof(string)); }
            }
            public static DataColumn Column_Emp
            {
                get { return new DataColumn("Emp", typeof(string)); }
            }
            public static DataColumn Column_FromDescription
            {
                get { return new DataColumn("FromDesc", typeof(DateTime)); }
            }
            public static DataColumn Column_ToDescription
            {
                get { return new DataColumn("ToDesc", typeof(DateTime)); }
            }
            public static DataColumn Column_PRName
            {
                get { return new DataColumn("PRName", typeof(string)); }
            }
            public static DataColumn Column_UID
            {
                get { return new DataColumn("UID", typeof(short)); }
            }
            public static DataColumn Column_Selected
            {
                get { return new DataColumn("Selected", typeof(long)); }
            }
            public static DataColumn Column_ControlSection
            {
                get { return new DataColumn("ControlSection", typeof(int)); }
            }
            public static DataColumn Column_CSBmp
            {
                get { return new DataColumn("CSBmp", typeof(decimal)); }
            }
            public static DataColumn Column_CSEmp
            {
                get { return new DataColumn("CSEmp", typeof(decimal)); }
            }
            public static DataColumn Column_UserInventoryID
            {
                get { return new DataColumn("UserInvID", typeof(string)); }
            } 
        }

        /// <summary>
        /// DataSet from the most recent Get call. LoadSegment reads rows from it and hands it to
        /// segments as RawData.
        /// </summary>
        private DataSet _RawData;
        /// <summary>
        /// Set to true by the list loaders before their loop. LoadSegment clears it after every
        /// segment, so only the first segment of a list is flagged.
        /// </summary>
        private bool _FirstListItem;

        public SegmentDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        { }

        /// <summary>
        /// Finds the row for one SegmentID in the current _RawData and maps it. Used by GetSegment
        /// and by the ID-list overload of GetSegmentList.
        /// </summary>
        private Segment LoadSegment(int segmentID, bool loadingList = false)
        {
            DataRow row = null;

            // The lookup relies on the name Set_RawData_TableNames gives to result set 0, so that
            // renaming has to run before this method.
            using (DataTable t = _RawData.Tables["Segment"])
            {
                if (t == null)
                    throw new ArgumentException("No DataTable named 'Segment' in dataSet");

                // First() throws InvalidOperationException when no row has this SegmentID. The
                // exception reaches the caller's catch, which returns null, so one missing ID
                // makes a whole ID-list load return null.
                row = t.AsEnumerable()
                        .Where(r => (int)r["SegmentID"] == segmentID)
                        .First();

                return LoadSegment(row, loadingList);
                }
        }

        /// <summary>
        /// Maps one 'Segment' row to a Segment. Direct casts such as (byte)row["Lanes"] unbox, so
        /// they throw InvalidCastException when the column's stored type differs or the value is
        /// DBNull. Paired casts such as (int)(byte) first unbox as the column's type and then widen
        /// to the int that lookups take.
        /// </summary>
        private Segment LoadSegment(DataRow row, bool loadingList = false)
        {
            // The left and right city-township IDs are read up front so the lambdas in the
            // CityTwpL and CityTwpR checks can compare against plain ints.
            int cityTwpL = (int)row["CityTwpL"];
            int cityTwpR = (int)row["CityTwpR"];
            int frameworkSegmentId = (int)row["FWSegID"];
            //The datatable stores the value as a nullable byte!  it throws an exception
            //when we try to parse a nullable byte!
            byte ownerCo = 0;
            // The owner columns are optional. When a result set lacks OwnerCo or OwnerFips,
            // ownerCo and ownerCityTwp stay 0.
            int ownerCityTwp = 0;
            // When the text does not parse, TryParse also sets the value to 0. For example, an
            // OwnerCo of 300 does not fit a byte, so ownerCo becomes 0.
            if (row.Table.Columns.Contains("OwnerCo"))
            {
                byte.TryParse(row["OwnerCo"].ToSafeString(), out ownerCo);
                }
            if (row.Table.Columns.Contains("OwnerFips"))
            {
                int.TryParse(row["OwnerFips"].ToSafeString(), out ownerCityTwp);
            }

            // CityTwpL, CityTwpR and OwnerCityTwp check the lookup before calling GetByID. For
            // example, a cityTwpL with no matching lookup ID yields
            // CityTownshipOwnershipLookupValue.UndefinedValue. MDOTMIREOwnership is read as short
            // and narrowed to byte before the enum cast; in the default unchecked context a value
            // of 257 would become 1. SegmentInfo is always built with its selected flag false.
            Segment segment = new Segment
            {
                Lanes = (byte)row["Lanes"],
                Width = (decimal)row["Width"],
                RightOfWay = (decimal)row["RightOfWay"],
                CityTownship = Lookups.CityTownshipOwnershipLookup.GetByID((int)row["CityTwp"]),
                MaintainedBy = (bool)row["MaintainedBy"],
                SurfaceSubtype = Lookups.SurfaceSubTypeLookup.GetByID((int)(short)row["SurfaceSubType"]),
                Memo = row["Memo"].ToSafeString(),
                PriorityScore = row["PriorityScore"].ToValueOrDefault<short>(),
                PriorityManual = row["PriorityManual"].ToValueOrDefault<bool>(),
                LegalSystemAct51 = Lookups.LegalSystemLookup.GetByID((int)(byte)row["Act51"]),
                NFC = SharedLookups.NFCLookup.GetByID((int)(byte)row["NFC"]),
                NHS = Lookups.NHSLookup.GetByID((int)row["NHS"]),
                RoundaboutID = (int)row["RoundaboutID"],
                StateParkID = row["StateParkID"].ToSafeString(),

                CurbGutters = new CurbGutters((byte)row["CurbTypeL"], (byte)row["CurbRatingL"], (short)row["CurbRatingYearL"],
                                              (short)row["CurbConfigurationL"], row["CurbYearBuiltL"].ToValueOrDefault<short>(), (short)row["CurbRevealL"],
                                              (byte)row["CurbTypeR"], (byte)row["CurbRatingR"], (short)row["CurbRatingYearR"],
                                              (short)row["CurbConfigurationR"], row["CurbYearBuiltR"].ToValueOrDefault<short>(), (short)row["CurbRevealR"]),
                GenericFields = new GenericFields((short)row["Generic1"], (short)row["Generic2"], (short)row["Generic3"], (short)row["Generic4"]),
                Restriction = new Restriction((byte)row["RestrictType"], row["RestrictMemo"].ToSafeString()),
                Shoulders = new Shoulders((byte)row["ShTypeL1"], (decimal)row["ShWidthL1"], (byte)row["ShTypeL2"], (decimal)row["ShWidthL2"],
                                          (byte)row["ShTypeR1"], (decimal)row["ShWidthR1"], (byte)row["ShTypeR2"], (decimal)row["ShWidthR2"]),
                TrafficVolume = new TrafficVolume((byte)row["TrafVol"], (bool)row["TrafVol_Est"], (byte)row["TrafVolDesign"],
                                                  (decimal)row["Commercial"], (bool)row["AADTFromTCountModule"]),
                UserInventoryID = row["UserInvID"].ToSafeString(),
                AADT = new AADT((int)row["AADT"], (short)row["AADT_Year"], (bool)row["AADTFromTCountModule"], row["AADT_Source"].ToString()),
                BRATETOR = (short)row["BRATETOR"],
                BRATETORYear = (short)row["BRATETORYear"],
                Confidence = (short)row["Confidence"],
                CurveFit = byte.Parse(row["CurveFit"].ToSafeString()),
                BRATETORStatus = (bool)row["RStatus"],
                CurrentRating = (PavementPaserRatings)row["CurrRating"],
                CountyL = Lookups.CountyLookup.GetByID((int)(byte)row["CountyL"]),
                CountyR = Lookups.CountyLookup.GetByID((int)(byte)row["CountyR"]),
                CityTwpL = Lookups.CityTownshipOwnershipLookup.Where(ct => ct.ID == cityTwpL).IsEmpty() ? CityTownshipOwnershipLookupValue.UndefinedValue : Lookups.CityTownshipOwnershipLookup.GetByID(cityTwpL),
                CityTwpR = Lookups.CityTownshipOwnershipLookup.Where(ct => ct.ID == cityTwpR).IsEmpty() ? CityTownshipOwnershipLookupValue.UndefinedValue : Lookups.CityTownshipOwnershipLookup.GetByID(cityTwpR),
                RU_L = SharedLookups.RuralUrbanDesignationLookup.GetByID((int)(byte)row["RU_L"]),
                RU_R = SharedLookups.RuralUrbanDesignationLookup.GetByID((int)(byte)row["RU_R"]),
                IRRClass = Lookups.IRRClassLookup.GetByID((int)(byte)row["IRRClass"]),
                IRRCode = Lookups.IRRCodeLookup.GetByID((int)row["IRRCode"]),
                SurfaceDesign = new SurfaceDesign(row["SurfaceSpecificationNotes"].ToSafeString(), (byte)row["BaseMaterial"],
                                                  (decimal)row["SurfaceThickness"], row["BaseSpecificationNotes"].ToSafeString(),
                                                  (decimal)row["BaseThickness"], (byte)row["SubBaseMaterial"],
                                                  row["SubBaseSpecificationNotes"].ToSafeString(), (decimal)row["SubBaseThickness"],
                                                  (int)row["SurfaceSpecification"], (int)row["WearingACType"],
                                                  (int)row["IntermediateSpecification"], (decimal)row["IntermediateThickness"],
                                                  (int)row["IntermediateACType"], (int)row["LevelingSpecification"],
                                                  (decimal)row["LevelingThickness"], (int)row["LevelingACType"],
                                                  (int)row["BaseSpecification"], (int)row["BaseTreatment"],
                                                  (int)row["SubBaseSpecification"], (int)row["SubBaseTreatment"],
                                                  (short)row["SubgradeSoilSystem"], (int)row["SubgradeGroupClass"],
                                                  (int)row["SubgradeTreatment"], (decimal)row["TotalStructuralNo"],
                                                  (int)row["ESAL"], row["SurfaceGeotextile"].ToSafeString(),
                                                  row["BaseGeotextile"].ToSafeString(), row["SubBaseGeotextile"].ToSafeString()),
                SegmentInfo = new SegmentInfo((int)row["SegmentID"], (int)row["FWSegID"], (int)row["PRNo"], (decimal)row["Bmp"], 
                                              (decimal)row["Emp"], (string)row["PRName"], (int)row["UID"], false, 
                                              (int)row["ControlSection"], (decimal)row["CSBmp"], (decimal)row["CSEmp"], row["UserInvID"].ToSafeString()),
                FromDescription = row["FromDesc"].ToSafeString(),
                ToDescription = row["ToDesc"].ToSafeString(),
                LDCStructurePreset = (string)row["StructurePreset"],
                LDCStructurePresetEditedBy = (string)row["StructurePresetEditedBy"],
                AccessControl = (AccessControl)row["AccessControl"],
                DividedDirection = (DividedDirection)row["DividedDirection"],
                MedianType = (MedianType)row["MedianType"],
                FacilityType = (FacilityType)row["FacilityType"],
                GovernmentOwner = (GovOwner)(int)row["GovOwner"].ToValueOrDefault<byte>(),
                MIRESurfType = (MIRESurfaceType)(int)row["MIRESurfaceType"].ToValueOrDefault<byte>(),
                ThruLanes = row["ThruLanes"].ToValueOrDefault<byte>(),
                MDOTMIRESurfaceType = (MIRESurfaceType)(int)row["MDOTMIRESurfaceType"].ToValueOrDefault<byte>(),
                MDOTMIRESurfTypeDataSource = row["MDOTMIRESurfTypeDataSource"].ToSafeString(),
                MDOTMIRESurfTypeSourceType = row["MDOTMIRESurfTypeSourceType"].ToSafeString(),
                MDOTMIREThroughLanes = row["MDOTMIREThroughLanes"].ToValueOrDefault<short>(),
                MDOTMIREThruLaneDataSource = row["MDOTMIREThruLaneDataSource"].ToSafeString(),
                MDOTMIREThruLaneSourceType = row["MDOTMIREThruLaneSourceType"].ToSafeString(),
                MDOTMIREMedianType = (MedianType)(int)row["MDOTMIREMedianType"].ToValueOrDefault<short>(),
                MDOTMIREAADT = row["MDOTMIREAADT"].ToValueOrDefault<int>(),
                MDOTMIREAADTDate = row["MDOTMIREAADTDate"].ToValueOrDefault<DateTime>(),
                MDOTMIREFacilityType = (FacilityType)(int)row["MDOTMIREFacilityType"].ToValueOrDefault<short>(),
                MDOTMIREIsPaved = (YesNo99)(int)row["MDOTMIREIsPaved"].ToValueOrDefault<byte>(),
                MDOTMIREOwnership = (GovOwner)(int)(byte)row["MDOTMIREOwnership"].ToValueOrDefault<short>(),
                MDOTMIRETravelDirection = (DividedDirection)(int)row["MDOTMIRETravelDirection"].ToValueOrDefault<short>(),
                MDOTMIREAccessControl = (AccessControl)(int)row["MDOTMIREAccessControl"].ToValueOrDefault<short>(),
                OwnerCounty = Lookups.CountyLookup.GetByID(ownerCo),
                OwnerCityTwp = Lookups.CityTownshipLookup.Where(ct => ct.ID == ownerCityTwp).IsEmpty() ? CityTownshipLookupValue.UndefinedValue : Lookups.CityTownshipLookup.GetByID(ownerCityTwp),
                FedAid = row["FedAid"].ToValueOrDefault<bool>()
            };

            // Directly set the Mire Surface type as it isn't set in the constructor
            segment.SurfaceSubtype.MireSurfaceType = segment.MIRESurfType;

            // GetSegment I need raw DataTables for History etc...
            // but not GetSegmentList!
            if ((loadingList && _FirstListItem) || !loadingList)
            {
                // Trace of the condition: GetSegment passes loadingList false, so its segment
                // always gets RawData. A list load sets _FirstListItem to true, so item 1 gets
                // RawData. The flag is then cleared, so item 2 and later items get null.
                segment.RawData = _RawData;
            }
            else
            {
                segment.RawData = null;
            }
            // Cleared on every call, including single-segment loads, so each list method must set
            // it back to true before its loop.
            _FirstListItem = false;
            // Runs after every assignment above, including the MIRE surface type copy, so it sees
            // the fully populated segment.
            segment.AcceptChanges();
            return segment;
            }

        /// <summary>
        /// Loads one segment together with all its related result sets. Returns null when anything
        /// fails.
        /// </summary>
        public Segment GetSegment(int segmentID)
        {
            try
            {
                // ds and _RawData name the same DataSet. The 8 passed here matches the eight
                // positions Set_RawData_TableNames can name. LoadSegment has to run inside this
                // using block, before the DataSet is disposed at its end.
                using (DataSet ds = _RawData = DALUtils.Procs.GetDataSet(this.ConnectionProvider, true,
                                                                                         "dbo.ROAD_GetSegmentData", 8,
                                                                                         "@SegmentID", segmentID))
                {
                    Set_RawData_TableNames(_RawData);
                    return this.LoadSegment(segmentID, false);
                }
                }
            catch (Exception ex)
            {
                // Exceptions from the fetch or from mapping any column are shown through
                // DisplayException rather than rethrown, so callers must check for null.
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex);
                return null;
                }
            }
            
        /// <summary>
        /// Returns segments in the order of IDs, not the order of the result rows. A duplicate ID
        /// yields a second Segment built from the same row, and only the first segment in the list
        /// carries RawData.
        /// </summary>
        public List<Segment> GetSegmentList(List<int> IDs)
        {
            try
            {
                // The IDs go to the procedure as a one-column table built by ListToDataTable,
                // which puts an extra 0 row in front.
                using (DataSet ds = _RawData = DALUtils.Procs.GetDataSet(this.ConnectionProvider, true,
                                                                                         "dbo.ROAD_GetSegmentList", 8,
                                                                                         "@IDs", ListToDataTable(IDs)))
                {
                    Set_RawData_TableNames(_RawData);
                    // Must be set after the fetch and before the Select runs, because LoadSegment
                    // uses it to give RawData to the first item only.
                    _FirstListItem = true;
                    return IDs.Select(id => LoadSegment(id, true)).ToList();
                }
                }
            catch (Exception ex)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex);
                return null;
                }
            }

        /// <summary>
        /// Maps every row the procedure returns in the Segment table, in result order. The caller
        /// supplies the ID table directly, so no 0 row is added here.
        /// </summary>
        public List<Segment> GetSegmentList(System.Data.DataTable table, bool segTableOnly = true)
        {
            try
            {
                // segTableOnly true asks for 1 result set, and false asks for 8. The same flag is
                // also passed as @segOnly, so the requested count and the procedure's output
                // agree.
                byte numSets = (byte) (segTableOnly ? 1 : 8);
                using (DataSet ds = _RawData = DALUtils.Procs.GetDataSet(this.ConnectionProvider, true,
                                                                                         "dbo.ROAD_GetSegmentList", numSets,
                                                                                         "@IDs", table,
                                                                                         "@segOnly", segTableOnly))
                {
                    Set_RawData_TableNames(_RawData);
                    _FirstListItem = true;

                    List<Segment> list = new List<Segment>();
                    // Rows are taken straight from the table instead of being looked up by ID, so
                    // an ID missing from the results just yields no Segment rather than an
                    // exception.
                    foreach (DataRow row in _RawData.Tables["Segment"].Rows)
                    {
                        list.Add(LoadSegment(row, true));
                    }
                    return list;
                }
                }
            catch (Exception ex)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex);
                return null;
                }
            }

        /// <summary>
        /// Names result sets by position. With 1 table only "Segment" is set; with 8 tables all
        /// eight names are set. Tables beyond the eighth keep their default names. Public, so any
        /// caller holding a DataSet from these procedures can apply the same names.
        /// </summary>
        public void Set_RawData_TableNames(DataSet ds)
        {
            int numTables = ds.Tables.Count;
            if (numTables > 0)
                ds.Tables[0].TableName = "Segment";
            if (numTables > 1)
                ds.Tables[1].TableName = "History";
            if (numTables > 2)
                ds.Tables[2].TableName = "OtherRatings";
            if (numTables > 3)
                ds.Tables[3].TableName = "Aliases";
            if (numTables > 4)
                ds.Tables[4].TableName = "ScheduledMaintenance";
            if (numTables > 5)
                ds.Tables[5].TableName = "ADT";
            if (numTables > 6)
                ds.Tables[6].TableName = "URCI";
            if (numTables > 7)
                ds.Tables[7].TableName = "IBR";
        }

    /// <summary>
    /// Builds lightweight segments for the given session from ROAD_GetSelectedSegmentInfo. The list
    /// is filled completely before returning, so the DataTable can be disposed at the end of the
    /// using block. Any exception is displayed and null is returned.
    /// </summary>
    public IEnumerable<Segment> GetSegmentsInfo(Guid SessionID)
        {
            try
            {
                using (DataTable dt = DALUtils.Procs.GetDataTable(this.ConnectionProvider,
                                                                                  "ROAD_GetSelectedSegmentInfo",
                                                                                  "@SessionID", SessionID,
                                                                                  "@PRNoToInclude", -1))
                {
                    List<Segment> segments = new List<Segment>();

                    foreach (DataRow row in dt.Rows)
                    {
                        segments.Add(this.ToSegmentFromSegmentInfo(row));
                    }

                    return segments;
                }
                }
            catch (Exception ex)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex);
                return null;
                }
            }

        /// <summary>
        /// Always throws; no code path here returns a row.
        /// </summary>
        public DataRow GetSegmentInfo(int segmentID)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Uses the 14-argument Segment constructor and then sets three lookups. Act51, NFC and
        /// CityTwp are converted through ToString and Parse, so they work whatever numeric type the
        /// column holds. A value too large for a byte, such as an NFC of 300, makes byte.Parse
        /// throw OverflowException, which GetSegmentsInfo catches.
        /// </summary>
        private Segment ToSegmentFromSegmentInfo(DataRow row)
        {
            return new Segment((int)row[SegmentDAL.ROAD_Segment.Column_ID.ColumnName], 
                               (int)row[SegmentDAL.ROAD_Segment.Column_FWSegID.ColumnName], 
                               (int)row[SegmentDAL.ROAD_Segment.Column_PRNo.ColumnName], 
                               (decimal)row[SegmentDAL.ROAD_Segment.Column_Bmp.ColumnName], 
                               (decimal)row[SegmentDAL.ROAD_Segment.Column_Emp.ColumnName], 
                               row[ROAD_Segment.Column_FromDescription.ColumnName].ToSafeString(), 
                               row[ROAD_Segment.Column_ToDescription.ColumnName].ToSafeString(), 
                               row[ROAD_Segment.Column_PRName.ColumnName].ToSafeString(), 
                               (int)row[SegmentDAL.ROAD_Segment.Column_UID.ColumnName], 
                               (bool)row[SegmentDAL.ROAD_Segment.Column_Selected.ColumnName], 
                               (int)row[SegmentDAL.ROAD_Segment.Column_ControlSection.ColumnName], 
                               (decimal)row[SegmentDAL.ROAD_Segment.Column_CSBmp.ColumnName], 
                               (decimal)row[SegmentDAL.ROAD_Segment.Column_CSEmp.ColumnName], 
                               (string)row[SegmentDAL.ROAD_Segment.Column_UserInventoryID.ColumnName])
            {
                LegalSystemAct51 = Lookups.LegalSystemLookup.GetByID((int)byte.Parse(row["Act51"].ToString())),
                NFC = Lookups.NFCLookup.GetByID((int)byte.Parse(row["NFC"].ToString())),
                CityTownship = Lookups.CityTownshipOwnershipLookup.GetByID((int.Parse(row["CityTwp"].ToString())))
            };
        }

        /// <summary>
        /// For IDs [5, 9], the table gets three rows: 0, 5, 9. An empty list still produces the
        /// single 0 row.
        /// </summary>
        private DataTable ListToDataTable(List<int> IDs)
        {
            DataTable table = new DataTable();

            // Add column names..
            table.Columns.Add(new DataColumn("ID", typeof(int)));

            // Add data...
            // Ok, this is a bit of a hack - add a zero value to the data table.
            // I had issues with passing this to a stored proc as before it was always
            // column 0. Now it could be column 4 or something else...
            table.Rows.Add(0);

            // Duplicates and their order are kept as given; no filtering happens here.
            foreach (int id in IDs)
            {
                table.Rows.Add(id);
                }

            return table;
        }

        /// <summary>
        /// Asks the database by framework segment ID rather than by segment ID. The scalar is
        /// unboxed straight to bool, so a null or DBNull result throws InvalidCastException, and
        /// this method does not catch it.
        /// </summary>
        public bool IsSplit(Segment segment)
        {
            return (bool)DALUtils.Procs.GetScalar(this.ConnectionProvider, true, "ROAD_IsSplit",
                                                               "@FWSegID", segment.FrameworkSegmentID);
        }

        /// <summary>
        /// Saves a segment to the database.
        /// </summary>
        /// <param name="segment"></param>
        public void Save(Segment segment)
        {
            // The array alternates parameter name and value, so each name must be directly
            // followed by its value. Lookup-backed fields send their ID, while enum-typed fields
            // are passed as the enum values themselves.
            object[] @params = new object[] 
            {
                "@ID", segment.ID, "@FromDesc", segment.FromDescription, "@ToDesc", segment.ToDescription,
                "@Lanes", segment.Lanes, "@Width", segment.Width, "@RightOfWay", segment.RightOfWay,                
                "@CityTwp", segment.CityTownship.ID, "@MaintainedBy", segment.MaintainedBy, 
                "@Memo", segment.Memo, "@Act51", segment.LegalSystemAct51.ID,
                "@NFC", segment.NFC.ID, "@RU_L", segment.RU_L.ID, "@RU_R", segment.RU_R.ID,
                "@NHS", segment.NHS.ID, "@UserInventoryID", segment.UserInventoryID,
                "@AccessControl", segment.AccessControl, "@DividedDirection", segment.DividedDirection,
                "@MedianType", segment.MedianType, "@FacilityType", segment.FacilityType,
                "@GovOwner", segment.GovernmentOwner, "@MIRESurfaceType", segment.MIRESurfType,
                "@ThruLanes", segment.ThruLanes
            };

            // Only the fields listed above are written here. Curbs, shoulders, surface, traffic,
            // AADT, restriction and generic fields have their own save methods.
            DALUtils.Procs.ExecuteNonQuery(this.ConnectionProvider, "dbo.ROAD_SegmentUpdate", @params);
        }

        /// <summary>
        /// Writes the AADT count, year and source for one segment. Unlike Save, it takes the
        /// segment ID and the value object separately.
        /// </summary>
        public void SaveAADT(int segmentID, AADT aadt)
        {
            object[] args = new object[] 
            {
                "@SegmentID", segmentID,
                "@AADT", aadt.Count, 
                "@AADT_Year", aadt.Year,
                "@Source", aadt.Source
            };

            DALUtils.Procs.ExecuteNonQuery(this.ConnectionProvider, "dbo.ROAD_AADTSave", args);
        }

        /// <summary>
        /// Left and right sides go in one call. Type, Configuration and Reveal are sent as lookup
        /// IDs, while Rating is cast to byte so the procedure receives its numeric value.
        /// </summary>
        public void SaveCurbGutters(int segmentID, CurbGutter cgLeft, CurbGutter cgRight)
        {
            object[] args = new Object[]
            {
                "@SegmentID", segmentID, 
                "@TypeL", cgLeft.Type.ID, "@RatingL", (byte)cgLeft.Rating, "@RatingYearL", cgLeft.RatingYear, "@ConfigurationL", cgLeft.Configuration.ID,
                "@YearBuiltL", cgLeft.YearBuilt, "@RevealL", cgLeft.Reveal.ID, "@TypeR", cgRight.Type.ID, "@RatingR", (byte)cgRight.Rating, 
                "@RatingYearR", cgRight.RatingYear, "@ConfigurationR", cgRight.Configuration.ID, "@YearBuiltR", cgRight.YearBuilt, "@RevealR", cgRight.Reveal.ID
            };

            DALUtils.Procs.ExecuteNonQuery(this.ConnectionProvider, "dbo.ROAD_CurbGutterSave", args);
        }

        /// <summary>
        /// Sends only the IDs of the four generic lookup values.
        /// </summary>
        public void SaveGenericFields(int segmentID, GenericFields generics)
        {
            object[] args = new Object[]
            {
                "@SegmentID", segmentID, 
                "@Generic1", generics.Generic1.ID, "@Generic2", generics.Generic2.ID,
                "@Generic3", generics.Generic3.ID, "@Generic4", generics.Generic4.ID
            };

            DALUtils.Procs.ExecuteNonQuery(this.ConnectionProvider, "dbo.ROAD_GenericFieldsSave", args);
        }

        /// <summary>
        /// Always throws InvalidOperationException with the message shown.
        /// </summary>
        public void SaveLDCRating(Segment segment)
        {
            throw new InvalidOperationException("SaveLDCRating should only be called from LDC.");
        }

        /// <summary>
        /// Always throws, like SaveLDCRating.
        /// </summary>
        public void SaveLDCMemo(Segment segment)
        {
            throw new InvalidOperationException("SaveLDCMemo should only be called from LDC.");
        }

        /// <summary>
        /// The parameter order is left1, right1, left2, right2. Inside the array, types come before
        /// widths for each group, while LoadSegment's Shoulders constructor reads the same columns
        /// grouped by side.
        /// </summary>
        public void SaveShoulders(int segmentID, Shoulder shLeft1, Shoulder shRight1, Shoulder shLeft2, Shoulder shRight2)
        {
            object[] args = new Object[]
            {
                "@SegmentID", segmentID, 
                "@TypeL1", shLeft1.Type.ID, "@TypeR1", shRight1.Type.ID, "@WidthL1", shLeft1.Width, "@WidthR1", shRight1.Width, 
                "@TypeL2", shLeft2.Type.ID, "@TypeR2", shRight2.Type.ID, "@WidthL2", shLeft2.Width, "@WidthR2", shRight2.Width
            };

            DALUtils.Procs.ExecuteNonQuery(this.ConnectionProvider, "dbo.ROAD_ShoulderSave", args);
        }

        /// <summary>
        /// Material, specification, treatment, AC type and soil values go as lookup IDs.
        /// Thicknesses, notes, geotextiles, TotalStructuralNo and ESAL go as raw values.
        /// </summary>
        public void SaveSurfaceDesign(int segmentID, SurfaceDesign design)
        {
            object[] args = new Object[]
            {
                "@SegmentID", segmentID, 
                "@SurfaceSpecificationNotes", design.SurfaceSpecificationNotes, "@BaseMaterial", design.BaseMaterial.ID, 
                "@SurfaceThickness", design.SurfaceThickness, "@BaseSpecificationNotes", design.BaseSpecificationNotes, "@BaseThickness", design.BaseThickness, 
                "@SubBaseMaterial", design.SubBaseMaterial.ID, "@SubBaseSpecificationNotes", design.SubBaseSpecificationNotes, 
                "@SubBaseThickness", design.SubBaseThickness, 
                "@SurfaceSpecification", design.SurfaceSpecification.ID, 
                "@WearingACType", design.WearingACType.ID, "@IntermediateSpecification", design.IntermediateSpecification.ID, 
                "@IntermediateThickness", design.IntermediateThickness, "@IntermediateACType", design.IntermediateACType.ID, 
                "@LevelingSpecification", design.LevelingSpecification.ID, "@LevelingThickness", design.LevelingThickness, "@LevelingACType", design.LevelingACType.ID,
                "@BaseSpecification", design.BaseSpecification.ID, "@BaseTreatment", design.BaseTreatment.ID, 
                "@SubBaseSpecification", design.SubBaseSpecification.ID, "@SubBaseTreatment", design.SubBaseTreatment.ID, "@SubgradeSoilSystem", design.SubgradeSoilSystem.ID,
                "@SubgradeGroupClass", design.SubgradeGroupClass.ID, "@SubgradeTreatment", design.SubgradeTreatment.ID,
                "@TotalStructuralNo", design.TotalStructuralNo, "@ESAL", design.ESAL,
                "@SurfaceGeotextile", design.SurfaceGeotextile, "@BaseGeotextile", design.BaseGeotextile, "@SubBaseGeotextile", design.SubBaseGeotextile
            };

            DALUtils.Procs.ExecuteNonQuery(this.ConnectionProvider, "dbo.ROAD_SurfaceDesignSave", args);
        }

        /// <summary>
        /// Writes the subtype ID and the subtype's MireSurfaceType together. LoadSegment copies
        /// MIRESurfType into that property, so a loaded segment saves its MIRE type through here as
        /// well as through Save.
        /// </summary>
        public void SaveSurfaceType(int segmentID, SurfaceSubtype subtypeLookupValue)
        {
            object[] args = new Object[] 
            {
                "@SegmentID", segmentID, 
                "@SurfaceSubTypeID", subtypeLookupValue.ID, 
                "@MIRESurfaceType", (byte)subtypeLookupValue.MireSurfaceType
            };

            DALUtils.Procs.ExecuteNonQuery(this.ConnectionProvider, "dbo.ROAD_SegmentSurfaceTypeUpdate", args);
        }

        /// <summary>
        /// Sends the restriction type's lookup ID and its memo text.
        /// </summary>
        public void SaveRestriction(int segmentID, Restriction restriction)
        {
            object[] args = new Object[] 
            {
                "@SegmentID", segmentID, "@RestrictType", restriction.RestrictionType.ID, "@RestrictMemo", restriction.Memo
            };

            DALUtils.Procs.ExecuteNonQuery(this.ConnectionProvider, "dbo.ROAD_RestrictionSave", args);
        }

        /// <summary>
        /// Volume and VolumeDesign are cast to byte, so the procedure receives their numeric
        /// values, while the estimate flag and commercial value go as they are.
        /// </summary>
        public void SaveTrafficVolume(int segmentID, TrafficVolume trafVol)
        {
            object[] args = new object[]
            {
                "@SegmentID", segmentID, "@TrafVol", (byte)trafVol.Volume, "@TrafVol_Est", trafVol.VolumeIsEstimated,
                "@TrafVolDesign", (byte)trafVol.VolumeDesign, "@Commercial", trafVol.Commercial
            };

            DALUtils.Procs.ExecuteNonQuery(this.ConnectionProvider, "dbo.ROAD_TrafficSave", args);
        }
    }
}
