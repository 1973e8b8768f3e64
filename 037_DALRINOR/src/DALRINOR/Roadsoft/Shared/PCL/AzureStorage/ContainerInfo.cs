/*
 * Holds a storage container's key, item count, agency and URL. The four-argument constructor swaps
 * an agency or URL that IsNullOrEmpty flags for UNKNOWN, and the parameterless one only sets
 * IsNew.
 */
using DALRINOR.Common.Extensions.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL.AzureStorage {
	public class ContainerInfo {

		public string Agency { get; set; }

		public bool IsNew { get; internal set; }

		public int ItemCount { get; private set; }

		public string Key { get; set; }

		public string URL { get; set; }

		public static readonly string UNKNOWN = "{unknown}";

		public ContainerInfo( string key, int itemCount, string agency, string url ) {
			Key = key;
			ItemCount = itemCount;
			if ( agency.IsNullOrEmpty() ) {
				agency = UNKNOWN;
			}
			Agency = agency;
			if ( url.IsNullOrEmpty() ) {
				url = UNKNOWN;
			}
			URL = url;
		}

		public ContainerInfo() {
			IsNew = true;
		}

	}
}
