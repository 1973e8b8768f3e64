namespace VELVATEC.Roadsoft.Road.OM.Strategy
{
    /// <summary>
    /// A road project as a strategy schedules it (table Strategy_Project).
    /// </summary>
    public class Project
    {
        public OM.Project RoadOM { get; set; }
        public int StrategyID { get; set; }
        public int SubTypeID { get; set; }
        public int TreatmentID { get; set; }
        public int ProjectID { get { return RoadOM.ID; } }
        public int Year { get; set; }
        public int PRNo { get; set; }
        public decimal Bmp { get; set; }
        public decimal Emp { get; set; }
    }
}
