using System.Data;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// An alias is read by its own ID together with its segment ID, and saved against a segment.
    /// </summary>
    public interface IAliasDAL
    {
        DataTable GetAlias(int id, int segmentID);
        DataTable GetAliases(int segmentID);
        int Save(Alias alias, int segmentID);
    }

    public interface IURCISampleDAL
    {
        void Delete(URCISample sample);
        /// <summary>
        /// Removes every applies-to link of the sample; InsertSegmentToAppliesTo adds one link at a
        /// time.
        /// </summary>
        void DeleteAllSegmentsFromAppliesTo(int sampleID);
        DataTable GetSegments(int sampleID);
        /// <summary>
        /// The q value and total deduct value come back as short.
        /// </summary>
        short GetqValue(int sampleID);
        short GetTotalDeductValue(int sampleID);
        DataTable GetURCISample(int id);
        void InsertSegmentToAppliesTo(int segmentID, int sampleID);
        void Save(URCISample sample);
    }

    public interface IURCISampleDataDAL
    {
        void Delete(URCISampleData sampleData);
        DataTable GetURCISampleData(int sampleDataID, int sampleID);
        DataTable GetURCISampleDataList(int sampleID);
        void Save(URCISampleData sampleData);
    }
}
