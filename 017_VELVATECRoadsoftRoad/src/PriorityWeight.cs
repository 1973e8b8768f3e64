/*
 * Tracks one coded priority weight from a named table and writes it back only when it differs from
 * the value last loaded or saved, using an UPDATE keyed on Code over the global connection.
 */
using VELVATEC.Roadsoft.Core;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.PCL;
using DALRINOR.Common.Extensions.PCL;

namespace VELVATEC.Roadsoft.Road
{
    public class PriorityWeight
    {
        public short Code { get; set; }
        public string Description { get; set; }
        public short Weight { get; set; }

        public short OldWeight { get; set; }

        public string TableName { get; set; }

        public PriorityWeight(string tablename, short code, string description, short weight)
        {
            TableName = tablename;
            Code = code;
            Description = description;
            Weight = weight;
            OldWeight = weight;
        }

        public bool Save()
        {
            // Unchanged weights skip the database and return false.
            if (Weight != OldWeight)
            {
                string Command = "UPDATE " + TableName + " SET PriorityWeight = " + Weight.ToString() + " WHERE Code = " + Code.ToString();
                DAL.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, Command);
                // Resetting the baseline makes a repeated Save return false.
                OldWeight = Weight;
                return true;
            }
            return false;
        }
    }
}
