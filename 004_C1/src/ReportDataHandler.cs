/*
 * Abstract base that holds one FlexReport data source and gives derived handlers that source and
 * its owning report.
 */
using C1.Win.FlexReport;

internal abstract class ReportDataHandler : DataHandler
{
    private DataSource dataSource;
    public ReportDataHandler(DataSource dataSource)
    {
        this.dataSource = dataSource;
    }
    public DataSource Source
    {
        get
        {
            return this.dataSource;
        }
    }
    public C1FlexReport Report
    {
        get
        {
            // Read on each access, so it follows the source's current parent report.
            return this.dataSource.ParentReport;
        }
    }
}
