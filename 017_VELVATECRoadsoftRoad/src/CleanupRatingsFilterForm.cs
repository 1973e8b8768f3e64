/*
 * Lets the user pick a saved filter and a curve fit threshold, then opens a CleanupRatingsForm
 * with them once rating history exists. Run first counts ROAD_History rows, then calls
 * PopulateFilter_LegacySync on the shared FilterBuilder before showing the child dialog. When the
 * form closes it deletes FILTER_LegacySyncCriteria rows and then FILTER_LegacySync rows that match
 * the road layer and the current session ID.
 */
using System;
using System.Windows.Forms;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Road.Properties;

namespace VELVATEC.Roadsoft.Road
{
    public partial class CleanupRatingsFilterForm : RSLDCBaseForm
    {
        protected RoadModuleManager _RoadModuleManager;

        private FilterBuilder _FilterBuilder;

        /// <summary>
        /// Set to Road in the constructor; its short value is the LayerID used by both deletes in
        /// the close handler.
        /// </summary>
        protected RoadsoftLayerType _RSLayerType;
        /// <summary>
        /// Stays 0 until a filter is chosen in the picker, so Run without a selection passes 0
        /// together with the placeholder text "{Select filter} --&gt;" from the name box.
        /// </summary>
        private short _FilterID;

        internal CleanupRatingsFilterForm(RoadModuleManager roadModuleManager, FilterBuilder filterBuilder)
        {
            InitializeComponent();

            // load our images
            _SelectFilterButton.Image = Resources.Apply_Filter;
            _Cancel.Image = Shared.Properties.Resources.cancel;
            _Run.Image = Resources.apply;

            _RoadModuleManager = roadModuleManager;
            _FilterBuilder = filterBuilder;

            _RSLayerType = RoadsoftLayerType.Road;
        }

        private void CleanupRatingsFilterForm_Load(object sender, EventArgs e)
        {

        }

        private void _Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Setting DialogResult before Close lets a caller that used ShowDialog read Cancel
                // as the result.
                DialogResult = DialogResult.Cancel;
                Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _Run_Click(object sender, EventArgs e)
        {
            try
            {
                var rowcnt =
                    DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo,
                        "Select Count(*) as rowcnt from ROAD_History ");
                        
                // A null or DBNull scalar, or a count of 0, stops here before the legacy sync call
                // and the child dialog; for example, an empty history table returns 0 and only the
                // message is shown.
                if (rowcnt == null || rowcnt == DBNull.Value || Convert.ToInt32(rowcnt) == default(int))
                {
                    MessageBox.Show(this, "No rating history found.", "No Rating History", MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    return;
                }

                _FilterBuilder.PopulateFilter_LegacySync();

                // The threshold is the up-down value truncated to int; the designer sets minimum
                // 20, arrow step 5 and start value 100. The using block disposes the child form
                // once its modal dialog returns.
                using (CleanupRatingsForm cleanupRatingsForm = new CleanupRatingsForm(_RoadModuleManager, _FilterID, _FilterNameTextBox.Text, (int)_CurveFitNumericUpDown.Value))
                    cleanupRatingsForm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void CleanupRatingsFilterForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // One session string keys both deletes, so only rows for this session on the road
                // layer are removed.
                string sessionIDSTring = CoreUtils.GlobalUserInfo.GetSessionIDString();

                //remove any remaining legacy sync records for this user
                DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo,
                    @"DELETE FROM dbo.FILTER_LegacySyncCriteria WHERE [LayerID]=@layerID AND [UserSessionID]=@sessionID;",
                    "@layerID", (short)_RSLayerType, "@sessionID", sessionIDSTring);

                //remove any remaining legacy sync records for this user
                DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo,
                    @"DELETE FROM dbo.FILTER_LegacySync WHERE [LayerID]=@layerID AND [UserSessionID]=@sessionID;",
                    "@layerID", (short)_RSLayerType, "@sessionID", sessionIDSTring);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SelectFilterButton_Click(object sender, EventArgs e)
        {
            try
            {
                short filterID;
                string filterName;


                // When the picker returns false, the earlier ID and name stay unchanged.
                if (FilterListForm.GetFilterIDAndName(_FilterBuilder, out filterID, out filterName))
                {
                    _FilterID = filterID;
                    _FilterNameTextBox.Text = filterName;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
    }
}
