/*
 * Provides insert, update and delete for several shapes of lookup table, where the table name
 * travels with each value object instead of being fixed per class. Every method first passes the
 * table name, and for sub-group lookups a column name, through SqlName, which throws
 * ArgumentException unless the text matches a plain or bracketed, optionally dotted SQL
 * identifier. Only after that check is the name spliced into the command, while field values go to
 * DALUtils.Inline as name and value pairs. Create methods get the new key in one of two ways: some
 * compute it as the table's maximum plus one inside the INSERT and then read the maximum back,
 * while others let the database assign an identity and read SCOPE_IDENTITY in the same batch.
 * Either way, the scalar is turned into an int with int.Parse.
 */
using DALRINOR.Common.DB.PCL;
using DALUtils = DALRINOR.Common.DB.PCL.DALUtils;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.Core.DAL
{
    /// <summary>
    /// Works on tables keyed by a Code column that the INSERT itself assigns, with a Category
    /// column beside Abbreviation and Description.
    /// </summary>
    public class CategoryLookupDAL : DALBase, VELVATEC.Roadsoft.Shared.EnhancedLookup.ICategoryLookupDAL
    {
        public CategoryLookupDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        public void Update(CategoryLookupValue val)
        {
            // Only the table name is concatenated. @ID is compared with Code, so val.ID must hold
            // the row's code, and an ID that matches no row makes the UPDATE change nothing.
            string commandText = "UPDATE " + SqlName(val.Table) + " SET Abbreviation=@Abbreviation, Description=@Description, Category=@Category WHERE Code=@ID;";


            DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, commandText, "@Abbreviation", val.Abbreviation, "@Description", val.Description, "@Category", val.Category, "@ID", val.ID);
        }

        public void Delete(CategoryLookupValue val)
        {
            // Deletes by Code, the same key Update uses; a code with no row leaves the table as it
            // was.
            string commandText = "DELETE FROM " + SqlName(val.Table) + "  WHERE Code=@ID;";

            DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, commandText, "@ID", val.ID);
        }

        public int Create(CategoryLookupValue val)
        {
            string table = SqlName(val.Table);
            // The new Code is computed inside VALUES, where ISNULL turns the empty-table case into
            // 0, so the first row gets 1. With codes 1, 2 and 5 present, the new row gets 6. The
            // second statement returns the table's largest Code after the insert, which is 6 in
            // that example.
            string commandText = @"INSERT INTO " + table + @" 
                             (Code, Abbreviation, Description, Category) 
                        VALUES((Select ISNULL(Max(Code), 0) + 1 from " + table + @"), @Abbreviation, @Description, @Category); 
                        Select Max(Code) from " + table + @" AS [Code];";

            // GetScalar's result goes through ToString and int.Parse, so a non-integer code fails
            // here.
            return int.Parse(DALUtils.Inline.GetScalar(ConnectionProvider, commandText, "@Abbreviation", val.Abbreviation,"@Description",val.Description, "@Category",val.Category).ToString());
        }

        /// <summary>
        /// Returns the name unchanged when it has one or more dot-separated parts. Each part is
        /// either a letter or underscore followed by letters, decimal digits, _, @, # or $, or any
        /// text in square brackets that contains no ]. So dbo.RoadType and [Road Type] pass. Null,
        /// an empty string, Road Type (with a space) or 1Type (leading digit) throw
        /// ArgumentException before any command is built.
        /// </summary>
        private static string SqlName(string name)
        {
            if (name == null || !Regex.IsMatch(name, @"^(?:[\p{L}_][\p{L}\p{Nd}_@#$]*|\[[^\]]+\])(?:\.(?:[\p{L}_][\p{L}\p{Nd}_@#$]*|\[[^\]]+\]))*$"))
                throw new ArgumentException("Not a valid SQL object name: " + name);
            return name;
        }
    }

    /// <summary>
    /// Same pattern as the category editor, but keyed by an ID column that the INSERT assigns, with
    /// a Color column in place of Category.
    /// </summary>
    public class ColorIntLookupDAL : DALBase, VELVATEC.Roadsoft.Shared.EnhancedLookup.IColorIntLookupDAL
    {
        public ColorIntLookupDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        public void Update(ColorIntLookupValue val)
        {
            string commandText = "UPDATE " + SqlName(val.Table) + " SET Abbreviation=@Abbreviation, Description=@Description, Color=@Color WHERE ID=@ID;";


            DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, commandText, "@Abbreviation", val.Abbreviation, "@Description", val.Description, "@Color", val.Multiplier, "@ID", val.ID);
        }

        public void Delete(ColorIntLookupValue val)
        {
            string commandText = "DELETE FROM " + SqlName(val.Table) + "  WHERE ID=@ID;";

            DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, commandText, "@ID", val.ID);
        }

        public int Create(ColorIntLookupValue val)
        {
            string table = SqlName(val.Table);
            // ID comes from Max(ID)+1 in the same way as Code above: an empty table yields 1, and
            // the batch's last SELECT returns the largest ID.
            string commandText = @"INSERT INTO " + table + @" 
                             (ID, Abbreviation, Description, Color) 
                        VALUES((Select ISNULL(Max(ID), 0) + 1 from " + table + @"), @Abbreviation, @Description, @Color); 
                        Select Max(ID) from " + table + @" AS [ID];";

            return int.Parse(DALUtils.Inline.GetScalar(ConnectionProvider, commandText, "@Abbreviation", val.Abbreviation, "@Description", val.Description, "@Color", val.Multiplier).ToString());
        }

        /// <summary>
        /// This is the same identifier check as in every class here. Each copy is private, so a
        /// change to the accepted pattern has to be made in every class.
        /// </summary>
        private static string SqlName(string name)
        {
            if (name == null || !Regex.IsMatch(name, @"^(?:[\p{L}_][\p{L}\p{Nd}_@#$]*|\[[^\]]+\])(?:\.(?:[\p{L}_][\p{L}\p{Nd}_@#$]*|\[[^\]]+\]))*$"))
                throw new ArgumentException("Not a valid SQL object name: " + name);
            return name;
        }
    }

    /// <summary>
    /// Handles tables with only Abbreviation and Description besides an ID key that the INSERT
    /// assigns as Max(ID)+1.
    /// </summary>
    public class DefaultIDLookupDAL : DALBase, VELVATEC.Roadsoft.Shared.EnhancedLookup.IDefaultIDLookupDAL
    {
        public DefaultIDLookupDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        public void Update(DefaultIDLookupValue val)
        {
            string commandText = "UPDATE " + SqlName(val.Table) + " SET Abbreviation=@Abbreviation, Description=@Description WHERE ID=@ID;";


            DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, commandText, "@Abbreviation", val.Abbreviation, "@Description", val.Description, "@ID", val.ID);
        }

        public void Delete(DefaultIDLookupValue val)
        {
            string commandText = "DELETE FROM " + SqlName(val.Table) + "  WHERE ID=@ID;";

            DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, commandText, "@ID", val.ID);
        }

        public int Create(DefaultIDLookupValue val)
        {
            string table = SqlName(val.Table);
            // Only two parameters reach GetScalar, because the key is computed in SQL and never
            // passed in.
            string commandText = @"INSERT INTO " + table + @" 
                             (ID, Abbreviation, Description) 
                        VALUES((Select ISNULL(Max(ID), 0) + 1 from " + table + @"), @Abbreviation, @Description); 
                        Select Max(ID) from " + table + @" AS [ID];";

            return int.Parse(DALUtils.Inline.GetScalar(ConnectionProvider, commandText, "@Abbreviation", val.Abbreviation, "@Description", val.Description).ToString());
        }

        private static string SqlName(string name)
        {
            if (name == null || !Regex.IsMatch(name, @"^(?:[\p{L}_][\p{L}\p{Nd}_@#$]*|\[[^\]]+\])(?:\.(?:[\p{L}_][\p{L}\p{Nd}_@#$]*|\[[^\]]+\]))*$"))
                throw new ArgumentException("Not a valid SQL object name: " + name);
            return name;
        }
    }

    /// <summary>
    /// Has the same two data columns as DefaultIDLookupDAL, but the key column is Code, so Update
    /// and Delete bind val.ID to Code.
    /// </summary>
    public class DefaultLookupDAL : DALBase, VELVATEC.Roadsoft.Shared.EnhancedLookup.IDefaultLookupDAL
    {
        public DefaultLookupDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        public void Update(DefaultLookupValue val)
        {
            string commandText = "UPDATE " + SqlName(val.Table) + " SET Abbreviation=@Abbreviation, Description=@Description WHERE Code=@ID;";


            DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, commandText, "@Abbreviation", val.Abbreviation, "@Description", val.Description, "@ID", val.ID);
        }

        public void Delete(DefaultLookupValue val)
        {
            string commandText = "DELETE FROM " + SqlName(val.Table) + "  WHERE Code=@ID;";

            DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, commandText, "@ID", val.ID);
        }

        public int Create(DefaultLookupValue val)
        {
            string table = SqlName(val.Table);
            string commandText = @"INSERT INTO " + table + @" 
                             (Code, Abbreviation, Description) 
                        VALUES((Select ISNULL(Max(code), 0) + 1 from " + table + @"), @Abbreviation, @Description); 
                        Select Max(code) from " + table + @" AS [Code];";

            return int.Parse(DALUtils.Inline.GetScalar(ConnectionProvider, commandText, "@Abbreviation", val.Abbreviation, "@Description", val.Description).ToString());
        }

        private static string SqlName(string name)
        {
            if (name == null || !Regex.IsMatch(name, @"^(?:[\p{L}_][\p{L}\p{Nd}_@#$]*|\[[^\]]+\])(?:\.(?:[\p{L}_][\p{L}\p{Nd}_@#$]*|\[[^\]]+\]))*$"))
                throw new ArgumentException("Not a valid SQL object name: " + name);
            return name;
        }
    }

    /// <summary>
    /// Targets tables whose key is generated by the database, with Name and UserDefined columns
    /// besides Abbreviation and Description.
    /// </summary>
    public class GenericLookupDAL : DALBase, VELVATEC.Roadsoft.Shared.EnhancedLookup.IGenericLookupDAL
    {
        public GenericLookupDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        public void Update(GenericLookupValue val)
        {
            // val.Table is turned into text with ToString before the check, so its string form
            // must be a valid table name. Delete and Create repeat the same conversion.
            string commandText = "UPDATE " + SqlName(val.Table.ToString()) + " SET Name=@Name, Abbreviation=@Abbreviation, Description=@Description, UserDefined=@UserDefined WHERE ID=@ID;";


            DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, commandText, "@Name", val.Name, "@Abbreviation", val.Abbreviation, "@Description", val.Description, "@UserDefined", val.UserDefined, "@ID", val.ID);
        }

        public void Delete(GenericLookupValue val)
        {
            string commandText = "DELETE FROM " + SqlName(val.Table.ToString()) + "  WHERE ID=@ID;";

            DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, commandText, "@ID", val.ID);
        }

        public int Create(GenericLookupValue val)
        {
            // No key is listed in the INSERT. SCOPE_IDENTITY in the same batch returns the
            // identity value created by this insert in this scope, not one produced by a trigger
            // or by another session.
            string commandText = @"INSERT INTO " + SqlName(val.Table.ToString()) + @" 
                             (Name, Abbreviation, Description, UserDefined) 
                        VALUES(@Name, @Abbreviation, @Description, @UserDefined); 
                        SELECT SCOPE_IDENTITY() AS [ID];";

            return int.Parse(DALUtils.Inline.GetScalar(ConnectionProvider, commandText, "@Name", val.Name, "@Abbreviation", val.Abbreviation, "@Description", val.Description, "@UserDefined", val.UserDefined).ToString());
        }

        private static string SqlName(string name)
        {
            if (name == null || !Regex.IsMatch(name, @"^(?:[\p{L}_][\p{L}\p{Nd}_@#$]*|\[[^\]]+\])(?:\.(?:[\p{L}_][\p{L}\p{Nd}_@#$]*|\[[^\]]+\]))*$"))
                throw new ArgumentException("Not a valid SQL object name: " + name);
            return name;
        }
    }

    /// <summary>
    /// Like the generic editor, this is keyed by a database identity and adds a Multiplier column;
    /// here val.Table is already a string.
    /// </summary>
    public class MultiplierLookupDAL : DALBase, VELVATEC.Roadsoft.Shared.EnhancedLookup.IMultiplierLookupDAL
    {
        public MultiplierLookupDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        public void Update(MultiplierLookupValue val)
        {
            // All five data columns are rewritten on every update, so a caller changing one field
            // must supply the current values for the rest.
            string commandText = "UPDATE " + SqlName(val.Table) + " SET Name=@Name, Abbreviation=@Abbreviation, Description=@Description, UserDefined=@UserDefined, Multiplier=@Multiplier WHERE ID=@ID;";


            DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, commandText, "@Name", val.Name, "@Abbreviation", val.Abbreviation, "@Description", val.Description, "@UserDefined", val.UserDefined, "@Multiplier", val.Multiplier, "@ID", val.ID);
        }

        public void Delete(MultiplierLookupValue val)
        {
            string commandText = "DELETE FROM " + SqlName(val.Table) + "  WHERE ID=@ID;";

            DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, commandText, "@ID", val.ID);
        }

        public int Create(MultiplierLookupValue val)
        {
            string commandText = @"INSERT INTO " + SqlName(val.Table) + @" 
                             (Name, Abbreviation, Description, UserDefined, Multiplier) 
                        VALUES(@Name, @Abbreviation, @Description, @UserDefined, @Multiplier); 
                        SELECT SCOPE_IDENTITY() AS [ID];";

            return int.Parse(DALUtils.Inline.GetScalar(ConnectionProvider, commandText, "@Name", val.Name, "@Abbreviation", val.Abbreviation, "@Description", val.Description, "@UserDefined", val.UserDefined, "@Multiplier", val.Multiplier).ToString());
        }

        private static string SqlName(string name)
        {
            if (name == null || !Regex.IsMatch(name, @"^(?:[\p{L}_][\p{L}\p{Nd}_@#$]*|\[[^\]]+\])(?:\.(?:[\p{L}_][\p{L}\p{Nd}_@#$]*|\[[^\]]+\]))*$"))
                throw new ArgumentException("Not a valid SQL object name: " + name);
            return name;
        }
    }

    /// <summary>
    /// Edits Code-keyed tables whose sub-group column name differs per table. That name arrives in
    /// val.SubGroupColumn and is checked like a table name.
    /// </summary>
    public class SubGroupLookupDAL : DALBase, VELVATEC.Roadsoft.Shared.EnhancedLookup.ISubGroupLookupDAL
    {
        public SubGroupLookupDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        public void Update(SubGroupLookupValue val)
        {
            // SubGroupColumn goes through the same SqlName check before being spliced in as a
            // column, so a null or malformed column name throws before any SQL runs.
            string commandText = "UPDATE " + SqlName(val.Table) + " SET Inactive=@Inactive, Description=@Description, " + SqlName(val.SubGroupColumn) + "=@SubGroupID WHERE Code=@ID;";


            DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, commandText, "@Inactive", val.Inactive, "@Description", val.Description, "@ID", val.ID, "@SubGroupID", val.SubGroupID);
        }

        public void Delete(SubGroupLookupValue val)
        {
            string commandText = "DELETE FROM " + SqlName(val.Table) + "  WHERE Code=@ID;";

            DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, commandText, "@ID", val.ID);
        }

        public int Create(SubGroupLookupValue val)
        {
            string table = SqlName(val.Table);
            // The sub-group column is checked again for the column list. Code is assigned as
            // Max(Code)+1, starting at 1 on an empty table.
            string commandText = @"INSERT INTO " + table + @" 
                             (Code, Inactive, Description, " + SqlName(val.SubGroupColumn) + @") 
                        VALUES((SELECT ISNULL(Max(Code), 0) + 1 FROM " + table + @"), @Inactive, @Description, @SubGroupID); 
                        SELECT Max(Code) FROM " + table + @" AS [Code];";

            return int.Parse(DALUtils.Inline.GetScalar(ConnectionProvider, commandText, "@Inactive", val.Inactive, "@Description", val.Description, "@SubGroupID", val.SubGroupID).ToString());
        }

        private static string SqlName(string name)
        {
            if (name == null || !Regex.IsMatch(name, @"^(?:[\p{L}_][\p{L}\p{Nd}_@#$]*|\[[^\]]+\])(?:\.(?:[\p{L}_][\p{L}\p{Nd}_@#$]*|\[[^\]]+\]))*$"))
                throw new ArgumentException("Not a valid SQL object name: " + name);
            return name;
        }
    }

    /// <summary>
    /// The smallest shape: Abbreviation and Description on a table whose ID comes from the
    /// database.
    /// </summary>
    public class TableIdentityLookupDAL : DALBase, VELVATEC.Roadsoft.Shared.EnhancedLookup.ITableIdentityLookupDAL
    {
        public TableIdentityLookupDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        public void Update(TableIdentityLookupValue val)
        {
            string commandText = "UPDATE " + SqlName(val.Table) + " SET Abbreviation=@Abbreviation, Description=@Description WHERE ID=@ID;";


            DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, commandText, "@Abbreviation", val.Abbreviation, "@Description", val.Description, "@ID", val.ID);
        }

        public void Delete(TableIdentityLookupValue val)
        {
            string commandText = "DELETE FROM " + SqlName(val.Table) + "  WHERE ID=@ID;";

            DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, commandText, "@ID", val.ID);
        }

        public int Create(TableIdentityLookupValue val)
        {
            // The batch ends with SCOPE_IDENTITY for this insert, and int.Parse then requires that
            // value's text form to be a whole number within int range.
            string commandText = @"INSERT INTO " + SqlName(val.Table) + @" 
                             (Abbreviation, Description) 
                        VALUES(@Abbreviation, @Description);
                        SELECT SCOPE_IDENTITY() AS [ID]";

            return int.Parse(DALUtils.Inline.GetScalar(ConnectionProvider, commandText, "@Abbreviation", val.Abbreviation, "@Description", val.Description).ToString());
        }

        private static string SqlName(string name)
        {
            if (name == null || !Regex.IsMatch(name, @"^(?:[\p{L}_][\p{L}\p{Nd}_@#$]*|\[[^\]]+\])(?:\.(?:[\p{L}_][\p{L}\p{Nd}_@#$]*|\[[^\]]+\]))*$"))
                throw new ArgumentException("Not a valid SQL object name: " + name);
            return name;
        }
    }
}
