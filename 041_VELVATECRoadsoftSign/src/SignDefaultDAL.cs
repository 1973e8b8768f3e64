#region

using System.Data;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Sign.PCL.OM;

#endregion

namespace VELVATEC.Roadsoft.Sign
{
    /// <summary>
    /// Sign default records at levels of a hierarchy, keyed by level, sign type and MUTCD code.
    /// </summary>
    public class SignDefaultDAL : DALBase, ISignDefaultDAL
    {
        public SignDefaultDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        #region description

        /// <!--+
        /// DOC ID:		SIG-SCD1
        /// Date:		August 2, 2007
        /// Return:		void	
        /// 
        /// Description:
        /// Deletes all the Default Sign Descriptions based on the classification
        /// 
        /// --> 
        #endregion

        public void Delete(SignDefaultHierarchy level, SignType signType, MUTCD mutcd)
        {
            // A null mutcd becomes a null code parameter, which the procedure receives as a
            // database null.
            string tempCodeHolder = null; 
            if (mutcd !=  null) tempCodeHolder = mutcd.Code;
#pragma warning disable CS0618 // Type or member is obsolete
            // TYPE_99 is sent as null instead of its byte value; every other type is sent as its
            // byte.
            byte? signTypeByte = signType == SignType.TYPE_99 ? (byte?) null : (byte) signType;
#pragma warning restore CS0618 // Type or member is obsolete
            Procs.ExecuteNonQuery(ConnectionProvider, true, "SIGN_DeleteSignDefaults",
                "@level", (byte)level,
                "@SignType", signTypeByte,
                "@MUTCD", tempCodeHolder);
        }

        #region description

        /// <!--+
        /// DOC ID:		SD1
        /// Date:		May 11, 2007
        /// Return:		DataTable
        /// 
        /// Description:
        /// Gets the Sign Defaults
        /// 
        /// -->
        #endregion

        public DataTable GetSignDefault(SignType signType, MUTCD mutcd)
        {
            // Applies the same null mapping as Delete, so a lookup matches what was saved.
            string tempCodeHolder = null;
            if (mutcd != null) tempCodeHolder = mutcd.Code;
#pragma warning disable CS0618 // Type or member is obsolete
            // The TYPE_99 to null mapping must stay identical in Delete, Get and Save, or rows
            // will not line up across the three.
            byte? signTypeByte = signType == SignType.TYPE_99 ? (byte?) null : (byte) signType;
#pragma warning restore CS0618 // Type or member is obsolete
            return Procs.GetDataTable(ConnectionProvider, true, "SIGN_GetSignDefaults",
                    "@SignType", signTypeByte,
                    "@MUTCD", tempCodeHolder);
        }

        #region description

        ///<!--+
        ///DOC ID:      SD - View Doc
        ///LDC:         N/A
        ///RS:          N/A
        ///Arguments:	@Level - The levels of the Hierarchy -- 0 levels up to Entire Network
        ///				@sSignType - The Sign Classification Value
        ///				@sMUTCD - The MUTCD Value
        ///				@fUseDefaults - Whether or not the schedule should auto populate given the design life of the sign
        ///				@RetReflect - Center of the Minimum and Maximum Recommended Retroreflectivity
        ///				@SightDist - Distance the Sign Should be visible to the passing traffic
        ///				@DayVis - Minimum Day Visibility
        ///				@NightVis - Minimum Night Visibility
        ///				Other Arguments are pretty much self explanatory.
        ///Date:        November, 27 2006
        ///Return:      --
        /// -->
        #endregion
        public void Save(SignDefaultHierarchy level, SignType signType, MUTCD mutcd,
                             bool useDefaults, SignDefault signDefault)
        {
            // Any change to this key mapping has to be repeated in Delete and GetSignDefault.
            string tempCodeHolder = null;
            if (mutcd != null) tempCodeHolder = mutcd.Code;
#pragma warning disable CS0618 // Type or member is obsolete
            // TYPE_99 is sent as null for the same reason as in the other two methods.
            byte? signTypeByte = signType == SignType.TYPE_99 ? (byte?) null : (byte) signType;
#pragma warning restore CS0618 // Type or member is obsolete
            // @sSize is always sent as an empty string; the size is carried by Height, Width and
            // SizeUnit. Every material, retro type and product object must be non-null, since
            // their IDs are read before the call.
            Procs.ExecuteNonQuery(ConnectionProvider, true, "SIGN_SaveSignDefaults",
                                  "@level", (byte) level,
                                  "@SignType", signTypeByte,
                                  "@MUTCD", tempCodeHolder,
                                  "@UserInvNo", signDefault.InventoryNumber,
                                  "@DirFaces", (short)signDefault.DirectionFaces,
                                  "@BottomHt", signDefault.BottomHeight,
                                  "@SubstrMat", (byte) signDefault.SubstrateMaterial.ID,
                                  "@BackgrdMat", (byte) signDefault.BackgroundMaterial.ID,
                                  "@LegendMat", (byte) signDefault.LegendMaterial.ID,
                                  "@sDesc", signDefault.Description,
                                  "@sSize", "",
                                  "@RetReflect", (byte)signDefault.RetroReflectivity,
                                  "@SightDist", signDefault.SightDistance,
                                  "@DayVis", (byte)signDefault.DayVisibility,
                                  "@NightVis", (byte)signDefault.NightVisibility,
                                  "@Memo", signDefault.Memo,
                                  "@fUseDefaults", useDefaults,
                                  "@PayCode", (short)signDefault.PayCode,
                                  "@Height", signDefault.Height,
                                  "@Width", signDefault.Width,
                                  "@SizeUnit", (byte) signDefault.WidthUnit,
                                  "@BackgrdRetroType", (byte) signDefault.BackgroundRetroType.ID,
                                  "@BackgrdProduct", (short) signDefault.BackgroundRetroProduct.ID,
                                  "@BackgrdLotNo", signDefault.BackgroundLotNumber,
                                  "@LegendRetroType", (byte) signDefault.LegendRetroType.ID,
                                  "@LegendProduct", (short) signDefault.LegendRetroProduct.ID,
                                  "@LegendLotNo", signDefault.LegendLotNumber,
                                  "@TCONumber", signDefault.TCONumber);
        }
    }
}
