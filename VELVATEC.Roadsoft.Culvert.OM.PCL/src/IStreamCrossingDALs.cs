using System.Collections.ObjectModel;
using System.Data;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Culvert.OM.PCL
{
    /// <summary>
    /// The survey DAL has no Delete, unlike the erosion and span DALs.
    /// </summary>
    public interface IStreamCrossingSurveyDAL : IDAL
    {
        DataTable GetStreamCrossingSurveys(int culvertID);
        DataTable GetStreamCrossingSurvey(int culvertID, int surveyID);
        void Save(StreamCrossingSurvey streamCrossing);
    }

    public interface IStreamCrossingErosionDAL : IDAL
    {
        void Delete(StreamCrossingErosion streamCrossingErosion);
        /// <summary>
        /// Erosion and span DALs hand back built objects, while the survey getters return raw
        /// DataTables.
        /// </summary>
        ObservableCollection<StreamCrossingErosion> GetStreamCrossingErosionItems(int surveyID);
        /// <summary>
        /// Single items take the survey ID before the item's own id.
        /// </summary>
        StreamCrossingErosion GetStreamCrossingErosionItem(int surveyID, int id);
        void Save(StreamCrossingErosion streamCrossingErosion);
    }

    public interface IStreamCrossingSpanDAL : IDAL
    {
        void Delete(StreamCrossingSpan streamCrossingSpan);
        ObservableCollection<StreamCrossingSpan> GetStreamCrossingSpanItems(int surveyID);
        StreamCrossingSpan GetStreamCrossingSpanItem(int surveyID, int id);
        void Save(StreamCrossingSpan streamCrossingSpan);
    }
}
