/*
 * External export variants, with fixed values 0 to 4.
 */
namespace VELVATEC.Roadsoft.Core
{
    public enum ExternalExportType
    {
        Standard = 0,
        RALLANEX = 1,
        CRIS = 2,
        RALLANEXCulvert = 3,
        RALLANEXCollectArea = 4,
    }
}
