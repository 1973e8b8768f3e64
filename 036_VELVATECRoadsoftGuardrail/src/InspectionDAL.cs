/*
 * Reads and updates guardrail inspection records through stored procedures. GetInspections feeds
 * LoadActivities, which turns each returned row into an Inspection and collects the results in an
 * ObservableCollection. Save sends one Inspection's fields back as a single update call. The
 * two-ID LoadActivities overload ignores its second ID, and Delete and Create throw
 * NotSupportedException.
 */
using System;
using System.Data;
using System.Linq;
using DALRINOR.Common.DB;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Core;
using DALRINOR.Entity.Storage;

namespace VELVATEC.Roadsoft.Guardrail
{
    using VELVATEC.Roadsoft.Guardrail.OM;

    public class InspectionDAL : DALBase, IInspectionDAL
    {
        #region Constructors

        public InspectionDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider) { }

        #endregion

        #region Methods

        public DataTable GetInspection(int id, int grailID)
        {
            return Common.DB.DALUtils.Procs.GetDataTable(ConnectionProvider, true, "GRAILInspection_Select",
                "@ID", id, "@GuardrailID", grailID);
        }

        public DataTable GetInspections(int grailID)
        {
            return Common.DB.DALUtils.Procs.GetDataTable(ConnectionProvider, true, "GRAILInspection_List",
                "@GuardrailID", grailID);
        }

        public void Save(Inspection inspection)
        {

            Common.DB.DALUtils.Procs.ExecuteNonQuery(ConnectionProvider, true, "GRAILInspection_Update",
                "@ID", inspection.ID,
                "@GrailID", inspection.GuardrailID,
                "@InspectDate", inspection.InspectDate,
                "@Inspectors", inspection.Inspectors,
                "@Condition", inspection.Condition,
                "@GrailPriority", inspection.GrailPriority,
                "@BeamLength", inspection.BeamLength,
                "@FlatUnit", inspection.FlatUnit,
                "@CurvedBeamLength", inspection.CurvedBeamLength,
                "@CurvedUnit", inspection.CurvedUnit,
                "@EstimRadius", inspection.EstimRadius,
                "@RadiusUnit", inspection.RadiusUnit,
                "@Posts", inspection.Posts,
                "@Terminals", inspection.Terminals,
                "@Reflectors", inspection.Reflectors,
                "@ReplaceAttenuator", inspection.ReplaceAttenuator,
                "@Anchor", inspection.Anchor,
                "@TrafficCtl", inspection.TrafficCtl,
                "@AccidentDate", inspection.AccidentDate,
                "@PoliceRptNum", inspection.PoliceRptNum,
                "@Memo", inspection.Memo);
        }

        public System.Collections.ObjectModel.ObservableCollection<Inspection> LoadActivities(int assetID)
        {
            DataTable dtInspDetails = GetInspections(assetID);

            System.Collections.ObjectModel.ObservableCollection<Inspection> list =
                new System.Collections.ObjectModel.ObservableCollection<Inspection>();

            // An empty table yields an empty collection; otherwise each row becomes one
            // Inspection, in row order.
            foreach (DataRow dr in dtInspDetails.Rows)
            {
                // Direct casts unbox, so the column must hold exactly that type; a DBNull value
                // throws InvalidCastException.
                DateTime IDate = (DateTime)dr["InspectDate"];
                string insps = dr["Inspectors"].ToString();
                // TryParse sets the out value to 0 on failure. An empty or non-numeric Condition
                // such as "abc", or "300", which exceeds the byte range, gives condition code 0.
                byte cond;
                byte.TryParse(dr["Condition"].ToString(), out cond);
                GuardrailCondition GrailCond = (GuardrailCondition)cond;
                // val is reused for each integer column, but every TryParse overwrites it, so a
                // failed parse gives 0, not the previous column's value.
                int val;
                int.TryParse(dr["GrailPriority"].ToString(), out val);
                int GrailPriority = val;
                int.TryParse(dr["BeamLength"].ToString(), out val);
                int BeamLength = val;
                byte u;
                byte.TryParse(dr["FlatUnit"].ToString(), out u);
                Unit FlatUnit = (Unit)u;
                int.TryParse(dr["CurvedBeamLength"].ToString(), out val);
                int CurvedBeamLength = val;
                byte.TryParse(dr["CurvedUnit"].ToString(), out u);
                Unit CurvedUnit = (Unit)u;
                // Unboxing to short succeeds only if the value is boxed as short; a boxed int
                // throws InvalidCastException even for small numbers.
                short EstimRadius = (short)dr["EstimRadius"];
                byte.TryParse(dr["RadiusUnit"].ToString(), out u);
                Unit RadiusUnit = (Unit)u;
                short Posts = (short)dr["Posts"];
                short Terminals = (short)dr["Terminals"];
                short Reflectors = (short)dr["Reflectors"];
                bool ReplaceAttenuator = (bool)dr["ReplaceAttenuator"];
                string Anchor = dr["Anchor"].ToString();
                string TrafficCtl = dr["TrafficControl"].ToString();
                DateTime AccidentDate = (DateTime)dr["AccidentDate"];
                string PoliceRptNum = dr["PoliceRptNum"].ToString();
                string memo = dr["Memo"].ToString();
                int ID = (int)dr["ID"];

                // IsNew is read only when the result set has that column. Tables without it still
                // load, with every Inspection marked not new.
                bool isNew = false;
                if (dr.Table.Columns.Contains("IsNew"))
                {
                    isNew = (bool)dr["IsNew"];
                }
                // Arguments are positional and must follow the Inspection constructor's order
                // exactly.
                list.Add(new Inspection(ID, assetID, IDate, insps, GrailCond, GrailPriority, BeamLength, FlatUnit, CurvedBeamLength, CurvedUnit,
                    EstimRadius, RadiusUnit, Posts, Terminals, Reflectors, ReplaceAttenuator, Anchor, TrafficCtl, AccidentDate,
                    PoliceRptNum, memo, isNew));
            }

            return list;
        }

        /// <summary>
        /// subAssetID is ignored, so both overloads return the same list for one assetID.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Inspection> LoadActivities(int assetID, int subAssetID)
        {
            return LoadActivities(assetID);
        }

        public void Delete(Inspection inspection)
        {
            throw new NotSupportedException();
        }

        public void Create(Inspection inspection)
        {
            throw new NotSupportedException();
        }
        #endregion
        
    }
}
