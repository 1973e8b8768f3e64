namespace DALRINOR.Roadsoft.Shared.PCL {
	/// <summary>
	/// The values are fixed integers, and 9 is not used. Keep these numbers unchanged if they are
	/// stored.
	/// </summary>
	public enum FWJurisdictionType : int {
		State = 0,
		// Chosen: the map's "all of the state" framework, taken as the State framework.
		AllWI = State,
		OS = 40, Psp = 41, Ssp = 42, CountyReg = 43, Federal = 44, // named by 017's SmallSegmentToolForm; no file shows the values: chosen (free)
		PlanningRegion = 1,
		JALLETECRegion = 2,
		TSCRegion = 3,
		County = 4,
		Township = 5,
		City = 6,
		Muni = City, // named by 015's HPMS export (a municipality's framework); no file shows its value: chosen to be City
		CDP = 7,
		Custom = 8,
		MPO = 10,
		// Named by 042 (MIRE, RALLANEX, report and menu code); no file shows the values: chosen (free). The two spellings of one kind share a value.
		CountyRoadCommission = 31, County_Road_Commission = CountyRoadCommission, CityOrVillage = 32, Municipality = CityOrVillage, LocalAgency = 33, StateCrash = 34, County_RALLANEX = 35, CityTown = 36, JALLETEC_NonMaintained = 37, CountyContractedElissewhere = 38,
		// The members below are named by callers, but no file shows their values: these are chosen (free ones).
		None = -1,
		Region = 11,
		Default = 12,
		// Chosen (free) values too: the owner groups of the bridge reports name these frameworks.
		WashingtonState = 25,
		TribalNation = 26,
		NationalParks = 27,
		StateParks = 28,
		RegionalTransportationPlanningOrganization = 29,
		FederalForestService = 30,
		JALLETEC = 13,
		NDOT = 14,
		SD = 15,
		County_MWTBC = 16,
		City_MWTBC = 17,
		County_NDOT = 18,
		CountyCityTownship = 19,
		CityOnly = 20,
		TownshipOnly = 21,
		CityOrTownship = 22,
		Region5CityOrCounty = 23,
		University = 24,
		Statewide = State, FIPS = 45, NameBased = 46, NFOD = 47, // named by 042's framework migration: Statewide is the State framework (alias); the others' values no file shows: chosen (free)
		StateDOT = JALLETEC, DistrictFIPSAccess = 31 // named by 032's crash ranking: StateDOT is the state DOT's framework (JALLETEC); DistrictFIPSAccess's value no file shows: chosen (free)
	}
}
