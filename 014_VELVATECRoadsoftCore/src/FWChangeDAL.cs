/*
 * Maps FWChange objects to and from rows of the dbo.FWChange table through the DALUtils.Inline
 * helpers and the connection provider held by DALBase. Reads go RetrieveList → PopulateList →
 * PopulateFWChange, turning each DataRow into an FWChange. Insert, Update and Delete send
 * parameterised SQL built from an FWChange. Across reads and writes, a NULL PRNo maps to a null
 * int?, and a null or empty RoadName is written as NULL.
 */
using System;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.WinForms.BindingLists;
using VELVATEC.Roadsoft.Shared.OM;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Holds no state of its own beyond the connection provider passed to the base constructor.
    /// </summary>
    public class FWChangeDAL : DALBase, IFWChangeDAL
    {
        #region - Constructor

        public FWChangeDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider) { }

        #endregion

        #region - Private Methods

        /// <summary>
        /// Builds the list in the table's row order, so for RetrieveList the newest CreatedDate
        /// comes first; an empty table yields an empty list.
        /// </summary>
        private SortableBindingList<FWChange> PopulateList(DataTable table)
        {
            SortableBindingList<FWChange> list = new SortableBindingList<FWChange>();

            foreach (DataRow row in table.Rows) {
                FWChange change = PopulateFWChange(row);
                list.Add(change);
            }

            return list;
        }

        private FWChange PopulateFWChange(DataRow row)
        {
            // ID and ContactInfoID are read as text and parsed with Int32.Parse, which throws
            // FormatException if the column text is not a whole number.
            int id = Int32.Parse(row["ID"].ToSafeString());
            // DateTime.Parse reads the column text using the current culture's date rules.
            DateTime submissionDate = DateTime.Parse(row["SubmissionDate"].ToSafeString());
            DateTime createdDate = DateTime.Parse(row["CreatedDate"].ToSafeString());
            string frameworkVersion = row["FrameworkVersion"].ToSafeString();
            int contactInfoID = Int32.Parse(row["ContactInfoID"].ToSafeString());
            // IsSubmitted is cast directly from the row value, so a DBNull there throws
            // InvalidCastException.
            bool isSubmitted = (bool)row["IsSubmitted"];
            string imageName = row["ImageName"].ToSafeString();
            string submissionDescription = row["SubmissionDescription"].ToSafeString();
            string title = row["Title"].ToSafeString();
            string personalNotes = row["PersonalNotes"].ToSafeString();
            object imageObject = row["Image"];
            byte[] image = null;
            // A NULL Image column becomes a null byte array rather than an empty one.
            if (imageObject != DBNull.Value) { image = (byte[])imageObject; }
            string latitude = row["Latitude"].ToSafeString();
            string longitude = row["Longitude"].ToSafeString();
            // A NULL PRNo becomes null; otherwise the value is unboxed as int, so the column must
            // hold an Int32.
            int? prNo = row["PRNo"] != DBNull.Value ? (int?)row["PRNo"] : null;
            string roadName = row["RoadName"].ToSafeString();

            // The constructor's argument order differs from the column order above, so match
            // arguments by position when editing this call.
            return new FWChange(id, contactInfoID, createdDate, frameworkVersion, isSubmitted, image, imageName, personalNotes,
                                      submissionDate, submissionDescription, title, latitude, longitude, prNo, roadName);
        }

        #endregion

        #region - Public Methods

        /// <summary>
        /// Runs the INSERT and the identity query as one batch and returns a new FWChange carrying
        /// the generated ID; the passed-in object is not given the ID.
        /// </summary>
        public FWChange Insert(FWChange fwChange)
        {
            // SCOPE_IDENTITY returns the identity from this batch's insert, not from inserts made
            // by triggers or other sessions. It comes back as a decimal, so the scalar is turned
            // into text and parsed, e.g. decimal 42 → "42" → 42.
            const string _INSERT = @"INSERT INTO dbo.FWChange (ContactInfoID, CreatedDate, FrameworkVersion, ImageName, [Image], IsSubmitted, PersonalNotes, SubmissionDate, SubmissionDescription, Title, Latitude, Longitude, PRNo, RoadName)
                                                   VALUES (@ContactInfoID, @CreatedDate, @FrameworkVersion, @ImageName, @Image, @IsSubmitted, @PersonalNotes, @SubmissionDate, @SubmissionDescription, @Title, @Latitude, @Longitude, @PRNo, @RoadName);
                                                SELECT SCOPE_IDENTITY() AS [ID]";

            object prNoParam;
            // An empty PRNo must be sent as DBNull.Value so the column receives SQL NULL.
            if (fwChange.PRNo.HasValue) {
                prNoParam = fwChange.PRNo;
            }
            else {
                prNoParam = DBNull.Value;
            }

            object roadNameParam;
            // Both null and "" become NULL, so an empty road name is never stored as an empty
            // string.
            if (fwChange.RoadName.IsNullOrEmpty()) {
                roadNameParam = DBNull.Value;
            }
            else {
                roadNameParam = fwChange.RoadName;
            }

            // CreatedDate is sent as text in year-month-day hour:minute:second form, with no
            // fractional seconds. ContactInfo.ID is read here, so ContactInfo must be set before
            // calling Insert.
            int id = Int32.Parse(DALUtils.Inline.GetScalar(ConnectionProvider, _INSERT,
                                                    "@CreatedDate", String.Format("{0:yyyy-MM-dd HH:mm:ss}", fwChange.CreatedDate),
                                                    "@FrameworkVersion", fwChange.FrameworkVersion,
                                                    "@ImageName", fwChange.ImageName,
                                                    "@SubmissionDescription", fwChange.SubmissionDescription,
                                                    "@Title", fwChange.Title,
                                                    "@SubmissionDate", fwChange.SubmissionDate,
                                                    "@ContactInfoID", fwChange.ContactInfo.ID,
                                                    "@PersonalNotes", fwChange.PersonalNotes,
                                                    "@IsSubmitted", fwChange.IsSubmitted,
                                                    "@Image", fwChange.Image,
                                                    "@Latitude", fwChange.Latitude,
                                                    "@Longitude", fwChange.Longitude,
                                                    "@PRNo", prNoParam,
                                                    "@RoadName", roadNameParam).ToString());

            // Apart from the new ID, every value is copied from the input object, including the
            // unformatted CreatedDate.
            return new FWChange(id, fwChange.ContactInfo.ID, fwChange.CreatedDate, fwChange.FrameworkVersion, fwChange.IsSubmitted, fwChange.Image, fwChange.ImageName,
                                personalNotes: fwChange.PersonalNotes, submissionDate: fwChange.SubmissionDate, submissionDescription: fwChange.SubmissionDescription, title: fwChange.Title,
                                latitude: fwChange.Latitude, longitude: fwChange.Longitude, prNo: fwChange.PRNo, roadName: fwChange.RoadName);
        }

        #region - RetrieveList

        /// <summary>
        /// Public so the query text can be reused. Rows come back newest CreatedDate first.
        /// </summary>
        public const string _RETRIEVELIST = @"SELECT ID, ContactInfoID, CreatedDate, FrameworkVersion, ImageName, [Image], IsSubmitted, PersonalNotes, SubmissionDate, SubmissionDescription, Title, Latitude, Longitude, PRNo, RoadName FROM dbo.FWChange ORDER BY CreatedDate DESC;";

        public SortableBindingList<FWChange> RetrieveList()
        {
            DataTable table = DALUtils.Inline.GetDataTable(ConnectionProvider, _RETRIEVELIST);

            return PopulateList(table);
        }

        #endregion

        public void Update(FWChange fwChange)
        {
            // Every column except ID is written by this statement; a null PRNo or an empty road name
            // is stored as NULL, as on insert.
            const string _UPDATE = @"UPDATE dbo.FWChange SET ContactInfoID=@ContactInfoID, CreatedDate=@CreatedDate, FrameworkVersion=@FrameworkVersion, ImageName=@ImageName, Image=@Image, 
                                          IsSubmitted=@IsSubmitted, PersonalNotes=@PersonalNotes, SubmissionDate=@SubmissionDate, SubmissionDescription=@SubmissionDescription, Title=@Title, 
                                          Latitude=@Latitude, Longitude=@Longitude, PRNo=@PRNo, RoadName=@RoadName 
                                       WHERE ID=@ID;";

            DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, _UPDATE,
                                    "@ID", fwChange.ID,
                                    "@CreatedDate", fwChange.CreatedDate,
                                    "@FrameworkVersion", fwChange.FrameworkVersion,
                                    "@ImageName", fwChange.ImageName,
                                    "@SubmissionDescription", fwChange.SubmissionDescription,
                                    "@Title", fwChange.Title,
                                    "@SubmissionDate", fwChange.SubmissionDate,
                                    "@ContactInfoID", fwChange.ContactInfo.ID,
                                    "@PersonalNotes", fwChange.PersonalNotes,
                                    "@IsSubmitted", fwChange.IsSubmitted,
                                    "@Image", fwChange.Image,
                                    "@Latitude", fwChange.Latitude,
                                    "@Longitude", fwChange.Longitude,
                                    "@PRNo", fwChange.PRNo.HasValue ? (object)fwChange.PRNo : DBNull.Value,
                                    "@RoadName", fwChange.RoadName.IsNullOrEmpty() ? (object)DBNull.Value : fwChange.RoadName);
        }

        /// <summary>
        /// Only the ID of the passed object is used; if no row has that ID, nothing is removed.
        /// </summary>
        public void Delete(FWChange fwChange)
        {
            const string _DELETE = @"DELETE FROM dbo.FWChange WHERE ID=@ID;";

            DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, _DELETE, "@ID", fwChange.ID);
        }

        #endregion
    }
}
