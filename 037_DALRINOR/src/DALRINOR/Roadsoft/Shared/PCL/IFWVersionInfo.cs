/*
 * Version, map, jurisdiction, licence and projection facts for one install, most of them settable;
 * IsRenteno, FWVerInfoFile, IsRegion and OwnershipCode are read-only. Map and migration versions
 * each come with a matching GUID string.
 */
namespace DALRINOR.Roadsoft.Shared.PCL
{
    public interface IFWVersionInfo
    {
        bool IsRenteno { get; }
        string CustomCountyCodes { get; set; }
        string DistributionVersionString { get; set; }
        string FWVerInfoFile { get; }
        bool IsMetric { get; set; }
        bool IsRegion { get; }
        string MapVersion { get; set; }
        string MapVersionGuidString { get; set; }
        string MapMigrationVersion { get; set; }
        string MapMigrationVersionGuidString { get; set; }
        int JurisdictionCode { get; set; }
        string JurisdictionName { get; set; }
        FWJurisdictionType JurisdictionType { get; set; }
        string LicenseString { get; set; }
        int OwnershipCode { get; }
        string Projection { get; set; }
        int StateCode { get; set; }

        /// <summary>
        /// Returns the default version GUID as a string.
        /// </summary>
        string GetDefaultVersionGuid();
    }
}
