using System;
using System.Collections.Generic;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared.OM;

namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    /// <summary>
    /// The record of a support, as SIGN_GetSupportDetails reads it and SIGN_UpdateSupport writes
    /// it, with its place on the road (the SIGN_Support columns that a location edit writes, and
    /// the map feature) and its signs. It keeps a copy of its values as last read or saved:
    /// DataChanged compares with it and Undo goes back to it.
    /// </summary>
    public class SupportDetails : Support
    {
        private const string SELECT_LOCATION =
            "SELECT fea.UID, s.PRNo, s.PtID, s.FWSegID, s.MP, s.RefMiles, s.RSside, s.user_X, s.user_Y, s.bGPS, s.ArchiveInd " +
            "FROM dbo.SIGN_Support s LEFT JOIN RSUser.TTK_Sign_FEA fea ON fea.ID=s.ID WHERE s.ID = @ID";

        private SupportDetails _Stored;
        private SupportCustomFieldsAddOn _CustomFields;

        public SupportDetails() { }

        /// <summary>The support with this ID, read from the database.</summary>
        public SupportDetails(int supportID)
        {
            ID = supportID;
            Reload();
        }

        /// <summary>
        /// Reads the support again: the row of SIGN_GetSupportDetails (each column to the value
        /// of the same name), its location and its signs.
        /// </summary>
        public void Reload()
        {
            using (DataTable table = DAL.OMDAL.SupportDetails.GetSupportDetails(ID))
            {
                if (table.Rows.Count > 0)
                    DetailsState.Fill(this, table.Rows[0]);
            }
            using (DataTable table = DALRINOR.Common.DB.PCL.DALUtils.Inline.GetDataTable(DAL.ConnectionProvider, SELECT_LOCATION, "@ID", ID))
            {
                if (table.Rows.Count > 0)
                {
                    DataRow row = table.Rows[0];
                    UID = row.IsNull("UID") ? -1 : Convert.ToInt32(row["UID"]);
                    PRNo = row.IsNull("PRNo") ? PR.NULL_PRNo : Convert.ToInt32(row["PRNo"]);
                    PtID = row.IsNull("PtID") ? null : row["PtID"].ToString();
                    FrameworkSegmentID = row.IsNull("FWSegID") ? 0 : Convert.ToInt32(row["FWSegID"]);
                    Milepoint = row.IsNull("MP") ? 0m : Convert.ToDecimal(row["MP"]);
                    ReferenceMiles = row.IsNull("RefMiles") ? 0m : Convert.ToDecimal(row["RefMiles"]);
                    RSside = row.IsNull("RSside") ? SideOfStreetOffset.None : (SideOfStreetOffset)Convert.ToInt32(row["RSside"]);
                    // A location edit writes the latitude to user_X and the longitude to user_Y.
                    Latitude = row.IsNull("user_X") ? 0d : Convert.ToDouble(row["user_X"]);
                    Longitude = row.IsNull("user_Y") ? 0d : Convert.ToDouble(row["user_Y"]);
                    GPS = !row.IsNull("bGPS") && Convert.ToBoolean(row["bGPS"]);
                    ArchiveInd = !row.IsNull("ArchiveInd") && Convert.ToBoolean(row["ArchiveInd"]);
                }
            }
            PopulateSigns(ID);
            _CustomFields = null;
            Keep();
        }

        /// <summary>Reads the signs of the support.</summary>
        public void PopulateSigns(int supportID)
        {
            Signs = Sign.GetSigns(supportID);
        }

        public List<Sign> Signs { get; private set; } = new List<Sign>();

        /// <summary>The custom field values of the support, read on first access.</summary>
        public SupportCustomFieldsAddOn CustomFields
        {
            get { return _CustomFields ?? (_CustomFields = SupportCustomFieldsApp.DBContext.SupportCustomFields.Retrieve(ID)); }
            set { _CustomFields = value; }
        }

        /// <summary>Whether a value differs from the one last read or saved.</summary>
        public bool DataChanged => _Stored != null && DetailsState.Differs(this, _Stored);

        private void Keep()
        {
            _Stored = (SupportDetails)MemberwiseClone();
        }

        /// <summary>Writes the support (SIGN_UpdateSupport).</summary>
        public void Save()
        {
            DAL.OMDAL.SupportDetails.Save(this);
            Keep();
        }

        /// <summary>Puts back the values last read or saved.</summary>
        public void Undo()
        {
            if (_Stored != null)
                DetailsState.Copy(_Stored, this);
        }

        /// <summary>Deletes the support.</summary>
        public void Delete()
        {
            DAL.OMDAL.Support.Delete(ID);
        }

        public void Archive()
        {
            DAL.OMDAL.Support.Archive(ID);
            ArchiveInd = true;
            Keep();
        }

        public void UnArchive()
        {
            DAL.OMDAL.Support.UnArchive(ID);
            ArchiveInd = false;
            Keep();
        }

        public string PtID { get; set; }
        public int FrameworkSegmentID { get; set; }
        public decimal Milepoint { get; set; }
        public decimal ReferenceMiles { get; set; }
        public SideOfStreetOffset RSside { get; set; } = SideOfStreetOffset.None;
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public bool GPS { get; set; }
        public bool ArchiveInd { get; set; }
        public DateTime? ArchiveDate { get; set; }
        public string Description { get; set; } = "";
        public double LatOffset { get; set; }
        public LookupValue LocaleType { get; set; }
        public byte SideOfStreet { get; set; }
        public LookupValue Type { get; set; }
        public LookupValue Material { get; set; }
        public LookupValue BaseType { get; set; }
        public short NumberOfLegs { get; set; }
        public double Length { get; set; }
        public byte LengthUnit { get; set; }
        public string Size { get; set; } = "";
        public string Memo { get; set; } = "";
        public short PayCode { get; set; }
        public byte Status { get; set; }
        public string LogJobNumber { get; set; } = "";
    }

    /// <summary>
    /// The default values given to new supports, as SIGN_UpdateSupportDefaults writes them.
    /// </summary>
    public class SupportDefault
    {
        public string Description { get; set; } = "";
        public double LatOffset { get; set; }
        public LookupValue LocaleType { get; set; }
        public byte SideOfStreet { get; set; }
        public LookupValue Type { get; set; }
        public LookupValue Material { get; set; }
        public LookupValue BaseType { get; set; }
        public short NumberOfLegs { get; set; }
        public double Length { get; set; }
        public byte LengthUnit { get; set; }
        public string Size { get; set; } = "";
        public string Memo { get; set; } = "";
        public bool UseDefaults { get; set; }
        public short PayCode { get; set; }
        public byte Status { get; set; }
        public string LogJobNumber { get; set; } = "";
    }
}
