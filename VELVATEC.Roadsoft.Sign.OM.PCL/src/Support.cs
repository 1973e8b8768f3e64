using System;
using System.ComponentModel;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    /// <summary>
    /// A sign support (SIGN_Support) as the map shows it: its map feature (RSUser.TTK_Sign_FEA,
    /// joined on ID) and the PR it stands on.
    /// </summary>
    public class Support : IShape
    {
        private const string SELECT_SUPPORT =
            "SELECT fea.UID, s.ID, s.PRNo FROM RSUser.TTK_Sign_FEA fea INNER JOIN dbo.SIGN_Support s ON fea.ID=s.ID WHERE s.ID = @ID";

        private bool _IsSelectedOnMap;
        private string _SignsMUTCDcode = "";
        private string _SignsMUTCDdescription = "";

        public Support() { }

        /// <summary>The support with this ID, with its map feature and PR read from the database.</summary>
        public Support(int id)
        {
            ID = id;
            using (DataTable table = DALRINOR.Common.DB.PCL.DALUtils.Inline.GetDataTable(DAL.ConnectionProvider, SELECT_SUPPORT, "@ID", id))
            {
                if (table.Rows.Count > 0)
                {
                    DataRow row = table.Rows[0];
                    UID = Convert.ToInt32(row["UID"]);
                    PRNo = row["PRNo"] == DBNull.Value ? PR.NULL_PRNo : Convert.ToInt32(row["PRNo"]);
                    DatabaseStateInitialized();
                }
            }
        }

        /// <summary>The support with this ID, read from the database.</summary>
        public static Support Create(int id)
        {
            return new Support(id);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public int ID { get; set; }

        /// <summary>The map feature of the support.</summary>
        public int UID { get; set; }

        public int PRNo { get; set; } = PR.NULL_PRNo;

        /// <summary>The PR the support stands on.</summary>
        public PR PR { get { return new PR(PRNo); } }

        /// <summary>The MUTCD codes of the support's signs, as the support lists show them.</summary>
        public string SignsMUTCDcode
        {
            get { return _SignsMUTCDcode; }
            set { _SignsMUTCDcode = value; OnPropertyChanged(nameof(SignsMUTCDcode)); }
        }

        /// <summary>The MUTCD descriptions of the support's signs, as the support lists show them.</summary>
        public string SignsMUTCDdescription
        {
            get { return _SignsMUTCDdescription; }
            set { _SignsMUTCDdescription = value; OnPropertyChanged(nameof(SignsMUTCDdescription)); }
        }

        public bool IsSelectedOnMap
        {
            get { return _IsSelectedOnMap; }
            set { _IsSelectedOnMap = value; OnPropertyChanged(nameof(IsSelectedOnMap)); }
        }

        public bool IsDatabaseStateInitialized { get; private set; }

        public void DatabaseStateInitialized()
        {
            IsDatabaseStateInitialized = true;
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void Dispose() { }

        /// <summary>Supports are the same row when their IDs match.</summary>
        public override bool Equals(object obj) => obj is Support other && other.ID == ID;

        public override int GetHashCode() => ID;
    }
}
