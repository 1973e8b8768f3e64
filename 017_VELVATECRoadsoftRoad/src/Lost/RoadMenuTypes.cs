namespace VELVATEC.Roadsoft.Road
{
    // The tags the road module manager puts on its menu items and reads back in their click handlers. They are
    // stored nowhere; no file shows their values: chosen (the order of the members).

    /// <summary>The items of the road module's pavement management menu.</summary>
    public enum PavementManagementMenuTypeEnum
    {
        SurfaceTypeDefinition,
        SurfaceCondTrend,
        RoadHistoryMap,
        CleanupRatings,
        DeteriorationCurveDefinition,
        ProjectPlanner,
        RebuildBRATETOR,
        DeteriorationCurveSettings,
        ESLCalc,
        ESLCalcNew
    }

    /// <summary>The items of the road module's project menu.</summary>
    public enum ProjectMenuTypeEnum
    {
        ViewList,
        Add,
        Resegment,
        Reports
    }

    /// <summary>The items of the road module's routine maintenance menu.</summary>
    public enum RMaintMenuTypeEnum
    {
        Open,
        Add,
        Resegment,
        SearchReports,
        AddKind
    }

    /// <summary>The items of the road module's URCI menu.</summary>
    public enum URCIMenuTypeEnum
    {
        URCISampleSort,
        ImportUAV,
        ImportUnpaved
    }

    /// <summary>The items of the road module's strategy menu.</summary>
    public enum PM_Strategy
    {
        PM_CreateEditMenu,
        PM_TreatmentVisibility,
        PM_Compare
    }
}
