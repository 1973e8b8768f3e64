/*
 * Shows a dialog that exports culvert asset management plan data to a CSV file. Export asks for
 * the target path, then runs the stored procedure dbo.CULVERTAMPData inside a
 * LongProcessRunnerForm and writes its rows as comma-separated text. It confirms the file location
 * and closes the form only once the whole export has completed. Exceptions raised in either
 * handler are shown through CommonUtils.DisplayException rather than rethrown.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DALRINOR.Common.WinForms;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.TalvaDor.Properties;

namespace VELVATEC.Roadsoft.TalvaDor
{
    public partial class CulvertAMPDataExportForm : RSLDCBaseForm
    {
        private enum CRATables
        {
            SurfTypeFedAid,
            SurfTypeNonFedAid,
            PASERRatingBySurfFedAid,
            PASERRatingBySurfNonFedAid,
            IBRRatingBySurfFedAid,
            IBRRatingBySurfNonFedAid
        }

        public CulvertAMPDataExportForm()
        {
            InitializeComponent();
            this._ExportButton.Image = Resources.Export;
            this._CancelButton.Image = Shared.Properties.Resources.cancel;
            // Escape triggers Cancel and Enter triggers Export.
            this.CancelButton = this._CancelButton;
            this.AcceptButton = this._ExportButton;
            
            // increase font a bit
			this.IncreaseDecreaseDefaultFont = 2;
        }

        private void _ExportButton_Click(object sender, EventArgs e)
        {
            try
            {
                string outputFileName = "CulvertAMPExport.csv";

                using (SaveFileDialog sfd = new SaveFileDialog())
                {
                    // The filter uses the literal file name as its pattern, so the dialog lists
                    // only files with exactly that name.
                    sfd.Filter = outputFileName + "|" + outputFileName;
                    sfd.FileName = outputFileName;
                    sfd.OverwritePrompt = true;
                    DialogResult dr = sfd.ShowDialog(this);

                    // Only Cancel aborts. Any other result carries on with the chosen path.
                    if (dr == DialogResult.Cancel)
                    {
                        return;
                    }

                    outputFileName = sfd.FileName;                    
                }

				// Set to true only on the last line of the background work. If the query or the
				// write does not complete, no message is shown and the form stays open.
				bool allGood = false;
				
                // this does not need to be asynch, but we should not hang the UI either
                using (LongProcessRunnerForm lprf = new LongProcessRunnerForm(
                	() => {
		                // create the data table                    
                    	DataTable results = Procs.GetDataTable(
                    		CoreUtils.GlobalUserInfo.ConnectionInfo, 
                    		"dbo.CULVERTAMPData",
                    		120,
                    		null
                    		);

		                // write the output                    
		                VELVATEC.Roadsoft.Core.CoreUtils.ExportDataTableToTxtCsvColumn(results, outputFileName, ",", "csv", true);
                    	allGood = true;
                    },
                    "Exporting Culvert AMP data..."
                ))
                {
                    // A wait cursor is shown while the modal progress dialog runs the work, then
                    // restored afterwards.
                    this.Cursor = Cursors.WaitCursor;
                    lprf.ShowDialog(this);
                    this.Cursor = Cursors.Default;
                }
                
				if (allGood)
				{
		            MessageBox.Show(this, "Your file can be found in " + outputFileName + ".", "Culvert AMP Data Export", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					this.Close();
				}
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Closes the form without exporting.
        /// </summary>
        private void _CancelButton_Click(object sender, EventArgs e)
        {
            try
            {
				this.Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
    }
}
