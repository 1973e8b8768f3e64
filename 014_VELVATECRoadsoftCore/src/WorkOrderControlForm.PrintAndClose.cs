/*
 * Prints sign or traffic signal work orders in compact form and handles how the form closes. Each
 * print method runs the WorkOrderControl_PrintCompact procedure with its layer type name. It then
 * shows the returned DataSet in a modal report preview built from a .flxr file under the reports
 * path. When the form closes, whether by Escape or any other way, it detaches its handlers from
 * the view manager's current view.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;


using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.ExceptionHandling.WinForms;
using DALRINOR.Entity;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Tatuk;
using DALRINOR.Entity.View.WinForms;
using VELVATEC.Roadsoft.Core.Forms;

namespace VELVATEC.Roadsoft.Core {
    /// <summary>
    /// Allows for the input of a temporary, Work Order-relevant, control.
    /// Allows for the creation of a full work order for
    /// routine maintenance or reset.
    /// Exports that work order to a report with all details.
    /// </summary>
    public partial class WorkOrderControlForm : RSLDCBaseForm {

        private void SendSelectedSignsToCompactPrintPreviewForm(SqlConnection connection) {
            // The same layer type name fills both values passed to the procedure.
            string[] objParamVals =
                new string[] {
                    RoadsoftLayerType.Sign.ToString(),
                    RoadsoftLayerType.Sign.ToString()
                };
            DataSet objDS = DALUtils.Procs.GetDataSet(connection, "WorkOrderControl_PrintCompact",
                2, objParamVals);
            string strReportPath = Path.Combine(CoreUtils.ReportsPath, "Sign.flxr");
            // The first table name repeats the data member passed to the preview below.
            string[] strTableNames = new string[] { "SignWorkOrderCompact", "WorkOrderDetails" };
            // The using block disposes the preview once the modal dialog, owned by this form,
            // returns.
            using (ReportPreviewForm frmRep =
                new ReportPreviewForm(strReportPath, "SignWorkOrderCompact", objDS, null, strTableNames))
                frmRep.ShowDialog(this);
        }
        private void SendSelectedSignalsToCompactPrintPreviewForm(SqlConnection connection) {
            string[] objParamVals =
                new string[] {
                    RoadsoftLayerType.TrafficSignal.ToString(),
                    RoadsoftLayerType.TrafficSignal.ToString()
                };
            DataSet objDS = DALUtils.Procs.GetDataSet(connection, "WorkOrderControl_PrintCompact",
                2, objParamVals);
            string strReportPath = Path.Combine(CoreUtils.ReportsPath, "TrafficSignal.flxr");
            string[] strTableNames = new string[] { "SignalWorkOrderCompact", "WorkOrderDetails" };
            using (ReportPreviewForm frmRep =
                new ReportPreviewForm(strReportPath, "SignalWorkOrderCompact", objDS, null, strTableNames))
                frmRep.ShowDialog(this);
        }

        private void WorkOrderControlForm_KeyUp(object sender, KeyEventArgs e) {
            // An Escape press that a control has already handled leaves the form open.
            if (!e.Handled && e.KeyCode == Keys.Escape) Close();
        }

        private void WorkOrderControlForm_FormClosing(object sender, FormClosingEventArgs e) {
            // Removing these handlers stops the current view and its active layer from calling
            // into, and holding a reference to, the closed form.
            _ViewManager.CurrentView.ActiveLayer.SelectionChanged -= new EventHandler(ActiveLayer_SelectionChanged);
            _ViewManager.CurrentView.ActiveLayerChanged -= CurrentView_ActiveLayerChanged;
        }

        #region Base Form Code

        protected override void Dispose(bool disposing) {
            // Designer-created components are released only on explicit disposal, not on the
            // finalizer path.
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        #endregion Base Form Code

    }
}
