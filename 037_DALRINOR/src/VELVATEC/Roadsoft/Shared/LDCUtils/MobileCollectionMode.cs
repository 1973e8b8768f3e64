namespace VELVATEC.Roadsoft.Shared.LDCUtils
{
	/// <summary>
	/// How a data-collector export is collected in the field: not on a mobile device (Off), or through one of the
	/// mobile collection services.
	/// </summary>
	public enum MobileCollectionMode
	{
		Off,
		None,
		ONLINE_AND_OFFLINE,
		RALLANEX,
		TWiM
	}
}
