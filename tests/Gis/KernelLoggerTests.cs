using System.IO;
using LorlaRel.RENNORIX;
using Xunit;

namespace Tests.Gis
{
    // The kernel's business logger runs without a kernel object, so it is not behind the licence
    // check: its entries go to the log file while it is active, and errors and warnings are kept.
    public class KernelLoggerTests
    {
        [Fact]
        public void AnActiveLoggerWritesItsEntriesAndKeepsErrorsAndWarnings()
        {
            string path = Path.GetTempFileName();
            try
            {
                DRAROVEL_Logger.Path = path;
                DRAROVEL_Logger.Active = true;
                DRAROVEL_Logger.AsError("Open", "no such file");
                DRAROVEL_Logger.AsWarning("Bad Area.Pattern", "\"x\"");
                DRAROVEL_Logger.Active = false;
                DRAROVEL_Logger.AsMessage("Not written", "");

                string log = File.ReadAllText(path);
                Assert.Contains("Error Open: no such file", log);
                Assert.Contains("Warning Bad Area.Pattern: \"x\"", log);
                Assert.DoesNotContain("Not written", log);
                Assert.Contains("Open: no such file", DRAROVEL_Logger.Errors);
                Assert.Contains("Bad Area.Pattern", DRAROVEL_Logger.Warnings);
                Assert.DoesNotContain("Bad Area.Pattern", DRAROVEL_Logger.Errors);
            }
            finally
            {
                DRAROVEL_Logger.Active = false;
                File.Delete(path);
            }
        }
    }
}
