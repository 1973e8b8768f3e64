using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// An inspection of a guardrail (GRAIL Inspection): its condition and the repair quantities
    /// it finds.
    /// </summary>
    public class Inspection : GuardrailActivity
    {
        /// <summary>
        /// Takes each column as given, with no range or null checks. Posts, terminals, reflectors
        /// and the estimated radius are short, so they cannot hold counts above 32767.
        /// </summary>
        public Inspection(int id, int guardrailID, DateTime inspectDate, string inspectors, GuardrailCondition condition,
                          int grailPriority, int beamLength, Unit flatUnit, int curvedBeamLength, Unit curvedUnit,
                          short estimRadius, Unit radiusUnit, short posts, short terminals, short reflectors,
                          bool replaceAttenuator, string anchor, string trafficCtl, DateTime accidentDate,
                          string policeRptNum, string memo, bool isNew)
        {
            ID = id;
            GuardrailID = guardrailID;
            InspectDate = inspectDate;
            Inspectors = inspectors;
            Condition = condition;
            GrailPriority = grailPriority;
            BeamLength = beamLength;
            FlatUnit = flatUnit;
            CurvedBeamLength = curvedBeamLength;
            CurvedUnit = curvedUnit;
            EstimRadius = estimRadius;
            RadiusUnit = radiusUnit;
            Posts = posts;
            Terminals = terminals;
            Reflectors = reflectors;
            ReplaceAttenuator = replaceAttenuator;
            Anchor = anchor;
            TrafficCtl = trafficCtl;
            AccidentDate = accidentDate;
            PoliceRptNum = policeRptNum;
            Memo = memo;
            IsNew = isNew;
        }

        public int ID { get; set; }
        public int GuardrailID { get; set; }
        public DateTime InspectDate { get; set; }
        public string Inspectors { get; set; }
        public GuardrailCondition Condition { get; set; }
        public int GrailPriority { get; set; }
        public int BeamLength { get; set; }
        public Unit FlatUnit { get; set; }
        public int CurvedBeamLength { get; set; }
        public Unit CurvedUnit { get; set; }
        public short EstimRadius { get; set; }
        public Unit RadiusUnit { get; set; }
        public short Posts { get; set; }
        public short Terminals { get; set; }
        public short Reflectors { get; set; }
        public bool ReplaceAttenuator { get; set; }
        public string Anchor { get; set; }
        public string TrafficCtl { get; set; }
        public DateTime AccidentDate { get; set; }
        public string PoliceRptNum { get; set; }
        public string Memo { get; set; }
        public bool IsNew { get; set; }

        /// <summary>All inspections of the guardrail grailID.</summary>
        public static IEnumerable<Inspection> GetInspections(int grailID)
        {
            // Goes through the activity layer, so the result is typed Inspection objects rather
            // than the DataTable that IInspectionDAL.GetInspections returns.
            return DAL.OMDAL.Inspection.LoadActivities(grailID);
        }

        /// <summary>The inspection with the record ID id among the guardrail's, or null.</summary>
        public static Inspection GetInspection(int id, int grailID)
        {
            // Loads all of the guardrail's inspections and filters in memory, so each call reads
            // the whole list. An id not among them gives null.
            return DAL.OMDAL.Inspection.LoadActivities(grailID).FirstOrDefault(a => a.ID == id);
        }

        /// <summary>
        /// Overrides the base's save step. The whole object goes to DAL.OMDAL.Inspection.Save.
        /// </summary>
        protected override void Save()
        {
            DAL.OMDAL.Inspection.Save(this);
        }
    }
}
