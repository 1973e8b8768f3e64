/// <summary>
/// State of a runtime license.
/// </summary>
internal enum LicenseStatus
{
	Invalid = 0,
	Valid = 1,
	Trial = 2,
	Expired = 3,
}
