namespace DALRINOR.Roadsoft.Shared.PCL {
	/// <summary>
	/// The surface types of the road surface subtypes (ROAD_zlk_SurfaceSubType.SurfTypeID) that the road filter names.
	/// No file shows their codes: these are chosen (free ones), so a filter run against a real database must be checked.
	/// </summary>
	public enum SurfTypeID : int {
		SoilAggregate = 1001,
		SoilNaturalGravel = 1002,
	}

	/// <summary>
	/// The Paved column of dbo.ROAD_PavedUnpaved_VIEW. No file shows its values: chosen as the view's flag reads (1 paved, 0 not).
	/// </summary>
	public enum Paved : int {
		unpaved = 0,
		paved = 1,
	}

	/// <summary>
	/// The filter fields that the road filter compares by ID. No file shows their IDs: this one is chosen (a free one).
	/// </summary>
	public enum ComparisonFields : int {
		Road_PRNO = 1001,
	}
}
