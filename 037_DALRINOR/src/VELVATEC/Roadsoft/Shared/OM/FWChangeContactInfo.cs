namespace VELVATEC.Roadsoft.Shared.OM
{
	/// <summary>
	/// The contact who reports framework changes; its ID is the user's ID.
	/// </summary>
	public class FWChangeContactInfo
	{
		public FWChangeContactInfo(int id, string firstName, string lastName, string email, string employer)
		{
			ID = id;
			FirstName = firstName;
			LastName = lastName;
			Email = email;
			Employer = employer;
		}

		public int ID { get; private set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string Email { get; set; }
		public string Employer { get; set; }
	}
}
