namespace C1.Win.SolteVex
{
    using System;

    /// <summary>
    /// Represents an abstract report address.
    /// </summary>
    public abstract class ReportAddressBase
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="ReportAddressBase"/> class.
		/// </summary>
		protected ReportAddressBase()
		{
		}
    }

    /// <summary>
    /// Represents a report address. A report address contains information required to locate the report on report server.
    /// </summary>
    public class ReportAddress : ReportAddressBase
    {
        private string mReportPath;

		/// <summary>
		/// Initializes a new instance of the <see cref="ReportAddress"/> class.
		/// </summary>
		/// <param name="reportPath">The path to the report on report server.</param>
        public ReportAddress(string reportPath)
        {
            mReportPath = reportPath;
        }

        /// <summary>
        /// Implements Equals method required by <see cref="ReportAddress"/> type.
        /// </summary>
        /// <param name="obj">Object that is to be compared to this instance.</param>
        /// <returns>Returns <b>true</b> if this object equals to another object <paramref name="obj"/> of <see cref="ReportAddress"/> type.</returns>
        public override bool Equals(object obj)
        {
            var ra = obj as ReportAddress;
            if (ra == null) return false;
            // Paths compare ordinally and case-sensitively, so two paths that differ only in case
            // are different addresses.
            return mReportPath == ra.mReportPath;
        }

        /// <summary>
        /// Implements GetHashCode method required by <see cref="ReportAddress"/> type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="ReportAddress"/>.</returns>
        public override int GetHashCode()
        {
            // Null paths hash to 0 so a null path can still be used as a dictionary key,
            // consistent with Equals.
            if (mReportPath != null)
                return mReportPath.GetHashCode();
            return 0;
        }

        /// <summary>
        /// Implements ToString method required by <see cref="ReportAddress"/> type.
        /// </summary>
        /// <returns>A string representation of the report address.</returns>
        public override string ToString()
        {
            return mReportPath;
        }

		/// <summary>
		/// Gets report path..
		/// </summary>
        public string ReportPath
        {
            get
            {
                return mReportPath;
            }
        }
    }

    /// <summary>
    /// Represents a drillthrough report address. A drillthrough report address is always a parameterized ShowDetails type. Report service uses an execution identifier and drillthrough identifier to look up the report defintion and parameters of the report.
    /// </summary>
    public class DrillthroughReportAddress : ReportAddressBase
    {
        private string mExecutionID;
        private string mDrillthroughID;

		/// <summary>
		/// Initializes a new instance of the <see cref="DrillthroughReportAddress"/> class.
		/// </summary>
		/// <param name="executionID">An execution identifier for the report.</param>
		/// <param name="drillthroughID">The drillthrough identifier.</param>
        public DrillthroughReportAddress(string executionID, string drillthroughID)
        {
            mExecutionID = executionID;
            mDrillthroughID = drillthroughID;
        }

        /// <summary>
        /// Implements Equals method required by <see cref="DrillthroughReportAddress"/> type.
        /// </summary>
        /// <param name="obj">Object that is to be compared to this instance.</param>
        /// <returns>Returns <b>true</b> if this object equals to another object <paramref name="obj"/> of <see cref="DrillthroughReportAddress"/> type .</returns>
        public override bool Equals(object obj)
        {
            var ra = obj as DrillthroughReportAddress;
            if (ra == null) return false;
            // Both identifiers must match; equality is limited to the same concrete type, so a
            // ReportAddress never equals a drillthrough address.
            return mExecutionID == ra.mExecutionID && mDrillthroughID == ra.mDrillthroughID;
        }

        /// <summary>
        /// Implements GetHashCode method required by <see cref="DrillthroughReportAddress"/> type.
        /// </summary>
		/// <returns>A hash code for the current <see cref="DrillthroughReportAddress"/>.</returns>
        public override int GetHashCode()
        {
            // XOR makes swapped IDs hash the same and identical IDs hash to 0; collisions are
            // allowed and only Equals decides.
            return ((mExecutionID == null) ? 0 : mExecutionID.GetHashCode()) ^ ((mDrillthroughID == null) ? 0 : mDrillthroughID.GetHashCode());
        }

        /// <summary>
        /// Implements ToString method required by <see cref="DrillthroughReportAddress"/> type.
        /// </summary>
        /// <returns>A string representation of the report address.</returns>
        public override string ToString()
        {
            // Formats as "execution:drillthrough"; a null part becomes empty, so a colon is always
            // present.
            return string.Format("{0}:{1}", mExecutionID, mDrillthroughID);
        }

		/// <summary>
		/// Gets an execution identifier for the report. 
		/// </summary>
        public string ExecutionID
        {
            get { return mExecutionID; }
        }

		/// <summary>
		/// Gets an drillthrough identifier for the report. 
		/// </summary>
        public string DrillthroughID
        {
            get { return mDrillthroughID; }
        }

    }

    /// <summary>
    /// Represents a session report address. A session report address contains only a session identifier to look up the report defintion and parameters.
    /// </summary>
    public class SessionReportAddress : ReportAddressBase
    {
        private string mSessionID;
		/// <summary>
		/// Initializes a new instance of the <see cref="SessionReportAddress"/> class.
		/// </summary>
		/// <param name="sessionID">The session identifier.</param>
        public SessionReportAddress(string sessionID)
        {
            mSessionID = sessionID;
        }

        /// <summary>
        /// Implements Equals method required by <see cref="SessionReportAddress"/> type.
        /// </summary>
        /// <param name="obj">Object that is to be compared to this instance.</param>
        /// <returns>Returns <b>true</b> if this object equals to another object <paramref name="obj"/> of <see cref="SessionReportAddress"/> type .</returns>
        public override bool Equals(object obj)
        {
            var ra = obj as SessionReportAddress;
            if (ra == null) return false;
            return mSessionID == ra.mSessionID;
        }

        /// <summary>
        /// Implements GetHashCode method required by <see cref="SessionReportAddress"/> type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="SessionReportAddress"/>.</returns>
        public override int GetHashCode()
        {
            if (mSessionID != null)
                return mSessionID.GetHashCode();
            return 0;
        }

        /// <summary>
        /// Implements ToString method required by <see cref="SessionReportAddress"/> type.
        /// </summary>
        /// <returns>A string representation of the report address.</returns>
        public override string ToString()
        {
            // A null session ID formats as an empty string, whereas ReportAddress.ToString returns
            // null for a null path.
            return string.Format("{0}", mSessionID);
        }

		/// <summary>
		/// Gets the session identifier. 
		/// The report server may remove unused sessions and their associated report snapshots as appropriate.
		/// </summary>
        public string SessionID
        {
            get { return mSessionID; }
        }
    }

    /// <summary>
    /// Class incapsulate simple information about position in report
    /// </summary>
    public class ReportPosition
    {
        string _reportItemID;
        int _pageIndex;

        /// <summary>
        /// Create new instance of ReportPosition class with specified data
        /// </summary>
        /// <param name="reportItemID">ID of report item - destination of link</param>
        /// <param name="pageIndex">page index of report item</param>
        public ReportPosition(string reportItemID, int pageIndex)
        {
            _reportItemID = reportItemID;
            // The page index is stored as given; no range check is applied.
            _pageIndex = pageIndex;
        }

        /// <summary>
        /// ID of current report item that can be used as destination of other link.
        /// </summary>
        public string ReportItemID {get{return _reportItemID;}}
        /// <summary>
        /// 0-index page
        /// </summary>
        public int PageIndex{get{return _pageIndex;}}
    }
}
