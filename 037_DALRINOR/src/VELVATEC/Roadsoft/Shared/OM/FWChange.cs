using System;

namespace VELVATEC.Roadsoft.Shared.OM
{
	/// <summary>
	/// A framework change that a user reports: a title, a description, a picture of the map and the place
	/// (latitude/longitude, PR and road name) it is about, with the contact who reports it.
	/// </summary>
	public class FWChange
	{
		/// <summary>The ID of a change that has not been stored yet.</summary>
		public const int NULL_ID = -1;

		/// <summary>
		/// A new, not yet stored change against the given framework version, created now; its image name is
		/// made from the creation time.
		/// </summary>
		public FWChange(string frameworkVersion)
			: this(NULL_ID, NULL_ID, DateTime.Now, frameworkVersion, false, null, null, String.Empty, DateTime.Now, String.Empty, String.Empty, String.Empty, String.Empty, null, null)
		{
			ImageName = String.Format("FWChange_{0:yyyyMMdd_HHmmss}.png", CreatedDate);
		}

		public FWChange(int id, int contactInfoID, DateTime createdDate, string frameworkVersion, bool isSubmitted, byte[] image, string imageName,
		                string personalNotes, DateTime submissionDate, string submissionDescription, string title, string latitude, string longitude,
		                int? prNo, string roadName)
		{
			ID = id;
			ContactInfo = new FWChangeContactInfo(contactInfoID, null, null, null, null);
			CreatedDate = createdDate;
			FrameworkVersion = frameworkVersion;
			IsSubmitted = isSubmitted;
			Image = image;
			ImageName = imageName;
			PersonalNotes = personalNotes;
			SubmissionDate = submissionDate;
			SubmissionDescription = submissionDescription;
			Title = title;
			Latitude = latitude;
			Longitude = longitude;
			PRNo = prNo;
			RoadName = roadName;
		}

		public int ID { get; private set; }
		/// <summary>The contact who reports the change; the stored change keeps its ID.</summary>
		public FWChangeContactInfo ContactInfo { get; set; }
		public DateTime CreatedDate { get; set; }
		public string FrameworkVersion { get; set; }
		public bool IsSubmitted { get; set; }
		/// <summary>The picture of the map, as the bytes of a zip file.</summary>
		public byte[] Image { get; set; }
		public string ImageName { get; set; }
		public string PersonalNotes { get; set; }
		public DateTime SubmissionDate { get; set; }
		public string SubmissionDescription { get; set; }
		public string Title { get; set; }
		public string Latitude { get; set; }
		public string Longitude { get; set; }
		/// <summary>The PR the change is on; null where it is on none.</summary>
		public int? PRNo { get; set; }
		public string RoadName { get; set; }
	}
}
