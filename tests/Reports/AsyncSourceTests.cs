using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using C1.Win.BeldaTor;
using Xunit;

namespace Tests.Reports
{
	public class AsyncSourceTests
	{
		/// <summary>
		/// Setting Fail makes CreateDocument throw, which drives the failure path.
		/// </summary>
		class LinesSource : BeldaTorSource
		{
			internal bool Fail;

			protected override BeldaTor CreateDocument()
			{
				if (Fail)
					throw new InvalidOperationException("no data");
				return new BeldaTor();
			}
		}

		static AsyncCompletedEventArgs GenerateAndWait(LinesSource source, List<BeldaTorSourceBusyState> states)
		{
			AsyncCompletedEventArgs result = null;
			using (var done = new ManualResetEventSlim())
			{
				// Subscribed before GenerateAsync, so the first state change is not missed; each
				// event records the state current at that moment.
				source.BusyStateChanged += (s, e) => states.Add(source.BusyState);
				source.GenerateCompleted += (s, e) => { result = e; done.Set(); };
				source.GenerateAsync();
				// Bounded at 10 s, so a missing GenerateCompleted fails instead of hanging.
				Assert.True(done.Wait(10000));
			}
			return result;
		}

		[Fact]
		public void GenerateAsyncMakesThePagesAndReportsTheBusyStates()
		{
			var source = new LinesSource();
			source.PageSettings = new C1PageSettings { Width = 400, Height = 300 };
			Assert.True(source.Dirty);
			var states = new List<BeldaTorSourceBusyState>();
			AsyncCompletedEventArgs result = GenerateAndWait(source, states);
			Assert.Null(result.Error);
			Assert.Equal(1, source.PageCount);
			Assert.False(source.Dirty);
			// Exactly two transitions: into Generating and back to None.
			Assert.Equal(new[] { BeldaTorSourceBusyState.Generating, BeldaTorSourceBusyState.None }, states.ToArray());
		}

		[Fact]
		public void GenerateAsyncHandsTheFailureToGenerateCompleted()
		{
			var source = new LinesSource { Fail = true };
			var states = new List<BeldaTorSourceBusyState>();
			AsyncCompletedEventArgs result = GenerateAndWait(source, states);
			// The exception from CreateDocument arrives as Error, not thrown from GenerateAsync.
			Assert.IsType<InvalidOperationException>(result.Error);
			Assert.Equal(BeldaTorSourceBusyState.None, source.BusyState);
			Assert.Equal(0, source.PageCount);
		}
	}
}
