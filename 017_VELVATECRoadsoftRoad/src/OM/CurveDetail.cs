using System.Collections.Generic;
using System.Data;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// The rows of a deterioration curve: for each entry, a rating, the years a road stays at it
    /// and the maintenance cost at that rating. The three lists run in parallel.
    /// </summary>
    public class CurveDetail
    {
        public CurveDetail()
        {
            Rating = new List<byte>();
            Years = new List<byte>();
            MaintCost = new List<decimal>();
        }

        /// <summary>
        /// Loads the rows of the given curve through <see cref="DAL.OMDAL"/>.
        /// </summary>
        public CurveDetail(Curve curve)
            : this()
        {
            CurveDetail loaded = DAL.OMDAL.CurveDetail.Load(curve.ID);
            CurveID = curve.ID;
            Rating = loaded.Rating;
            Years = loaded.Years;
            MaintCost = loaded.MaintCost;
        }

        public short CurveID { get; set; }
        public List<byte> Rating { get; set; }
        public List<byte> Years { get; set; }
        public List<decimal> MaintCost { get; set; }

        public void Save()
        {
            DAL.OMDAL.CurveDetail.Save(this);
        }

        /// <summary>
        /// One row per entry, with the columns Rating and Years (tinyint) and MaintCost.
        /// </summary>
        public DataTable AsDataTable()
        {
            DataTable table = new DataTable("CurveDetail");
            table.Columns.Add("Rating", typeof(byte));
            table.Columns.Add("Years", typeof(byte));
            table.Columns.Add("MaintCost", typeof(decimal));
            for (int i = 0; i < Rating.Count; i++)
            {
                table.Rows.Add(Rating[i], Years[i], MaintCost.Count > i ? MaintCost[i] : 0m);
            }
            return table;
        }
    }
}
