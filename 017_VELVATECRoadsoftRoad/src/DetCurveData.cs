/*
 * Bundles five caller-supplied tables into one DataSet, in constructor-argument order.
 */
using System.Data;

namespace VELVATEC.Roadsoft.Road
{
    public class DetCurveData
    {
        public DataSet DetCurveDataSet { get; private set; }

        public DetCurveData(DataTable segments, DataTable history, DataTable detrate, 
                            DataTable averages, DataTable yearsatrating)
        {
            // Each table goes through Tables.Add, which throws if a table already belongs to
            // another DataSet or two tables share a name.
            DetCurveDataSet = new DataSet
            {
                Tables = { segments, history, detrate,
                    averages, yearsatrating }
            };
        }
    }
}
