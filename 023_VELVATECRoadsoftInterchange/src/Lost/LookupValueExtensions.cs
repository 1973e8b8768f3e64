using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// The text of a lookup value for InterchangeDetails.ToString. The original form is lost; the ID in front
	/// of the description is a guess.
	/// </summary>
	internal static class LookupValueExtensions
	{
		public static string ToString(this LookupValue value, bool includeID)
		{
			if (value == null)
				return string.Empty;
			return includeID ? value.ID + " - " + value.Description : value.Description;
		}
	}
}
