using System;
using System.Data;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    /// <summary>
    /// The full record of one sign on a support, as SIGN_GetSign reads it and SIGN_UpdateSign
    /// writes it. It keeps a copy of its values as last read or saved: DataChanged compares with
    /// it and Undo goes back to it.
    /// </summary>
    public class SignDetails : Sign
    {
        private SignDetails _Stored;
        private SignCustomFieldsAddOn _CustomFields;

        public SignDetails() { }

        /// <summary>The sign with its details read from the database.</summary>
        public SignDetails(int supportID, int id, string mutcdCode, string description, byte[] image, SignType type,
            FunctionalClass functionalCategory, BackgroundColor backgroundColor, LegendColor legendColor, LegendColor auxColor1,
            LegendColor auxColor2, bool boldSymbol, SheetShape sheetShape, bool archiveInd, DateTime? archiveDate)
            : base(supportID, id, mutcdCode, description, image, type, functionalCategory, backgroundColor, legendColor, auxColor1,
                auxColor2, boldSymbol, sheetShape, archiveInd, archiveDate)
        {
            Mutcd = new MUTCD(mutcdCode, description);
            using (DataTable table = DAL.OMDAL.Sign.GetSign(id, supportID))
            {
                if (table.Rows.Count > 0)
                    DetailsState.Fill(this, table.Rows[0]);
            }
            Keep();
        }

        /// <summary>The details of sign.</summary>
        public SignDetails(Sign sign)
            : this(sign.SupportID, sign.ID, sign.MUTCDCode, sign.MUTCDDescription, sign.Image, sign.Type, sign.FunctionalCategory,
                sign.BackgroundColor, sign.LegendColor, sign.AuxColor1, sign.AuxColor2, sign.BoldSymbol, sign.SheetShape,
                sign.ArchiveInd, sign.ArchiveDate)
        {
        }

        /// <summary>The custom field values of the sign, read on first access.</summary>
        public SignCustomFieldsAddOn CustomFields
        {
            get { return _CustomFields ?? (_CustomFields = SignCustomFieldsApp.DBContext.SignCustomFields.Retrieve(ID)); }
            set { _CustomFields = value; }
        }

        /// <summary>Whether a value differs from the one last read or saved.</summary>
        public bool DataChanged => _Stored != null && DetailsState.Differs(this, _Stored);

        private void Keep()
        {
            _Stored = (SignDetails)MemberwiseClone();
        }

        /// <summary>Writes the sign (SIGN_UpdateSign).</summary>
        public void Save()
        {
            DAL.OMDAL.SignDetails.Save(this);
            Keep();
        }

        /// <summary>Puts back the values last read or saved.</summary>
        public void Undo()
        {
            if (_Stored != null)
                DetailsState.Copy(_Stored, this);
        }

        public void Archive()
        {
            DAL.OMDAL.Sign.Archive(ID, SupportID);
            ArchiveInd = true;
            Keep();
        }

        public void UnArchive()
        {
            DAL.OMDAL.Sign.UnArchive(ID, SupportID);
            ArchiveInd = false;
            Keep();
        }

        public MUTCD Mutcd { get; set; }
        public string Description { get; set; } = "";
        public string InventoryNumber { get; set; } = "";
        public string TCONumber { get; set; } = "";
        public string Memo { get; set; } = "";
        public DateTime? DateInstalled { get; set; }
        public DateTime? OriginalDateInstalled { get; set; }
        public short DirectionFaces { get; set; }
        public short RSfaces { get; set; }
        public double BottomHeight { get; set; }
        public int SightDistance { get; set; }
        public string Size { get; set; } = "";
        public double Height { get; set; }
        public double Width { get; set; }
        public byte WidthUnit { get; set; }
        public SignPayCode PayCode { get; set; } = SignPayCode.UNDEFINED;
        public LookupValue SubstrateMaterial { get; set; }
        public RetroTypeLookupValue BackgroundRetroType { get; set; }
        public RetroProduct BackgroundRetroProduct { get; set; }
        public string BackgroundLotNumber { get; set; } = "";
        public RetroTypeLookupValue LegendRetroType { get; set; }
        public RetroProduct LegendRetroProduct { get; set; }
        public string LegendLotNumber { get; set; } = "";
    }

    /// <summary>
    /// The default values given to new signs, as SIGN_SaveSignDefaults writes them.
    /// </summary>
    public class SignDefault
    {
        public string Description { get; set; } = "";
        public string InventoryNumber { get; set; } = "";
        public string TCONumber { get; set; } = "";
        public string Memo { get; set; } = "";
        public short DirectionFaces { get; set; }
        public double BottomHeight { get; set; }
        public int SightDistance { get; set; }
        public double Height { get; set; }
        public double Width { get; set; }
        public byte WidthUnit { get; set; }
        public byte RetroReflectivity { get; set; }
        public byte DayVisibility { get; set; }
        public byte NightVisibility { get; set; }
        public SignPayCode PayCode { get; set; } = SignPayCode.UNDEFINED;
        public LookupValue SubstrateMaterial { get; set; }
        public LookupValue BackgroundMaterial { get; set; }
        public LookupValue LegendMaterial { get; set; }
        public RetroTypeLookupValue BackgroundRetroType { get; set; }
        public RetroProduct BackgroundRetroProduct { get; set; }
        public string BackgroundLotNumber { get; set; } = "";
        public RetroTypeLookupValue LegendRetroType { get; set; }
        public RetroProduct LegendRetroProduct { get; set; }
        public string LegendLotNumber { get; set; } = "";
    }

    /// <summary>The four generic (user-defined) fields of a sign (SIGN_GenericFields).</summary>
    public class SignGenericFields
    {
        public int SignID { get; set; }
        public int SupportID { get; set; }
        public LookupValue Generic1 { get; set; }
        public LookupValue Generic2 { get; set; }
        public LookupValue Generic3 { get; set; }
        public LookupValue Generic4 { get; set; }
    }

    /// <summary>The four generic (user-defined) fields of a support (SIGN_SuppGenericFields).</summary>
    public class SuppGenericFields
    {
        public int SupportID { get; set; }
        public LookupValue Generic1 { get; set; }
        public LookupValue Generic2 { get; set; }
        public LookupValue Generic3 { get; set; }
        public LookupValue Generic4 { get; set; }
    }
}
