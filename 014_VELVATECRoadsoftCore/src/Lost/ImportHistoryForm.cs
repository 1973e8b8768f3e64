using System;
using System.Windows.Forms;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// The list of the data imports made into the Roadsoft database. Which table held the history and how the form
    /// showed it is lost: opening it raises.
    /// </summary>
    public class ImportHistoryForm : Form
    {
        public ImportHistoryForm()
        {
            throw new NotSupportedException("ImportHistoryForm is lost.");
        }
    }
}
