using System;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// A maintenance record of a guardrail: when, by whom, and the work's type, reason and
    /// authorization.
    /// </summary>
    public class Maintenance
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
    }
}
