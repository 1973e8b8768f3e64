/*
 * Serializable snapshot of database statistics for each asset group: culverts, driveways,
 * guardrail, pavement markings, roads, signs, URCI, sidewalks, traffic counts and string-keyed EM
 * items. Each group has a presence flag, a current count, and counts of records added or updated.
 * Members tagged DataMember travel through DataContract serialization; the fixed label strings and
 * SignSupportCount are not serialized and are rebuilt on read. Browsable, ReadOnly and DisplayName
 * only steer how a property grid shows the members, so the object itself stays freely writable and
 * holds whatever the code filling it assigns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Runtime.Serialization;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    [DataContract]
    public class DBStatisticsModel
    {
        /// <summary>
        /// Hidden from property grids but still serialized, so it travels with the data without
        /// being displayed.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public String DisplayName { get; set; }

        /// <summary>
        /// Held as text; the model does no date parsing or formatting of its own.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public String DateString { get; set; }

        /// <summary>
        /// Each Is...DataPresent flag is set on its own by whoever fills the model; no member here
        /// derives it from the counts that follow it.
        /// </summary>
        [ReadOnly(true)]
        [DataMember]
        public Boolean IsCulvertDataPresent { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Int32 CulvertCount { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Int32 CulvertsAdded { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Int32 CulvertInspectionsAdded { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Int32 CulvertMaintenanceAdded { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Int32 CulvertWorkOrdersAdded { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Int32 CulvertWorkOrdersUpdated { get; set; }

        [ReadOnly(true)]
        [DataMember]
        public Boolean IsDrivewayDataPresent { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Int32 DrivewayCount { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Int32 DrivewaysAdded { get; set; }

        /// <summary>
        /// DisplayName supplies the caption a property grid shows in place of the property name.
        /// </summary>
        [DisplayName("Map Info:")]
        [ReadOnly(true)]
        [DataMember]
        public String ExposedFWInfo { get; set; }

        [DisplayName("DB Path:")]
        [ReadOnly(true)]
        [DataMember]
        public String DBPath { get; set; }

        /// <summary>
        /// Fixed label with no DataMember, so it is not serialized and always reads the same text;
        /// it is also hidden from property grids.
        /// </summary>
        [Browsable(false)]
        public String GuardrailLabel => "Guardrail";

        [ReadOnly(true)]
        [DataMember]
        public Boolean IsGuardrailDataPresent { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Int32 GuardrailCount { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Int32 GuardrailsAdded { get; set; }

        [ReadOnly(true)]
        [DataMember]
        public Boolean IsLinearPavementMarkDataPresent { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Int32 LinearSegmentsCollectedOn { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Int32 LinearMarksAdded { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Int32 LinearMarkInspectionsAdded { get; set; }

        [Browsable(false)]
        public String PointMarkLabel => "PointMark";

        [ReadOnly(true)]
        [DataMember]
        public Boolean IsPointPavementMarkDataPresent { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Int32 PointMarkCount { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Int32 PointMarksAdded { get; set; }

        [ReadOnly(true)]
        [DataMember]
        public Boolean IsRoadDataPresent { get; set; }
        /// <summary>
        /// Road rating figures are held as preformatted text rather than numbers, so any arithmetic
        /// on them needs parsing first.
        /// </summary>
        [ReadOnly(true)]
        [DataMember]
        public String TotalRated { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public String Unrated { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public String ToRate { get; set; }

        /// <summary>
        /// Like GuardrailLabel and PointMarkLabel, these are constant labels that are neither
        /// serialized nor shown in a property grid.
        /// </summary>
        [Browsable(false)]
        public String SignLabel => "Sign";
        [Browsable(false)]
        public String SidewalkLabel => "Sidewalk";
        [Browsable(false)]
        public String CulvertLabel => "Culvert";
        [Browsable(false)]
        public String RoadLabel => "Road";

        [ReadOnly(true)]
        [DataMember]
        public Boolean IsSignDataPresent { get; set; }
        /// <summary>
        /// Raw counts that feed SignSupportCount.
        /// </summary>
        [DataMember]
        public Int32 SupportCount { get; set; }
        [DataMember]
        public Int32 SignCount { get; set; }

        /// <summary>
        /// Computed on each read from the two counts and never serialized: SignCount 12 and
        /// SupportCount 8 give "12 Signs on 8 Supports".
        /// </summary>
        [ReadOnly(true)]
        public String SignSupportCount => $"{SignCount} Signs on {SupportCount} Supports";

        [ReadOnly(true)]
        [DataMember]
        public Int32 SupportsAdded { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Int32 SignsAdded { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Int32 SignInspectionsAdded { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Int32 SignMaintenanceAdded { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Int32 RetroVisualAdded { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Int32 RetroMeasurementAdded { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Int32 SignWorkOrdersAdded { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Int32 SignWorkOrdersUpdated { get; set; }

        [ReadOnly(true)]
        [DataMember]
        public Boolean IsURCIDataPresent { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Int32 URCICount { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Int32 URCIsAdded { get; set; }

        [ReadOnly(true)]
        [DataMember]
        public Boolean IsSidewalkDataPresent { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Int32 SidewalkCount { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Int32 SidewalkWorkOrdersAdded { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Int32 SidewalkWorkOrdersUpdated { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Int32 SidewalkInspectionsAdded { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Int32 SidewalksAdded { get; set; }

        [ReadOnly(true)]
        [DataMember]
        public Boolean IsTrafficCountDataPresent { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Int32 TrafficCountCount { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Int32 TrafficCountsAdded { get; set; }

        /// <summary>
        /// The four EM dictionaries are keyed by string and have no initializer, so they stay null
        /// until assigned; readers must check for null before looking up a key.
        /// </summary>
        [ReadOnly(true)]
        [DataMember]
        public Dictionary<String, Boolean> IsEMDataPresent { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Dictionary<String, Int32> EMItemCount { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Dictionary<String, Int32> EMItemsAdded { get; set; }
        [ReadOnly(true)]
        [DataMember]
        public Dictionary<String, Int32> EMInspectionsAdded { get; set; }
    }
}
