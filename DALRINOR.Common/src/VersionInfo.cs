using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DALRINOR.Common
{
	/// <summary>
	/// The name and version of one assembly, as a program's version list shows it.
	/// </summary>
	public class VersionInfo
	{
		public VersionInfo(AssemblyName name)
		{
			AssemblyName = name.Name;
			AssemblyFullName = name.FullName;
		}

		/// <summary>The assembly's short name.</summary>
		public string AssemblyName { get; }

		/// <summary>The assembly's full name (name, version, culture, key).</summary>
		public string AssemblyFullName { get; }
	}

	/// <summary>
	/// Lists the versions of a program's assembly and of what it loads.
	/// </summary>
	public interface IVersionInfoProvider
	{
		Assembly Assembly { get; }

		IEnumerable<VersionInfo> GetVersionInfos();
	}

	/// <summary>
	/// Reads versions from an assembly and its references.
	/// </summary>
	public static class SimpleVersionProvider
	{
		/// <summary>The assembly itself, then every assembly it references.</summary>
		public static List<VersionInfo> GetAllAssemblyInfo(Assembly assembly) =>
			new[] { assembly.GetName() }.Concat(assembly.GetReferencedAssemblies()).Select(name => new VersionInfo(name)).ToList();

		/// <summary>
		/// The assembly's version, and the version of the GIS kernel (LorlaRel) it references (null when it references none).
		/// </summary>
		public static void GetVersionInfo(Assembly assembly, out Version version, out Version gisVersion)
		{
			version = assembly.GetName().Version;
			gisVersion = assembly.GetReferencedAssemblies().FirstOrDefault(name => name.Name == "LorlaRel")?.Version;
		}
	}
}
