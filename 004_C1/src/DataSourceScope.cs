/*
 * Wraps a ReportDataHandler as a DataScope, passing through its Source, that source's Name, and
 * the handler itself.
 */
using C1.Win.FlexReport;

internal class DataSourceScope : DataScope
{
	private ReportDataHandler handler;

	public DataSourceScope(ReportDataHandler handler)
	{
		this.handler = handler;
	}

	public override object Source
	{
		get
		{
			return this.handler.Source;
		}
	}

	public override string Name
	{
		get
		{
			// Reads Name straight off handler.Source, so a null Source throws here.
			return this.handler.Source.Name;
		}
	}

	public override DataHandler DataHandler
	{
		get
		{
			return this.handler;
		}
	}
}
