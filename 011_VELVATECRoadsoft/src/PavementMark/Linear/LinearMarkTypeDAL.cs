using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;
using DALRINOR.Common.WinForms.BindingLists;
using Inline = VELVATEC.PavementMark.Shared.DALUtilsAsync.Inline;
using VELVATEC.Roadsoft.PavementMark.OM.Linear;
using ImageFile = System.Drawing.Image;

namespace VELVATEC.Roadsoft.PavementMark.Linear
{
    /// <summary>
    /// DAL object for the LinearMarkType object.
    /// </summary>
    public class LinearMarkTypeDAL : DALBase, ILinearMarkTypeDAL
    {

        /// <summary>
        /// CREATE sql statement executed by the <see cref="LinearMarkTypeDAL.Create(string,string,string,bool,int,SafetyPriorityLookupValue,LinearMarkTypePartial,LinearMarkTypePartial,bool,System.Drawing.Image)"/> method.
        /// </summary>
        private const String _CREATE = @"INSERT INTO LMARK_LinearType (Name, Description, Abbreviation, UserDefined, DisplayPriority, SafetyPriority, IsDouble, LeftPartial, RightPartial, Image) 
                                 VALUES(@Name, @Description, @Abbreviation, @UserDefined, @DisplayPriority, @SafetyPriority, @IsDouble, @LeftPartial, @RightPartial, @Image); 
         SELECT SCOPE_IDENTITY() AS [ID]";

        /// <summary>
        /// Retrieve a single <see cref="LinearMarkType"/> by its ID.
        /// </summary>
        private const String _RETRIEVE_BY_ID = @"SELECT ID, Name, Description, Abbreviation, UserDefined, DisplayPriority, SafetyPriority, IsDouble, LeftPartial, RightPartial, Image
            FROM LMARK_LinearType
            WHERE LMARK_LinearType.ID=@ID";

        /// <summary>
        /// Retrieve all <see cref="LinearMarkType"/> types that are in the given color.
        /// </summary>
        private const String _RETRIEVE_MARK_TYPES_BY_COLOR = @"SELECT LMARK_LinearType.ID, LMARK_LinearType.Name, LMARK_LinearType.Description, LMARK_LinearType.Abbreviation, LMARK_LinearType.UserDefined, LMARK_LinearType.DisplayPriority, LMARK_LinearType.SafetyPriority, LMARK_LinearType.IsDouble, LeftPartial, RightPartial, Image
            FROM LMARK_LinearType
               INNER JOIN LMARK_LinearPartial lpOne ON lpOne.ID=LMARK_LinearType.LeftPartial
               INNER JOIN LMARK_LinearPartial lpTwo ON lpTwo.ID=LMARK_LinearType.RightPartial
            WHERE lpOne.Color=@ColorID OR lpTwo.Color=@ColorID";

        /// <summary>
        /// Retrieve all <see cref="LinearMarkType"/> objects in the database.
        /// </summary>
        private const String _RETRIEVE = @"SELECT ID, Name, Description, Abbreviation, UserDefined, DisplayPriority, SafetyPriority, IsDouble, LeftPartial, RightPartial, Image
            FROM LMARK_LinearType";
            
        /// <summary>
        /// UPDATE sql statement executed by the <see cref="LinearMarkTypeDAL.Save(LinearMarkType)"/> method.
        /// </summary>
        private const String _UPDATE = @"UPDATE LMARK_LinearType 
            SET Name=@Name,
                Description=@Description,
                Abbreviation=@Abbreviation,
                DisplayPriority=@DisplayPriority,
                SafetyPriority=@SafetyPriority,
                IsDouble=@IsDouble,
                UserDefined=@UserDefined,
                LeftPartial=@LeftPartial,
                RightPartial=@RightPartial,
                Image=@Image
            WHERE ID=@ID";

        #region Construction
        public LinearMarkTypeDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }
        #endregion
        #region ILinearMarkTypeDAL Members

        #region Retrieve
        /// <summary>
        /// Populates a <see cref="SortableBindingList&lt;LinearMarkType>"/> for the given <see cref="DataTable"/>.
        /// </summary>
        /// <param name="type">The <see cref="DataTable"/> containing the <see cref="LinearMarkType"/> results.</param>
        /// <returns>The list of results for the DataTable.</returns>
        private SortableBindingList<LinearMarkType> PopulateList(DataTable type)
        {
            // Results are collected into a SortableBindingList so the returned list can be bound
            // to a grid and sorted by the caller.
            SortableBindingList<LinearMarkType> fTypes = new SortableBindingList<LinearMarkType>();

            // Rows are converted in table order, so an empty table yields an empty list rather
            // than null.
            foreach (DataRow row in type.Rows)
                fTypes.Add(PopulateMarkType(row));

            return (fTypes);
        }

        /// <summary>
        /// Populates the results of a DataRow and returns a new LineMarkType based upon those results.
        /// </summary>
        /// <param name="row">DataRow of the results.</param>
        /// <returns>A new LineMarkType from the row of data.</returns>
        private LinearMarkType PopulateMarkType(DataRow row)
        {
            // Every numeric and boolean column goes through ToString and Parse, so a DBNull in any
            // of these columns throws a FormatException here.
            Int32 id = Int32.Parse(row["ID"].ToString());
            String fName = row["Name"].ToString();
            Boolean userDefined = Boolean.Parse(row["UserDefined"].ToString());
            Boolean isDouble = Boolean.Parse(row["IsDouble"].ToString());

            String fDescription = row["Description"].ToString();
            String fAbbreviation = row["Abbreviation"].ToString();
            Int32 fPriority = Int32.Parse(row["DisplayPriority"].ToString());

            // The safety priority and both partials are resolved through the in-memory lookups by
            // id, so a row whose ids are not present in those lookups depends on what GetByID
            // returns for an unknown id.
            SafetyPriorityLookupValue safetyPriority = Lookups.SafetyPriorityLookup.GetByID(Int32.Parse(row["SafetyPriority"].ToString()));

            // The left and right partials are read independently; both may refer to the same
            // partial id.
            LinearMarkTypePartial left = Lookups.PartialLookup.GetByID(Int32.Parse(row["LeftPartial"].ToString()));
            LinearMarkTypePartial right = Lookups.PartialLookup.GetByID(Int32.Parse(row["RightPartial"].ToString()));

            ImageFile image;
            // A null column or a zero-length byte array both fall back to the default image, which
            // matters because Create stores an empty array, not NULL, when no image is given.
            if (row["Image"].GetType() != typeof(DBNull) && ((Byte[])row["Image"]).Length != 0)
                image = ImageFile.FromStream(new MemoryStream((Byte[])row["Image"]));
            else
                image = VELVATEC.PavementMark.Shared.Linear.LinearMarkResources.DefaultLinearMarkTypeImage;

            // Constructor argument order differs from the column order: abbreviation comes before
            // description, and the partials come before isDouble and priority.
            return new LinearMarkType(id, fName, fAbbreviation, fDescription, userDefined, left, right, isDouble, fPriority, safetyPriority, image);
        }

        /// <summary>
        /// Creates a new <see cref="LinearMarkType"/> and saves it in the database.
        /// </summary>
        /// <param name="name">The name of the <see cref="LinearMarkType"/>.</param>
        /// <param name="abbreviation">The abbreviation of the <see cref="LinearMarkType"/>.</param>
        /// <param name="description">The description of the <see cref="LinearMarkType"/>.</param>
        /// <param name="userDefined">Determines if the <see cref="LinearMarkType"/> is user defined or not.</param>
        /// <param name="priority">The priority of the <see cref="LinearMarkType"/>.</param>
        /// <param name="safetyPriority">The <see cref="SafetyPriorityLookupValue"/>.</param>
        /// <param name="left">The <see cref="LinearMarkTypePartial"/> that is the left of the <see cref="LinearMarkType"/>.</param>
        /// <param name="right">The <see cref="LinearMarkTypePartial"/> that is the right of the <see cref="LinearMarkType"/>.</param>
        /// <param name="isDouble">Determines if the type is Doubled.</param>
        /// <param name="image">The <see cref="ImageFile"/> that is the RenderImage for this <see cref="LinearMarkType"/>.</param>
        /// <returns>The newly created <see cref="LinearMarkType"/>.</returns>
        public LinearMarkType Create(string name, string abbreviation, string description, Boolean userDefined, int priority, SafetyPriorityLookupValue safetyPriority, LinearMarkTypePartial left, LinearMarkTypePartial right, Boolean isDouble, ImageFile image)
        {
            // An empty array is the stored value when image is null, which PopulateMarkType later
            // reads back as the default image.
            MemoryStream ms = new MemoryStream();
            Byte[] imageBytes = new Byte[0];
            if (image != null)
            {
                // Saving with RawFormat keeps the image's original encoding, so a PNG is stored as
                // PNG bytes rather than re-encoded.
                image.Save(ms, image.RawFormat);
                imageBytes = ms.ToArray();
            }

            // The INSERT batch ends with SELECT SCOPE_IDENTITY(), so the scalar is the new row's
            // identity; it comes back as a decimal and is turned into an Int32 through its string
            // form. The returned object reuses the passed-in image instance rather than one
            // decoded from the stored bytes.
            return new LinearMarkType(Int32.Parse(Inline.GetScalar(this.ConnectionProvider, _CREATE,
                         "@Name", name,
                         "@Description", description,
                         "@Abbreviation", abbreviation,
                         "@UserDefined", userDefined,
                         "@DisplayPriority", priority,
                         "@SafetyPriority", safetyPriority.ID,
                         "@LeftPartial", left.ID,
                         "@RightPartial", right.ID,
                         "@IsDouble", isDouble,
                         "@Image", imageBytes).ToString()),
                name, abbreviation, description, userDefined, left, right, isDouble, priority, safetyPriority, image);
        }

        /// <summary>
        /// Retrieves a <see cref="LinearMarkType"/> by the given ID.
        /// </summary>
        /// <param name="typeID">The <see cref="LinearMarkType"/> id.</param>
        /// <returns>The retrieved object.</returns>
        public LinearMarkType Retrieve(int typeID)
        {
            // Rows[0] assumes the id exists; an unknown id throws IndexOutOfRangeException instead
            // of returning null.
            DataRow results = Inline.GetDataTable(this.ConnectionProvider, _RETRIEVE_BY_ID,
                         "@ID", typeID).Rows[0];

            return PopulateMarkType(results);
        }

        /// <summary>
        /// Retrieves all <see cref="LinearMarkType"/>'s for the given <see cref="ColorLookupValue"/>.
        /// </summary>
        /// <param name="color">The <see cref="ColorLookupValue"/>.</param>
        /// <returns>A list of the results.</returns>
        public SortableBindingList<LinearMarkType> Retrieve(ColorLookupValue color)
        {
            // A type matches when either its left or its right partial has the colour, so a type
            // whose two parts share the colour appears once because the join yields one row per
            // type.
            DataTable types = Inline.GetDataTable(this.ConnectionProvider, _RETRIEVE_MARK_TYPES_BY_COLOR,
                         "@ColorID", color.ID);

            return PopulateList(types);
        }

        /// <summary>
        /// Retrieves all <see cref="LinearMarkType"/>'s.
        /// </summary>
        public SortableBindingList<LinearMarkType> Retrieve()
        {
            DataTable types = Inline.GetDataTable(this.ConnectionProvider, _RETRIEVE);

            return PopulateList(types);
        }
        #endregion

        /// <summary>
        /// Saves the changes to the given <see cref="LinearMarkType"/>.
        /// </summary>
        /// <param name="type">The <see cref="LinearMarkType"/> to save.</param>
        public void Save(LinearMarkType type)
        {
            // Unlike Create, this path requires type.Image to be non-null, since Save and
            // RawFormat are called on it directly.
            Byte[] imageBytes = null;
            using (MemoryStream ms = new MemoryStream())
            {
                type.Image.Save(ms, type.Image.RawFormat);
                imageBytes = ms.ToArray();
            }
            // UserDefined is passed as 1 or 0 here but as a Boolean in Create; both map onto the
            // same bit column.
            Inline.ExecuteNonQuery(this.ConnectionProvider, _UPDATE,
                         "@ID", type.ID,
                         "@Name", type.Name,
                         "@Description", type.Description,
                         "@Abbreviation", type.Abbreviation,
                         "@UserDefined", type.UserDefined == true ? 1 : 0,
                         "@DisplayPriority", type.DisplayPriority,
                         "@SafetyPriority", type.SafetyPriority.ID,
                         "@LeftPartial", type.LeftPartial.ID,
                         "@RightPartial", type.RightPartial.ID,
                         "@IsDouble", type.IsDouble,
                         "@Image", imageBytes);
        }

        /// <summary>
        /// Deletes the given <see cref="LinearMarkType"/>.
        /// </summary>
        /// <param name="type">The <see cref="LinearMarkType"/> to delete.</param>
        public void Delete(LinearMarkType type)
        {
            Inline.ExecuteNonQuery(this.ConnectionProvider, "DELETE FROM LMARK_LinearType WHERE ID=@TypeID",
                         "@TypeID", type.ID);
        }

        /// <summary>
        /// Returns the default <see cref="LinearMarkType"/>.
        /// </summary>
        /// <returns>The default <see cref="LinearMarkType"/>.</returns>
        public LinearMarkType Default()
        {
            // The default is the first entry of the cached lookup, not a database query, so it
            // throws when the lookup is empty.
            return Lookups.LinearMarkTypeLookup.First();
        }
        #endregion
    }
}
