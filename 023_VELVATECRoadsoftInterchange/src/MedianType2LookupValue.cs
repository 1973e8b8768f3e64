/*
 * MedianType2 lookup entries and the list that loads them: code and description pairs from
 * zlkINTCHG_MedianType2, sorted by description, read through the global user's connection info.
 */
using System.Linq;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Core;


namespace VELVATEC.Roadsoft.Interchange
{
	public class MedianType2LookupValue : LookupValue
	{
		public MedianType2LookupValue()
			: base()
		{
		}

		public MedianType2LookupValue(int id, string desc)
			: base(id, desc)
		{
		}
	}

	public class MedianType2Lookup : Lookup<MedianType2LookupValue>
	{
		public MedianType2Lookup()
			: base("SELECT code, description FROM zlkINTCHG_MedianType2 ORDER BY description", CoreUtils.GlobalUserInfo.ConnectionInfo)
		{
		}
	}
}
