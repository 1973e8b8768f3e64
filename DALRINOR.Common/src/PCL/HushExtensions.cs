namespace DALRINOR.Common.PCL
{
	/// <summary>
	/// key.IsKeyHushed(), as the forms ask it of their grids: whether a HushHelper holds the key.
	/// </summary>
	public static class HushExtensions
	{
		public static bool IsKeyHushed(this object key)
		{
			return HushHelper.IsKeyHushed(key);
		}
	}
}
