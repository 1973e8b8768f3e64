using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DALRINOR.Common.DB.PCL
{
	/// <summary>
	/// The language services by the database engine they write SQL for. A service registers itself
	/// when its class is first used; a miss first lets the services of the loaded assemblies
	/// register.
	/// </summary>
	public static class SQLLanguageService
	{
		private static readonly Dictionary<SqlImplementation, ISQLLanguageService> _Services = new Dictionary<SqlImplementation, ISQLLanguageService>();

		/// <summary>The service that writes SQL for SQL Server (T-SQL).</summary>
		public static ISQLLanguageService TSQL => GetImplementation(SqlImplementation.TSQL);

		public static void Register(SqlImplementation implementation, ISQLLanguageService service)
		{
			lock (_Services)
			{
				_Services[implementation] = service;
			}
		}

		/// <summary>The service that writes SQL for implementation; throws when none is loaded.</summary>
		public static ISQLLanguageService GetImplementation(SqlImplementation implementation)
		{
			ISQLLanguageService service;
			if (TryGet(implementation, out service))
			{
				return service;
			}

			foreach (Type type in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(LoadableTypes)
				.Where(t => typeof(ISQLLanguageService).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface))
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
			}

			if (TryGet(implementation, out service))
			{
				return service;
			}

			throw new NotSupportedException("No SQL language service is loaded for " + implementation + ".");
		}

		private static bool TryGet(SqlImplementation implementation, out ISQLLanguageService service)
		{
			lock (_Services)
			{
				return _Services.TryGetValue(implementation, out service);
			}
		}

		private static IEnumerable<Type> LoadableTypes(Assembly assembly)
		{
			try
			{
				return assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				return e.Types.Where(t => t != null);
			}
		}
	}
}
