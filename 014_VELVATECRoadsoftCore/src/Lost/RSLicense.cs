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

        /// <summary>
        /// How long before the expiry date the map starts to warn. No file gives the span: 30 days is chosen.
        /// </summary>
        public static TimeSpan DefaultNagTimeSpan => TimeSpan.FromDays(30);

        /// <summary>Whether the licence expires before the given span from now has passed.</summary>
        public bool ExpiresWithin(TimeSpan span) => Now + span > ExpireDate;
    }
}
