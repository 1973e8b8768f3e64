using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    /// <summary>
    /// An inspection of a support (SIGN_Inspection): its condition and obstruction with the
    /// priorities weighted from them.
    /// </summary>
    public class Inspection
    {
        private List<SignCondition> _SignConditions;

        /// <summary>The inspections of a support (each column of a row to the value of the same name).</summary>
        public static List<Inspection> GetInspections(int supportID)
        {
            var inspections = new List<Inspection>();
            foreach (DataRow row in DAL.OMDAL.Inspection.GetInspections(supportID).Rows)
            {
                var inspection = new Inspection();
                DetailsState.Fill(inspection, row);
                inspections.Add(inspection);
            }
            return inspections;
        }

        /// <summary>The conditions of the signs rated in the inspection, read on first access.</summary>
        public List<SignCondition> SignConditions
        {
            get
            {
                if (_SignConditions == null)
                {
                    _SignConditions = new List<SignCondition>();
                    foreach (DataRow row in DAL.OMDAL.SignCondition.GetSignConditions(ID).Rows)
                    {
                        var condition = new SignCondition();
                        DetailsState.Fill(condition, row);
                        _SignConditions.Add(condition);
                    }
                }
                return _SignConditions;
            }
        }

        private Inspection _Stored;

        /// <summary>The inspection with this ID (each column of its row to the value of the same name).</summary>
        public static Inspection GetInspection(int inspectionID)
        {
            var inspection = new Inspection { ID = inspectionID };
            using (DataTable table = DAL.OMDAL.Inspection.GetInspection(inspectionID))
            {
                if (table.Rows.Count > 0)
                    DetailsState.Fill(inspection, table.Rows[0]);
            }
            return inspection;
        }

        /// <summary>Keeps the current values, so that CancelEdit can restore them.</summary>
        public void BeginEdit()
        {
            if (_Stored == null)
                _Stored = (Inspection)MemberwiseClone();
        }

        /// <summary>Puts back the values kept by BeginEdit.</summary>
        public void CancelEdit()
        {
            if (_Stored == null) return;
            DetailsState.Copy(_Stored, this);
            _Stored = null;
        }

        /// <summary>Saves the inspection and its sign conditions in one transaction.</summary>
        public void EndEdit()
        {
            using (DbConnection connection = DAL.ConnectionProvider.CreateConnection())
            {
                connection.Open();
                using (DbTransaction transaction = connection.BeginTransaction())
                {
                    DAL.OMDAL.Inspection.Save(this, transaction);
                    foreach (SignCondition condition in SignConditions)
                        DAL.OMDAL.SignCondition.Save(condition, transaction);
                    transaction.Commit();
                }
            }
            _Stored = null;
        }

        /// <summary>Deletes the inspection in a transaction of its own.</summary>
        public void Delete()
        {
            using (DbConnection connection = DAL.ConnectionProvider.CreateConnection())
            {
                connection.Open();
                using (DbTransaction transaction = connection.BeginTransaction())
                {
                    DAL.OMDAL.Inspection.Delete(this, transaction);
                    transaction.Commit();
                }
            }
        }

        public int ID { get; set; }
        public DateTime Date { get; set; }
        public Condition SupportCondition { get; set; } = Condition.NotSet;
        public Obstruction Obstruction { get; set; }
        public string Inspectors { get; set; } = "";
        public bool IsNightInspection { get; set; }
        public string Memo { get; set; } = "";
        public short SupportPriority { get; set; }
        public short ObstructionPriority { get; set; }
    }

    /// <summary>The condition of one sign within an inspection.</summary>
    public class SignCondition
    {
        /// <summary>The MUTCD code of the rated sign.</summary>
        public string MUTCD { get; set; } = "";
        public int InspectionID { get; set; }
        public int SignID { get; set; }
        public Condition Condition { get; set; } = Condition.NotSet;
        public short Priority { get; set; }
    }
}
