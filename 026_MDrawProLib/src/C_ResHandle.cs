namespace MDrawProLib
{
	// Constants for PROP_RESOURCES and hRes in data structure
	public enum C_ResHandle
	{
		OBJ_NULL = 0,
		OBJ_CONTAINER = 1,
		OBJ_SELECTED = 2,
		OBJ_SEL_ATTR = 3,
		OBJ_CURR_ATTR = 4,
		/// <summary>
		/// OBJ_CURRENT is an alias of OBJ_CURR_ATTR; both are 4.
		/// </summary>
		OBJ_CURRENT = 4,
		OBJ_CONT_MAIN = 5,
		OBJ_IMAGE = 6,
		OBJ_VALID = 10,
	}
}
