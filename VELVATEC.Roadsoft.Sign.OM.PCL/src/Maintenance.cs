using System;

namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    /// <summary>
    /// Maintenance done on a support or one of its signs (SIGN_Maint).
    /// </summary>
    public class Maintenance
    {
        public int ID { get; set; }
        public DateTime Date { get; set; }
        public WorkTypeLookupValue Type { get; set; }
        public WorkReasonLookupValue Reason { get; set; }
        public string Authorization { get; set; } = "";
        public string Crew { get; set; } = "";
        public string Memo { get; set; } = "";
    }
}
