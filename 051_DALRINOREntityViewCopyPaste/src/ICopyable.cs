/*
 * Contract for objects that copy their data and paste it back.
 */
namespace DALRINOR.Entity.View.CopyPaste
{
	public interface ICopyable
	{
		void CopyData();
		void PasteCopiedData();

		bool HasCopiedData { get; }
	}
}
