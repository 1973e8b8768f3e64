using System;

namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    /// <summary>
    /// An inspection of a support (SIGN_Inspection): its condition and obstruction with the
    /// priorities weighted from them.
    /// </summary>
    public class Inspection
    {
        public int ID { get; set; }
        public DateTime Date { get; set; }
        public Condition SupportCondition { get; set; } = Condition.NotSet;
        public Obstruction Obstruction { get; set; }
        public string Inspectors { get; set; } = "";
        public bool IsNightInspection { get; set; }
        public string Memo { get; set; } = "";
        public short SupportPriority { get; set; }
        public short ObstructionPriority { get; set; }
    }

    /// <summary>The condition of one sign within an inspection.</summary>
    public class SignCondition
    {
        public int InspectionID { get; set; }
        public int SignID { get; set; }
        public Condition Condition { get; set; } = Condition.NotSet;
        public short Priority { get; set; }
    }
}
