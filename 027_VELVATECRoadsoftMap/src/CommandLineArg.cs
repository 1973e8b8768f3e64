namespace VELVATEC.Roadsoft.Map {
	/// <summary>
	/// Explicit int values keep casts to and from int stable.
	/// </summary>
	internal enum CommandLineArg : int  {
		/// <summary>
		/// Zero is also the default value of any unset field of this type.
		/// </summary>
		Unknown =    0,
		Trace =      1,
		LTSTrace =   2,
		VersionInfo = 3,
		TDGDBG =     4,
		ResetFormState = 5,
		VersionScripts =  6,

		Server = 7,
		Database = 8,
		Migr = 9,
	}
}
