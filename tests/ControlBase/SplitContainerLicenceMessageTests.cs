using System;
using System.ComponentModel;
using System.Windows.Forms;
using Xunit;
using C1.Win.C1SplitContainer;

namespace Tests.ControlBase
{
    [Collection("ControlBase WinForms")]
    public class SplitContainerLicenceMessageTests
    {
        // The refusal names the mode the licence checker found: this host is no designer process,
        // so it is run time.
        [Fact]
        public void RefusalNamesTheModeTheCheckerFound()
        {
            using (var dismiss = new Timer { Interval = 100 })
            {
                dismiss.Tick += (o, e) =>
                {
                    foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
                        if (f.Modal)
                            f.Close();
                };
                dismiss.Start();
                var e = Assert.Throws<LicenseException>(() => new C1SplitContainer());
                Assert.Contains("not licensed on this machine (run time)", e.Message);
            }
        }
    }
}
