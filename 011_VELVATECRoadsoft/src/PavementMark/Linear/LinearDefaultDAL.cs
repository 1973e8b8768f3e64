/*
 * Writes linear marking defaults to the LMARK_LinearDefaults table through insert, update and
 * delete, with no read method in this class. Lookup-valued fields (mark type, material and offset
 * side) are stored by their ID, while width, offset, their units and the two flags are passed as
 * they are. Create returns a LinearMarkDefaultLookupValue built from its own arguments plus the
 * identity read back from the insert batch.
 */
using DALRINOR.Common.DB.PCL;
using VELVATEC.PavementMark.Shared;
using VELVATEC.Roadsoft.PavementMark.OM.Linear;
using VELVATEC.Roadsoft.PavementMark.OM;
using ILinearDefaultDAL = VELVATEC.Roadsoft.PavementMark.OM.Linear.ILinearDefaultDAL;

namespace VELVATEC.Roadsoft.PavementMark.Linear
{
    public class LinearDefaultDAL :
        DALBase,
        ILinearDefaultDAL
    {
        /// <summary>
        /// SELECT SCOPE_IDENTITY() runs in the same batch, so it returns the ID generated by this
        /// insert, which Create then parses.
        /// </summary>
        private const string _CREATE = @"INSERT INTO LMARK_LinearDefaults 
                                          (Name, Abbreviation, Description, UserDefined, MarkType, Material, Width, WidthUnit, Offset, OffsetUnit, OffsetSide, Recessed) 
                                          VALUES(@Name, @Abbreviation, @Description, @UserDefined, @MarkType, @Material, @Width, @WidthUnit, @Offset, @OffsetUnit, @OffsetSide, @Recessed);
                                       SELECT SCOPE_IDENTITY() AS [ID]";

        private const string _UPDATE = @"UPDATE LMARK_LinearDefaults SET Name=@Name, Abbreviation=@Abbreviation, Description=@Description, UserDefined=@UserDefined, MarkType=@MarkType, 
                                             Material=@Material, Width=@Width, WidthUnit=@WidthUnit,
                                             Offset=@Offset, OffsetUnit=@OffsetUnit, OffsetSide=@OffsetSide, Recessed=@Recessed
                                       WHERE ID=@ID;";

        public LinearDefaultDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider) { }

        /// <summary>
        /// unitLookupValue fills the OffsetSide column through its ID. A scalar of 7 becomes "7"
        /// and then ID 7 on the returned object; every other field is copied from the arguments,
        /// not reread from the table.
        /// </summary>
        public LinearMarkDefaultLookupValue Create(string name, string abbreviation, string description, bool userDefined, LinearMarkType markType, MaterialLookupValue material, int width, WidthUnit widthUnit, int offset, OffsetUnit offsetUnit, OffsetSideLookupValue unitLookupValue, bool recessed)
        {
            var id = int.Parse(DALUtilsAsync.Inline.GetScalar(ConnectionProvider, _CREATE, new object[] { "@Name", name, "@Abbreviation", abbreviation, "@Description", description, "@UserDefined", userDefined, "@MarkType", markType.ID, "@Material", material.ID, "@Width", width, "@WidthUnit", widthUnit, "@Offset", offset, "@OffsetUnit", offsetUnit, "@OffsetSide", unitLookupValue.ID, "@Recessed", recessed }).ToString());
            return new LinearMarkDefaultLookupValue(id, name, abbreviation, description, userDefined, markType, material, width, widthUnit, offset, offsetUnit, unitLookupValue, recessed);
        }

        public void Delete(LinearMarkDefaultLookupValue val)
        {
            // Only the row whose ID matches val.ID is deleted; if no row has that ID, nothing is
            // removed.
            DALUtilsAsync.Inline.ExecuteNonQuery(ConnectionProvider, "DELETE FROM LMARK_LinearDefaults WHERE ID=@ID", new object[] { "@ID", val.ID });
        }

        public void Update(LinearMarkDefaultLookupValue val)
        {
            // Every column is overwritten from val on the row matching val.ID; the scalar this
            // call returns is not used.
            DALUtilsAsync.Inline.GetScalar(ConnectionProvider, _UPDATE, new object[] { "@ID", val.ID, "@Name", val.Name, "@Abbreviation", val.Abbreviation, "@Description", val.Description, "@MarkType", val.MarkType.ID, "@UserDefined", val.UserDefined, "@Material", val.Material.ID, "@Width", val.Width, "@WidthUnit", val.WidthUnit, "@Offset", val.Offset, "@OffsetUnit", val.OffsetUnit, "@OffsetSide", val.OffsetSide.ID, "@Recessed", val.Recessed });
        }
    }
}
