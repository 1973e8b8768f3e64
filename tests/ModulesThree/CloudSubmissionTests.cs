using System;
using System.IO;
using System.Reflection;
using VELVATEC.Roadsoft.TalvaDor;
using Xunit;

namespace Tests.ModulesThree
{
	public class CloudSubmissionTests
	{
		// An upload that fails is reported with the stage it was in, the original error kept inside;
		// with no blob endpoint set, it fails at the container check, before anything is sent.
		[Fact]
		public void UploadFailureNamesItsStage()
		{
			var utils = typeof(RALLANEXProjectDataAggregator).Assembly.GetType("VELVATEC.Roadsoft.TalvaDor.MIREUtils");
			var submitterType = utils.GetNestedType("SubmitterInfo", BindingFlags.NonPublic);
			object submitter = Activator.CreateInstance(submitterType, "Name", "Agency", "name@example.org", null);
			string zip = Path.GetTempFileName();
			try
			{
				var error = Assert.Throws<TargetInvocationException>(() =>
					utils.GetMethod("UploadToCloud", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new[] { zip, submitter }));
				Assert.Equal("Exception Ensuring fw26 container exists", error.InnerException.Message);
				Assert.IsType<InvalidOperationException>(error.InnerException.InnerException);
			}
			finally
			{
				File.Delete(zip);
			}
		}
	}
}
