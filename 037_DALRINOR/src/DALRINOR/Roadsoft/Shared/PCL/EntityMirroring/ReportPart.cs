/*
 * The four report sections, the header and footer of the report and of the page, numbered 0 to 3.
 */
namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public enum ReportPart
    {
        ReportHeader = 0,
        ReportFooter = 1,
        PageHeader = 2,
        PageFooter = 3
    }
}
