namespace MDrawProLib
{
	// Constants for change type, PROP_CHANGESTATE and Change events in MDRAW
	public enum C_ChangeType 
	{
		/// <summary>
		/// Order is shared with the change events, so values must keep their numbers; CHG_NONE
		/// means no change.
		/// </summary>
		CHG_NONE = 0,
		CHG_SELECTION = 1,
		CHG_OBJECTADD = 2,
		CHG_OBJECTMOVE = 3,
		CHG_OBJECTRESIZE = 4,
		CHG_OBJECTOPEN = 5,
		CHG_OBJECTCHANGE = 6,
		CHG_OBJECTDELETE = 7,
		CHG_OBJECTGROUP = 8,
		CHG_OBJECTUNGROUP = 9,
		CHG_OBJECTROTATE = 10,
	}
}
