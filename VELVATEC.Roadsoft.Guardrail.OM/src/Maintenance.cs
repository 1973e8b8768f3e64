using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// A maintenance record of a guardrail: when, by whom, and the work's type, reason and
    /// authorization.
    /// </summary>
    public class Maintenance : GuardrailActivity
    {
        public Maintenance(int id, int guardrailID, DateTime workDate, string crew, WorkTypeLookupValue workType,
                           WorkReasonLookupValue workReason, WorkAuthorizationLookupValue workAuth, string memo, bool isNew)
        {
            ID = id;
            GuardrailID = guardrailID;
            WorkDate = workDate;
            Crew = crew;
            WorkType = workType;
            WorkReason = workReason;
            WorkAuth = workAuth;
            Memo = memo;
            IsNew = isNew;
        }

        public int ID { get; set; }
        public int GuardrailID { get; set; }
        public DateTime WorkDate { get; set; }
        public string Crew { get; set; }
        public WorkTypeLookupValue WorkType { get; set; }
        public WorkReasonLookupValue WorkReason { get; set; }
        public WorkAuthorizationLookupValue WorkAuth { get; set; }
        public string Memo { get; set; }
        public bool IsNew { get; set; }

        /// <summary>All maintenance records of the guardrail grailID.</summary>
        public static IEnumerable<Maintenance> GetMaintenanceList(int grailID)
        {
            return DAL.OMDAL.Maintenance.LoadActivities(grailID);
        }

        /// <summary>The maintenance with the record ID id among the guardrail's, or null.</summary>
        public static Maintenance GetMaintenance(int id, int grailID)
        {
            return DAL.OMDAL.Maintenance.LoadActivities(grailID).FirstOrDefault(a => a.ID == id);
        }

        protected override void Save()
        {
            DAL.OMDAL.Maintenance.Save(this);
        }
    }
}
