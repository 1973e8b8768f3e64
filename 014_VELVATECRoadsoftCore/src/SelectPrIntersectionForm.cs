using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.OM;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.TSQL.PCL;

using DALRINOR.WinForms.Controls;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Form used to select a <see cref="RoadPath"/> and an intersection along it.
    /// </summary>
    public sealed partial class SelectPrIntersectionForm : RSLDCBaseForm
    {
        #region Fields

        private RoadPath _CurrentPath;
        private DataTable _IntTable;

        private readonly IRoadPathDAL _DAL;
        private readonly IRoadPathUserAccessLayer _UserAccessLayer;

        #endregion
        #region Nested Classes

        /// <summary>
        /// Handles the values for an intersection.
        /// </summary>
        public class IntersectionSelection
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="IntersectionSelection"/> class.
            /// </summary>
            /// <param name="mp">The mp, where the intersection occurs.</param>
            /// <param name="rp">The road path, that the intersection lies along.</param>
            /// <param name="iName">The name of the intersection.</param>
            /// <param name="pID">The point ID of the intersection.</param>
            public IntersectionSelection(decimal mp, RoadPath rp, string iName, string pID)
            {
                MP = mp;
                RoadPath = rp;
                IntersectionName = iName;
                PointID = pID;
            }

            /// <summary>
            /// Gets the mp, where the intersection occurs.
            /// </summary>
            /// <value>The mp.</value>
            public decimal MP { get; private set; }

            /// <summary>
            /// Gets the road path, that the intersection lies along.
            /// </summary>
            /// <value>The road path.</value>
            public RoadPath RoadPath { get; private set; }

            /// <summary>
            /// Gets the name of the intersection.
            /// </summary>
            /// <value>The name.</value>
            public string IntersectionName { get; private set; }

            /// <summary>
            /// Gets the point ID of the intersection.
            /// </summary>
            /// <value>The point ID.</value>
            public string PointID { get; private set; }
        }

        #endregion
        #region Public Member Methods And Functions

        /// <summary>
        /// Gets a <see cref="RoadPath"/> and intersection along it from the user.
        /// </summary>
        /// <param name="startPR">The starting <see cref="RoadPath"/>, which the user will select the intersection from.</param>
        /// <param name="hostingWindow">Window that will be the parent window.</param>
        /// <returns>
        /// An object array of the road path and intersection along it.<br/>
        /// Contains:
        /// <list type="bullet">
        /// <item>A <see cref="PR"/> or <see cref="ControlSection"/> depending on settings. [0]</item>
        /// <item>The Milepoint [1]</item>
        /// <item>The Intersection Name [2]</item>
        /// <item>The Point ID [3]</item>
        /// </list>
        /// </returns>
        public static object[] GetPrIntersection(PR startPR, IWin32Window hostingWindow)
        {
            // Stays null unless the user accepts with OK, so a null result means the dialog was
            // cancelled or closed.
            var res = (object[])null;
            var prDAL = new PRDAL(CoreUtils.GlobalUserInfo.ConnectionInfo);
            var prUAL = new PRUAL();

            using (var frm = new SelectPrIntersectionForm(startPR, prDAL, prUAL))
            {
                if (frm.ShowDialog(hostingWindow) == DialogResult.OK)
                {
                    // OK is only accepted when CurrentRow is bound to a DataRowView, so the null
                    // check below is a fallback that leaves the three text values empty.
                    var dataRowView = frm._IntersectionsGrid.CurrentRow.DataBoundItem as DataRowView;

                    var mp = string.Empty;
                    var intName = string.Empty;
                    var pID = string.Empty;
                    if (dataRowView != null)
                    {
                        // The milepoint goes back as the cell's string form, not a decimal;
                        // callers read index 1 as text.
                        mp = dataRowView["MP"].ToString();
                        intName = dataRowView["IntName"].ToSafeString();
                        pID = dataRowView["PtID"].ToSafeString();
                    }
                    // Element order is the documented contract: path, milepoint, intersection
                    // name, point ID.
                    res = new object[] { frm._CurrentPath, mp, intName, pID };
                }
            }
            return res;
        }

        /// <summary>
        /// Gets a <see cref="RoadPath"/> and intersection along it from the user.
        /// </summary>
        /// <param name="startPR">The starting <see cref="RoadPath"/>, which the user will select the intersection from.</param>
        /// <returns>
        /// An object array of the road path and intersection along it.<br/>
        /// Contains:
        /// <list type="bullet">
        /// <item>A <see cref="PR"/> or <see cref="ControlSection"/> depending on settings. [0]</item>
        /// <item>The Milepoint [1]</item>
        /// <item>The Intersection Name [2]</item>
        /// <item>The Point ID [3]</item>
        /// </list>
        /// </returns>
        public static object[] GetPrIntersection(PR startPR)
        {
            // A null owner lets ShowDialog use the active window as the parent.
            return GetPrIntersection(startPR, null);
        }

        /// <summary>
        /// Gets a <see cref="RoadPath"/> and intersection along it from the user.
        /// </summary>
        /// <returns>
        /// An object array of the road path and intersection along it.<br/>
        /// Contains:
        /// <list type="bullet">
        /// <item>A <see cref="PR"/> or <see cref="ControlSection"/> depending on settings. [0]</item>
        /// <item>The Milepoint [1]</item>
        /// <item>The Intersection Name [2]</item>
        /// <item>The Point ID [3]</item>
        /// </list>
        /// </returns>
        public static object[] GetPrIntersection()
        {
            return GetPrIntersection(null, null);
        }

        /// <summary>
        /// Gets a <see cref="RoadPath"/> and intersection along it from the user.
        /// </summary>
        /// <param name="hostingWindow">Window that will be the parent window.</param>
        /// <returns>
        /// An object array of the road path and intersection along it.<br/>
        /// Contains:
        /// <list type="bullet">
        /// <item>A <see cref="PR"/> or <see cref="ControlSection"/> depending on settings. [0]</item>
        /// <item>The Milepoint [1]</item>
        /// <item>The Intersection Name [2]</item>
        /// <item>The Point ID [3]</item>
        /// </list>
        /// </returns>
        public static object[] GetPrIntersection(IWin32Window hostingWindow)
        {
            return GetPrIntersection(null, hostingWindow);
        }

        /// <summary>
        /// Gets the control section intersection from the user.
        /// </summary>
        /// <returns></returns>
        public static IntersectionSelection GetCSIntersection()
        {
            // Zero is below the constructor's "Number > 0" test, so no path is preselected and the
            // form prompts on load.
            return GetCSIntersection(0);
        }

        /// <summary>
        /// Gets the control section intersection from the user.
        /// </summary>
        /// <param name="startCS">The starting control section.</param>
        /// <returns></returns>
        public static IntersectionSelection GetCSIntersection(int startCS)
        {
            return GetCSIntersection(startCS, null);
        }

        /// <summary>
        /// Gets the control section intersection from the user.
        /// </summary>
        /// <param name="hostingWindow">The hosting window.</param>
        /// <returns></returns>
        public static IntersectionSelection GetCSIntersection(IWin32Window hostingWindow)
        {
            return GetCSIntersection(0, hostingWindow);
        }

        /// <summary>
        /// Gets the control section intersection from the user.
        /// </summary>
        /// <param name="startCS">The starting control section.</param>
        /// <param name="hostingWindow">The hosting window.</param>
        /// <returns></returns>
        public static IntersectionSelection GetCSIntersection(int startCS, IWin32Window hostingWindow)
        {
            IntersectionSelection res = null;
            var controlSectionDAL = new ControlSectionDAL(CoreUtils.GlobalUserInfo.ConnectionInfo);

            // The starting control section is looked up before the form exists, so a lookup
            // failure throws to the caller rather than being shown in the form.
            using (var frm = new SelectPrIntersectionForm(controlSectionDAL.GetControlSection(startCS), controlSectionDAL, new ControlSectionUAL()))
            {
                if (frm.ShowDialog(hostingWindow) == DialogResult.OK)
                {
                    var dataRowView = frm._IntersectionsGrid.CurrentRow.DataBoundItem as DataRowView;

                    var intName = string.Empty;
                    var pID = string.Empty;
                    var prNo = 0;
                    // Minus one marks "no milepoint read" and is only returned if the row has no
                    // DataRowView.
                    var selMP = -1m;
                    if (dataRowView != null)
                    {
                        // decimal.Parse uses the current culture and throws on a null or empty MP,
                        // unlike the name and point ID, which go through ToSafeString.
                        selMP = decimal.Parse(dataRowView["MP"].ToString());
                        intName = dataRowView["IntName"].ToSafeString();
                        pID = dataRowView["PtID"].ToSafeString();
                        // An unparsable or missing PRNo leaves prNo at zero, which then differs
                        // from the path's number and produces a PR of zero.
                        int.TryParse(dataRowView["PRNo"].ToSafeString(), out prNo);
                    }
                    // The result always carries a PR, even though the dialog browsed by control
                    // section; a row's own PRNo takes priority when it differs.
                    var selPath = new PR(frm._CurrentPath.PRNo);
                    if (frm._CurrentPath.PRNo != prNo)
                    {
                        selPath = new PR(prNo);
                    }

                    res = new IntersectionSelection(selMP, selPath, intName, pID);
                }
            }
            return res;
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectPrIntersectionForm"/> class.
        /// </summary>
        /// <param name="startPath">The start PR.</param>
        /// <param name="dal">The DAL.</param>
        /// <param name="ual">The UAL.</param>
        private SelectPrIntersectionForm(RoadPath startPath, IRoadPathDAL dal, IRoadPathUserAccessLayer ual)
        {
            InitializeComponent();

            // Button images are set here rather than in the designer, which keeps the shared
            // resource references out of generated code.
            _FindPathButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.find;
            _OKButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
            _CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;

            _DAL = dal;
            _UserAccessLayer = ual;

            // Only the two designer columns bound to MP and IntName are shown; other table columns
            // such as PtID and PRNo stay hidden but readable from the row.
            _IntersectionsGrid.AutoGenerateColumns = false;
            _IntersectionsGrid.SetDataGridViewDefaults();

            // A path with Number zero or below is treated as no starting path, so Form_Load
            // prompts the user to pick one.
            if (startPath != null && startPath.Number > 0)
            {
                _CurrentPath = startPath;
            }

            // Placeholder text until a path is chosen; it is replaced by the path's own text once
            // one is loaded.
            _PathTextBox.Text = "Select " + _UserAccessLayer.PathTypeName + "/Intersection";
            _LabelSelectedPath.Text = "Selected " + _UserAccessLayer.PathTypeName + ":";
            Text = "Select " + _UserAccessLayer.PathTypeName + "/Intersection";
        }

        /// <summary>
        /// Handles the Click event of the _FindPathButton control.
        /// It gets the <see cref="RoadPath"/> selected by the user.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _FindPathButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens a separate picker dialog; a null return means the user cancelled it, and
                // the current path and grid are left unchanged.
                var selectedPath = _UserAccessLayer.GetRoadPath();
                if (selectedPath == null)
                {
                    // User didn't pick anything
                    return;
                }

                _CurrentPath = selectedPath;

                // Display Current RoadPath
                _PathTextBox.Text = _CurrentPath.ToString();

                // The grid is reloaded only after the text box shows the new path, so a failed
                // load still leaves the chosen path displayed.
                LoadIntersectionsForCurrentPath();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Handles the Load event of the Form control.
        /// It loads the intersections of the starting path or prompts the user to select a path.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Form_Load(object sender, EventArgs e)
        {
            try
            {
                // EmptyPath is compared by reference against the path's own empty instance; either
                // case falls through to the picker.
                if (_CurrentPath != null && _CurrentPath != _CurrentPath.EmptyPath)
                {
                    // Display Current RoadPath
                    _PathTextBox.Text = _CurrentPath.ToString();
                    LoadIntersectionsForCurrentPath();
                }
                else
                {
                    // Prompt User to select a PR
                    _FindPathButton_Click(null, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Handles the Click event of the _OKButton control.
        /// It accepts the selection.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _OKButton_Click(object sender, EventArgs e)
        {
            try
            {
                // These checks guard the static callers, which read CurrentRow.DataBoundItem right
                // after an OK result.
                if (_CurrentPath == null)
                {
                    MessageBox.Show(this, "You must select a " + _UserAccessLayer.PathTypeName + ".", "Select " + _UserAccessLayer.PathTypeName + "/Intersection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (_IntersectionsGrid.CurrentRow == null)
                {
                    MessageBox.Show(this, "You must select an intersection.", "Select " + _UserAccessLayer.PathTypeName + "/Intersection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Also reached on grid double-click, where CurrentRow may be set but not bound to
                // a data row.
                if ((_IntersectionsGrid.CurrentRow.DataBoundItem as DataRowView) == null)
                {
                    MessageBox.Show(this, "You must select an intersection.", "Select " + _UserAccessLayer.PathTypeName + "/Intersection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Setting DialogResult to OK is what the static callers test; Close then ends
                // ShowDialog.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Loads the intersections for current path.
        /// </summary>
        private void LoadIntersectionsForCurrentPath()
        {
            // The source is cleared first so that an empty result leaves the grid blank instead of
            // showing the previous path's rows.
            _IntersectionsGrid.DataSource = null;
            _IntTable = _DAL.GetIntersections(_CurrentPath);
            // With no rows the grid stays unbound, so OK reports that no intersection is selected.
            if (_IntTable.Rows.Count == 0)
            {
                return;
            }
            _IntersectionsGrid.DataSource = _IntTable;
        }

        #endregion
    }
}
