using System;
using System.Reflection;
using Xunit;

namespace Tests.RoadsoftCore
{
	public class MapCommandLineSwitchTests
	{
		// The Map's parser is internal to the program; it is made the way Utils.InitializeCommandLineArgs makes it.
		private static object Parse(params string[] args)
		{
			Type parser = Assembly.Load("VELVATEC.Roadsoft.Map").GetType("VELVATEC.Roadsoft.Map.CommandLineArguments", true);
			try
			{
				// The constructor may be non-public, hence the binding flags.
				return Activator.CreateInstance(parser, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { args }, null);
			}
			catch (TargetInvocationException ex)
			{
				// Rethrow the inner exception so callers see the parser's own exception type.
				throw ex.InnerException;
			}
		}

		private static object Get(object parsed, string name) => parsed.GetType().GetProperty(name).GetValue(parsed);

		[Fact]
		public void SwitchesWrittenInCapitalsLoseTheirPrefix()
		{
			// Switch names match in any case, and the square brackets around the server value are
			// removed.
			object parsed = Parse("/SERVER:[SRV\\ROADS]", "/Database:County", "/TRACE:off");

			Assert.Equal("SRV\\ROADS", Get(parsed, "ServerName"));
			Assert.Equal("County", Get(parsed, "DbName"));
			Assert.Equal(true, Get(parsed, "Trace"));
		}
	}
}
