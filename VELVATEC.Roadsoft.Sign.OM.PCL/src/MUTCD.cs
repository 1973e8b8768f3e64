using System;
using System.Collections.Generic;
using System.Data;

namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    /// <summary>
    /// A code of the sign library (SIGN_MUTCD) with its description.
    /// </summary>
    public class MUTCD
    {
        public MUTCD(string code, string description)
        {
            Code = code;
            Description = description;
        }

        public string Code { get; set; }
        public string Description { get; set; }

        /// <summary>All codes of the library, ordered by code.</summary>
        public static IEnumerable<MUTCD> GetAllMUTCDs()
        {
            var codes = new List<MUTCD>();
            foreach (DataRow row in DAL.OMDAL.MUTCD.GetMUTCDs().Rows)
            {
                codes.Add(new MUTCD(row["Code"] as string ?? "", row["Description"] as string ?? ""));
            }
            return codes;
        }

        /// <summary>The library's entry of the code mutcd, or null when the library has none.</summary>
        public static MUTCD GetMUTCD(string mutcd)
        {
            DataTable table = DAL.OMDAL.MUTCD.GetMUTCD(mutcd);
            if (table.Rows.Count == 0) return null;
            DataRow row = table.Rows[0];
            return new MUTCD(row["Code"] as string ?? "", row["Description"] as string ?? "");
        }

        /// <summary>Entries are the same code when their codes match.</summary>
        public override bool Equals(object obj) => obj is MUTCD other && string.Equals(other.Code, Code, StringComparison.OrdinalIgnoreCase);

        public override int GetHashCode() => Code == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(Code);
    }
}
