/*
 * Loads user-defined report definitions for one layer from dbo.RPT_UserDefined and wraps each row
 * as a ReportInfo that also carries a filter ID and a tab-separated parameter list. The public
 * loader joins the layer's report lookup table to get the title and filter flags. The internal
 * loader instead takes those values from matching keys in a dictionary the caller supplies. Each
 * row passes through a LoadDataFromRow overload into the constructor. Instances raise
 * property-change notifications when FilterID or ParameterList actually change, and they compare
 * equal by type, ID, filter, user text and parameters, ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core.EntityMirroring;

namespace VELVATEC.Roadsoft.Core.Reports
{
    public class UserReportInfo : ReportInfo, IEquatable<UserReportInfo>
    {
        /// <summary>
        /// Passed to the base constructor for every instance, so all user reports share this value.
        /// </summary>
        public static readonly string USER_DEFINED = "User Defined";

        private short _FilterID;
        private string _ParameterList;

        public static List<UserReportInfo> GetUserReportList(IDBConnectionProvider connectionProvider, RoadsoftLayerType rsLayerType)
        {
            List<UserReportInfo> reportList = new List<UserReportInfo>();

            // Since the DB table name depends on the layer type, we need to get it and build it into the query
            string tn = "dbo.zlkREPORTS_" + rsLayerType.EnumName;
            // The lookup table suffix comes from the layer's EnumName, so a layer whose EnumName
            // is X reads dbo.zlkREPORTS_X; the Unknown layer reads the Strategy table instead.
            if (rsLayerType == RoadsoftLayerType.Unknown)
                tn = "dbo.zlkREPORTS_Strategy";

            // Build the query to get user report mappings to specific reports
            string query =
                "SELECT u.ReportID, u.Name, u.Description, u.FilterID, u.Heading, u.SubHeading, u.Footer, u.ParameterList, r.AllowFilter, r.WarnNoFilter, r.Name AS Title " +
                                  "FROM dbo.RPT_UserDefined u WITH (NOLOCK) INNER JOIN " + tn + " r WITH (NOLOCK) ON u.ReportID=r.ID " +
                                  "WHERE u.LayerID=@LayerID ORDER BY u.Name";

            // Execute the query and build up the DTO (ReportInfo) objects
            using (DataTable table = DALUtils.Inline.GetDataTable(connectionProvider, query, "@LayerID", rsLayerType.ID))
            {
                // Go through the result set and build the DTO objects, and then add it to the defined list
                foreach (DataRow row in table.Rows)
                {
                    // Rows arrive sorted by Name, so the returned list keeps that order.
                    UserReportInfo reportInfo = LoadDataFromRow(row, rsLayerType);
                    reportList.Add(reportInfo);
                }
            }

            return reportList;
        }

        /// <summary>
        /// This will load up the User Report Definitions from the DB and apply them onto the 'reportsToFind' mirroring list.
        /// </summary>
        /// <param name="connectionProvider">DB Connection Provider</param>
        /// <param name="rsLayerType">Roadsoft Layer Type</param>
        /// <param name="reportsToFind">Dictionary of Mirroring objects to be added in order to enable User Defined Reports</param>
        /// <returns>The user defined reports of the layer</returns>
        internal static List<UserReportInfo> GetUserReportList(IDBConnectionProvider connectionProvider, RoadsoftLayerType rsLayerType, Dictionary<ReportInfo, ReportAssembler> reportsToFind)
        {
            List<UserReportInfo> reportList = new List<UserReportInfo>();

            // Build the query to get user report mappings to specific reports
            string query = "SELECT u.ReportID, u.Name, u.Description, u.FilterID, u.Heading, u.SubHeading, u.Footer, u.ParameterList FROM dbo.RPT_UserDefined u WITH (NOLOCK) WHERE u.LayerID=@LayerID ORDER BY u.Name";

            // No join here: the title, AllowFilter and WarnNoFilter come from reportsToFind, so
            // the query reads only the user table.
            using (DataTable table = DALUtils.Inline.GetDataTable(connectionProvider, query, "@LayerID", rsLayerType.ID))
            {
                // Go through the result set and build the DTO objects, and then add it to the defined list
                foreach (DataRow row in table.Rows)
                {
                    UserReportInfo reportInfo = LoadDataFromRow(row, rsLayerType, reportsToFind);
                    reportList.Add(reportInfo);
                }
            }

            return reportList;
        }

        private static UserReportInfo LoadDataFromRow(DataRow row, RoadsoftLayerType rsLayerType, Dictionary<ReportInfo, ReportAssembler> reportsToFind)
        {
            string reportID = row["ReportID"].ToString();
            // First throws InvalidOperationException when no dictionary key has this ID, which
            // ends the whole load. The ID match here is exact and case-sensitive, unlike the
            // case-insensitive ID check in Equals.
            ReportInfo reportInfo = reportsToFind.Keys.First(ri => ri.ID == reportID);
            
            // The FilterID cast unboxes, so the column must hold an Int16, and a DBNull there
            // throws InvalidCastException. A DBNull Name or Description becomes an empty string
            // through DBNull.ToString.
            return new UserReportInfo(reportID, row["Name"].ToString(), reportInfo.Title, row["Description"].ToString(),
                                      (short) row["FilterID"], row["Heading"].ToSafeString(), row["SubHeading"].ToSafeString(),
                                      row["Footer"].ToSafeString(), row["ParameterList"].ToSafeString(), 
                                      reportInfo.AllowFilter, reportInfo.WarnNoFilter, rsLayerType);
        }

        private static UserReportInfo LoadDataFromRow(DataRow row, RoadsoftLayerType rsLayerType)
        {
            // Same mapping as the other overload, but Title, AllowFilter and WarnNoFilter come
            // from the joined lookup columns, and the bool casts throw on DBNull.
            return new UserReportInfo(row["ReportID"].ToString(), row["Name"].ToString(), row["Title"].ToString(), row["Description"].ToString(),
                                      (short) row["FilterID"], row["Heading"].ToSafeString(), row["SubHeading"].ToSafeString(), 
                                      row["Footer"].ToSafeString(), row["ParameterList"].ToSafeString(),
                                      (bool) row["AllowFilter"], (bool) row["WarnNoFilter"], rsLayerType);
        }

        public UserReportInfo(string id, string name, string title, string description, short filterID, string heading, string subHeading, string footer, string parameterList, bool allowFilter, bool warnNoFilter, RoadsoftLayerType rsLayerType)
            : base(id, name, title, description, USER_DEFINED, allowFilter, warnNoFilter, heading, subHeading, footer, rsLayerType)
        {
            _FilterID = filterID;
            _ParameterList = parameterList;
        }

        public short FilterID
        {
            [DebuggerStepThrough]
            get { return _FilterID; }
            set
            {
                // Listeners are notified only on a real change, so assigning the current value
                // raises no event.
                if (_FilterID != value)
                {
                    _FilterID = value;
                    OnPropertyChanged("FilterID");
                }
            }
        }

        public string ParameterList
        {
            [DebuggerStepThrough]
            get { return _ParameterList; }
            set
            {
                if (_ParameterList != value)
                {
                    _ParameterList = value;
                    OnPropertyChanged("ParameterList");
                }
            }
        }

        private List<string> ParameterListAsList
        {
            get
            {
                List<string> paramList = new List<string>();

                // Without this guard, Split on an empty string would give one empty entry, and a
                // null string would throw.
                if (!_ParameterList.IsNullOrEmpty())
                {
                    // Splits on tabs only; for "A\t1\tB\t2" the list is A, 1, B, 2.
                    paramList = _ParameterList.Split(new[] { '\t' }).ToList();
                }
                return paramList;
            }
        }

        public string GetParameterValue(string paramName)
        {
            string paramValue = string.Empty;
            List<string> paramList = ParameterListAsList;

            // Finds the first entry equal to paramName, case-sensitively and at any position, and
            // returns the entry after it. For "A\t1\tB\t2", B gives 2. A missing name, or one in
            // the last position, gives an empty string.
            if (paramList.Contains(paramName))
            {
                int index = paramList.IndexOf(paramName);
                if (index < paramList.Count - 1)
                {
                    index++;
                    paramValue = paramList[index];
                }
            }
            return paramValue;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as UserReportInfo);
        }

        public bool Equals(UserReportInfo other)
        {
            // Name, Title and Description are not compared, so two definitions that differ only in
            // those count as equal. The GetType check keeps instances of different runtime types
            // unequal.
            return !ReferenceEquals(other, null) &&
                   GetType() == other.GetType() &&
                   ID.EqualsIgnoreCase(other.ID) &&
                   FilterID == other.FilterID &&
                   UserHeading.EqualsIgnoreCase(other.UserHeading) &&
                   UserSubHeading.EqualsIgnoreCase(other.UserSubHeading) &&
                   UserFooter.EqualsIgnoreCase(other.UserFooter) &&
                   ParameterList.EqualsIgnoreCase(other.ParameterList);
        }

        public static bool operator ==(UserReportInfo lhs, UserReportInfo rhs)
        {
            if (ReferenceEquals(lhs, null)) return (ReferenceEquals(rhs, null));    // True if rhs also null, false if rhs not null
            return lhs.Equals(rhs);
        }

        public static bool operator !=(UserReportInfo lhs, UserReportInfo rhs)
        {
            return !(lhs == rhs);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return "USER: " + base.ToString();
        }
    }
}
