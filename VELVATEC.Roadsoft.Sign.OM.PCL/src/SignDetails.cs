using System;
using System.Collections.Generic;
using System.ComponentModel;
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

        /// <summary>Deletes the sign.</summary>
        public void Delete()
        {
            DAL.OMDAL.Sign.Delete(ID, SupportID);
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

        /// <summary>The unit of the height: the size has one unit (SizeUnit), the one of the width.</summary>
        public byte HeightUnit { get { return WidthUnit; } set { WidthUnit = value; } }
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
    /// The default values given to new signs, as SIGN_GetSignDefaults reads them and
    /// SIGN_SaveSignDefaults writes them; this one holds the values of every sign (the global
    /// level). A change of a value raises PropertyChanged.
    /// </summary>
    public class SignDefault : INotifyPropertyChanged
    {
        private string _Description = "";
        private string _InventoryNumber = "";
        private string _TCONumber = "";
        private string _Memo = "";
        private short _DirectionFaces;
        private double _BottomHeight;
        private int _SightDistance;
        private double _Height;
        private double _Width;
        private byte _WidthUnit;
        private byte _RetroReflectivity;
        private byte _DayVisibility;
        private byte _NightVisibility;
        private SignPayCode _PayCode = SignPayCode.UNDEFINED;
        private LookupValue _SubstrateMaterial;
        private LookupValue _BackgroundMaterial;
        private LookupValue _LegendMaterial;
        private RetroTypeLookupValue _BackgroundRetroType;
        private RetroProduct _BackgroundRetroProduct;
        private string _BackgroundLotNumber = "";
        private RetroTypeLookupValue _LegendRetroType;
        private RetroProduct _LegendRetroProduct;
        private string _LegendLotNumber = "";

        public event PropertyChangedEventHandler PropertyChanged;

        protected void SetField<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>The level the values are kept at.</summary>
        protected virtual SignDefaultHierarchy Level => SignDefaultHierarchy.Global;

        /// <summary>
        /// The sign type the values are kept for: the global and code levels keep none, TYPE_99, which the
        /// defaults DAL sends as a null type (Undefined, 0, is an entry of the type level's own list, so it
        /// would read that type's row).
        /// </summary>
#pragma warning disable CS0618 // Type or member is obsolete
        protected virtual SignType LevelSignType => SignType.TYPE_99;
#pragma warning restore CS0618 // Type or member is obsolete

        /// <summary>The code the values are kept for (the global and type levels keep none).</summary>
        protected virtual MUTCD LevelMutcd => null;

        private bool _UseDefaults;

        /// <summary>Whether new signs take these values.</summary>
        public bool UseDefaults { get { return _UseDefaults; } set { SetField(ref _UseDefaults, value, nameof(UseDefaults)); } }

        /// <summary>The unit of the height: the size has one unit (SizeUnit), the one of the width.</summary>
        public byte HeightUnit { get { return WidthUnit; } set { WidthUnit = value; } }

        /// <summary>Reads the values of the level (each column of the row to the value of the same name).</summary>
        protected void Read()
        {
            using (DataTable table = DAL.OMDAL.SignDefault.GetSignDefault(LevelSignType, LevelMutcd))
            {
                if (table.Rows.Count > 0)
                    DetailsState.Fill(this, table.Rows[0]);
            }
        }

        /// <summary>Reads the values of the level (the global one: name chosen after the levels' Load).</summary>
        public void Load()
        {
            Read();
        }

        /// <summary>Writes the values of the level.</summary>
        public void Save()
        {
            DAL.OMDAL.SignDefault.Save(Level, LevelSignType, LevelMutcd, UseDefaults, this);
        }

        /// <summary>Removes the values of the level.</summary>
        public void Delete()
        {
            DAL.OMDAL.SignDefault.Delete(Level, LevelSignType, LevelMutcd);
        }

        public string Description { get { return _Description; } set { SetField(ref _Description, value, nameof(Description)); } }
        public string InventoryNumber { get { return _InventoryNumber; } set { SetField(ref _InventoryNumber, value, nameof(InventoryNumber)); } }
        public string TCONumber { get { return _TCONumber; } set { SetField(ref _TCONumber, value, nameof(TCONumber)); } }
        public string Memo { get { return _Memo; } set { SetField(ref _Memo, value, nameof(Memo)); } }
        public short DirectionFaces { get { return _DirectionFaces; } set { SetField(ref _DirectionFaces, value, nameof(DirectionFaces)); } }
        public double BottomHeight { get { return _BottomHeight; } set { SetField(ref _BottomHeight, value, nameof(BottomHeight)); } }
        public int SightDistance { get { return _SightDistance; } set { SetField(ref _SightDistance, value, nameof(SightDistance)); } }
        public double Height { get { return _Height; } set { SetField(ref _Height, value, nameof(Height)); } }
        public double Width { get { return _Width; } set { SetField(ref _Width, value, nameof(Width)); } }
        public byte WidthUnit { get { return _WidthUnit; } set { SetField(ref _WidthUnit, value, nameof(WidthUnit)); } }
        public byte RetroReflectivity { get { return _RetroReflectivity; } set { SetField(ref _RetroReflectivity, value, nameof(RetroReflectivity)); } }
        public byte DayVisibility { get { return _DayVisibility; } set { SetField(ref _DayVisibility, value, nameof(DayVisibility)); } }
        public byte NightVisibility { get { return _NightVisibility; } set { SetField(ref _NightVisibility, value, nameof(NightVisibility)); } }
        public SignPayCode PayCode { get { return _PayCode; } set { SetField(ref _PayCode, value, nameof(PayCode)); } }
        public LookupValue SubstrateMaterial { get { return _SubstrateMaterial; } set { SetField(ref _SubstrateMaterial, value, nameof(SubstrateMaterial)); } }
        public LookupValue BackgroundMaterial { get { return _BackgroundMaterial; } set { SetField(ref _BackgroundMaterial, value, nameof(BackgroundMaterial)); } }
        public LookupValue LegendMaterial { get { return _LegendMaterial; } set { SetField(ref _LegendMaterial, value, nameof(LegendMaterial)); } }
        public RetroTypeLookupValue BackgroundRetroType { get { return _BackgroundRetroType; } set { SetField(ref _BackgroundRetroType, value, nameof(BackgroundRetroType)); } }
        public RetroProduct BackgroundRetroProduct { get { return _BackgroundRetroProduct; } set { SetField(ref _BackgroundRetroProduct, value, nameof(BackgroundRetroProduct)); } }
        public string BackgroundLotNumber { get { return _BackgroundLotNumber; } set { SetField(ref _BackgroundLotNumber, value, nameof(BackgroundLotNumber)); } }
        public RetroTypeLookupValue LegendRetroType { get { return _LegendRetroType; } set { SetField(ref _LegendRetroType, value, nameof(LegendRetroType)); } }
        public RetroProduct LegendRetroProduct { get { return _LegendRetroProduct; } set { SetField(ref _LegendRetroProduct, value, nameof(LegendRetroProduct)); } }
        public string LegendLotNumber { get { return _LegendLotNumber; } set { SetField(ref _LegendLotNumber, value, nameof(LegendLotNumber)); } }
    }

    /// <summary>The default values of the signs of one type.</summary>
    public class SignTypeDefault : SignDefault
    {
        private SignType _SignType;

        public SignType SignType { get { return _SignType; } set { SetField(ref _SignType, value, nameof(SignType)); } }

        protected override SignDefaultHierarchy Level => SignDefaultHierarchy.SignType;

        protected override SignType LevelSignType => SignType;

        /// <summary>Reads the values of the type.</summary>
        public void Load(SignType signType)
        {
            SignType = signType;
            Read();
        }
    }

    /// <summary>The default values of the signs of one MUTCD code.</summary>
    public class SignCodeDefault : SignDefault
    {
        private MUTCD _MUTCDCode;

        /// <summary>The code the values are kept for.</summary>
        public MUTCD MUTCDCode { get { return _MUTCDCode; } set { SetField(ref _MUTCDCode, value, nameof(MUTCDCode)); } }

        public string MUTCDDescription => MUTCDCode?.Description ?? "";

        protected override SignDefaultHierarchy Level => SignDefaultHierarchy.Code;

        protected override MUTCD LevelMutcd => MUTCDCode;

        /// <summary>Reads the values of the code.</summary>
        public void Load(MUTCD mutcd)
        {
            MUTCDCode = mutcd;
            Read();
        }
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
