/*
 * Resolves a Type from a name string. It tries Type.GetType first, then each assembly loaded in
 * the app domain. Next it tries the executing assembly's references that are not loaded yet,
 * loading them and going on through their own references. It returns null when nothing matches.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Threading;

namespace C1.Win.GaldaTia
{
	public class FindTypeByName
	{
		public static Type Find(string typeName)
		{
			Type type = Type.GetType(typeName, throwOnError: false);
			if (type != null)
			{
				return type;
			}

			Assembly[] assemblies = Thread.GetDomain().GetAssemblies();
			foreach (Assembly assembly in assemblies)
			{
				type = assembly.GetType(typeName, throwOnError: false);
				if (type != null)
				{
					return type;
				}
			}

			Assembly executingAssembly = Assembly.GetExecutingAssembly();
			if (executingAssembly == null)
			{
				return null;
			}

			return FindByAssembly(typeName, executingAssembly);
		}

		/// <summary>
		/// Loads each reference whose full name is not among the loaded assemblies and checks it at
		/// once. Only after all direct references fail does it recurse into the newly loaded ones,
		/// level by level. Assembly.Load throws if a reference can't be found.
		/// </summary>
		private static Type FindByAssembly(string typeName, Assembly callingAssembly)
		{
			AssemblyName[] referencedAssemblies = callingAssembly.GetReferencedAssemblies();
			Assembly[] assemblies = Thread.GetDomain().GetAssemblies();
			ArrayList arrayList = new ArrayList();
			for (int i = 0; i < referencedAssemblies.Length; i++)
			{
				string fullName = referencedAssemblies[i].FullName;
				bool flag = false;
				for (int j = 0; j < assemblies.Length; j++)
				{
					if (fullName == assemblies[j].FullName)
					{
						flag = true;
						break;
					}
				}

				if (!flag)
				{
					Assembly assembly = Assembly.Load(referencedAssemblies[i]);
					arrayList.Add(assembly);
					Type type = assembly.GetType(typeName, throwOnError: false);
					if (type != null)
					{
						return type;
					}
				}
			}

			for (int i = 0; i < arrayList.Count; i++)
			{
				Type type = FindByAssembly(typeName, (Assembly)arrayList[i]);
				if (type != null)
				{
					return type;
				}
			}

			return null;
		}
	}
}
