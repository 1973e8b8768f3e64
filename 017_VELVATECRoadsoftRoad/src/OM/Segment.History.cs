using System.ComponentModel;
using System.Linq;

namespace VELVATEC.Roadsoft.Road.OM
{
    public partial class Segment
    {
        private BindingList<History> _HistoryList;

        /// <summary>
        /// The PASER rating/treatment history of the segment (table "History" of <see cref="RawData"/>), newest
        /// first: the rating edit form scans it from the newest entry and takes the last one as the oldest.
        /// </summary>
        public BindingList<History> HistoryList
        {
            get
            {
                return _HistoryList ?? (_HistoryList = new BindingList<History>(Rows("History")
                    .Select(row => new History(row)).OrderByDescending(h => h.Date).ToList()));
            }
        }
    }
}
