namespace DALRINOR.Common.Extensions.PCL
{
	/// <summary>
	/// path.IsFile(): whether the text names a file that exists.
	/// </summary>
	public static class PathExtensions
	{
		public static bool IsFile(this string path)
		{
			return !string.IsNullOrEmpty(path) && System.IO.File.Exists(path);
		}
	}
}
