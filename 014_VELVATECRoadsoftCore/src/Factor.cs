using System;
using System.ComponentModel;
using System.Data;
using VELVATEC.Common.DB;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Object that represents an amonth of days and factors associated with those days
    /// </summary>
    internal class Factor
    { 
        #region Fields
  
        private BindingList<OneMonth> _AllMonths;
        private string _Name;
        private bool _Editable=false;
        /// <summary>
        /// Passes -1 to load the active factor set; passing 0 would load the factor set with ID 0.
        /// </summary>
        public Factor():this(-1)
        {

        }

        private int _ID=-1;

        #endregion //Fields

        #region Constructors

        /// <summary>
        /// Creates a Factor object from the database.  If the passed in factorID is -1
        /// then it will use whatever factor is marked active.
        /// </summary>
        /// <param name="factorID"></param>
        public Factor(int factorID)
        {
            // Set before Load because Load picks the stored procedure from this value, and
            // PopulateMonth then replaces it with the row's ID.
            _ID = factorID;
            this.Load();
        }
        #endregion //Constructors


        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Factor"/> is editable.
        /// </summary>
        /// <value><c>true</c> if editable; otherwise, <c>false</c>.</value>
        public bool Editable
        {
            get { return _Editable; }
            set
            {
                if (_Editable != value)
                {
                    _Editable = value;
                }
            }
        }
		
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>The ID.</value>
        public int ID
        {
            get { return _ID; }
            set
            {
                if (_ID != value)
                {
                    _ID = value;
                }
            }
        }
		
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return _Name; }
            set
            {
                if (_Name != value)
                {
                    _Name = value;
                }
            }
        }        

        /// <summary>
        /// Obtains a BindingList of OneMonth objects which are the monts and factors for this Adjustment Factor set
        /// </summary>
        public BindingList<OneMonth> AllMonths
        {
            get { return _AllMonths; }
        }

        #endregion //Properties

        #region Private Methods
        
        void Load()
        {
            DataTable data = null;

            //Setup the set to use the active factors
            if (_ID == -1)
            {
                // The active set is chosen in the database; this form passes it no parameters.
                data = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_Factor_GetActive", null);
            }
            else //Use the specified set 
            {
                data = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_Factor_GetByID",
                        "@ID", _ID);
            }
            this.PopulateMonth(data);
        }

        /// <summary>
        /// Rows must arrive in Sun to Sat order within each month, because each "sat" row closes a
        /// month using the latest value seen for every day. For example, a month missing its "wed"
        /// row reuses the previous month's Wednesday factor, or zero for the first month.
        /// </summary>
        private void PopulateMonth(DataTable data)
        {
            _AllMonths = new BindingList<OneMonth>();

            // Header values come from the first row, so an empty table throws here; every row is
            // assumed to share one ID, Name and Editable.
            _ID = Convert.ToInt32(data.Rows[0]["ID"]);
            _Name = data.Rows[0]["Name"].ToString();
            _Editable = (bool)data.Rows[0]["Editable"];
            Decimal sunFactor = 0;
            Decimal monFactor = 0;
            Decimal tueFactor = 0;
            Decimal wedFactor = 0;
            Decimal thuFactor = 0;
            Decimal friFactor = 0;
            Decimal satFactor = 0;


            foreach (DataRow row in data.Rows)
            {
                var fillList = false;
                var month = row["Month"].ToString();
                // Matching ignores case; unrecognized day names are skipped without adding a
                // month.
                switch (row["Day"].ToString().ToLower())
                {
                    case "sun":
                        sunFactor = (Decimal)row["Factor"];
                        break;
                    case "mon":
                        monFactor = (Decimal)row["Factor"];
                        break;
                    case "tue":
                        tueFactor = (Decimal)row["Factor"];
                        break;
                    case "wed":
                        wedFactor = (Decimal)row["Factor"];
                        break;
                    case "thu":
                        thuFactor = (Decimal)row["Factor"];
                        break;
                    case "fri":
                        friFactor = (Decimal)row["Factor"];
                        break;
                    case "sat":
                        satFactor = (Decimal)row["Factor"];
                        fillList = true;
                        break;
                }
                if (fillList == true)
                {
                    // The month label comes from the "sat" row, so a month's earlier rows need not
                    // carry the same Month value.
                    var oneMonth = new OneMonth(month, sunFactor, monFactor, tueFactor, wedFactor, thuFactor, friFactor, satFactor);
                    _AllMonths.Add(oneMonth);
                }
            }
        }

        #endregion //Private Methods
    }
}
