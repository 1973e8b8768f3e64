/*
 * Writes a diagnostic dump to a timestamped file in a fixed log subfolder of LogFolder. The dump
 * holds the product's name, version and id, then the entry, calling and executing assemblies, then
 * every assembly loaded in the current AppDomain with its modules and any license-related embedded
 * resources as Base64. HasLogFolder checks once whether that subfolder exists. LogFolder must be
 * set before either method runs, because Path.Combine throws on null.
 */
using System;
using System.Reflection;
using System.Diagnostics;
using System.IO;

internal static class LicenseLog
{
	public static string LogFolder;
	private static bool? isEnabled;

	public static bool HasLogFolder()
	{
		// The result is cached in isEnabled, so a folder created or removed later goes unnoticed,
		// and so does a later change to LogFolder.
		if (!isEnabled.HasValue)
		{
			isEnabled = Directory.Exists(Path.Combine(LogFolder, "gclm", "log"));
		}

		return isEnabled.Value;
	}

	public static void WriteLog(ProductInfo product)
	{
		// The name is the local time to the second in yyMMddHHmmss form. Two dumps in the same
		// second share one name, and CreateText truncates the existing file.
		StreamWriter file = File.CreateText(Path.Combine(LogFolder, "gclm", "log", string.Format("{0:yyMMddHHmmss}.log", DateTime.Now)));
		file.WriteLine(string.Format("Product: {0}, {1}, {2}", product.ProductName, product.ProductVersion, product.ProductId));
		file.WriteLine(string.Format("Entry Assembly: {0}", GetAssemblyName(Assembly.GetEntryAssembly())));
		file.WriteLine(string.Format("Calling Assembly: {0}", GetAssemblyName(Assembly.GetCallingAssembly())));
		file.WriteLine(string.Format("Executing Assembly: {0}", GetAssemblyName(Assembly.GetExecutingAssembly())));
		file.WriteLine(new string('-', 80));
		foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
		{
			LogAssemblyInformation(file, assembly);
		}
		file.Close();
	}

	private static void LogAssemblyInformation(StreamWriter file, Assembly assembly)
	{
		// A failure for one assembly is written into the log itself, and the caller's loop moves
		// on to the next assembly.
		try
		{
			file.WriteLine("- " + assembly.GetName());
			if (assembly.IsDynamic)
			{
				file.WriteLine("  - [Dynamic]");
			}
			else
			{
				file.WriteLine("  - Modules");
				foreach (var module in assembly.Modules)
				{
					file.WriteLine(string.Format("    - {0}({1})", module.Name, module.ScopeName));
				}
				file.WriteLine("  - Resources");
				foreach (var resource in assembly.GetManifestResourceNames())
				{
					// Only resources ending in .gclicx or .licenses, compared case-insensitively,
					// are dumped.
					if (resource.EndsWith(".gclicx", StringComparison.OrdinalIgnoreCase) || resource.EndsWith(".licenses", StringComparison.OrdinalIgnoreCase))
					{
						file.WriteLine(string.Format("    - {0}= {1}", resource, ResourceAsBase64(assembly, resource)));
					}
				}
			}
		}
		catch (Exception ex)
		{
			file.WriteLine("- Exception:" + ex.GetType());
			file.WriteLine(ex.Message);
			file.WriteLine(ex.StackTrace);
		}
	}

	private static string GetAssemblyName(Assembly assembly)
	{
		if (assembly == null) return "[null]";
		return assembly.GetName().ToString();
	}

	private static string ResourceAsBase64(Assembly assembly, string resourceName)
	{
		var stream = assembly.GetManifestResourceStream(resourceName);
		using (BinaryReader binaryReader = new BinaryReader(stream))
		{
			// The whole resource is read in one call, with the stream length cast to int.
			return Convert.ToBase64String(binaryReader.ReadBytes((int)stream.Length));
		}
	}
}
