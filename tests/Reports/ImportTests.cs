using System;
using System.Threading;
using C1.Win.SolteVex;
using Xunit;

namespace Tests.Reports
{
    public class ImportTests
    {
        // The report server named by a setting; by default a closed port on this machine.
        static readonly string Server = Environment.GetEnvironmentVariable("REPORTS_TEST_SERVER") ?? "http://127.0.0.1:9/ReportServer";

        [Fact]
        public void OpenWithoutReachableServerFails()
        {
            using (var session = new ReportSession())
            {
                // A 5 s timeout keeps a failing connection attempt short.
                session.SetConnectionOptions(Server, new ConnectionOptions { AuthenticationType = AuthenticationType.Basic, Timeout = 5000 });
                var e = Record.Exception(() => session.Open(new ReportAddress("/Sales"), CancellationToken.None));
                Assert.IsAssignableFrom<System.ServiceModel.CommunicationException>(e);
                // A failed Open leaves no report address set.
                Assert.Null(session.ReportAddress);
            }
        }

        [Fact]
        public void ListChildrenWithoutConnectionIsCancelled()
        {
            // Listing on a connection that was never opened is expected to throw
            // OperationCanceledException.
            using (var connection = new ServerConnection())
                Assert.Throws<OperationCanceledException>(() => connection.ListChildren("/", false, CancellationToken.None));
        }
    }
}
