using System;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// A framework licence: the date it expires. FWVersionInfo.License hands it out.
    /// </summary>
    public class RSLicense
    {
        public RSLicense(DateTime expireDate)
        {
            ExpireDate = expireDate;
        }

        /// <summary>The time licences are checked against.</summary>
        public static DateTime Now => DateTime.Now;

        public DateTime ExpireDate { get; }

        public bool IsExpired => Now > ExpireDate;
    }
}
