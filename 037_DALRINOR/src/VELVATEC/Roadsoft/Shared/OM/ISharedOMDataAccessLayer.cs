namespace VELVATEC.Roadsoft.Shared.OM
{
	/// <summary>
	/// The data access of the shared object model; the program sets its own into DALShared.OMDAL.
	/// </summary>
	public interface ISharedOMDataAccessLayer
	{
		IReminderDAL Reminder { get; }
		IFrameworkSegmentDAL FrameworkSegment { get; }
	}
}
