using System;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>Whether a condition map shows a year before or after its treatments. Not stored: values chosen.</summary>
    public enum Phase
    {
        PreTreatment,
        PostTreatment
    }

    /// <summary>The key of a condition map image: its year and phase (equal when both are).</summary>
    public struct ConditionImageKey : IEquatable<ConditionImageKey>
    {
        public int Year { get; set; }
        public Phase Phase { get; set; }

        public bool Equals(ConditionImageKey other)
        {
            return Year == other.Year && Phase == other.Phase;
        }

        public override bool Equals(object obj)
        {
            return obj is ConditionImageKey && Equals((ConditionImageKey)obj);
        }

        public override int GetHashCode()
        {
            return Year * 31 + (int)Phase;
        }
    }

    /// <summary>
    /// The key of a project map image: the year, subtype, treatment and sort order of a planned project, or
    /// the ID of a project (equal when all these are).
    /// </summary>
    public struct ProjectImageKey : IEquatable<ProjectImageKey>
    {
        public int Year { get; set; }
        public string SubType { get; set; }
        public string Treatment { get; set; }
        public int SortOrder { get; set; }
        public int ProjectID { get; set; }

        public bool Equals(ProjectImageKey other)
        {
            return Year == other.Year && SubType == other.SubType && Treatment == other.Treatment
                && SortOrder == other.SortOrder && ProjectID == other.ProjectID;
        }

        public override bool Equals(object obj)
        {
            return obj is ProjectImageKey && Equals((ProjectImageKey)obj);
        }

        public override int GetHashCode()
        {
            return Tuple.Create(Year, SubType, Treatment, SortOrder, ProjectID).GetHashCode();
        }
    }
}
