/*
 * Reads one guardrail record and writes a guardrail's inventory fields back, each as a single
 * stored procedure call on the connection provider given to the constructor. GetGuardrail hands
 * back the raw DataTable and leaves row mapping to the caller. Save flattens a Guardrail object
 * into procedure parameters.
 */
using System.Data;
using DALRINOR.Common.DB;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;

namespace VELVATEC.Roadsoft.Guardrail
{
    using VELVATEC.Roadsoft.Guardrail.OM;

    public class GuardrailDAL : DALBase, IGuardrailDAL
    {
        public GuardrailDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider) { }

        #region Methods

        /// <summary>
        /// retrieves a guardrail
        /// </summary>
        /// <returns>the data</returns>
        public DataTable GetGuardrail(int grailID)
        {
            // The table is returned without checking its row count, so callers must handle zero
            // rows.
            return Common.DB.DALUtils.Procs.GetDataTable(ConnectionProvider, true, "GRAIL_GetGuardrail",
                "@GrailID", grailID);
        }

        #region Save
        /// <summary>
        /// Purpose, ApproachEnd, DepartingEnd and GuardrailType are read through .ID, so each must
        /// be non-null. Otherwise a NullReferenceException stops the save before any database call.
        /// </summary>
        public void Save(Guardrail guardrail)
        {
            // The array alternates parameter names and values, so each name must stay directly
            // before its value. LengthUnit, OffsetUnit and HeightUnit are cast to int, so their
            // numeric values are sent. Both the current and the Old clearance and post spacing
            // values go in the same call.
            object[] parmArray = new object[] 
            {
                "@ID",                     guardrail.ID,
                "@CalcLength",             guardrail.LengthCalculated,
                "@UserID",                 guardrail.UserGrailID,
                "@UserLength",             guardrail.LengthUser,
                "@Purpose",                guardrail.Purpose.ID,
                "@TopRailHt",              guardrail.TopRailHeight,
                "@Clearance",              guardrail.Clearance,
                "@ClearanceUnit",          guardrail.ClearanceUnit,
                "@OldClearance",           guardrail.OldClearance,
                "@PostSpace",              guardrail.PostSpacing,
                "@PostSpaceUnit",          guardrail.PostSpacingUnit,
                "@OldPostSpace",           guardrail.OldPostSpacing,
                "@LatOffset",              guardrail.LatOffset,
                "@DateBuilt",              guardrail.DateBuilt,
                "@SideOfSt",               guardrail.SideOfStreet,
                "@AppEndType",             guardrail.ApproachEnd.ID,
                "@DepEndType",             guardrail.DepartingEnd.ID,
                "@bAppFlare",              guardrail.IsApproachFlared,
                "@bDepFlare",              guardrail.IsDepartingFlared,
                "@sDesc",                  guardrail.Description,
                "@Memo",                   guardrail.Memo,
                "@LengthUnit",             (int)guardrail.LengthUnit,
                "@DateInventoried",        guardrail.DateInventoried,
                "@LateralOffset",          guardrail.LateralOffset,
                "@OffsetUnit",             (int)guardrail.OffsetUnit,
                "@RailHeight",             guardrail.RailHeight,
                "@HeightUnit",             (int)guardrail.HeightUnit,
                "@HasReflectors",          guardrail.HasReflectors,
                "@ReflectorCount",         guardrail.ReflectorCount,
                "@GuardrailType",          guardrail.GuardrailType.ID
            };

            // execute our sproc
            Common.DB.DALUtils.Procs.ExecuteNonQuery(ConnectionProvider, false, "dbo.GRAIL_UpdateInv", parmArray);
        }

        #endregion

        #endregion
    }
}
