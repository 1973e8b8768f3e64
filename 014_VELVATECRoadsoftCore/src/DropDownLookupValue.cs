/*
 * Builds drop-down lookup lists and single lookup entries by querying a table the caller names,
 * with the SQL assembled by string concatenation. Both public paths first check the table and
 * description field names against an identifier pattern. They then run the query on the connection
 * held in the global user info and wrap each code and description in a DropDownLookupValue.
 * Overloads without a field name use "Description".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Common.DB.DALUtils;

namespace VELVATEC.Roadsoft.Core
{
    public class DropDownLookupValue : DALRINOR.Common.DB.PCL.LookupValue
    {
        /// <summary>
        /// Shared sentinel carrying code 0, the same code a row gets in GetDropDownList when its
        /// code does not parse.
        /// </summary>
        public static readonly DropDownLookupValue UndefinedValue = new DropDownLookupValue(0, "Undefined");

        /// <summary>
        /// Allows only letters, digits, underscore, dot and square brackets, so a name like
        /// dbo.[Table] passes while spaces, quotes and semicolons are rejected.
        /// </summary>
        private static readonly Regex SqlIdentifierPattern = new Regex(@"^[A-Za-z0-9_\.\[\]]+$");

        public DropDownLookupValue(int id, string description)
            : base(id, description)
        {
        }

        public static List<DropDownLookupValue> GetDropDownList(string tableName)
        {
            return GetDropDownList(tableName, "Description");
        }

        public static List<DropDownLookupValue> GetDropDownList(string tableName, string descriptionField)
        {
            EnsureSqlIdentifier(tableName, "tableName");
            EnsureSqlIdentifier(descriptionField, "descriptionField");

            List<DropDownLookupValue> results = new List<DropDownLookupValue>();

            string sql = "SELECT Code, " + descriptionField + " FROM " + tableName + " ORDER BY " + descriptionField;
            // The work order status table is special-cased to leave out the row whose Description
            // is 'Completed'; that filter always tests the Description column, even when another
            // description field is requested.
            if (tableName == "zlkWO_Status")
            {
                sql = "SELECT Code, " + descriptionField + " FROM zlkWO_Status WHERE Description <> 'Completed' ORDER BY " + descriptionField;
            }

            using (DataTable dt = Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql))
            {
                // Each row is read by position: the first column is taken as the code and the
                // second as the requested description field.
                foreach (DataRow row in dt.Rows)
                {
                    int id;
                    // A failed parse leaves id at 0 instead of throwing.
                    int.TryParse(row[0].ToSafeString(), out id);
                    string description = row[1].ToSafeString();
                    results.Add(new DropDownLookupValue(id, description));
                }
            }

            return results;
        }

        public static DropDownLookupValue GetByID(int id, string tableName)
        {
            return GetByID(id, tableName, "Description");
        }

        public static DropDownLookupValue GetByID(int id, string tableName, string descriptionField)
        {
            EnsureSqlIdentifier(tableName, "tableName");
            EnsureSqlIdentifier(descriptionField, "descriptionField");

            DropDownLookupValue result = null;

            using (DataTable dt = Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT " + descriptionField + " FROM " + tableName + " WHERE Code=" + id))
            {
                // Zero or several matches for the code throw rather than returning null, so result
                // is never null on return.
                if (dt.Rows.Count != 1)
                {
                    throw new CoreException(dt.Rows.Count + " rows returns when 1 was expected.");
                }

                string description = dt.Rows[0][0].ToSafeString();
                result = new DropDownLookupValue(id, description);
            }

            return result;
        }

        private static void EnsureSqlIdentifier(string value, string parameterName)
        {
            // An empty value fails as well, because the pattern needs at least one character.
            if (value == null || !SqlIdentifierPattern.IsMatch(value))
            {
                throw new ArgumentException("Invalid SQL identifier.", parameterName);
            }
        }
    }
}
