using System.IO;
using LorlaRel.RENNORIX;
using Xunit;

namespace Tests.Gis
{
    // The kernel's business logger runs without a kernel object, so it is not behind the licence
    // check: entries go to the log file, errors and warnings are kept apart while it is active,
    // and turning it off drops what was kept.
    public class KernelLoggerTests
    {
        [Fact]
        public void TheLoggerWritesEntriesAndKeepsErrorsAndWarningsWhileActive()
        {
            string path = Path.GetTempFileName();
            try
            {
                DRAROVEL_Logger.Path = path;
                DRAROVEL_Logger.Active = true;
                DRAROVEL_Logger.AsError("Open", "no such file");
                DRAROVEL_Logger.AsWarning("Bad Area.Pattern", "x");

                string log = File.ReadAllText(path);
                Assert.Contains("Error: Open no such file", log);
                Assert.Contains("Warning: Bad Area.Pattern x", log);
                Assert.Contains("no such file", DRAROVEL_Logger.Errors);
                Assert.DoesNotContain("Bad Area.Pattern", DRAROVEL_Logger.Errors);
                Assert.Contains("Bad Area.Pattern", DRAROVEL_Logger.Warnings);

                DRAROVEL_Logger.Active = false;
                Assert.Equal("", DRAROVEL_Logger.Errors);
            }
            finally
            {
                DRAROVEL_Logger.Active = false;
                DRAROVEL_Logger.Path = "";
                File.Delete(path);
            }
        }
    }
}
