// Stand-in: the upload of the database's documents to the maker's cloud file service, which can't be had
// here (see CloudServices). Its menu opens it only after CloudServices.SetupVerification, which answers
// false; made anyway, it raises that the service is not reachable.
using System;
using System.Windows.Forms;

namespace VELVATEC.Roadsoft.Core.Plugins
{
    /// <summary>
    /// Stand-in for the form that uploads documents to the cloud file service: not reachable from this build.
    /// </summary>
    public class UploadDocsToCloudForm : Form
    {
        public UploadDocsToCloudForm()
        {
            throw new NotSupportedException("The Roadsoft cloud file service is not reachable from this installation.");
        }
    }
}
