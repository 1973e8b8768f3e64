/*
 * Maps treatment records between Treatment objects and stored procedures. Save writes a treatment
 * and stores the returned ID back on it, Archive flips its archived state, and Delete removes it
 * by ID. The two loaders build Treatment objects from one row, or from every row for a surface
 * type. The two procedures name the same fields differently, so each loader must follow its own
 * result columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Road.OM;
using DALRINOR.Common.DB.PCL.DAL;

namespace VELVATEC.Roadsoft.Road
{
    public class TreatmentDAL : DALBase, ITreatmentDAL
    {

        public TreatmentDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider) { }

        #region ITreatmentDAL Members

        public void Delete(int ID)
        {
            Procs.ExecuteNonQuery(ConnectionProvider, "ROAD_zlk_TreatmentDelete", "@ActivityID", ID);
        }

        public void Archive(Treatment treat)
        {
            // @State is the negation of Archived, so the call toggles the state: an archived
            // treatment sends false and an active one sends true. The object's Archived value is
            // left unchanged here.
            Procs.ExecuteNonQuery(ConnectionProvider, "ROAD_zlk_TreatmentArchive", "@ActivityID", treat.ID, "@State", !treat.Archived);
        }

        public void Save(Treatment treat)
        {
            // The returned scalar is unboxed as short, so the procedure must return a smallint.
            // The ID is written back onto treat, so later Archive or Delete calls target the saved
            // row.
            treat.ID = (short)Procs.GetScalar(ConnectionProvider, "ROAD_zlk_TreatmentSave",
                                              "@ActivityID", treat.ID,
                                              "@SurfTypeID", treat.SurfTypeID,
                                              "@Reset", treat.Reset,
                                              "@MinTrigger", treat.MinTrig,
                                              "@MaxTrigger", treat.MaxTrig,
                                              "@Description", treat.Name,
                                              "@SurfaceSqYd", treat.Surface,
                                              "@ShoulderSqYd", treat.Shoulder,
                                              "@ActivityType", treat.TypeCode,
                                              "@YLR", treat.Resurfacing,
                                              "@RALLANEXProjClassCode", treat.RALLANEXClassCode,
                                              "@RALLANEXTreatTypeCode", treat.RALLANEXTreatmentCode,
                                              "@RALLANEXLifeExpectancy", (byte)treat.RALLANEXLifeExpectancy
                );
        }

        public Treatment LoadFromID(int ActivityID)
        {
            DataTable t = null;
            // ID 0 returns the shared UndefinedTreatment without a query.
            if (ActivityID == 0)
            {
                return Treatment.UndefinedTreatment;
            }
            using (t = Procs.GetDataTable(ConnectionProvider, "ROAD_GetTreatments", "@TreatmentID", ActivityID))
            {
                // When no row matches, the method returns null, which callers can tell apart from
                // the ID 0 case.
                if (t.Rows.Count > 0)
                {
                    DataRow row = t.Rows[0];
                    // The casts require exact column types: byte for the trigger and reset columns
                    // and short for ActivityID. ActivityType and the two code columns are unboxed
                    // as byte and then widened. The eighth argument, which
                    // GetTreatmentsBySurfaceType fills from Cost/Lane Mile, is 0 here. Costs are
                    // parsed from text, so a null cost throws.
                    return new Treatment((string)row["Description"], (string)row["Type"], (byte)row["MinTrigger"], (byte)row["MaxTrigger"], (byte)row["Reset"],
                            Double.Parse(row["SurfaceSqYd"].ToString()), Double.Parse(row["ShoulderSqYd"].ToString()), 0, (bool)row["YLR"],
                            (string)row["RALLANEXClass"], (string)row["RALLANEXTreatment"], (int)row["SurfTypeID"],
                            (short)row["ActivityID"], (int)(byte)row["ActivityType"], (int)(byte)row["RALLANEXProjClassCode"], (int)(byte)row["RALLANEXTreatTypeCode"], (int)row["RALLANEXLifeExpectancy"], (bool)row["Archive"]);

                }
                return null;
            }
        }

        public List<Treatment> GetTreatmentsBySurfaceType(int surfTypeID)
        {
            List<Treatment> returnList = new List<Treatment>();
            DataTable t = null;

            using (t = Procs.GetDataTable(ConnectionProvider, "ROAD_GetTreatmentsBySurfaceType",
                    "@SurfaceTypeCode", surfTypeID))
            {
                // The count check only skips the loop, so an empty result still returns an empty
                // list, never null.
                if (t.Rows.Count > 0)
                {
                    foreach (DataRow row in t.Rows)
                    {
                        short ActivityID = (short)row["activityid"];
                        string name = (string)row["Treatment"];
                        string type = (string)row["Type"];
                        byte minTrig = (byte)row["Min Trig"];
                        byte maxTrig = (byte)row["Max Trig"];
                        byte reset = (byte)row["Reset"];
                        // Costs are parsed from text, which accepts decimal or float columns, but
                        // a null value throws FormatException.
                        double surface = Double.Parse(row["Surf ($/Sq Yd)"].ToString());
                        double shoulder = Double.Parse(row["Shldr ($/Sq Yd)"].ToString());
                        double pcl = Double.Parse(row["Cost/Lane Mile"].ToString());
                        bool resurfacing = (bool)row["Resurface"];
                        // ToString lets a null RALLANEX Class become an empty string; the other
                        // columns throw on null.
                        string RALLANEXClass = row["RALLANEX Class"].ToString();
                        string RALLANEXTreatment = (string)row["RALLANEX Treatment"];
                        int SurfTypeID = (int)row["SurfTypeID"];
                        // TypeCode, TAMCclassCode and TAMCtreatmentCode must be byte-typed
                        // columns. They fill the same constructor slots that LoadFromID fills from
                        // ActivityType, RALLANEXProjClassCode and RALLANEXTreatTypeCode.
                        int ActivityType = (byte)row["TypeCode"];
                        int RALLANEXProjClassCode = (byte)row["TAMCclassCode"];
                        int RALLANEXTreatTypeCode = (byte)row["TAMCtreatmentCode"];
                        int RALLANEXLifeExpectancy = (int)row["RALLANEXLifeExpectancy"];
                        bool Archive = (bool)row["Archive"];

                        // The arguments follow the same order as in LoadFromID, with the lane-mile
                        // cost in the eighth slot.
                        Treatment t2 = new Treatment(name, type, minTrig, maxTrig, reset, surface, shoulder, pcl,
                            resurfacing, RALLANEXClass, RALLANEXTreatment, SurfTypeID, ActivityID, ActivityType,
                            RALLANEXProjClassCode, RALLANEXTreatTypeCode, RALLANEXLifeExpectancy, Archive);
                        returnList.Add(t2);
                    }
                }
            }

            return returnList;
        }

        #endregion
    }
}
