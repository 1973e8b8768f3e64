using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.WinForms;
using DALRINOR.Common.WinForms.BindingLists;
using VELVATEC.Roadsoft.Shared.OM;
using DALRINOR.Common.DB.PCL.DALUtils;

namespace VELVATEC.Roadsoft.Core
{
   /// <summary>
   /// Contains methods for working with the database regarding FWChangeContactInfo.
   /// </summary>
   public class FWChangeContactInfoDAL : DALBase, IFWChangeContactInfoDAL
   {
      /// <summary>
      /// SQL for loading all FWChangeContactInfo stored in the database.
      /// </summary>
      public const string _RETRIEVELIST = @"SELECT ID, FirstName, LastName, Email, Employer FROM dbo.FWChange_ContactInfo;";

      /// <summary>
      /// SQL for loading a FWChangeContactInfo with the specified ID.
      /// </summary>
      public const string _RETRIEVE = "SELECT ID, FirstName, LastName, Email, Employer FROM dbo.FWChange_ContactInfo WHERE ID=@ID; ";

      /// <summary>
      /// Creates a new instance of the FWChangeContactInfoDAL.
      /// </summary>
      /// <param name="connectionProvider">Provides database connections.</param>
      public FWChangeContactInfoDAL(IDBConnectionProvider connectionProvider)
         : base(connectionProvider)
      {
      }

      /// <summary>
      /// Populates a collection using the specified DataTable.
      /// </summary>
      /// <param name="table">Data to use when populating collection.</param>
      /// <returns>Collection of data.</returns>
      private SortableBindingList<FWChangeContactInfo> PopulateList(DataTable table)
      {
         // Rows are added in the order the query returns them; neither list query has an ORDER BY,
         // so the order is whatever the server gives.
         SortableBindingList<FWChangeContactInfo> contactInfos = new SortableBindingList<FWChangeContactInfo>();

         foreach (DataRow row in table.Rows)
         {
            FWChangeContactInfo contactInfo = PopulateFWChangeContactInfo(row);

            contactInfos.Add(contactInfo);
         }

         return contactInfos;
      }

      /// <summary>
      /// Populates a FWChangeContactInfo using the data from the specified DataRow.
      /// </summary>
      /// <param name="row">Data from which to create a FWChangeContactInfo.</param>
      /// <returns>Populated FWChangeContactInfo.</returns>
      private FWChangeContactInfo PopulateFWChangeContactInfo(DataRow row)
      {
         // Field<int> throws on a null or non-int ID, while Field<string> yields null for a
         // database null, so name, email and employer may come back null.
         int id = row.Field<int>("ID");
         string firstName = row.Field<string>("FirstName");
         string lastName = row.Field<string>("LastName");
         string email = row.Field<string>("Email");
         string employer = row.Field<string>("Employer");

         return new FWChangeContactInfo(id, firstName, lastName, email, employer);
      }

      /// <summary>
      /// Retrieves FWChangeContactInfo for the specified ID from the database.
      /// </summary>
      /// <param name="contactInfoID">ID of the FWChangeContactInfo to retrieve.</param>
      /// <returns>Populated FWChangeContactInfo, or null if none found.</returns>
      public FWChangeContactInfo Retrieve(int contactInfoID)
      {
         // Returns at most one row here because the filter is on ID; zero rows means the person
         // has not signed up for reports yet.
         DataTable contactInfoTable = Inline.GetDataTable(ConnectionProvider, _RETRIEVE, "@ID", contactInfoID);

         // If the contact is not in the contact list yet, use the personal info as default
         if (contactInfoTable.Rows.Count == 0)
         {
            // The fallback reads the user table and fills Email and Employer with empty strings
            // and null names with empty strings, so the caller gets a prefilled record that is not
            // yet stored; it is only stored once Save is called.
            contactInfoTable = Inline.GetDataTable(ConnectionProvider,
               "SELECT ID, ISNULL(FirstName,'') AS FirstName, ISNULL(LastName,'') AS LastName, '' AS Email, '' AS Employer FROM dbo.UserInfo WHERE ID=@ID",
               "@ID", contactInfoID);
         }

         // The list built here is not kept; only the single record built below is returned.
         PopulateList(contactInfoTable);

         if (contactInfoTable.Rows.Count > 0)
         {
            DataRow row = contactInfoTable.Rows[0];

            return PopulateFWChangeContactInfo(row);
         }

         // Null only when the ID is in neither the contact table nor the user table.
         return null;
      }

      /// <summary>
      /// Retrieves a list of all FWChangeContactInfos from the database.
      /// </summary>
      /// <returns>List of FirstWatch contacts that have signed up for reporting.</returns>
      public SortableBindingList<FWChangeContactInfo> RetrieveList()
      {
         DataTable contactInfoTable = Inline.GetDataTable(ConnectionProvider, _RETRIEVELIST);

         return PopulateList(contactInfoTable);
      }

      /// <summary>
      /// Saves the specified FWChangeContactInfo into the database.
      /// </summary>
      /// <param name="fwChangeContactInfo">FWChangeContactInfo to save.</param>
      public void Save(FWChangeContactInfo fwChangeContactInfo)
      {
         // MERGE keyed on ID lets one call both insert a new contact and update an existing one,
         // so the caller never needs to know whether the record came from the user-table fallback.
         string sql =
               "MERGE dbo.FWChange_ContactInfo AS target" +
               "\r\nUSING (SELECT @ID AS ID, @FirstName AS FirstName, @LastName AS LastName, @Email AS Email, @Employer AS Employer) source" +
               "\r\n   ON (target.ID=source.ID)" +
               "\r\nWHEN MATCHED THEN" +
               "\r\n   UPDATE SET FirstName=@FirstName, LastName=@LastName, Email=@Email, Employer=@Employer" +
               "\r\nWHEN NOT MATCHED THEN" +
               "\r\n   INSERT (ID, FirstName, LastName, Email, Employer)" +
               "\r\n   VALUES (source.ID, source.FirstName, source.LastName, source.Email, source.Employer);";

         Inline.ExecuteNonQuery(ConnectionProvider, sql,
            "@ID", fwChangeContactInfo.ID,
            "@FirstName", fwChangeContactInfo.FirstName,
            "@LastName", fwChangeContactInfo.LastName,
            "@Email", fwChangeContactInfo.Email,
            "@Employer", fwChangeContactInfo.Employer);
      }

      /// <summary>
      /// Deleting an ID that has no contact row affects no rows and raises no error; a later
      /// Retrieve for that ID falls back to the user table again.
      /// </summary>
      public void Delete(FWChangeContactInfo fwChangeContactInfo)
      {
         Inline.ExecuteNonQuery(ConnectionProvider, "DELETE FROM dbo.FWChange_ContactInfo WHERE ID=@ID;",
            "@ID", fwChangeContactInfo.ID);
      }
   }
}
