/*
 * Stores LinearMarkTypePartial records in the LMARK_LinearPartial table, whose rows the
 * LMARK_LinearType table references through its LeftPartial and RightPartial columns. Each method
 * runs one parameterized SQL statement through the Inline helpers, using the connection provider
 * held by DALBase. Create inserts a row and reads back the generated identity. Update and Delete
 * find their row by ID alone. LineStyle and Color are saved as the IDs of their lookup values, not
 * as objects.
 */
using System;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.PavementMark.OM.Linear;

namespace VELVATEC.Roadsoft.PavementMark.Linear
{
    public class LinearMarkTypePartialDAL : DALBase, ILinearMarkTypePartialDAL
    {
        #region Prepared Statements
        /// <summary>
        /// Creates a new <see cref="LinearMarkTypePartial"/>.
        /// </summary>
        private const String _CREATE_PARTIAL = @"INSERT INTO LMARK_LinearPartial (Description, Name, Abbreviation, UserDefined, LineStyle, Color, UseShapeA) 
                                    VALUES(@Description, @Name, @Abbreviation, @UserDefined, @LineStyle, @Color, @UseShapeA)
          SELECT SCOPE_IDENTITY() AS [ID]";

        /// <summary>
        /// Updates an existing <see cref="LinearMarkTypePartial"/>.
        /// </summary>
        private const String _UPDATE = @"UPDATE LMARK_LinearPartial 
               SET Description=@Description, 
                   Name=@Name, 
                   Abbreviation=@Abbreviation, 
                   UserDefined=@UserDefined, 
                   LineStyle=@LineStyle, 
                   Color=@Color,  
                   UseShapeA=@UseShapeA 
            WHERE ID=@ID;";

        /// <summary>
        /// Deletes an existing <see cref="LinearMarkTypePartial"/>.
        /// </summary>
        private const String _DELETE_PARTIAL = @"DELETE FROM LMARK_LinearPartial WHERE ID=@ID";
        #endregion

        #region Construction
        /// <summary>
        /// The provider goes to DALBase, and every method here reaches the database through its
        /// ConnectionProvider property.
        /// </summary>
        public LinearMarkTypePartialDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }
        #endregion

        #region ILinearMarkTypePartialDAL Members

        #region Create, Delete, Update
        /// <summary>
        /// Creates a new <see cref="LinearMarkTypePartial"/>.
        /// </summary>
        /// <param name="val">The LinearMarkTye to create.</param>
        /// <returns>The created LinearMarkTypePartial</returns>
        public LinearMarkTypePartial Create(ref LinearMarkTypePartial val)
        {
            // The INSERT batch ends with SELECT SCOPE_IDENTITY(), so the scalar returned is the
            // new row's ID; it is turned into a string and parsed to Int32. A new object is built
            // from val's fields plus that ID. val is passed by ref but never reassigned, so the
            // caller must keep the returned object to have the ID.
            return new LinearMarkTypePartial(Int32.Parse((Inline.GetScalar(this.ConnectionProvider, _CREATE_PARTIAL,
                         "@Description", val.Description,
                         "@Name", val.Name,
                         "@Abbreviation", val.Abbreviation,
                         "@UserDefined", val.UserDefined,
                         "@LineStyle", val.LineStyle.ID,
                         "@Color", val.Color.ID,
                         "@UseShapeA", val.UseShapeA)).ToString()),
                         val.Name, val.Description, val.Abbreviation, val.UserDefined, val.Color, val.LineStyle, val.UseShapeA);
        }

        /// <summary>
        /// Deletes a LinearMarkTypePartial.
        /// </summary>
        /// <param name="val">The LinearMarkType to delete.</param>
        public void Delete(LinearMarkTypePartial val)
        {
            // Only val.ID is used to pick the row; all other fields of val are ignored.
            Inline.ExecuteNonQuery(this.ConnectionProvider, _DELETE_PARTIAL,
                         "@ID", val.ID);
        }

        /// <summary>
        /// Updates a LinearMarkTypePartial.
        /// </summary>
        /// <param name="val">The LinearMarkType to update.</param>
        public void Update(LinearMarkTypePartial val)
        {
            // Every column is overwritten from val in the row matched by val.ID. The scalar
            // GetScalar returns is discarded, because the UPDATE produces no result set.
            Inline.GetScalar(this.ConnectionProvider, _UPDATE,
                         "@ID", val.ID,
                         "@Description", val.Description,
                         "@Name", val.Name,
                         "@Abbreviation", val.Abbreviation,
                         "@UserDefined", val.UserDefined,
                         "@LineStyle", val.LineStyle.ID,
                         "@Color", val.Color.ID,
                         "@UseShapeA", val.UseShapeA);
        }
        #endregion
        #endregion
    }
}
