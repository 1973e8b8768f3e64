namespace DALRINOR.Roadsoft.Shared.PCL {
	/// <summary>
	/// The values are fixed integers, and 9 is not used. Keep these numbers unchanged if they are
	/// stored.
	/// </summary>
	public enum FWJurisdictionType : int {
		State = 0,
		PlanningRegion = 1,
		JALLETECRegion = 2,
		TSCRegion = 3,
		County = 4,
		Township = 5,
		City = 6,
		CDP = 7,
		Custom = 8,
		MPO = 10
	}
}
