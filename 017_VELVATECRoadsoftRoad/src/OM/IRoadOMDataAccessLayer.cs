namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// The data access objects of the road object model, one per table group.
    /// </summary>
    public partial interface IRoadOMDataAccessLayer : DALRINOR.Common.DB.PCL.IDAL
    {
        ICurveDAL Curve { get; }
        ICurveDetailDAL CurveDetail { get; }
        IAliasDAL Alias { get; }
        IURCISampleDAL URCISample { get; }
        IURCISampleDataDAL URCISampleData { get; }
        IRoutineMaintenanceDAL RoutineMaintenance { get; }
        IIBRDAL IBR { get; }
        IIBRPresetDAL IBRPreset { get; }
        IADTDAL ADT { get; }
        ILDCRatingDAL LDCRating { get; }
    }
}
