using System;
using System.ComponentModel;
using System.Data;

namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    /// <summary>
    /// How the retroreflectivity of one sign is managed (SIGN_Retro): which methods apply, its
    /// groups and replacement years, with the sheeting and size of the sign (read by
    /// SIGN_GetSignRetro, each column to the value of the same name).
    /// </summary>
    public class SignRetro : Sign, IEditableObject
    {
        private SignRetro _Stored;

        public SignRetro(int supportID, int id, string mutcdCode, string description, byte[] image, SignType type,
            FunctionalClass functionalCategory, BackgroundColor backgroundColor, LegendColor legendColor, LegendColor auxColor1,
            LegendColor auxColor2, bool boldSymbol, SheetShape sheetShape, bool archiveInd, DateTime? archiveDate)
            : base(supportID, id, mutcdCode, description, image, type, functionalCategory, backgroundColor, legendColor, auxColor1,
                auxColor2, boldSymbol, sheetShape, archiveInd, archiveDate)
        {
            using (DataTable table = DAL.OMDAL.SignRetro.GetSignRetro(supportID, id))
            {
                if (table.Rows.Count > 0)
                    DetailsState.Fill(this, table.Rows[0]);
            }
        }

        public int RetroID { get; set; }
        public RetroBlanketGroup BlanketGroup { get; set; }
        public RetroControlGroup ControlGroup { get; set; }
        public short ESLReplaceYear { get; set; }
        public short UserReplaceYear { get; set; }
        public bool IsControlSign { get; set; }
        public string OtherField { get; set; } = "";
        public bool UseBlanketGroup { get; set; }
        public bool UseControlGroup { get; set; }
        public bool UseExpectedSignLife { get; set; }
        public bool UseMeasurement { get; set; }
        public bool UseOther { get; set; }
        public bool UseVisual { get; set; }
        public RetroTypeLookupValue BackgroundRetroType { get; set; }
        public RetroTypeLookupValue LegendRetroType { get; set; }
        public double Height { get; set; }
        public double Width { get; set; }
        public byte WidthUnit { get; set; }

        /// <summary>The latest visual assessment of the sign, where one is known.</summary>
        public RetroVisual LastVisual { get; set; }

        /// <summary>Keeps the current values, so that CancelEdit can restore them.</summary>
        public void BeginEdit()
        {
            if (_Stored == null)
                _Stored = (SignRetro)MemberwiseClone();
        }

        /// <summary>Puts back the values kept by BeginEdit.</summary>
        public void CancelEdit()
        {
            if (_Stored == null) return;
            DetailsState.Copy(_Stored, this);
            _Stored = null;
        }

        /// <summary>Saves the retroreflectivity management of the sign.</summary>
        public void EndEdit()
        {
            DAL.OMDAL.SignRetro.Save(this);
            _Stored = null;
        }
    }
}
