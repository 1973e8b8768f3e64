/*
 * Writes a diagnostic log about license resources into a "gclm\log" folder under logFolder.
 * LogFolderExists checks that folder once and caches the answer. WriteLog creates a timestamped
 * file that lists the product and the entry, calling and executing assemblies. It then lists every
 * assembly loaded in the current domain, with its modules and any license resources encoded as
 * Base64.
 */
using System;
using System.Reflection;
using System.IO;

internal static class LicenseLogger
{
	public static string logFolder;

	/// <summary>
	/// Stays null until the first LogFolderExists call, so a folder created after that call is not
	/// noticed.
	/// </summary>
	static Nullable<bool> logFolderExists;

	public static bool LogFolderExists()
	{
		if (!LicenseLogger.logFolderExists.HasValue)
		{
			var path = System.IO.Path.Combine(LicenseLogger.logFolder, "gclm", "log");
			LicenseLogger.logFolderExists = Directory.Exists(path);
		}
		return LicenseLogger.logFolderExists.Value;
	}

	public static void WriteLog(ProductInfo product)
	{
		// The name has one-second resolution, so two logs written in the same second share a path
		// and File.CreateText overwrites the first.
		var path = System.IO.Path.Combine(LicenseLogger.logFolder, "gclm", "log", string.Format("{0:yyMMddHHmmss}.log", DateTime.Now));

		var writer = File.CreateText(path);
		writer.WriteLine(string.Format("Product: {0}, {1}, {2}", product.ProductName, product.ProductVersion, product.ProductId));
		writer.WriteLine(string.Format("Entry Assembly: {0}", LicenseLogger.GetAssemblyName(Assembly.GetEntryAssembly())));
		// GetCallingAssembly here names the assembly that called WriteLog.
		writer.WriteLine(string.Format("Calling Assembly: {0}", LicenseLogger.GetAssemblyName(Assembly.GetCallingAssembly())));
		writer.WriteLine(string.Format("Executing Assembly: {0}", LicenseLogger.GetAssemblyName(Assembly.GetExecutingAssembly())));

		writer.WriteLine(new string('-', 80));
		var currentDomain = System.AppDomain.CurrentDomain;
		var assemblies = currentDomain.GetAssemblies();
		foreach (var assembly in assemblies)
		{
			LicenseLogger.WriteAssembly(writer, assembly);
		}

		writer.Close();
	}

	/// <summary>
	/// Exceptions are caught per assembly, so a failing assembly adds an exception entry and the
	/// remaining assemblies are still written.
	/// </summary>
	private static void WriteAssembly(StreamWriter writer, Assembly assembly)
	{
		try
		{
			writer.WriteLine("- " + assembly.GetName()?.ToString());
			// Dynamic assemblies get only their name, without modules or resources.
			if (assembly.IsDynamic)
			{
				writer.WriteLine("  - [Dynamic]");
				return;
			}
			writer.WriteLine("  - Modules");
			foreach (var module in assembly.Modules)
			{
				writer.WriteLine(string.Format("    - {0}({1})", module.Name, module.ScopeName));
			}
			writer.WriteLine("  - Resources");
			foreach (var resourceName in assembly.GetManifestResourceNames())
			{
				if (resourceName.EndsWith(".gclicx", StringComparison.OrdinalIgnoreCase) || resourceName.EndsWith(".licenses", StringComparison.OrdinalIgnoreCase))
				{
					writer.WriteLine(string.Format("    - {0}= {1}", resourceName, LicenseLogger.ReadResourceBase64(assembly, resourceName)));
				}
			}

		}
		catch (Exception ex)
		{
			writer.WriteLine("- Exception:" + ex.GetType()?.ToString());
			writer.WriteLine(ex.Message);
			writer.WriteLine(ex.StackTrace);
		}
	}

	private static string GetAssemblyName(Assembly assembly)
	{
		if (assembly == null)
		{
			return "[null]";
		}
		return assembly.GetName().ToString();
	}

	private static string ReadResourceBase64(Assembly assembly, string resourceName)
	{
		var stream = assembly.GetManifestResourceStream(resourceName);

		using (var reader = new BinaryReader(stream))
		{
			return Convert.ToBase64String(reader.ReadBytes((int)stream.Length));
		}
	}
}
