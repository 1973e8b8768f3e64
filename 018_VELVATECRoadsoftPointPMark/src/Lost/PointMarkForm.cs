using System;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.PointPMark
{
    /// <summary>
    /// The module's point marking pane, as the dock parent uses it: it follows the data manager's
    /// current marking, tells whether that marking has unsaved changes and asks to save them. The
    /// pane's own fields and buttons are lost; the events that they raised (PointMarkUpdated after
    /// a save, EditPoint, PrintPointMarkRequested) stay for the dock parent to subscribe to.
    /// </summary>
    internal class PointMarkForm : RSLDCBaseDockableForm
    {
        private readonly PointMarkDataManager _DataManager;

        public PointMarkForm(PointMarkDataManager dataManager, ViewManager viewManager)
        {
            _DataManager = dataManager;
            Text = "Point Pavement Marking";
        }

        public event UpdatePointMarkEventHandler PointMarkUpdated;

        public event EventHandler EditPoint;

        public event PrintPointMarkRequestedEventHandler PrintPointMarkRequested;

        /// <summary>Whether the current marking has changes not yet saved.</summary>
        public bool NeedsSaveIndicator
        {
            get { return _DataManager.CurrentPointMark != null && _DataManager.CurrentPointMark.IsDirty; }
        }

        /// <summary>
        /// Prompts to save only when the current marking is dirty. Answering No leaves the edits in
        /// memory; they are replaced when the next marking is loaded.
        /// </summary>
        public void CheckForChanges()
        {
            if (NeedsSaveIndicator)
            {
                if (MessageBox.Show(this, "Save changes?  (If you say no, changes will be discarded.)", "Unsaved Point Marking Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    _DataManager.CurrentPointMark.Save();
                    _DataManager.CurrentPointMark.IsDirty = false;
                    PointMarkUpdated?.Invoke(new UpdatePointMarkEventArgs(_DataManager.CurrentPointMark));
                }
            }
        }
    }
}
