/// <summary>
/// Contract for objects with change state: Reset, the IsDirty check and Commit.
/// </summary>
interface IStateful
{
	void Reset();
	bool IsDirty();
	void Commit();
}
