using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using VO.ActivityTracking;
using Xunit;

namespace Tests.Libs
{
	public class ActivityTrackingTests
	{
		// Starts behind the licence check: the token the licence client would hold is given here.
		// The server address is the VOWebApi setting, as LicenseActivityContext reads it.
		private class LicensedContext : IActivityContext
		{
			private readonly LicenseActivityContext _inner = new LicenseActivityContext();
			public string BaseUrl { get { return _inner.BaseUrl; } }
			public string BearerToken { get { return "test-token"; } }
			public string AppVersion { get { return "1.0"; } }
			public string Client { get { return _inner.Client; } }
			public bool Enabled { get { return true; } }
			public int ContractVersion { get { return 1; } }
		}

		// Runs in an app domain whose config file holds the VOWebApi setting.
		public class Run : MarshalByRefObject
		{
			private static void Wait(Func<bool> done)
			{
				var until = DateTime.UtcNow.AddSeconds(60);
				while (!done() && DateTime.UtcNow < until) Thread.Sleep(100);
			}

			// Read with sharing, so the store can still append while the test looks.
			private static int Lines(string file)
			{
				if (!File.Exists(file)) return 0;
				using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete)))
					return Regex.Matches(reader.ReadToEnd(), "\n").Count;
			}

			/// <summary>Returns the batch sizes posted, then the outbox line counts after each step.</summary>
			public int[] Scenario(int port, string outbox)
			{
				var batches = new List<int>();
				int status = 200;
				var listener = new HttpListener();
				listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
				listener.Start();
				new Thread(() =>
				{
					while (listener.IsListening)
					{
						try
						{
							var ctx = listener.GetContext();
							string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
							if (ctx.Request.Url.AbsolutePath.EndsWith("/batch"))
							{
								// The answer is read before the batch is counted: the test changes it as soon as it sees the count.
								int answer = status;
								lock (batches) batches.Add(Regex.Matches(body, "\"eventId\"").Count);
								ctx.Response.StatusCode = answer;
							}
							ctx.Response.Close();
						}
						catch { }
					}
				}) { IsBackground = true }.Start();
				try
				{
					ActivityTracker.Initialize(new LicensedContext());
					var tracker = ActivityTracker.Instance;
					Func<int> posts = () => { lock (batches) return batches.Count; };
					Action track50 = () => { for (int i = 0; i < 50; i++) tracker.Track("map", "open"); };
					var seen = new List<int>();

					track50();
					Wait(() => posts() == 1);
					seen.Add(Lines(outbox));

					status = 500;
					for (int b = 0; b < 5; b++) track50();
					Wait(() => posts() == 6 && Lines(outbox) == 250);
					seen.Add(Lines(outbox));

					track50();
					Wait(() => Lines(outbox) == 300);
					seen.Add(Lines(outbox));
					tracker.ShutdownAsync(TimeSpan.Zero).Wait();
					lock (batches) batches.AddRange(seen);
					return batches.ToArray();
				}
				finally
				{
					listener.Close();
				}
			}
		}

		[Fact]
		public void SendsBatchesKeepsFailedOnesAndOpensTheBreaker()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			// The store's own outbox (in the user's local application data), emptied before and after.
			string outbox = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "VO", "activity", "pending.jsonl");
			if (File.Exists(outbox)) File.Delete(outbox);
			string config = Path.GetTempFileName();
			File.WriteAllText(config, "<configuration><appSettings><add key=\"VOWebApi\" value=\"http://127.0.0.1:" + port + "/\" /></appSettings></configuration>");
			var domain = AppDomain.CreateDomain("activity", null, new AppDomainSetup
			{
				ApplicationBase = Path.GetDirectoryName(new Uri(typeof(Run).Assembly.CodeBase).LocalPath),
				ConfigurationFile = config
			});
			try
			{
				var run = (Run)domain.CreateInstanceAndUnwrap(typeof(Run).Assembly.FullName, typeof(Run).FullName);
				// One batch of 50 goes out; five failing batches stay in the outbox (250 lines);
				// after five failures in a row the breaker is open and the next batch is kept with no request.
				Assert.Equal(new[] { 50, 50, 50, 50, 50, 50, 0, 250, 300 }, run.Scenario(port, outbox));
			}
			finally
			{
				// The domain is left loaded: unloading it can abort Mono.
				if (File.Exists(outbox)) File.Delete(outbox);
				File.Delete(config);
			}
		}
	}
}
