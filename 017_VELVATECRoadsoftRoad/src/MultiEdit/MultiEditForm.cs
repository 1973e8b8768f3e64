/*
 * Runs a Windows Forms dialog that applies one set of edited values to many road segments at once,
 * grouped into topics such as inventory, shoulders, traffic, surface and design. A topic bar link
 * calls PopulateData(TopicLinks), which replaces _CurrentMultiEdit with a new editor object; that
 * editor binds itself to the property grid and fills the segment grid, and the PR combo box
 * filters the grid to one PR or to all selected segments. When the editor raises PropertyChanged,
 * the form highlights the matching grid columns and turns the Apply button bold and red. The bold
 * font is the form's own unsaved-changes flag, and the highlight colour is what BuildMsg later
 * reads to list the pending updates. Save validates through the editor, asks the user to confirm,
 * runs the editor's save behind a progress dialog, reloads the topic and tells the active map
 * layer which segments changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Command;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Common.DB.SharedUtils;
using VisualHint.SmartPropertyGrid;

using VELVATEC.Roadsoft.Road.OM;
using DALRINOR.Common.Utils;

using VELVATEC.Roadsoft.Shared;
using Skybound.VisualTips;
using Skybound.VisualTips.Rendering;
using DALRINOR.WinForms.Controls;
using DALRINOR.ExceptionHandling.WinForms;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.WinForms;
using DALRINOR.Common.PCL;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Common.DB.CommonEntities.GenericDALManagers;
using VELVATEC.Common.DB.DALUtils;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;


namespace VELVATEC.Roadsoft.Road.MultiEdit
{
    /// <summary>
    /// The form owns a single editor at a time in _CurrentMultiEdit and rewires the editor's events
    /// whenever the topic changes. Nearly every method here reads either that editor or the PR
    /// combo's selected item, so both must be set before grid population runs.
    /// </summary>
    public class MultiEditForm : RSLDCBaseForm
    {
        /// <summary>
        /// Each value is stored as the Tag of a topic bar link and cast back in
        /// _TopicBar_LinkClick, so each link's Tag must hold one of these values. Because Inventory
        /// is 0, it is also the value _CurrentTopicLink holds before any topic has loaded.
        /// </summary>
        private enum TopicLinks
        {
            Inventory = 0,
            Alias,
            Restriction,
            CurbGutter,
            Shoulder,
            TrafficVolume,
            ADT,
            AADT,
            Generic,
            SurfaceType,
            SurfaceRating,
            Treatment,
            OtherRatings,
            ScheduledMaintenance,
            Design,
            RoutineMaintenance,
            IBR,
            IBRSturcturePreset,
            Framework
        }

        /// <summary>
        /// The editor for the active topic. It is replaced on every topic switch, and its
        /// PropertyChanged, ScheduledMaintenanceDeleted and property grid events are detached from
        /// the previous instance in PopulateData(TopicLinks).
        /// </summary>
        MultiEditBase _CurrentMultiEdit;
        /// <summary>
        /// The PR number to preselect in the combo box. A value of 0 selects the "ALL Selected
        /// Segments" entry.
        /// </summary>
        private readonly int _CurrentPRNo;

        /// <summary>
        /// Selects which column-highlighting handler _CurrentMultiEdit_PropertyChanged dispatches
        /// to, and which topic Save reloads afterwards.
        /// </summary>
        TopicLinks _CurrentTopicLink;
        readonly ViewManager _ViewManager;

        /// <summary>
        /// A single tip instance that is reused for each IBR "cannot edit" message;
        /// DisplayVisualTip overwrites its text and title on every call.
        /// </summary>
        private readonly VisualTip _VisualTip = new VisualTip();
        private readonly VisualTipProvider _VisualTipProvider = new VisualTipProvider();
        /// <summary>
        /// Set to true while PopulatePRgrid rebuilds the grid, so that
        /// _DesignMultiEdit_PropertyChanged ignores change events raised during loading and doesn't
        /// highlight columns the user never edited.
        /// </summary>
        private bool _loading;

        private IContainer components;
        private ImageList _ImageList;
        private TableLayoutPanel _TableLayoutPanel;
        private Panel _Divider;
        private Label _LabelPR;
        private ComboBox _PRComboBox;
        private DataGridView _Grid;
        private ToolTip _Tooltip;
        private VisualHint.SmartPropertyGrid.PropertyGrid _PropertyGrid;
        private C1TopicBar _TopicBar;
        private TableLayoutPanel tableLayoutPanel1;
        private Button _CancelButton;
        private Button _SaveButton;

        /// <summary>
        /// Builds the controls, applies the grid and property grid styles, sets up the tip renderer
        /// and shrinks the form to fit the screen. Data loading is left to the Load and Shown
        /// handlers.
        /// </summary>
        public MultiEditForm(ViewManager viewManager, int currentPR)
        {
            InitializeComponent();


            _CancelButton.Image = Shared.Properties.Resources.cancel;
            _SaveButton.Image = Shared.Properties.Resources.disk;

            _PropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            _Grid.SetDataGridViewDefaults();

            _ViewManager = viewManager;
            _CurrentPRNo = currentPR;


            // The Office renderer with no background effect gives the IBR warning tips their look;
            // the provider below is the one that displays them.
            VisualTipOfficeRenderer renderer = new VisualTipOfficeRenderer
            {
                Preset =  VisualTipOfficePreset.XPSilver,
                BackgroundEffect = VisualTipOfficeBackgroundEffect.None,
            };
            
            _VisualTipProvider.Renderer = renderer;
            // With MultipleTips set, the provider can show a tip over the property grid even
            // though no per-control tip was registered beforehand.
            _VisualTipProvider.DisplayMode = VisualTipDisplayMode.MultipleTips;
            _VisualTip.TitleImage = Shared.Properties.Resources.cancel;

            // When the designed height exceeds the screen's working area, the form is cut to 90%
            // of that area. For example, a 700-pixel working area gives Convert.ToInt32(630.0) =
            // 630.
            var height = Screen.GetWorkingArea(this).Height;
            if (Height > height)
            {
                Height = Convert.ToInt32(height * .9);
            }
        }

        /// <summary>
        /// Chains to the main constructor with PR 0, so no PR is preselected and the combo opens on
        /// "ALL Selected Segments".
        /// </summary>
        public MultiEditForm(ViewManager viewManager) : this (viewManager, 0) { }

        /// <summary>
        /// Re-applies the PR filter to the grid's existing binding source without rebuilding it.
        /// Save calls this after reloading, so the grid shows the same PR as the combo.
        /// </summary>
        private void ApplyPRFilter()
        {
            var selectedPR = (PRForCombo)_PRComboBox.SelectedItem;

            // PRNo 0 is the "ALL" entry, so the filter is cleared. Any other PR filters rows by
            // that number; for example, PR 12 gives the filter "PRNo=12". The filter is applied
            // only when the grid is bound through a BindingSource.
            if (selectedPR.PRNo == 0)
            {
                var bindingSource = _Grid.DataSource as BindingSource;
                if (bindingSource != null)
                {
                    bindingSource.Filter = string.Empty;
                }
            }

            else
            {
                var bindingSource = _Grid.DataSource as BindingSource;
                if (bindingSource != null)
                {
                    bindingSource.Filter = "PRNo=" + selectedPR.PRNo;
                }
            }

            // The PR number and name columns are shown only for the "ALL" entry at index 0,
            // because with a single PR selected every row would repeat the same PR.
            _Grid.Columns["PRNo"].Visible = _PRComboBox.SelectedIndex == 0;
            _Grid.Columns["PRName"].Visible = _PRComboBox.SelectedIndex == 0;

            // The editor loads its values again after the filter has changed the visible rows, and
            // the property grid is then redrawn to show them.
            _CurrentMultiEdit.PreloadMultiEditValues();
            _PropertyGrid.Refresh();

            // Re-applying the filter clears the unsaved-changes flag, so a later topic switch
            // won't prompt to save.
            ToggleUnsavedChangesIndication(false);
        }

        /// <summary>
        /// Fills the image list and builds two topic pages, "Inventory" and "Surface". The Tag of
        /// each link carries the TopicLinks value that _TopicBar_LinkClick later casts back.
        /// </summary>
        private void BootstrapTopicBar()
        {
            // The icon size is set before any image is added, because changing an ImageList's
            // ImageSize clears the images it holds. At 144 DPI the size is 144 * 16 / 96 = 24,
            // giving 24x24 icons; at 96 DPI or below, the designer's 16x16 is kept.
            var dpi = this.DeviceDpi;
            if (dpi > 96)
            {
                _ImageList.ImageSize = new Size(dpi * 16 / 96, dpi * 16 / 96);
            }
            // The keys below are looked up with IndexOfKey when the links are built. A misspelt
            // key returns -1, and that link then has no icon.
            _ImageList.Images.Add("inventory", Road.Properties.Resources.inventory_icon);
            _ImageList.Images.Add("adt", Road.Properties.Resources.adt_icon);
            _ImageList.Images.Add("aadt", Road.Properties.Resources.aadt_icon);
            _ImageList.Images.Add("curb", Road.Properties.Resources.curb_icon);
            _ImageList.Images.Add("generic", Road.Properties.Resources.generic_icon);
            _ImageList.Images.Add("otherratings", Road.Properties.Resources.history_icon);
            _ImageList.Images.Add("surface", Road.Properties.Resources.road_icon);
            _ImageList.Images.Add("treatment", Road.Properties.Resources.treatment_icon);
            _ImageList.Images.Add("scheduledmaint", Road.Properties.Resources.scheduled_maint_icon);
            _ImageList.Images.Add("shoulder", Road.Properties.Resources.shoulder_icon);
            _ImageList.Images.Add("rating", Road.Properties.Resources.rating_icon);
            _ImageList.Images.Add("traffic", Road.Properties.Resources.traffic_icon);
            _ImageList.Images.Add("restriction", Road.Properties.Resources.restriction_icon);
            _ImageList.Images.Add("segmentname", Road.Properties.Resources.segmentName_icon);
            _ImageList.Images.Add("design", Road.Properties.Resources.design_icon);
            _ImageList.Images.Add("ibr", Road.Properties.Resources.rating_icon);
            _ImageList.Images.Add("ibrpreset", Road.Properties.Resources.rating_icon);

            // An image index of -1 gives the page header no icon; only the links carry icons.
            var page = new C1TopicPage("Inventory",
                         "Inventory data such as width, lanes, curb/gutter, etc.", -1, _ImageList);
            // The last constructor argument becomes the link's Tag, and that is the value that
            // decides which editor PopulateData(TopicLinks) creates.
            page.Links.Add(new C1TopicLink("Inventory",
                        "General inventory data such as width, lanes, restrictions, etc.", _ImageList.Images.IndexOfKey("inventory"),
                        TopicLinks.Inventory));
            
            page.Links.Add(new C1TopicLink("Segment Name",
                        "The default alias (segment name) for each segment.", _ImageList.Images.IndexOfKey("segmentname"),
                        TopicLinks.Alias));
            page.Links.Add(new C1TopicLink("Shoulders",
                        "Shoulder data", _ImageList.Images.IndexOfKey("shoulder"),
                        TopicLinks.Shoulder));
            page.Links.Add(new C1TopicLink("Curb & Gutter",
                        "Curb and Gutter data", _ImageList.Images.IndexOfKey("curb"),
                        TopicLinks.CurbGutter));
            page.Links.Add(new C1TopicLink("ADT",
                        "Average Daily Traffic data", _ImageList.Images.IndexOfKey("adt"),
                        TopicLinks.ADT));
            page.Links.Add(new C1TopicLink("AADT",
                        "Annual Average Daily Traffic data", _ImageList.Images.IndexOfKey("aadt"),
                        TopicLinks.AADT));
            page.Links.Add(new C1TopicLink("Restriction",
                        "Traffic Restriction data.", _ImageList.Images.IndexOfKey("restriction"),
                        TopicLinks.Restriction));
            page.Links.Add(new C1TopicLink("Traffic Volume",
                        "Traffic volumn design data", _ImageList.Images.IndexOfKey("traffic"),
                        TopicLinks.TrafficVolume));
            page.Links.Add(new C1TopicLink("User-Defined",
                        "User-defined field data", _ImageList.Images.IndexOfKey("generic"),
                        TopicLinks.Generic));
            // The Framework link is added only when the current framework is not the Renteno one,
            // so the Framework editor can't be reached there.
            if (!_ViewManager.CurrentFrameworkIsRenteno)
            {
                page.Links.Add(new C1TopicLink("Framework",
                            "Framework data", _ImageList.Images.IndexOfKey("surface"),
                            TopicLinks.Framework));
            }
            _TopicBar.Pages.Add(page);

            // The variable is reused for the second page; the first page was already added to the
            // topic bar above, so reusing it does not affect that page.
            page = new C1TopicPage("Surface",
                "Surface data such as surface type, ratings, treatments, etc.", -1, _ImageList);
            page.Links.Add(new C1TopicLink("Surface Type",
                "Surface type data", _ImageList.Images.IndexOfKey("surface"),
                TopicLinks.SurfaceType));
            page.Links.Add(new C1TopicLink("Surface Rating",
                "Surface rating data", _ImageList.Images.IndexOfKey("rating"),
                TopicLinks.SurfaceRating));
            page.Links.Add(new C1TopicLink("Treatment",
                "Treatment data", _ImageList.Images.IndexOfKey("treatment"),
                TopicLinks.Treatment));
            page.Links.Add(new C1TopicLink("Other Ratings",
                "Base, Drainage, and Ride rating data", _ImageList.Images.IndexOfKey("otherratings"),
                TopicLinks.OtherRatings));
            page.Links.Add(new C1TopicLink("Scheduled Maintenance",
                "Future scheduled maintenance data", _ImageList.Images.IndexOfKey("scheduledmaint"),
                TopicLinks.ScheduledMaintenance));
            page.Links.Add(new C1TopicLink("Design",
                "Surface design data", _ImageList.Images.IndexOfKey("design"),
                TopicLinks.Design));
            page.Links.Add(new C1TopicLink("Routine Maintenance",
                "Routine Maintenance Data", _ImageList.Images.IndexOfKey("scheduledmaint"),
                TopicLinks.RoutineMaintenance));
            page.Links.Add(new C1TopicLink("Inventory Based Rating",
                "Non-paved Inventory Based Rating data", _ImageList.Images.IndexOfKey("ibr"),
                TopicLinks.IBR));
            page.Links.Add(new C1TopicLink("IBR Structure Preset",
                "IBR structure presets for LDC collection", _ImageList.Images.IndexOfKey("ibrpreset"),
                TopicLinks.IBRSturcturePreset));
            _TopicBar.Pages.Add(page);


        }

        /// <summary>
        /// Builds the "Updates:" text that Save shows before applying changes, as lines of the form
        /// "Label =&gt; value". The method returns true in every case; Save uses only msg.
        /// </summary>
        private bool BuildMsg(out string msg)
        {
            msg = "";
            // The types are compared exactly, so an editor that derives from one of these types
            // matches none of the branches. Editors in this first list report every property that
            // has a value, whether or not it was edited.
            if (_CurrentMultiEdit.GetType() == typeof(ADT) ||
                _CurrentMultiEdit.GetType() == typeof(AADT) ||
                _CurrentMultiEdit.GetType() == typeof(RoutineMaintenanceMultiEdit) ||
                _CurrentMultiEdit.GetType() == typeof(ScheduledMaintenance) ||
                _CurrentMultiEdit.GetType() == typeof(SegmentName) ||
                _CurrentMultiEdit.GetType() == typeof(SurfaceRating) ||
                _CurrentMultiEdit.GetType() == typeof(OtherRating) ||
                _CurrentMultiEdit.GetType() == typeof(Treatment) ||
                _CurrentMultiEdit.GetType() == typeof(IBR) ||
                _CurrentMultiEdit.GetType() == typeof(IBR_Presets))
            {
                // Walks every property row in the order the grid displays it, from the first row
                // up to the grid's right bound.
                for (var member = _PropertyGrid.FirstProperty; member != _PropertyGrid.RightBound; member = member.MoveNext())
                {
                    if (member.Property.Value != null)
                    {
                        // For example, an ADT row labelled "Date" holding 5/1/2020 adds a new line
                        // reading "Date => 5/1/2020".
                        msg = msg + Environment.NewLine + member.Property.DisplayName.ToString() + " => " + member.Property.Value.DisplayString;
                    }
                }
            }
            // Curb and gutter rows use the same labels for both sides, so the side is tracked from
            // row order. Only rows whose grid column carries the highlight colour from
            // HighlightDataGridViewColumn are reported.
            if (_CurrentMultiEdit.GetType() == typeof(CurbGutter))
            {
                var msgLeft = true;
                var leftRight = "L";
                for (var member = _PropertyGrid.FirstProperty; member != _PropertyGrid.RightBound; member = member.MoveNext())
                {
                    // Rows before the "Right Curb and Gutter" row belong to the left side; from
                    // this row on, matching labels are checked against the R columns.
                    if (member.Property.DisplayName == "Right Curb and Gutter")
                    {
                        msgLeft = false;
                    }

                    if (member.Property.Value != null)
                    {
                        if (msgLeft && member.Property.DisplayName == "Type" && _Grid.Columns["TypeL"].DefaultCellStyle.BackColor == SystemColors.Info
                            || msgLeft && member.Property.DisplayName == "Curb Reveal" && _Grid.Columns["RevealL"].DefaultCellStyle.BackColor == SystemColors.Info
                            || msgLeft && member.Property.DisplayName == "Configuration" && _Grid.Columns["ConfigurationL"].DefaultCellStyle.BackColor == SystemColors.Info
                            || msgLeft && member.Property.DisplayName == "Year Built" && _Grid.Columns["YearBuiltL"].DefaultCellStyle.BackColor == SystemColors.Info
                            || msgLeft && member.Property.DisplayName == "Rating" && _Grid.Columns["RatingL"].DefaultCellStyle.BackColor == SystemColors.Info
                            || msgLeft && member.Property.DisplayName == "Rating Year" && _Grid.Columns["RatingYearL"].DefaultCellStyle.BackColor == SystemColors.Info
                            || !msgLeft && member.Property.DisplayName == "Type" && _Grid.Columns["TypeR"].DefaultCellStyle.BackColor == SystemColors.Info
                            || !msgLeft && member.Property.DisplayName == "Curb Reveal" && _Grid.Columns["RevealR"].DefaultCellStyle.BackColor == SystemColors.Info
                            || !msgLeft && member.Property.DisplayName == "Configuration" && _Grid.Columns["ConfigurationR"].DefaultCellStyle.BackColor == SystemColors.Info
                            || !msgLeft && member.Property.DisplayName == "Year Built" && _Grid.Columns["YearBuiltR"].DefaultCellStyle.BackColor == SystemColors.Info
                            || !msgLeft && member.Property.DisplayName == "Rating" && _Grid.Columns["RatingR"].DefaultCellStyle.BackColor == SystemColors.Info
                            || !msgLeft && member.Property.DisplayName == "Rating Year" && _Grid.Columns["RatingYearR"].DefaultCellStyle.BackColor == SystemColors.Info)
                        {
                            if (msgLeft)
                            {
                                leftRight = "Left ";
                            }
                            else
                            {
                                leftRight = "Right ";
                            }

                            // For example, an edited right-side "Type" row checks the TypeR column
                            // and adds "Right Type => value".
                            msg = msg + Environment.NewLine + leftRight + member.Property.DisplayName.ToString() + " => " + member.Property.Value.DisplayString;
                        }
                    }
                }
            }
            // Design rows repeat labels such as "Specification" and "Thickness (in.)" for each
            // layer, so designLevel is used to tell which layer a row belongs to.
            if (_CurrentMultiEdit.GetType() == typeof(Design))
            {
                // Starts at 1 for the wearing course and goes up by one at each section header.
                // This relies on the headers appearing in the order binder, leveling, base,
                // subbase, subgrade, giving levels 2 to 6; if a header were missing, every later
                // level would shift.
                var designLevel = 1;
                for (var member = _PropertyGrid.FirstProperty; member != _PropertyGrid.RightBound; member = member.MoveNext())
                {
                    if (member.Property.DisplayName == "Intermediate/Binder Course" ||
                        member.Property.DisplayName == "Leveling Course" ||
                        member.Property.DisplayName == "Base" ||
                        member.Property.DisplayName == "Subbase" ||
                        member.Property.DisplayName == "Subgrade")
                    {
                        designLevel++;
                    }
                    if (member.Property.Value != null)
                    {
                        // Each label and level pair maps to one grid column. For example,
                        // "Thickness (in.)" after the "Base" header is level 4 and is checked
                        // against BaseThickness. Labels that occur once, such as "ESAL
                        // (millions)", are matched at any level.
                        if ( designLevel == 1 && member.Property.DisplayName == "Specification" && _Grid.Columns["SurfaceSpecificationDesc"].DefaultCellStyle.BackColor == SystemColors.Info
                            || designLevel == 1 && member.Property.DisplayName == "Thickness (in.)" && _Grid.Columns["SurfaceThickness"].DefaultCellStyle.BackColor == SystemColors.Info
                            || designLevel == 1 && member.Property.DisplayName == "AC Type" && _Grid.Columns["WearingACTypeDesc"].DefaultCellStyle.BackColor == SystemColors.Info
                            || designLevel == 2 && member.Property.DisplayName == "Specification" && _Grid.Columns["IntermediateSpecificationDesc"].DefaultCellStyle.BackColor == SystemColors.Info
                            || designLevel == 2 && member.Property.DisplayName == "Thickness (in.)" && _Grid.Columns["IntermediateThickness"].DefaultCellStyle.BackColor == SystemColors.Info
                            || designLevel == 2 && member.Property.DisplayName == "AC Type" && _Grid.Columns["IntermediateACTypeDesc"].DefaultCellStyle.BackColor == SystemColors.Info
                            || designLevel == 3 && member.Property.DisplayName == "Specification" && _Grid.Columns["LevelingSpecificationDesc"].DefaultCellStyle.BackColor == SystemColors.Info
                            || designLevel == 3 && member.Property.DisplayName == "Thickness (in.)" && _Grid.Columns["LevelingThickness"].DefaultCellStyle.BackColor == SystemColors.Info
                            || designLevel == 3 && member.Property.DisplayName == "AC Type" && _Grid.Columns["LevelingACTypeDesc"].DefaultCellStyle.BackColor == SystemColors.Info
                            || member.Property.DisplayName == "Surface Spec Notes" && _Grid.Columns["SurfaceSpecificationNotes"].DefaultCellStyle.BackColor == SystemColors.Info
                            || designLevel == 3 && member.Property.DisplayName == "Geotextile" && _Grid.Columns["SurfaceGeotextile"].DefaultCellStyle.BackColor == SystemColors.Info
                            || designLevel == 4 && member.Property.DisplayName == "Material" && _Grid.Columns["BaseMaterialDesc"].DefaultCellStyle.BackColor == SystemColors.Info
                            || designLevel == 4 && member.Property.DisplayName == "Specification" && _Grid.Columns["BaseSpecificationDesc"].DefaultCellStyle.BackColor == SystemColors.Info
                            || designLevel == 4 && member.Property.DisplayName == "Thickness (in.)" && _Grid.Columns["BaseThickness"].DefaultCellStyle.BackColor == SystemColors.Info
                            || designLevel == 4 && member.Property.DisplayName == "Treatment" && _Grid.Columns["BaseTreatmentDesc"].DefaultCellStyle.BackColor == SystemColors.Info
                            || member.Property.DisplayName == "Base Spec Notes" && _Grid.Columns["BaseSpecificationNotes"].DefaultCellStyle.BackColor == SystemColors.Info
                            || designLevel == 4 && member.Property.DisplayName == "Geotextile" && _Grid.Columns["BaseGeotextile"].DefaultCellStyle.BackColor == SystemColors.Info
                            || designLevel == 5 && member.Property.DisplayName == "Material" && _Grid.Columns["SubBaseMaterialDesc"].DefaultCellStyle.BackColor == SystemColors.Info
                            || designLevel == 5 && member.Property.DisplayName == "Specification" && _Grid.Columns["SubBaseSpecificationDesc"].DefaultCellStyle.BackColor == SystemColors.Info
                            || designLevel == 5 && member.Property.DisplayName == "Thickness (in.)" && _Grid.Columns["SubBaseThickness"].DefaultCellStyle.BackColor == SystemColors.Info
                            || designLevel == 5 && member.Property.DisplayName == "Treatment" && _Grid.Columns["SubBaseTreatmentDesc"].DefaultCellStyle.BackColor == SystemColors.Info
                            || member.Property.DisplayName == "Subbase Spec Notes" && _Grid.Columns["SubBaseSpecificationNotes"].DefaultCellStyle.BackColor == SystemColors.Info
                            || designLevel == 5 && member.Property.DisplayName == "Geotextile" && _Grid.Columns["SubBaseGeotextile"].DefaultCellStyle.BackColor == SystemColors.Info
                            || member.Property.DisplayName == "Soil Class System" && _Grid.Columns["SubgradeSoilSystemDesc"].DefaultCellStyle.BackColor == SystemColors.Info
                            || member.Property.DisplayName == "Group Class" && _Grid.Columns["SubgradeGroupClassDesc"].DefaultCellStyle.BackColor == SystemColors.Info
                            || designLevel == 6 && member.Property.DisplayName == "Treatment" && _Grid.Columns["SubgradeTreatmentDesc"].DefaultCellStyle.BackColor == SystemColors.Info
                            || member.Property.DisplayName == "ESAL (millions)" && _Grid.Columns["ESAL"].DefaultCellStyle.BackColor == SystemColors.Info
                            || member.Property.DisplayName == "Total Struct No." && _Grid.Columns["TotalStructuralNo"].DefaultCellStyle.BackColor == SystemColors.Info
                            )
                        {
                            // Turns the level into a prefix. For example, a level 4 "Thickness
                            // (in.)" row produces "Base:  Thickness (in.) => 6".
                            var placeholder = "";
                            switch(designLevel)
                            {
                                case 1:
                                    placeholder = "Wearing:  ";
                                    break;
                                case 2:
                                    placeholder = "Binder:  ";
                                    break;
                                case 3:
                                    placeholder = "Leveling:  ";
                                    break;
                                case 4:
                                    placeholder = "Base:  ";
                                    break;
                                case 5:
                                    placeholder = "Subbase:  ";
                                    break;
                                case 6:
                                    placeholder = "Subgrade:  ";
                                    break;
                            }

                            // The surface notes row and the level 3 geotextile row are labelled as
                            // surface items, which overrides the "Leveling:  " prefix those rows
                            // would otherwise get.
                            if (member.Property.DisplayName == "Surface Spec Notes" || (member.Property.DisplayName == "Geotextile" && designLevel == 3))
                            {
                                placeholder = "Surface:  ";
                            }

                            // ESAL and structural number describe the whole design, so they get
                            // the "Design:  " prefix whatever level they appear at.
                            if (member.Property.DisplayName == "ESAL (millions)" || member.Property.DisplayName == "Total Struct No.")
                            {
                                placeholder = "Design:  ";
                            }

                            msg = msg + Environment.NewLine + placeholder + member.Property.DisplayName.ToString() + " => " + member.Property.Value.DisplayString;
                        }
                    }
                }
            }
            // Reports a framework row only when it has a value and its column is highlighted; each
            // label maps to a single column.
            if (_CurrentMultiEdit.GetType() == typeof(Framework))
            {
                for (var member = _PropertyGrid.FirstProperty; member != _PropertyGrid.RightBound; member = member.MoveNext())
                {
                    if (member.Property.Value != null)
                    {
                        if (   member.Property.DisplayName == "Function Class" && _Grid.Columns["NFC"].DefaultCellStyle.BackColor == SystemColors.Info
                            || member.Property.DisplayName == "Legal System" && _Grid.Columns["LegalSystem"].DefaultCellStyle.BackColor == SystemColors.Info
                            || member.Property.DisplayName == "Govt. Owner" && _Grid.Columns["GovernmentOwner"].DefaultCellStyle.BackColor == SystemColors.Info
                            || member.Property.DisplayName == "National Hwy System" && _Grid.Columns["NHS"].DefaultCellStyle.BackColor == SystemColors.Info
                            || member.Property.DisplayName == "Rural/Urban L" && _Grid.Columns["RU_L"].DefaultCellStyle.BackColor == SystemColors.Info
                            || member.Property.DisplayName == "Rural/Urban R" && _Grid.Columns["RU_R"].DefaultCellStyle.BackColor == SystemColors.Info)
                        {
                            msg = msg + Environment.NewLine + member.Property.DisplayName.ToString() + " => " + member.Property.Value.DisplayString;
                        }
                    }
                }
            }
            if (_CurrentMultiEdit.GetType() == typeof(Generic))
            {
                // i counts the field rows by position: the rows right under the category. The
                // "Add/Edit" and "Change Label..." links under each field are not counted. The
                // first field is checked against Generic1, the second against Generic2, and so on
                // up to Generic4.
                Byte i = 0;
                for (var member = _PropertyGrid.FirstProperty; member != _PropertyGrid.RightBound; member = member.MoveNext())
                {
                    if (member.Property.Value != null && member.Depth == 1)
                    {
                        i++;
                        // Only positions 1 to 4 have columns. A fifth depth-1 row with a value
                        // matches no condition and is not reported.
                        if ( i == 1 && _Grid.Columns["Generic1"].DefaultCellStyle.BackColor == SystemColors.Info
                            || i == 2 && _Grid.Columns["Generic2"].DefaultCellStyle.BackColor == SystemColors.Info
                            || i == 3 && _Grid.Columns["Generic3"].DefaultCellStyle.BackColor == SystemColors.Info
                            || i == 4 && _Grid.Columns["Generic4"].DefaultCellStyle.BackColor == SystemColors.Info)
                        {
                            msg = msg + Environment.NewLine + member.Property.DisplayName.ToString() + " => " + member.Property.Value.DisplayString;
                        }
                    }
                }
            }
            // Inventory labels map one-to-one to grid columns; a row is reported only if the
            // user's edit highlighted its column.
            if (_CurrentMultiEdit.GetType() == typeof(Inventory))
            {
                for (var member = _PropertyGrid.FirstProperty; member != _PropertyGrid.RightBound; member = member.MoveNext())
                {
                    if (member.Property.Value != null)
                    {
                        if ( member.Property.DisplayName == "City/Twp" && _Grid.Columns["CityTwp"].DefaultCellStyle.BackColor == SystemColors.Info
                            || member.Property.DisplayName == "Number of Lanes" && _Grid.Columns["Lanes"].DefaultCellStyle.BackColor == SystemColors.Info
                            || member.Property.DisplayName == "Num of Thru Lanes" && _Grid.Columns["ThruLanes"].DefaultCellStyle.BackColor == SystemColors.Info
                            || member.Property.DisplayName == "Surface Width (ft)" && _Grid.Columns["Width"].DefaultCellStyle.BackColor == SystemColors.Info
                            || member.Property.DisplayName == "Right of Way (ft)" && _Grid.Columns["RightOfWay"].DefaultCellStyle.BackColor == SystemColors.Info
                            || member.Property.DisplayName == "Maintained By" && _Grid.Columns["MaintainedBy"].DefaultCellStyle.BackColor == SystemColors.Info
                            || member.Property.DisplayName == "Travel Direction" && _Grid.Columns["DividedDirection"].DefaultCellStyle.BackColor == SystemColors.Info
                            || member.Property.DisplayName == "Access Control" && _Grid.Columns["AccessControl"].DefaultCellStyle.BackColor == SystemColors.Info
                            || member.Property.DisplayName == "Median Type" && _Grid.Columns["MedianType"].DefaultCellStyle.BackColor == SystemColors.Info
                            || member.Property.DisplayName == "Facility Type" && _Grid.Columns["FacilityType"].DefaultCellStyle.BackColor == SystemColors.Info
                            || member.Property.DisplayName == "Memo" && _Grid.Columns["Memo"].DefaultCellStyle.BackColor == SystemColors.Info)
                        {
                            msg = msg + Environment.NewLine + member.Property.DisplayName.ToString() + " => " + member.Property.Value.DisplayString;
                        }
                    }
                }
            }
            // The "Restriction Details" label is checked against the Memo column, which is the
            // column _RestrictionMultiEdit_PropertyChanged highlights for the Memo property.
            if (_CurrentMultiEdit.GetType() == typeof(Restriction))
            {
                for (var member = _PropertyGrid.FirstProperty; member != _PropertyGrid.RightBound; member = member.MoveNext())
                {
                    if (member.Property.Value != null)
                    {
                        if (   member.Property.DisplayName == "Restriction" && _Grid.Columns["RestrictTypeDesc"].DefaultCellStyle.BackColor == SystemColors.Info
                            || member.Property.DisplayName == "Restriction Details" && _Grid.Columns["Memo"].DefaultCellStyle.BackColor == SystemColors.Info)
                        {
                            msg = msg + Environment.NewLine + member.Property.DisplayName.ToString() + " => " + member.Property.Value.DisplayString;
                        }
                    }
                }
            }
            // Works like the curb and gutter branch: rows after the "Right Shoulder" header are
            // checked against the R columns.
            if (_CurrentMultiEdit.GetType() == typeof(Shoulder))
            {
                var msgLeft = true;
                var leftRight = "L";
                for (var member = _PropertyGrid.FirstProperty; member != _PropertyGrid.RightBound; member = member.MoveNext())
                {
                    if (member.Property.DisplayName == "Right Shoulder")
                    {
                        msgLeft = false;
                    }
                    if (member.Property.Value != null)
                    {
                        // For example, an edited left "Width 2" row matches the WidthL2 column and
                        // adds "Left Width 2 => value".
                        if (msgLeft && member.Property.DisplayName == "Type 1" && _Grid.Columns["TypeL1"].DefaultCellStyle.BackColor == SystemColors.Info
                            || msgLeft && member.Property.DisplayName == "Width 1" && _Grid.Columns["WidthL1"].DefaultCellStyle.BackColor == SystemColors.Info
                            || msgLeft && member.Property.DisplayName == "Type 2" && _Grid.Columns["TypeL2"].DefaultCellStyle.BackColor == SystemColors.Info
                            || msgLeft && member.Property.DisplayName == "Width 2" && _Grid.Columns["WidthL2"].DefaultCellStyle.BackColor == SystemColors.Info
                            || !msgLeft && member.Property.DisplayName == "Type 1" && _Grid.Columns["TypeR1"].DefaultCellStyle.BackColor == SystemColors.Info
                            || !msgLeft && member.Property.DisplayName == "Width 1" && _Grid.Columns["WidthR1"].DefaultCellStyle.BackColor == SystemColors.Info
                            || !msgLeft && member.Property.DisplayName == "Type 2" && _Grid.Columns["TypeR2"].DefaultCellStyle.BackColor == SystemColors.Info
                            || !msgLeft && member.Property.DisplayName == "Width 2" && _Grid.Columns["WidthR2"].DefaultCellStyle.BackColor == SystemColors.Info)
                        {
                            if (msgLeft)
                            {
                                leftRight = "Left ";
                            }
                            else
                            {
                                leftRight = "Right ";
                            }

                            msg = msg + Environment.NewLine + leftRight + member.Property.DisplayName.ToString() + " => " + member.Property.Value.DisplayString;
                        }
                    }
                }
            }
            // "Surface Sub Type" is checked against SurfaceSubTypeDesc, the column
            // _SurfaceTypeMultiEdit_PropertyChanged highlights when the SurfaceType property
            // changes.
            if (_CurrentMultiEdit.GetType() == typeof(SurfaceSubType))
            {
                for (var member = _PropertyGrid.FirstProperty; member != _PropertyGrid.RightBound; member = member.MoveNext())
                {
                    if (member.Property.Value != null)
                    {
                        if (   member.Property.DisplayName == "Surface Sub Type" && _Grid.Columns["SurfaceSubTypeDesc"].DefaultCellStyle.BackColor == SystemColors.Info
                            || member.Property.DisplayName == "MIRE Surface Type" && _Grid.Columns["MIRESurfaceType"].DefaultCellStyle.BackColor == SystemColors.Info)
                        {
                            msg = msg + Environment.NewLine + member.Property.DisplayName.ToString() + " => " + member.Property.Value.DisplayString;
                        }
                    }
                }
            }
            // Reports the traffic volume, road design and commercial percentage rows whose columns
            // are highlighted.
            if (_CurrentMultiEdit.GetType() == typeof(Traffic))
            {
                for (var member = _PropertyGrid.FirstProperty; member != _PropertyGrid.RightBound; member = member.MoveNext())
                {
                    if (member.Property.Value != null)
                    {
                        if (   member.Property.DisplayName == "Traffic Volume" && _Grid.Columns["Volume"].DefaultCellStyle.BackColor == SystemColors.Info
                            || member.Property.DisplayName == "Road Design" && _Grid.Columns["VolumeDesign"].DefaultCellStyle.BackColor == SystemColors.Info
                            || member.Property.DisplayName == "% Commercial" && _Grid.Columns["Commercial"].DefaultCellStyle.BackColor == SystemColors.Info)
                        {
                            msg = msg + Environment.NewLine + member.Property.DisplayName.ToString() + " => " + member.Property.Value.DisplayString;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Shows a tip titled title near the cursor over the property grid; an empty message shows
        /// nothing. It is used only for the IBR topics, through _PropertyGrid_MouseMove.
        /// </summary>
        private void DisplayVisualTip(string title, string message)
        {
            // The Skip flags, together with LastState and Mouse, control when the provider shows
            // the tip; they are passed to ShowTip only here.
            if (message.Length > 0)
            {
                var displayOptions = (VisualTipDisplayOptions.SkipHovered | VisualTipDisplayOptions.SkipActive
                    | VisualTipDisplayOptions.SkipDisabled | VisualTipDisplayOptions.SkipFocused
                    | VisualTipDisplayOptions.SkipInvalid | VisualTipDisplayOptions.SkipSelected
                    | VisualTipDisplayOptions.SkipNonClient | VisualTipDisplayOptions.LastState
                    | VisualTipDisplayOptions.Mouse);

                _VisualTip.Text = message;
                _VisualTip.Font = new Font(_VisualTip.Font, FontStyle.Regular);
                _VisualTip.Title = title;
                _VisualTipProvider.SetVisualTip(_PropertyGrid, _VisualTip);
                // The tip is anchored to a 10 by 20 rectangle at the current screen cursor
                // position, so it appears next to the pointer.
                _VisualTipProvider.ShowTip(_PropertyGrid, displayOptions, new Rectangle(Cursor.Position, new Size(10, 20)));
            }
        }

        /// <summary>
        /// Marks a grid column as edited by giving it the Info back colour, Info text colour and a
        /// bold font. BuildMsg checks the back colour, and PopulatePRgrid checks the bold font.
        /// </summary>
        private void HighlightDataGridViewColumn(string columnName)
        {
            // Property names that have no grid column with the same name are ignored. This is why
            // the topic handlers first map names such as RestrictionType to RestrictTypeDesc.
            if (_Grid.Columns.Contains(columnName))
            {
                // Writes the file and line of the current frame to trace output each time a column
                // is highlighted.
                Trace.WriteLine(new StackTrace(true).GetFrame(0).GetFileLineNumber() + " " + new StackTrace(true).GetFrame(0).GetFileName());
                // SystemColors.Info is the marker colour: every BuildMsg check compares a column's
                // back colour to this value.
                _Grid.Columns[columnName].DefaultCellStyle.BackColor = SystemColors.Info;
                _Grid.Columns[columnName].DefaultCellStyle.ForeColor = SystemColors.InfoText;
                _Grid.Columns[columnName].DefaultCellStyle.Font = new Font(_Grid.Font, FontStyle.Bold);
            }
        }

        /// <summary>
        /// Rebuilds the current topic's view: it clears the property grid, lets the editor bind to
        /// both grids, fills the segment grid and loads the editor's values. It runs on the UI
        /// thread, either inside the progress dialog or directly when scheduled maintenance is
        /// deleted.
        /// </summary>
        private void PopulateData()
        {
            try
            {
                // The grid is cleared and enabled before binding, so rows from the previous topic
                // don't remain and a new editor starts from an editable grid.
                _PropertyGrid.Clear();
                _PropertyGrid.Enabled = true;

                // The editor receives both controls and builds its own property rows;
                // AdjustLabelColumn then sizes the label column to fit those rows.
                _CurrentMultiEdit.BindForEditing(_PropertyGrid, _Grid);
                _PropertyGrid.AdjustLabelColumn();

                // PopulatePRgrid reads the combo's selected item, so the PR combo must already be
                // filled before this point.
                PopulatePRgrid();
                _CurrentMultiEdit.PreloadMultiEditValues();
                _PropertyGrid.Refresh();

                // A freshly loaded topic has no pending edits, so the Apply button goes back to
                // normal.
                ToggleUnsavedChangesIndication(false);
            }
            catch (Exception ex)
            {
                // Errors are shown here rather than passed up, so the caller's progress dialog
                // still closes normally.
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Switches to another topic. It offers to save pending edits, creates the editor for
        /// topicLink, moves the event handlers from the old editor to the new one, and reloads both
        /// grids behind a progress dialog. For the IBR topics, if the editor refuses the current
        /// segments, it falls back to Surface Type.
        /// </summary>
        private void PopulateData(TopicLinks topicLink)
        {
            var IBR_or_Preset = false;

            // The tip handlers are removed first and added back below only for the IBR topics, so
            // every other topic runs without the CanEdit check on mouse move.
            _PropertyGrid.MouseMove -= _PropertyGrid_MouseMove;
            _PropertyGrid.MouseLeave -= _PropertyGrid_MouseLeave;

            // A bold Apply button means unsaved edits. If the user answers Yes but Save returns
            // early, for example when validation fails, the switch still goes ahead with those
            // edits pending. Answering No clears the flag, so PopulatePRgrid won't restore the old
            // column highlights.
            if (_SaveButton.Font.Bold)
            {
                if (MessageBox.Show(this, "Changes not saved.  Save now?", "Changes Not Saved",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Save();
                }
                else
                {
                    ToggleUnsavedChangesIndication(false);
                }
            }

            // Kept so the old editor's events can be detached after the new editor is created.
            // Removing a handler that was never added has no effect, so the detaching below is
            // harmless for any type.
            var previousMultiEdit = _CurrentMultiEdit;

            switch (topicLink)
            {
                // An unknown value returns without changing the editor or the topic, but the tip
                // handlers have already been removed and the save prompt has already been shown.
                default:
                    return;

                case TopicLinks.Inventory:
                    _CurrentMultiEdit = new Inventory();
                    break;

                case TopicLinks.Alias:
                    _CurrentMultiEdit = new SegmentName();
                    break;

                case TopicLinks.Restriction:
                    _CurrentMultiEdit = new Restriction();
                    break;

                case TopicLinks.TrafficVolume:
                    _CurrentMultiEdit = new Traffic();
                    break;

                case TopicLinks.CurbGutter:
                    _CurrentMultiEdit = new CurbGutter();
                    break;

                case TopicLinks.Shoulder:
                    _CurrentMultiEdit = new Shoulder();
                    break;

                case TopicLinks.ADT:
                    _CurrentMultiEdit = new ADT();
                    break;

                case TopicLinks.AADT:
                    _CurrentMultiEdit = new AADT();
                    break;

                case TopicLinks.Generic:
                    _CurrentMultiEdit = new Generic();
                    break;

                case TopicLinks.SurfaceType:
                    _CurrentMultiEdit = new SurfaceSubType();
                    break;

                case TopicLinks.SurfaceRating:
                    _CurrentMultiEdit = new SurfaceRating();
                    break;

                case TopicLinks.Treatment:
                    _CurrentMultiEdit = new Treatment();
                    break;

                case TopicLinks.OtherRatings:
                    _CurrentMultiEdit = new OtherRating();
                    break;

                // The scheduled maintenance editor receives the selected PR at creation and raises
                // a deletion event, which reloads the topic through
                // _CurrentMultiEdit_ScheduledMaintenanceDeleted.
                case TopicLinks.ScheduledMaintenance:
                    _CurrentMultiEdit = new ScheduledMaintenance();
                    _CurrentMultiEdit.SelectedPR = ((PRForCombo)_PRComboBox.SelectedItem).PRNo;
                    _CurrentMultiEdit.ScheduledMaintenanceDeleted += _CurrentMultiEdit_ScheduledMaintenanceDeleted;
                    break;

                case TopicLinks.Design:
                    _CurrentMultiEdit = new Design();
                    break;

                case TopicLinks.RoutineMaintenance:
                    _CurrentMultiEdit = new RoutineMaintenanceMultiEdit();
                    break;

                case TopicLinks.Framework:
                    _CurrentMultiEdit = new Framework();
                    break;

                // Only the IBR topics get the mouse handlers that explain, on hover, why the grid
                // can't be edited.
                case TopicLinks.IBR:
                    _CurrentMultiEdit = new IBR();
                    IBR_or_Preset = true;

                    _PropertyGrid.MouseMove += _PropertyGrid_MouseMove;
                    _PropertyGrid.MouseLeave += _PropertyGrid_MouseLeave;

                    break;

                case TopicLinks.IBRSturcturePreset:
                    _CurrentMultiEdit = new IBR_Presets();
                    IBR_or_Preset = true;

                    _PropertyGrid.MouseMove += _PropertyGrid_MouseMove;
                    _PropertyGrid.MouseLeave += _PropertyGrid_MouseLeave;

                    break;
            }

            // The old editor's grid handlers and form subscriptions are removed, so it stops
            // reacting to the shared property grid and can no longer mark the form as changed.
            if (previousMultiEdit != null)
            {
                previousMultiEdit.UnBindPropertyGridEvents();
                previousMultiEdit.PropertyChanged -= _CurrentMultiEdit_PropertyChanged;
                previousMultiEdit.ScheduledMaintenanceDeleted -= _CurrentMultiEdit_ScheduledMaintenanceDeleted;
            }

            _CurrentTopicLink = topicLink;
            // Added once for each new editor; the previous editor's subscription was removed
            // above, so changes are not handled twice.
            _CurrentMultiEdit.PropertyChanged += _CurrentMultiEdit_PropertyChanged;

            // The runner's delegate sends PopulateData() back to the UI thread, because it touches
            // controls. ShowDialog blocks here until the runner form closes.
            using (var longProcRunner = new LongProcessRunnerForm(
                () => this.DoOnUIThread(() => PopulateData(), true), "Loading and populating Inventory data."))
            {
                try
                {
                    ToggleBusy(true);
                    longProcRunner.ShowDialog(this);
                    ToggleUnsavedChangesIndication(false);
                    // Edit permission for IBR is checked only after loading, because the editor
                    // judges the segments it has just loaded.
                    if (IBR_or_Preset)
                    {
                        var msg = "";
                        if (!_CurrentMultiEdit.CanEdit(out msg))
                        {
                            MessageBox.Show(this, msg, "Invalid Segments", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            // Recurses into the Surface Type topic. The unsaved flag was just
                            // cleared, so that call shows no save prompt, and it removes the IBR
                            // tip handlers.
                            PopulateData(TopicLinks.SurfaceType);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ex.DisplayException(this);
                }
                finally
                {
                    ToggleBusy(false);
                }
            }
        }

        /// <summary>
        /// Loads the session's selected PRs through a stored procedure, puts an "ALL Selected
        /// Segments" entry with PRNo 0 first, and binds the list to the combo. The initial
        /// selection comes from _CurrentPRNo.
        /// </summary>
        private void PopulatePRCombo()
        {
            using (var longProcRunner = new LongProcessRunnerForm(() =>
            {
                var prList = new List<PRForCombo>();
                // The session ID limits the list to the PRs of the segments this user's session
                // has selected.
                using (var dt = Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
                    "dbo.ROAD_GetSelectedPRs",
                    "@SessionID", CoreUtils.GlobalUserInfo.SessionID))
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        prList.Add(new PRForCombo(
                            int.Parse(row["PRNo"].ToString()),
                            row["PRName"].ToString()
                        ));
                    }
                }
                // PRNo 0 is the "no filter" value that ApplyPRFilter, PopulatePRgrid and Save all
                // check for.
                prList.Insert(0, new PRForCombo(
                    0, "ALL Selected Segments"
                ));

                // The combo is bound on the UI thread because the list was built inside the
                // runner's delegate.
                this.DoOnUIThread(() =>
                {
                    // While the combo is hushed, _PRComboBox_SelectedIndexChanged returns early.
                    // Setting DataSource and SelectedIndex therefore doesn't rebuild the grid
                    // before any editor exists.
                    using (new HushHelper(_PRComboBox))
                    {
                        _PRComboBox.DisplayMember = "FormattedName";
                        _PRComboBox.DataSource = prList;

                        // For example, _CurrentPRNo 12 selects the entry whose PRNo is 12. If no
                        // entry matches, FirstOrDefault returns a default struct with a null name,
                        // which equals no entry in the list; IndexOf gives -1 and the "ALL" entry
                        // is chosen instead.
                        if (_CurrentPRNo > 0)
                        {
                            var defaultPRIndex = prList.IndexOf(
                                prList.FirstOrDefault(p => p.PRNo == _CurrentPRNo));

                            if (defaultPRIndex < 0)
                            {
                                defaultPRIndex = 0;
                            }
                            _PRComboBox.SelectedIndex = defaultPRIndex;
                        }
                        else
                        {
                            _PRComboBox.SelectedIndex = 0;
                        }
                    }
                }, false);
            }, "Loading and populating PR List."))
            {
                ToggleBusy(true);
                longProcRunner.ShowDialog(this);
                ToggleBusy(false);
            }
        }

        /// <summary>
        /// One combo entry. PRNo is the filter value and FormattedName is the text shown; it is a
        /// value type, so unboxing SelectedItem when it is null throws.
        /// </summary>
        private struct PRForCombo
        {
            private readonly string _Name;
            public readonly int PRNo;

            public PRForCombo(int prNo, string name)
            {
                PRNo = prNo;
                _Name = name;
            }

            public string FormattedName
            {
                get
                {
                    // The "ALL" entry shows only its name. Any other entry shows the number after
                    // the name; for example, PR 12 named "Main St" shows "Main St (12)".
                    if (PRNo == 0)
                    {
                        return _Name;
                    }
                    return string.Format("{0} ({1})", _Name, PRNo);
                }
            }
        }

        /// <summary>
        /// Rebuilds the segment grid for the current editor and the selected PR. If edits are
        /// pending, it puts back the column highlights that the rebuild erased.
        /// </summary>
        private void PopulatePRgrid()
        {
            // Set for the whole rebuild, including PreloadMultiEditValues, and cleared before the
            // final Refresh.
            _loading = true;
            var columnsCount = (byte)_Grid.ColumnCount;

            // Store the current bold state of DataGridView columns
            var ColumnsInBold = new bool[columnsCount];
            // Records which column indexes are bold, meaning highlighted, before the data source
            // is replaced and the columns are rebuilt.
            for (var i = 0; i < columnsCount; i++)
            {
                if (_Grid.Columns[i].DefaultCellStyle.Font != null && _Grid.Columns[i].DefaultCellStyle.Font.Style == FontStyle.Bold)
                {
                    ColumnsInBold[i] = true;
                }
            }

            // The old binding is removed before the editor builds a new view into the grid.
            _Grid.DataSource = null;
            _CurrentMultiEdit.PopulateSegmentsView(_Grid);

            var selectedPR = (PRForCombo)_PRComboBox.SelectedItem;

            // The same filter rule as ApplyPRFilter: PRNo 0 clears the filter, and any other PR
            // filters by "PRNo=" plus that number.
            if (selectedPR.PRNo == 0)
            {
                var bindingSource = _Grid.DataSource as BindingSource;
                if (bindingSource != null)
                {
                    bindingSource.Filter = string.Empty;
                }
            }

            else
            {
                var bindingSource = _Grid.DataSource as BindingSource;
                if (bindingSource != null)
                {
                    bindingSource.Filter = "PRNo=" + selectedPR.PRNo;
                }
            }

            _Grid.Columns["PRNo"].Visible = _PRComboBox.SelectedIndex == 0;
            _Grid.Columns["PRName"].Visible = _PRComboBox.SelectedIndex == 0;

            // Highlights are put back only while the unsaved flag is set, and by column position.
            // This relies on the rebuilt grid having the same columns in the same order as before.
            if (_SaveButton.Font.Bold)
            {
                // Restore the highlighting of modified columns
                for (var i = 0; i < columnsCount; i++)
                {
                    if (ColumnsInBold[i])
                    {
                        _Grid.Columns[i].DefaultCellStyle.BackColor = SystemColors.Info;
                        _Grid.Columns[i].DefaultCellStyle.ForeColor = SystemColors.InfoText;
                        _Grid.Columns[i].DefaultCellStyle.Font = new Font(_Grid.Font, FontStyle.Bold);
                    }
                }
            }

            // Values are loaded while _loading is still true, so change events raised by loading
            // are not taken as user edits by the Design handler.
            _CurrentMultiEdit.PreloadMultiEditValues();

            _loading = false;
            _PropertyGrid.Refresh();
        }

        /// <summary>
        /// Applies the current editor's values to the selected segments. It runs the editor's
        /// checks in order, asks the user to confirm the list from BuildMsg, saves behind a
        /// progress dialog, then reloads and notifies the map layer.
        /// </summary>
        private void Save()
        {
            var msg = string.Empty;
            var top = string.Empty;

            // When validation fails with an empty message, the save stops without showing
            // anything.
            if (!_CurrentMultiEdit.IsValid(out msg))
            {
                if (msg.Length > 0)
                {
                    MessageBox.Show(this, msg, "Multi-edit", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                return;
            }
            
            // RequiredFieldsFilled supplies both the message and the dialog title for the warning.
            if(!_CurrentMultiEdit.RequiredFieldsFilled(out msg,out top))
            {
                MessageBox.Show(this, msg, top, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            // Nothing is written when the editor reports no changes, even if the Apply button is
            // bold.
            if (!_CurrentMultiEdit.DataChanged)
            {
                MessageBox.Show(this, "No modified data to save.", "Multi-edit", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            string changesMsg;

            BuildMsg(out changesMsg);

            // The confirmation is shown only when BuildMsg found lines to list; with an empty
            // list, the save goes ahead without asking.
            if (changesMsg.Length > 0 && MessageBox.Show(
                string.Concat("Updates:", changesMsg, Environment.NewLine, Environment.NewLine, "Apply changes to all selected items?"),
                "Apply Updates", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
            {
                return;               
            }

            // These are set inside the runner's delegate and read after the dialog closes. The
            // date keeps DateTime.Now unless the Treatment path overwrites it, and it is used only
            // when treatmentSaved is true.
            var saved = false;
            var treatmentSaved = false;

            //IBR Additional variables
            var latestIBRHistory = new List<OM.IBR>();
            DateTime treatmentDate = DateTime.Now;

            // Errors thrown by a save are shown inside the delegate, and the matching flag stays
            // false, so none of the reload or map update steps after the dialog run.
            using (var longProcRunner = new LongProcessRunnerForm(() =>
            {
                try
                {         
                    // These editors are saved through their concrete type, so the call binds to
                    // the Save method visible on that type. Treatment also hands back the latest
                    // IBR history and the treatment date for the IBR prompt.
                    if (_CurrentMultiEdit.GetType() == typeof(SurfaceRating))
                    {
                        saved = ((SurfaceRating)_CurrentMultiEdit).Save();
                    }
                    else if (_CurrentMultiEdit.GetType() == typeof(Treatment))
                    {
                        treatmentSaved = ((Treatment)_CurrentMultiEdit).Save();
                        latestIBRHistory = ((Treatment)_CurrentMultiEdit).LatestIBRHistory;
                        treatmentDate = ((Treatment)_CurrentMultiEdit).Date;
                    }
                    else if(_CurrentMultiEdit.GetType() == typeof(SurfaceSubType))
                    {
                        saved = ((SurfaceSubType)_CurrentMultiEdit).Save();
                    }
                    else
                    {
                        saved = _CurrentMultiEdit.Save();
                    }
                }
                catch (Exception ex)
                {
                    ex.DisplayException(this);
                }
            }, "Saving Inventory data."))
            {
                ToggleBusy(true);
                longProcRunner.ShowDialog(this);
                ToggleBusy(false);
            }

            if (saved | treatmentSaved)
            {
                //We seem to finish Saving, need to ask if user would like to add additional IBR for segments that have history.
                if (treatmentSaved && latestIBRHistory.Count > 0)
                {
                    // The user is offered an IBR reset only when a treatment save reported
                    // segments that have earlier IBR history.
                    CheckForIBRReset(latestIBRHistory, treatmentDate);
                }


                // The flag is cleared before the reload, so PopulateData(TopicLinks) doesn't ask
                // to save the edits that were just applied.
                ToggleUnsavedChangesIndication(false);
                // Reloads the same topic with a new editor. For the IBR topics this also runs the
                // CanEdit check again.
                PopulateData(_CurrentTopicLink);
                ApplyPRFilter();
                // Only a BuiltinMapLayer receives the update. For any other active layer the
                // method returns here, which also skips the segment name refresh below.
                var activeLayer = _ViewManager.CurrentView.ActiveLayer as BuiltinMapLayer;
                if (activeLayer == null) return;
                var selectedPR = ((PRForCombo)_PRComboBox.SelectedItem).PRNo;
                if (selectedPR > 0)
                {
                    List<int> prSegments = null;

                    // The query joins map features to segments by ID and reads their UIDs for one
                    // PR. For example, PR 12 returns the UIDs of all segments whose PRNo is 12.
                    var sql = @"SELECT shp.UID FROM RSUser.TTK_RptSeg_FEA shp INNER JOIN dbo.ROAD_Segment seg ON shp.ID=seg.ID WHERE seg.PRNo=@PRNo";

                    using (var dataTable = Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql,
                        "@PRNo", selectedPR
                        ))
                    {
                        prSegments = new List<int>();
                        prSegments = dataTable.AsEnumerable().Select(r => (int)r["UID"]).ToList();
                    }

                    // Tells the layer that data for this PR changed, passing the UIDs so it can
                    // refresh those features.
                    activeLayer.DataUpdated(LayerDataUpdatedEventArgs.UpdateType.PR, selectedPR, prSegments);
                }
                else
                {
                    List<int> selSegments = null;
                    // With "ALL" selected, the UIDs come from the session's selected segments, and
                    // the layer is told by UID list rather than by PR.
                    using (var dataTable = Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "ROAD_GetSelectedSegments",
                        "@SessionID", CoreUtils.GlobalUserInfo.SessionID.ToSafeString()))
                    {
                        selSegments = new List<int>();
                        selSegments = dataTable.AsEnumerable().Select(r => (int)r["UID"]).ToList();
                    }

                    // selectedPR is 0 on this path.
                    activeLayer.DataUpdated(LayerDataUpdatedEventArgs.UpdateType.UIDList, selectedPR,
                        selSegments);
                }
                // After a segment name save, the active layer is also cast to the map layer type
                // and its Update is called.
                if (_CurrentMultiEdit.GetType() == typeof(SegmentName))
                {
                    ((VELVATEC.Tatuk.MapLayer)_ViewManager.CurrentView.ActiveLayer).Update();
                }
            }
        }

        /// <summary>
        /// Asks whether to add a new IBR entry for the segments with earlier IBR history. On Yes,
        /// the entries are written with the treatment date and the current user's name; on No,
        /// nothing is written.
        /// </summary>
        private void CheckForIBRReset(List<OM.IBR> ibrs, DateTime date)
        {
            var input = MessageBox.Show(this, "Inventory Based Rating (IBR) history has been found for at least one segment. Would you like to add a new IBR for all segments that contain a previous IBR?",
                                "Add IBR?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (input == DialogResult.Yes)
            {
                RoadDataManager.AddIBRReset(ibrs, date, CoreUtils.GlobalUserInfo.UserName);
            }
        }

        /// <summary>
        /// Disables the topic bar, the PR combo, the grid and both buttons, and shows the wait
        /// cursor while long work runs. The property grid is not disabled.
        /// </summary>
        private void ToggleBusy(bool busy)
        {
            using (new HushHelper(this))
            {
                Cursor = busy ? Cursors.WaitCursor : Cursors.Default;
                _TopicBar.Enabled = !busy;
                _CancelButton.Enabled = !busy;
                _Grid.Enabled = !busy;
                _PRComboBox.Enabled = !busy;
                _SaveButton.Enabled = !busy;
            }
        }

        /// <summary>
        /// A bold red Apply button is the form's only record of unsaved edits.
        /// PopulateData(TopicLinks) and PopulatePRgrid check Font.Bold, so the font must change
        /// together with the colour.
        /// </summary>
        private void ToggleUnsavedChangesIndication(bool unsaved)
        {
            _SaveButton.Font = new Font(_SaveButton.Font, unsaved ? FontStyle.Bold : FontStyle.Regular);
            _SaveButton.ForeColor = unsaved ? Color.Red : SystemColors.ControlText;
        }

        /// <summary>
        /// Any AADT property change highlights all three AADT columns, whichever property changed.
        /// </summary>
        private void _AADTMultiEdit_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            HighlightDataGridViewColumn("AADT");
            HighlightDataGridViewColumn("AADT_Year");
            HighlightDataGridViewColumn("AADT_Source");
        }

        /// <summary>
        /// Any ADT property change highlights the latest ADT, its date and the Actual column
        /// together.
        /// </summary>
        private void _ADTMultiEdit_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            HighlightDataGridViewColumn("LatestADT");
            HighlightDataGridViewColumn("LatestADT_Date");
            HighlightDataGridViewColumn("Actual");
        }

        /// <summary>
        /// Routes each editor change to the highlighting rule for the current topic, then marks the
        /// form as having unsaved edits and returns focus to the property grid.
        /// </summary>
        private void _CurrentMultiEdit_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (_CurrentTopicLink)
            {
                case TopicLinks.ADT:
                    _ADTMultiEdit_PropertyChanged(sender, e);
                    break;

                case TopicLinks.AADT:
                    _AADTMultiEdit_PropertyChanged(sender, e);
                    break;

                case TopicLinks.Restriction:
                    _RestrictionMultiEdit_PropertyChanged(sender, e);
                    break;

                case TopicLinks.SurfaceRating:
                    _SurfaceRatingMultiEdit_PropertyChanged(sender, e);
                    break;

                case TopicLinks.SurfaceType:
                    _SurfaceTypeMultiEdit_PropertyChanged(sender, e);
                    break;

                case TopicLinks.Treatment:
                    _TreatmentMultiEdit_PropertyChanged(sender, e);
                    break;

                case TopicLinks.ScheduledMaintenance:
                    _SchedMaintMultiEdit_PropertyChanged(sender, e);
                    break;

                case TopicLinks.Design:
                    _DesignMultiEdit_PropertyChanged(sender, e);
                    break;

                // The remaining topics name their properties after their grid columns, so the
                // property name is used directly as the column name.
                default:
                    HighlightDataGridViewColumn(e.PropertyName);
                    break;
            }

            // This runs after the handlers above, including when the Design handler skips
            // highlighting during loading, so the flag is set even then.
            ToggleUnsavedChangesIndication(true);
            _PropertyGrid.Focus();
        }

        /// <summary>
        /// Raised by the scheduled maintenance editor after a deletion. The current topic is
        /// reloaded in place without the progress dialog.
        /// </summary>
        private void _CurrentMultiEdit_ScheduledMaintenanceDeleted(object sender, EventArgs e)
        {
            PopulateData();
        }

        /// <summary>
        /// Maps Design lookup properties to the description columns the grid shows. For example,
        /// "BaseMaterial" becomes "BaseMaterialDesc"; other names, such as "SurfaceThickness", are
        /// used as they are.
        /// </summary>
        private void _DesignMultiEdit_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Events raised while PopulatePRgrid loads values are not user edits and must not
            // highlight columns.
            if (_loading)
                return;

            var propertyName = e.PropertyName;
            switch (propertyName)
            {
                case "SurfaceSpecification":
                case "SubBaseSpecification":
                case "WearingACType":
                case "BaseTreatment":
                case "IntermediateSpecification":
                case "IntermediateACType":
                case "SubgradeSoilSystem":
                case "SubgradeGroupClass":
                case "LevelingSpecification":
                case "LevelingACType":
                case "BaseMaterial":
                case "BaseSpecification":
                case "SubgradeTreatment":
                case "SubBaseMaterial":
                case "SubBaseTreatment":
                    propertyName += "Desc";
                    break;
            }

            HighlightDataGridViewColumn(propertyName);
        }

        /// <summary>
        /// Rebuilds the grid for the newly chosen PR and passes the PR number to the editor.
        /// Changing the PR also resets the surface sub type editor's _OverwriteHistory to false.
        /// </summary>
        private void _PRComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selection changes made while PopulatePRCombo binds the combo are ignored here.
            if (HushHelper.IsKeyHushed(_PRComboBox))
            {
                return;
            }

            try
            {
                // Errors during the rebuild are shown, and the handler then goes on to update the
                // editor's PR anyway.
                this.PopulatePRgrid();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }

            if (_CurrentMultiEdit != null)
            {
                _CurrentMultiEdit.SelectedPR = ((PRForCombo)_PRComboBox.SelectedItem).PRNo;
            }

            if (_CurrentMultiEdit.GetType() == typeof(SurfaceSubType))
            {
                ((SurfaceSubType)_CurrentMultiEdit)._OverwriteHistory = false;
            }
        }

        /// <summary>
        /// Renames the in-place button that the property grid shows for a row to "Edit".
        /// </summary>
        private void _PropertyGrid_InPlaceCtrlVisible(object sender, InPlaceCtrlVisibleEventArgs e)
        {
            if (e.InPlaceCtrl is PropInPlaceButton)
            {
                (e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Edit";
            }
        }

        /// <summary>
        /// Hides the IBR tip when the pointer leaves the property grid; this handler is attached
        /// only for the IBR topics.
        /// </summary>
        private void _PropertyGrid_MouseLeave(object sender, EventArgs e)
        {
            _VisualTipProvider.HideTip();
        }

        /// <summary>
        /// On each mouse move over the grid, asks the IBR editor whether the segments can be edited
        /// and, if not, shows its reason as a tip titled for the current IBR topic.
        /// </summary>
        private void _PropertyGrid_MouseMove(object sender, EventArgs e)
        {
            var msg = "";

            if (!_CurrentMultiEdit.CanEdit(out msg))
            {
                var titleMsg = "";
                if (_CurrentTopicLink == TopicLinks.IBR)
                {
                    titleMsg = "IBR";
                }

                else
                {
                    titleMsg = "IBR Preset";
                }

                DisplayVisualTip(titleMsg, msg);
            }
        }

        /// <summary>
        /// Only the restriction type and memo have grid columns. Changes to any other property
        /// highlight nothing, but the form is still marked as changed.
        /// </summary>
        private void _RestrictionMultiEdit_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var propertyName = string.Empty;
            switch (e.PropertyName)
            {
                case "RestrictionType":
                    propertyName = "RestrictTypeDesc";
                    break;

                case "Memo":
                    propertyName = "Memo";
                    break;

                default:
                    return;
            }

            HighlightDataGridViewColumn(propertyName);
        }

        /// <summary>
        /// Errors that escape Save are shown instead of being passed up to the button's event.
        /// </summary>
        private void _SaveButton_Click(object sender, EventArgs e)
        {
            try
            {
                Save();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Any scheduled maintenance change highlights the date, sub type and treatment columns,
        /// and re-sends the current PR to the editor.
        /// </summary>
        private void _SchedMaintMultiEdit_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            HighlightDataGridViewColumn("ScheduledDate");
            HighlightDataGridViewColumn("ScheduledSurfaceSubTypeDescription");
            HighlightDataGridViewColumn("TreatmentDescription");

            _CurrentMultiEdit.SelectedPR = ((PRForCombo)_PRComboBox.SelectedItem).PRNo;
        }

        /// <summary>
        /// A surface rating change highlights both the rating and its date column.
        /// </summary>
        private void _SurfaceRatingMultiEdit_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            HighlightDataGridViewColumn("Rating");
            HighlightDataGridViewColumn("RSMDate");
        }

        /// <summary>
        /// The SurfaceType property is shown in the SurfaceSubTypeDesc column. Other properties,
        /// such as MIRESurfaceType, are named after their columns.
        /// </summary>
        private void _SurfaceTypeMultiEdit_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var propertyName = string.Empty;
            if (e.PropertyName == "SurfaceType")
            {
                propertyName = "SurfaceSubTypeDesc";
            }
            else
            {
                propertyName = e.PropertyName;
            }
            HighlightDataGridViewColumn(propertyName);
        }

        /// <summary>
        /// The link Tag was set to a TopicLinks value in BootstrapTopicBar, so the cast is valid
        /// for every link added there.
        /// </summary>
        private void _TopicBar_LinkClick(object sender, C1TopicBarClickEventArgs e)
        {
            PopulateData((TopicLinks)e.Link.Tag);
        }

        /// <summary>
        /// A treatment change highlights both the treatment description and the date column.
        /// </summary>
        private void _TreatmentMultiEdit_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            HighlightDataGridViewColumn("TreatmentDesc");
            HighlightDataGridViewColumn("RSMDate");
        }

        /// <summary>
        /// The topic bar is built at Load, before the form is first shown and before any topic
        /// loads.
        /// </summary>
        private void Form_Load(object sender, EventArgs e)
        {
            BootstrapTopicBar();
        }

        /// <summary>
        /// Runs after the form is visible, so the progress dialogs have a shown owner.
        /// </summary>
        private void Form_Shown(object sender, EventArgs e)
        {
            try
            {
                // The PR combo is filled first because loading a topic unboxes the combo's
                // selected item into a PRForCombo.
                PopulatePRCombo();
                PopulateData(TopicLinks.Inventory);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Disposes the designer-owned components, the image list and the tooltip, before the base
        /// form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a four-column, four-row table: the topic bar sits top left and spans two rows,
        /// with the PR label, PR combo and an Apply and Exit button panel across the top. The
        /// property grid fills the middle area and spans two columns, a divider follows, and the
        /// segment grid fills the bottom row across all four columns, with 57% and 43% of the
        /// height split between the middle and bottom rows. The segment grid is read-only and is
        /// edited only in code, so all edits go through the property grid. Exit is the form's
        /// CancelButton with DialogResult.Cancel, so Esc closes the form. The event handlers used
        /// above are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var columnHeadersStyle = new DataGridViewCellStyle();
            var rowHeadersStyle = new DataGridViewCellStyle();
            _ImageList = new ImageList(components);
            _TableLayoutPanel = new TableLayoutPanel();
            _PropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            _TopicBar = new C1TopicBar();
            _Divider = new Panel();
            _PRComboBox = new ComboBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            _CancelButton = new Button();
            _SaveButton = new Button();
            _Grid = new DataGridView();
            _LabelPR = new Label();
            _Tooltip = new ToolTip(components);
            _TableLayoutPanel.SuspendLayout();
            ((ISupportInitialize)_PropertyGrid).BeginInit();
            ((ISupportInitialize)_TopicBar).BeginInit();
            tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)_Grid).BeginInit();
            SuspendLayout();

            // _ImageList
            _ImageList.ColorDepth = ColorDepth.Depth8Bit;
            _ImageList.ImageSize = new Size(16, 16);
            _ImageList.TransparentColor = Color.Transparent;

            // _TableLayoutPanel
            _TableLayoutPanel.ColumnCount = 4;
            _TableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            _TableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            _TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _TableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            _TableLayoutPanel.Controls.Add(_PropertyGrid, 1, 1);
            _TableLayoutPanel.Controls.Add(_TopicBar, 0, 0);
            _TableLayoutPanel.Controls.Add(_Divider, 0, 2);
            _TableLayoutPanel.Controls.Add(_PRComboBox, 2, 0);
            _TableLayoutPanel.Controls.Add(tableLayoutPanel1, 3, 0);
            _TableLayoutPanel.Controls.Add(_Grid, 0, 3);
            _TableLayoutPanel.Controls.Add(_LabelPR, 1, 0);
            _TableLayoutPanel.Dock = DockStyle.Fill;
            _TableLayoutPanel.Location = new Point(0, 0);
            _TableLayoutPanel.Name = "_TableLayoutPanel";
            _TableLayoutPanel.RowCount = 4;
            _TableLayoutPanel.RowStyles.Add(new RowStyle());
            _TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 57F));
            _TableLayoutPanel.RowStyles.Add(new RowStyle());
            _TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 43F));
            _TableLayoutPanel.Size = new Size(839, 739);
            _TableLayoutPanel.TabIndex = 1;

            // _PropertyGrid
            _PropertyGrid.BorderStyle = BorderStyle.None;
            _TableLayoutPanel.SetColumnSpan(_PropertyGrid, 2);
            _PropertyGrid.CommentsHeight = 70;
            _PropertyGrid.CommentsVisibility = true;
            _PropertyGrid.DisabledForeColor = Color.RoyalBlue;
            _PropertyGrid.Dock = DockStyle.Fill;
            _PropertyGrid.GridColor = Color.LightSteelBlue;
            _PropertyGrid.Location = new Point(260, 30);
            _PropertyGrid.Name = "_PropertyGrid";
            _PropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.TabKey;
            _PropertyGrid.PropertyLabelBackColor = Color.WhiteSmoke;
            _PropertyGrid.PropertyValueBackColor = SystemColors.Window;
            _PropertyGrid.SelectedNotFocusedBackColor = Color.LightSteelBlue;
            _PropertyGrid.Size = new Size(492, 394);
            _PropertyGrid.TabIndex = 11;
            _PropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.TabKeyWithAutoFocus;
            _PropertyGrid.Text = "propertyGrid1";
            _PropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabelsAndValues;
            _PropertyGrid.InPlaceCtrlVisible += _PropertyGrid_InPlaceCtrlVisible;

            // _TopicBar
            _TopicBar.AutoScrollMinSize = new Size(0, 30);
            _TopicBar.Dock = DockStyle.Fill;
            _TopicBar.ImageList = _ImageList;
            _TopicBar.Location = new Point(3, 3);
            _TopicBar.Name = "_TopicBar";
            _TopicBar.PagePadding = new Padding(10);
            _TableLayoutPanel.SetRowSpan(_TopicBar, 2);
            _TopicBar.Size = new Size(251, 421);
            _TopicBar.TabIndex = 12;
            _TopicBar.LinkClick += _TopicBar_LinkClick;

            // _Divider
            _Divider.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            _Divider.BorderStyle = BorderStyle.Fixed3D;
            _TableLayoutPanel.SetColumnSpan(_Divider, 4);
            _Divider.Location = new Point(3, 430);
            _Divider.Name = "_Divider";
            _Divider.Size = new Size(833, 4);
            _Divider.TabIndex = 1;

            // _PRComboBox
            _PRComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _PRComboBox.FormattingEnabled = true;
            _PRComboBox.Location = new Point(291, 3);
            _PRComboBox.Name = "_PRComboBox";
            _PRComboBox.Size = new Size(388, 21);
            _PRComboBox.TabIndex = 7;
            _PRComboBox.SelectedIndexChanged += _PRComboBox_SelectedIndexChanged;

            // tableLayoutPanel1
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(_CancelButton, 0, 1);
            tableLayoutPanel1.Controls.Add(_SaveButton, 0, 0);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(758, 3);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            _TableLayoutPanel.SetRowSpan(tableLayoutPanel1, 2);
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.Size = new Size(78, 421);
            tableLayoutPanel1.TabIndex = 5;

            // _CancelButton
            _CancelButton.DialogResult = DialogResult.Cancel;
            _CancelButton.Location = new Point(3, 38);
            _CancelButton.Name = "_CancelButton";
            _CancelButton.Padding = new Padding(3);
            _CancelButton.Size = new Size(72, 29);
            _CancelButton.TabIndex = 2;
            _CancelButton.Text = "&Exit";
            _CancelButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _CancelButton.UseVisualStyleBackColor = true;

            // _SaveButton
            _SaveButton.Location = new Point(3, 3);
            _SaveButton.Name = "_SaveButton";
            _SaveButton.Padding = new Padding(3);
            _SaveButton.Size = new Size(72, 29);
            _SaveButton.TabIndex = 3;
            _SaveButton.Text = "&Apply";
            _SaveButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _SaveButton.UseVisualStyleBackColor = true;
            _SaveButton.Click += _SaveButton_Click;

            // _Grid
            _Grid.AllowUserToAddRows = false;
            _Grid.AllowUserToDeleteRows = false;
            _Grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            columnHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            columnHeadersStyle.BackColor = SystemColors.Control;
            columnHeadersStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            columnHeadersStyle.ForeColor = SystemColors.WindowText;
            columnHeadersStyle.SelectionBackColor = SystemColors.Highlight;
            columnHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeadersStyle.WrapMode = DataGridViewTriState.False;
            _Grid.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            _Grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            _TableLayoutPanel.SetColumnSpan(_Grid, 4);
            _Grid.Dock = DockStyle.Fill;
            _Grid.EditMode = DataGridViewEditMode.EditProgrammatically;
            _Grid.Location = new Point(3, 440);
            _Grid.MultiSelect = false;
            _Grid.Name = "_Grid";
            _Grid.ReadOnly = true;
            rowHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeadersStyle.BackColor = SystemColors.Control;
            rowHeadersStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            rowHeadersStyle.ForeColor = SystemColors.WindowText;
            rowHeadersStyle.SelectionBackColor = SystemColors.Highlight;
            rowHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            _Grid.RowHeadersDefaultCellStyle = rowHeadersStyle;
            _Grid.RowHeadersVisible = false;
            _Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _Grid.Size = new Size(833, 296);
            _Grid.TabIndex = 8;

            // _LabelPR
            _LabelPR.AutoSize = true;
            _LabelPR.Location = new Point(260, 3);
            _LabelPR.Margin = new Padding(3, 3, 3, 0);
            _LabelPR.Name = "_LabelPR";
            _LabelPR.Size = new Size(25, 13);
            _LabelPR.TabIndex = 6;
            _LabelPR.Text = "PR:";

            // MultiEditForm
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = _CancelButton;
            ClientSize = new Size(839, 739);
            Controls.Add(_TableLayoutPanel);
            Icon = Shared.Properties.Resources.multi_edit_icon;
            MinimizeBox = false;
            Name = "MultiEditForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Road Multi-edit";
            Load += Form_Load;
            Shown += Form_Shown;
            _TableLayoutPanel.ResumeLayout(false);
            _TableLayoutPanel.PerformLayout();
            ((ISupportInitialize)_PropertyGrid).EndInit();
            ((ISupportInitialize)_TopicBar).EndInit();
            tableLayoutPanel1.ResumeLayout(false);
            ((ISupportInitialize)_Grid).EndInit();
            ResumeLayout(false);
        }
    }
}
