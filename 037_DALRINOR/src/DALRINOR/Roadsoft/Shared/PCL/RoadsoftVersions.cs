/*
 * Version strings as compile-time constants, listed newest first, with LATEST naming the newest
 * one.
 */
namespace DALRINOR.Roadsoft.Shared.PCL
{
    public static class RoadsoftVersions
    {
        /// <summary>
        /// Because LATEST is const, its value is copied into every assembly that reads it at
        /// compile time, so those assemblies must be rebuilt to see a change; when a new version
        /// constant is added, point LATEST at it.
        /// </summary>
        public const string LATEST = RS20260701;
        /// <summary>
        /// Each name is RS plus the version's digits; a name with a trailing two-digit pair has
        /// that pair as a non-zero fourth part (a pair of 02 gives .0.2), and a name without one
        /// ends in .0.0.
        /// </summary>
        public const string RS20260701 = "2026.7.0.1";
        public const string RS202607 = "2026.7.0.0";
        public const string RS202606 = "2026.6.0.0";
        public const string RS202604 = "2026.4.0.0";
        public const string RS202603 = "2026.3.0.0";
        public const string RS202601 = "2026.1.0.0";
        public const string RS202509 = "2025.9.0.0";
        public const string RS202504 = "2025.4.0.0";
        public const string RS202502 = "2025.2.0.0";
        public const string RS202501 = "2025.1.0.0";
        public const string RS20240801 = "2024.8.0.1";
        public const string RS202408 = "2024.8.0.0";
        public const string RS202406 = "2024.6.0.0";
        public const string RS202403 = "2024.3.0.0";
        public const string RS202401 = "2024.1.0.0";
        public const string RS202310 = "2023.10.0.0";
        public const string RS202307 = "2023.7.0.0";
        public const string RS20230401 = "2023.4.0.1";
        public const string RS202304 = "2023.4.0.0";
        public const string RS202303 = "2023.3.0.0";
        public const string RS202301 = "2023.1.0.0";
        public const string RS202210 = "2022.10.0.0";
        public const string RS202207 = "2022.7.0.0";
        public const string RS202204 = "2022.4.0.0";
        public const string RS20220301 = "2022.3.0.1";
        public const string RS202203 = "2022.3.0.0";
        public const string RS20220101 = "2022.1.0.1";
        public const string RS202201 = "2022.1.0.0";
        public const string RS20211001 = "2021.10.0.1";
        public const string RS202110 = "2021.10.0.0";
        public const string RS202106 = "2021.6.0.0";
        public const string RS202104 = "2021.4.0.0";
        public const string RS202103 = "2021.3.0.0";
        public const string RS20210101 = "2021.1.0.1";
        public const string RS202101 = "2021.1.0.0";
        public const string RS202010 = "2020.10.0.0";
        public const string RS202008 = "2020.8.0.0";
        public const string RS202005 = "2020.5.0.0";
        public const string RS202004 = "2020.4.0.0";
        public const string RS202003 = "2020.3.0.0";
        public const string RS20200101 = "2020.1.0.1";
        public const string RS202001 = "2020.1.0.0";
        public const string RS201910 = "2019.10.0.0";
        public const string RS20190602 = "2019.6.0.2";
        public const string RS20190601 = "2019.6.0.1";
        public const string RS201906 = "2019.6.0.0";
        /// <summary>
        /// This one has only two parts and a zero-padded second part, unlike the four-part strings
        /// above; compare versions by parsing them, for example with System.Version, because as
        /// plain strings a second part of 10 sorts before 7.
        /// </summary>
        public const string RS201809 = "2018.09";
    }
}
