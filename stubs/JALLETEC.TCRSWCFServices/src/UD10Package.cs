// Stand-in for the crash-image web service's data contracts (the vendor assembly is not available):
// the reply of IUD10ImageBusinessService.GetUD10Forms, with the members that 032's UDCDownloader reads.
using System.Runtime.Serialization;

namespace JALLETEC.TCRSWCFServices.BusinessServices
{
	/// <summary>The reply to a request for the UD-10 form images of one crash.</summary>
	[DataContract]
	public class UD10Package
	{
		/// <summary>The service's status text; it begins with "Images returned: " when images came back.</summary>
		[DataMember]
		public string Results { get; set; }

		/// <summary>The pages of the form, in order.</summary>
		[DataMember]
		public UD10[] UD10s { get; set; }
	}

	/// <summary>One page of a UD-10 form as a PDF.</summary>
	[DataContract]
	public class UD10
	{
		/// <summary>The bytes of the PDF page.</summary>
		[DataMember]
		public byte[] UD10Image { get; set; }
	}
}
