namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// What the project and routine maintenance search and grid forms are opened for: choosing one, running
    /// reports on the found ones, or re-segmenting. Only the names the forms use stand here; no file holds
    /// a number of them, none is stored.
    /// </summary>
    internal enum ProjectSearchMode
    {
        ProjectSelect,
        ProjectReports,
        ProjectReSegment,
        RMaintSelect,
        RMaintReports,
        RMaintReSegment
    }
}
